/*
 * Carries one pseudonym upload, an image's bytes and its name, and converts it into the TPseudonym
 * transport that PseudonymsRepository.SetPseudonym sends.
 */
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    internal class PseudonymArgs : ITransportable<TPseudonym>
    {
        public PseudonymArgs(byte[] image, string pseudonym)
        {
            ImageValue = image;
            Pseudonym = pseudonym;
        }

        public byte[] ImageValue { get; }

        public string Pseudonym { get; }

        /// <summary>
        /// The date is read from TimeZoneManager's UTC clock when the transport is built, not when
        /// the args are created, and the image bytes are wrapped in a FileStorageItem before
        /// conversion.
        /// </summary>
        public TPseudonym CreateTransport()
            => new TPseudonym
            {
                date = TimeZoneManager.Instance.GetUtcNow(),
                pseudonym = Pseudonym,
                image = FileStorageItemTransportConverter.ConvertToTransport(new FileStorageItem(ImageValue))
            };
    }
}
