using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// Opens the table group editor to create a table group or boost pool, to edit, view or clone a
    /// kept one.
    /// </summary>
    internal class PokerTableGroupActionLogic
    {
        private readonly IServer server;

        public PokerTableGroupActionLogic(IServer server)
        {
            this.server = server;
        }

        public void Create(bool isBoost)
        {
            Run(viewModel => viewModel.Create(isBoost));
        }

        public void Edit(BLBaseGUID id)
        {
            Run(viewModel => viewModel.Edit(id));
        }

        public void View(BLBaseGUID id)
        {
            Run(viewModel => viewModel.View(id));
        }

        public void Clone(BLBaseGUID id)
        {
            Run(viewModel => viewModel.Clone(id));
        }

        /// <summary>
        /// The editor's view model, as every mode starts it.
        /// </summary>
        public PokerTableGroupViewModel CreateViewModel()
        {
            return new PokerTableGroupViewModel(new PokerTableGroupRepository(server), new UsedTagsRepository(server), server);
        }

        /// <summary>
        /// The window opens before the editor is filled, so loading shows in it. Errors are shown,
        /// as nothing awaits this.
        /// </summary>
        private async void Run(Func<PokerTableGroupViewModel, Task> fill)
        {
            try
            {
                var viewModel = CreateViewModel();
                new PokerTableGroupWindow(viewModel).Show();
                await fill(viewModel);
            }
            catch (Exception exception)
            {
                MessageHelper.ProcessError(exception);
            }
        }
    }
}
