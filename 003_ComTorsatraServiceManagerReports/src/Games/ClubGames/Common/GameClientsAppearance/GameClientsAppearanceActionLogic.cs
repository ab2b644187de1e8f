using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance
{
    /// <summary>
    /// Loads the appearance and opens its editor once it is loaded.
    /// </summary>
    internal class GameClientsAppearanceActionLogic
    {
        public GameClientsAppearanceActionLogic(IServer server)
        {
            Service = new GameClientsAppearanceService(new GameClientsAppearanceRepository(server), new UsedTagsRepository(server));
        }

        public GameClientsAppearanceService Service { get; }

        /// <summary>
        /// Errors are shown, not thrown: nothing waits for this.
        /// </summary>
        public async void Open()
        {
            try
            {
                var data = await Service.Load();
                if (data.IsLoaded)
                {
                    new GameClientsAppearanceForm(data.Value, Service.Save).Show();
                }
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }
    }
}
