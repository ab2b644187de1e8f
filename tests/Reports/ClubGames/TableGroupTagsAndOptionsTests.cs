/*
 * Runs the poker table group tag editor and the table group editor's extra options against a
 * logged-in session, then reads the stored table groups back through PokerTableGroupRepository to
 * see what was saved. The first test gives two groups tags through the repository, loads them into
 * the tag view model and saves changed picks. The second test drives the bad beat jackpot option
 * and its picker through game changes, the options that exclude each other, a save that must fail,
 * a jackpot created for the table, and a reopened editor. Both tests poll in short delays wherever
 * the view models load lists in the background.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags.View;
using Com.Torsatra.ServiceManager.ReportsBase;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.ClubGames
{
    /// <summary>
    /// The tags of several table groups and the additional options of the table group editor:
    /// bad beat jackpots, the options that exclude each other, the cap.
    /// </summary>
    public class TableGroupTagsAndOptionsTests
    {
        [Fact]
        public async Task TagsEditorAddsAndRemovesTagsKeepingThoseOfSomeGroups()
        {
            // Each test logs in on its own, so the groups and jackpots it creates carry fresh
            // GUIDs in their names and cannot clash with rows from other runs.
            var server = await TableGroupSession.Login();
            // The tag editor must be offered as a row action of the Poker tables node, or a user
            // could not reach the view model driven below.
            Assert.Contains(ClubGamesSession.Node("Poker settings", "Poker tables").RowActions, action => action is EditPokerTableGroupTagsAction);
            var first = await TableGroupEditorTests.CreateHoldem(server, "Tagged A " + Guid.NewGuid().ToString("N"));
            var second = await TableGroupEditorTests.CreateHoldem(server, "Tagged B " + Guid.NewGuid().ToString("N"));
            var repository = new PokerTableGroupRepository(server);
            // Both groups get one tag that holds the list's own ", " separator; the third array,
            // empty here, removes nothing.
            await repository.ChangeTags(new[] { first.Guid, second.Guid }, new[] { "common, shared" }, new string[0]);
            var changed = await repository.ChangeTags(new[] { first.Guid }, new[] { "only-a" }, new string[0]);
            // Adding to one group appends to its tags, so the joined text is the old tag, then ",
            // ", then "only-a".
            Assert.Equal("common, shared, only-a", changed.ChangedObjects.Cast<PokerTableReport>().Single().Tags);

            var explorer = await ReportsSession.Open(server, ClubGamesSession.Node("Poker settings", "Poker tables"));
            // Only the two new rows are kept, so other groups in the node cannot change which tags
            // count as shared.
            var rows = explorer.Rows.Cast<PokerTableReport>().Where(row => row.Guid.Equals(first.Guid) || row.Guid.Equals(second.Guid)).ToList<PokerBoostPoolsReport>();
            var viewModel = new EditTableSettingsTagsViewModel(new UsedTagsRepository(server), new SessionContext(server));
            // Init reads the tags of every passed row; only tags present on all rows become
            // selected, which is why "only-a" is offered but not picked.
            await viewModel.Init(rows);
            // The tags both have are picked, whole even where a tag holds the list's ", "; the tags
            // in use (table groups and quick seats) are offered.
            Assert.Equal(new[] { "common, shared" }, viewModel.TokenViewModel.SelectedTags);
            Assert.Contains("featured", viewModel.TokenViewModel.Tags);
            Assert.Contains("only-a", viewModel.TokenViewModel.Tags);

            // The padded text checks that AddTagCommand trims it: the stored tag is "fresh", not "
            // fresh ".
            viewModel.NewTag = " fresh ";
            viewModel.AddTagCommand.Execute(null);
            // Deselecting the shared tag is what turns into its removal from both groups on save.
            viewModel.TokenViewModel.SelectedTags = viewModel.TokenViewModel.SelectedTags.Where(tag => tag != "common, shared").ToList();
            var saved = new TaskCompletionSource<AsyncCallEventArgs>();
            // The handler is attached before SaveCommand runs so a save that finishes at once
            // still completes the task.
            viewModel.TagsSaved += result => saved.TrySetResult(result);
            viewModel.SaveCommand.Execute(null);
            Assert.True((await saved.Task).IsLoaded);

            // The first group keeps "only-a" though it was never picked: tags on only some rows
            // are left as they were, while "fresh" is appended and "common, shared" dropped.
            Assert.Equal(new[] { "only-a", "fresh" }, (await repository.GetTableGroup(first.Guid)).Value.Tags);
            Assert.Equal(new[] { "fresh" }, (await repository.GetTableGroup(second.Guid)).Value.Tags);
        }

        [Fact]
        public async Task BadBeatJackpotOptionListsTheGamesJackpotsAndTakesOneCreatedForTheTable()
        {
            var server = await TableGroupSession.Login();
            // The option is shown only when this feature is registered for the server that the
            // editor is opened with.
            FeatureManager.Instance.AddFeature(FeatureKeys.BAD_BEAT_JACKPOT, new BLFeatureConfigItem("BAD_BEAT_JACKPOT", null), server);
            // Create(false) opens a new table group, so the picker starts with no jackpot chosen.
            var viewModel = await TableGroupEditorTests.Editor(server, editor => editor.Create(false));
            var jackpot = viewModel.BadBeatJackpot;
            var picker = jackpot.BadBeatJackpotSingleSelectionViewModel;
            Assert.True(jackpot.OptionVisible);
            Assert.True(picker.CreateEnabled);

            // A Chinese poker game keeps no bad beat jackpot.
            viewModel.SelectedGame = viewModel.Games.Single(game => game.Name == "ChinesePoker");
            Assert.False(jackpot.OptionEnabled);
            Assert.EndsWith("Not available for Open-face Chinese poker", jackpot.DisabledOptionTooltip);

            // The active bad beat jackpots of the game's type and wallet kind are listed.
            async Task<string[]> Listed(string gameName)
            {
                var before = picker.Items;
                viewModel.SelectedGame = viewModel.Games.Single(game => game.Name == gameName);
                for (var wait = 0; ReferenceEquals(picker.Items, before) && wait < 100; wait++)
                {
                    await Task.Delay(20);
                }

                return picker.Items.Select(item => item.Value).ToArray();
            }

            // OmahaPL lists no jackpot, while TexasHoldemNL lists exactly one, which re-enables
            // the option.
            Assert.Empty(await Listed("OmahaPL"));
            Assert.Equal(new[] { "Hold'em bad beat" }, await Listed("TexasHoldemNL"));
            Assert.True(jackpot.OptionEnabled);
            jackpot.OptionChecked = true;
            // Setting OptionChecked alone is not enough; the command is what applies the rule that
            // turns Run it twice off.
            jackpot.CheckOptionCommand.Execute(null);
            Assert.False(viewModel.RunItTwice.OptionEnabled);

            // A re-straddle excludes the plain straddle (and back).
            viewModel.Restraddle.OptionChecked = true;
            viewModel.Restraddle.CheckOptionCommand.Execute(null);
            Assert.False(viewModel.Straddle.OptionEnabled);
            viewModel.Restraddle.UnCheckOptionCommand.Execute(null);
            Assert.True(viewModel.Straddle.OptionEnabled);

            // Name, stakes and buy-ins are filled so that the only thing the save below can refuse
            // is the ticked option without a jackpot.
            viewModel.General.Names.Contents.First().Text = "BBJ " + Guid.NewGuid().ToString("N");
            viewModel.PokerGameParameters.LowStakes = 1;
            viewModel.PokerGameParameters.LowBuyIn = 40;
            viewModel.PokerGameParameters.HighBuyIn = 200;
            // Ticked, the option needs a jackpot.
            Assert.Null(await TableGroupEditorTests.Save(viewModel));

            // "Add" opens the jackpot window (WPF, which Mono cannot load) on this view model: the
            // table's wallet and game type, and the picker's callback.
            var error = Record.Exception(() => picker.AddCommand.Execute(null));
            // Any other exception, or none at all (error is null), fails here, and the message
            // then shows what was thrown.
            Assert.True((error is System.IO.FileNotFoundException || error is TypeLoadException) && error.StackTrace.Contains("BadBeatJackpotSingleSelectionViewModel.OnAdd"), error?.ToString());
            // Binds the picker's own OnCreate callback by name, the same callback the Add command
            // hands to the jackpot window, so saving the jackpot below selects it in the picker.
            var onCreate = (Action<bool, JackpotName>)Delegate.CreateDelegate(typeof(Action<bool, JackpotName>), picker, "OnCreate");
            // The wallet and game type come from the selected game, so the new jackpot matches the
            // filter the picker lists by.
            var create = new CreateBadBeatJackpotViewModel(viewModel.SelectedGame.Wallet, viewModel.SelectedGame.GameType,
                new SessionContext(server), new JackpotRepository(server), onCreate);
            await create.Load();
            var name = "Table bad beat " + Guid.NewGuid().ToString("N");
            create.GeneralSettingsViewModel.Name = name;
            Assert.True(await ReportsSession.Save(create));
            // OnCreate may select the jackpot only after the list reloads, so the test polls up to
            // two seconds before checking the name.
            for (var wait = 0; picker.SelectedItem == null && wait < 100; wait++)
            {
                await Task.Delay(20);
            }

            Assert.Equal(name, picker.SelectedItem?.Value);

            var row = (await TableGroupEditorTests.Save(viewModel)).ChangedObjects.Cast<PokerTableReport>().Single();
            var stored = (await new PokerTableGroupRepository(server).GetTableGroup(row.Guid)).Value;
            // Both the jackpot's id and its name are stored on the table group, and they must
            // match what the picker chose.
            Assert.Equal((picker.SelectedKey.Value, name), (stored.JackpotId.Value, stored.JackpotName));

            // Opened again, the jackpot is chosen once the list is loaded.
            var edit = await TableGroupEditorTests.Editor(server, editor => editor.Edit(row.Guid));
            // The stored jackpot can be selected only after the reopened picker has loaded its
            // list, so SelectedKey is polled first.
            for (var wait = 0; edit.BadBeatJackpot.BadBeatJackpotSingleSelectionViewModel.SelectedKey == null && wait < 100; wait++)
            {
                await Task.Delay(20);
            }

            Assert.True(edit.BadBeatJackpot.OptionChecked);
            Assert.Equal(stored.JackpotId, edit.BadBeatJackpot.BadBeatJackpotSingleSelectionViewModel.SelectedKey);
        }
    }
}
