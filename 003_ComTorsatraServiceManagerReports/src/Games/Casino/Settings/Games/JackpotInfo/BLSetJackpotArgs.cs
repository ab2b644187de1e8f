/*
 * Argument pair for setting a jackpot. The constructor captures a transport jackpot and a comment
 * in read-only fields, and CreateTransport wraps both into a new TSetJackpotArgs on each call.
 */
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer; 
 
using static System.Linq.Queryable;
using static System.Linq.Enumerable;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    public class BLSetJackpotArgs : ITransportable<TSetJackpotArgs>
    { 
        private readonly string comment;
        private readonly TJackpot jackpot;

        /// <summary>
        /// Neither argument is checked, so null values pass straight into the transport.
        /// </summary>
        public BLSetJackpotArgs( TJackpot jackpot, string comment)
        {
            this.comment = comment;
            this.jackpot = jackpot;
        }

        public TSetJackpotArgs CreateTransport()
        {
            return new TSetJackpotArgs
            {
                comment = this.comment,
                jackpot = this.jackpot
            };
        } 
    }
}
