using System;
using System.Globalization;
using System.Linq;

using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// A rule of the server's logic that refused a call, with the named values that explain it.
    /// </summary>
    public class BLLogicError
    {
        private readonly TLogicErrorParameter[] parameters;

        public BLLogicError(TLogicError error)
        {
            Code = error.code;
            parameters = error.parameters ?? new TLogicErrorParameter[0];
        }

        /// <summary>
        /// The error's code, e.g. CANNOT_DISABLE_JACKPOT.
        /// </summary>
        public string Code { get; }

        /// <summary>
        /// The parameter of that name converted to T; default(T) when the server did not send it.
        /// </summary>
        public T GetParameter<T>(string name)
        {
            var parameter = parameters.FirstOrDefault(p => p.name == name);
            if (parameter?.value == null)
            {
                return default(T);
            }

            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(parameter.value, type, CultureInfo.InvariantCulture);
        }

        public override string ToString() => Code;
    }
}
