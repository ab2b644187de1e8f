/*
 * Produces six-digit numeric tournament passwords from a cryptographic random generator. It also
 * carries the password mask and a flag that the password view models read.
 */
using System;
using System.Security.Cryptography;
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password
{
    class PasswordService
    {
        private const int MAX_PASSWORD_VALUE = 1_000_000;

        private readonly RandomNumberGenerator random;

        public PasswordService(string passwordMask)
        {
            PasswordMask = passwordMask;
            random = RandomNumberGenerator.Create();
        }

        public string PasswordMask
        {
            get;
        }

        public bool OnlyGlobalPasswordAvailable
        {
            get;
            set;
        }

        /// <summary>
        /// Generates new tournament password.
        /// </summary>
        public string GeneratePassword()
        {
            var bytes = new byte[4];
            uint value;
            do
            {
                random.GetBytes(bytes);
                value = BitConverter.ToUInt32(bytes, 0);
            }
            while (value >= uint.MaxValue - uint.MaxValue % MAX_PASSWORD_VALUE);

            // The remainder is below 1,000,000, so the int cast is exact, and D6 pads it; for
            // example, 42 becomes "000042".
            return ((int)(value % MAX_PASSWORD_VALUE)).ToString("D6");
        }
    }
}
