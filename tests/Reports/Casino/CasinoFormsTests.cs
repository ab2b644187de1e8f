/*
 * Drives the casino jackpot and chat advertisement forms end to end on the UI thread. Each test
 * logs in as casinoadmin to a server of its own and opens a report through ReportsSession. It then
 * selects a row and calls an action through ActionManager, fills the form that opens using the
 * Driver helpers, saves, and opens the form again to read back what was stored. Dialogs.Answer
 * queues the button answers for the message boxes a step will raise and returns the list the shown
 * texts are collected in. Dispose closes every form left open, so each test starts with none.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Casino;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Contest;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.Tests.Forms;
using Com.Torsatra.ServiceManager.TransportLayer;

using DevExpress.XtraEditors;

using Xunit;

using static Com.Torsatra.ServiceManager.Tests.Forms.Driver;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Casino
{
    /// <summary>
    /// The casino jobs done in WinForms forms, from the row or tree
    /// action through the form, the save and opening again. The jobs run on the UI thread, whose loop
    /// the tests turn while they wait.
    /// </summary>
    public class CasinoFormsTests : IDisposable
    {
        /// <summary>
        /// Running it here lets these tests register the casino reports even when no CasinoTests
        /// test has run first.
        /// </summary>
        static CasinoFormsTests()
        {
            // The casino reports are registered once, by the casino tests.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CasinoTests).TypeHandle);
        }

        public void Dispose()
        {
            // Forms are disposed on the UI thread that created them. The open forms are copied
            // with ToList first because disposing a form removes it from Application.OpenForms
            // during the loop.
            UiThread.Run(() =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Dispose();
                }
            });
        }

        /// <summary>
        /// Returns the server together with the explorer, because the Save helper needs the server.
        /// </summary>
        private static (IServer, BLControllerBase) OpenJackpots()
        {
            var server = Wait(ReportsSession.LoginToOwnServer("casinoadmin"));
            return (server, Wait(ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, "Casino", "Jackpots"))));
        }

        private static JackpotReport Row(BLControllerBase explorer, string name)
        {
            // Single: jackpot names are expected to be unique among the rows, otherwise this
            // throws.
            return explorer.Rows.Cast<JackpotReport>().Single(row => row.Name == name);
        }

        private static void Run(Type actionType, BLControllerBase explorer, BLBase row)
        {
            // The action works on the explorer's selection, so the row is selected before the
            // action is called.
            explorer.SetSelectedObjects(new[] { row });
            ActionManager.Instance.GetAction(actionType).Call(new ActionArgs(explorer, false));
        }

        private static T Edit<T>(BLControllerBase explorer, string name) where T : Form
        {
            Run(typeof(EditJackpotInfoAction), explorer, Row(explorer, name));
            // Opened returns the form of the given type that the edit action opened.
            return Opened<T>();
        }

        [Fact]
        public void EditJackpotIsOfferedOnTheJackpotRowsOfEveryKindItEditsButTheOldContestJackpot() => UiThread.Run(() =>
        {
            var (_, explorer) = OpenJackpots();
            var rows = explorer.Rows.Cast<JackpotReport>().ToList();
            // Every jackpot type among the listed rows is one of these six.
            Assert.Superset(new[] { JackpotType.BadBeatJackpot, JackpotType.CasinoJackpot, JackpotType.ContestJackpot, JackpotType.ContestJackpotV2, JackpotType.GoldJackpot, JackpotType.WindfallJackpot }.ToHashSet(),
                rows.Select(row => row.JackpotType).ToHashSet());
            var action = ActionManager.Instance.GetAction(typeof(EditJackpotInfoAction));
            foreach (var row in rows)
            {
                explorer.SetSelectedObjects(new[] { row });
                // Among these six kinds, only the old contest jackpot type leaves the edit action
                // disabled.
                Assert.Equal(row.JackpotType == JackpotType.ContestJackpot ? ActionState.Disabled : ActionState.Normal,
                    action.CheckActionState(new ActionArgs(explorer, false)));
            }
        });

        [Fact]
        public void ASlotJackpotBelowItsInitialAmountIsRaisedToItOnceTheUserAgrees() => UiThread.Run(() =>
        {
            var (server, explorer) = OpenJackpots();
            // Typing 60 under the jackpot's initial amount raises a confirmation; answering "Yes"
            // saves the initial amount instead, and the reopened form reads 100.
            var form = Edit<EditJackpotInfoForm>(explorer, "Lucky sevens");
            Type(Field<TextEdit>(form, "currentAmountTextEdit"), "60");
            var shown = Dialogs.Answer("Yes");
            Save(server, form, Field<SimpleButton>(form, "saveButton"));
            // shown collects the text of every dialog raised during the save; exactly one is
            // expected, and it names the jackpot.
            Assert.Contains("Jackpot", shown.Single());

            var again = Edit<EditJackpotInfoForm>(explorer, "Lucky sevens");
            Assert.Equal(100m, again.CurrentAmount);
            Assert.Equal("Casino", again.OnwerName);
        });

        [Fact]
        public void AGoldJackpotsSettingsAreSavedFromItsFormAndItOpensAgainWithTheirStatus() => UiThread.Run(() =>
        {
            var (server, explorer) = OpenJackpots();
            var form = Edit<EditGoldJackpotForm>(explorer, "Gold rush");
            var percent = Field<TextEdit>(form, "percentTextEdit");
            var save = Field<SimpleButton>(form, "saveButton");
            // A percent that is not a number is refused, not saved as 0, and so is one written with
            // the other decimal separator than the culture's, not saved as the percent before.
            Type(percent, "two");
            // After a refused click the save button stays enabled, so no save was started.
            Click(save);
            Assert.True(save.Enabled);
            Type(percent, "2,5");
            Click(save);
            Assert.True(save.Enabled);
            Type(percent, "2.5");
            Type(Field<TextEdit>(form, "targetAmountTextEdit"), "6000");
            Save(server, form, save);

            var again = Edit<EditGoldJackpotForm>(explorer, "Gold rush");
            // "2.5" was accepted as two and a half, while "2,5" was refused just before.
            Assert.Equal(2.5, again.EditedSettings.Percent);
            Assert.Equal(6000m, again.EditedSettings.TargetAmount.Value);
            Assert.Equal("admin", again.EditedSettings.CreatorName);
            // Refused text does not stop the window's own close.
            Type(Field<TextEdit>(again, "percentTextEdit"), "two");
            // Close disposes the form, even with refused text in the percent box.
            again.Close();
            Assert.True(again.IsDisposed);
        });

        [Fact]
        public void AContestJackpotsAmountIsAdjustedWithACommentAndItOpensAgainWithItsContest() => UiThread.Run(() =>
        {
            var (server, explorer) = OpenJackpots();
            var form = Edit<EditContestJackpotForm>(explorer, "Weekly drop jackpot");
            var amount = Field<TextEdit>(form, "currentAmountTextEdit");
            var adjust = Field<SimpleButton>(form, "adjustButton");
            // Adjust stays disabled until the typed amount differs from the jackpot's.
            Assert.False(adjust.Enabled);
            // The box emptied and typed again holds an amount all along.
            Type(amount, string.Empty);
            Type(amount, "-");
            Type(amount, "90");
            Assert.True(adjust.Enabled);
            Field<MemoEdit>(form, "commentMemoEdit").Text = "Top up";
            Save(server, form, adjust);

            var again = Edit<EditContestJackpotForm>(explorer, "Weekly drop jackpot");
            Assert.Equal("90", Field<TextEdit>(again, "currentAmountTextEdit").Text);
            // The fee label is built from the jackpot's contest settings when the form loads.
            Assert.Equal("For every 10.00 of pot pay 0.10 USD jackpot fee", Field<LabelControl>(again, "feeLabelControl").Text);
        });

        /// <summary>
        /// The stand-in server, refusing each jackpot save with a logic error.
        /// </summary>
        private class JackpotSavesRefused : IServerChannel
        {
            /// <summary>
            /// Every call other than the jackpot save is passed to this GameServer unchanged.
            /// </summary>
            private readonly GameServer server = new GameServer();

            /// <summary>
            /// Matching on Name rather than on the MethodId instance holds for any instance naming
            /// the save.
            /// </summary>
            public ServerCallReply Call(MethodId methodId, object[] arguments) => methodId.Name == MethodIdCM.SET_JACKPOT.Name
                ? new ServerCallReply(logicErrors: new[] { new TLogicError { code = "JACKPOT_BUSY" } })
                : server.Call(methodId, arguments);

            public ServerCallReply CallDictionary(DictionaryServiceMethodId methodId, object[] arguments) => server.CallDictionary(methodId, arguments);
        }

        [Fact]
        public void AContestJackpotsAdjustmentTheServerRefusesMayBeMadeAgain() => UiThread.Run(() =>
        {
            // A fresh URL per run keeps this refusing channel apart from any other server
            // registered in the shared ServerManager.
            var url = "http://refusing-" + Guid.NewGuid().ToString("N") + ".test/";
            ServerManager.Instance.SetChannel(url, new JackpotSavesRefused());
            var server = Wait(ReportsSession.LoginAt(url, "casinoadmin"));
            var explorer = Wait(ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, "Casino", "Jackpots")));
            var form = Edit<EditContestJackpotForm>(explorer, "Weekly drop jackpot");
            var amount = Field<TextEdit>(form, "currentAmountTextEdit");
            var adjust = Field<SimpleButton>(form, "adjustButton");
            Type(amount, "90");
            Click(adjust);
            // The amount box is disabled while the save runs and enabled again once the refusal
            // comes back.
            Until(() => amount.Enabled);
            // The refused amount is not kept as the jackpot's, so the typed one still differs from it.
            Assert.True(adjust.Enabled);
        });

        [Fact]
        public void AWindfallJackpotsAmountIsSavedWithACommentAndKeepsItsWindfallSettings() => UiThread.Run(() =>
        {
            var (server, explorer) = OpenJackpots();
            var form = Edit<WindfallJackpotForm>(explorer, "Windfall $1 jackpot");
            // The save button becomes enabled only after the form has loaded, so the test waits
            // for it before typing.
            Until(() => form.SaveButton.Enabled);
            Assert.Equal("Edit windfall settings", form.EditSettingsButton.Text);
            // An amount that is not a number is refused, not saved as the one before.
            Type(form.CurrentAmountTextEdit, "two");
            Click(form.SaveButton);
            Assert.True(form.SaveButton.Enabled);
            Type(form.CurrentAmountTextEdit, "300");
            form.CommentMemoEdit.Text = "Top up";
            Save(server, form, form.SaveButton);

            var again = Edit<WindfallJackpotForm>(explorer, "Windfall $1 jackpot");
            Until(() => again.SaveButton.Enabled);
            Assert.Equal("300", again.CurrentAmountTextEdit.Text);
            Assert.Equal("Edit windfall settings", again.EditSettingsButton.Text);
            // Nor does it stop the Close button.
            Type(again.CurrentAmountTextEdit, "two");
            Click(again.CloseButton);
            Assert.True(again.IsDisposed);
        });

        [Fact]
        public void AJackpotInUseIsNotDisabledAndTheMessageSaysWhereAnUnusedOneIsDisabledAndEnabledOnceConfirmed() => UiThread.Run(() =>
        {
            var (server, explorer) = OpenJackpots();
            // Two answers are queued: one for the confirmation and one for the message explaining
            // why the jackpot stays enabled.
            var shown = Dialogs.Answer("OK", "OK");
            Run(typeof(DisableJackpotAction), explorer, Row(explorer, "Hold'em bad beat"));
            Until(() => shown.Count == 2);
            Assert.Contains("Disable jackpot?", shown[0]);
            // The message lists what still uses the jackpot as counted by the server, here 2
            // active table groups, followed by what to close first.
            Assert.Contains("- 2 active table groups", shown[1]);
            Assert.Contains("Please close these table groups and tables first.", shown[1]);

            Dialogs.Answer("OK");
            Run(typeof(DisableJackpotAction), explorer, Row(explorer, "Gold rush"));
            // Status reloads the report on every poll, so Until sees the change once the server
            // has stored it.
            Until(() => Status(explorer, "Gold rush") == "jackpot-status-disabled");
            Dialogs.Answer("Cancel");
            Run(typeof(EnableJackpotAction), explorer, Row(explorer, "Gold rush"));
            // Cancelling the confirmation sends nothing, and the status stays disabled.
            Assert.Equal("jackpot-status-disabled", Status(explorer, "Gold rush"));
            Dialogs.Answer("OK");
            Run(typeof(EnableJackpotAction), explorer, Row(explorer, "Gold rush"));
            Until(() => Status(explorer, "Gold rush") == "jackpot-status-active");
        });

        [Fact]
        public void AnAdvertisementIsEditedFromItsRowWithItsImageKeptAndAnotherAddedFromTheTree() => UiThread.Run(() =>
        {
            var server = Wait(ReportsSession.LoginToOwnServer("casinoadmin"));
            var explorer = Wait(ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, "Casino", "Chat advertisements")));
            var form = EditAdvertisement(explorer);
            Type(Field<TextEdit>(form, "textEdit"), "Play Book of Gold tonight");
            Save(server, form, Field<SimpleButton>(form, "saveButton"));

            ReportsSession.Node(ServerExplorer.NAME, "Casino").TreeActions.OfType<AddAdvertisementsAction>().Single().Call(new ActionArgs(explorer, true));
            var add = Opened<AdvertisementsForm>();
            foreach (var button in new[] { "addButton", "loadImageButton" }.Select(name => Field<SimpleButton>(add, name)))
            {
                // Each button's screen rectangle, mapped back into the form, must lie inside the
                // form's client area; the button text names the failing one.
                Assert.True(add.ClientRectangle.Contains(add.RectangleToClient(button.RectangleToScreen(button.ClientRectangle))), button.Text);
            }

            var save = Field<SimpleButton>(add, "saveButton");
            Until(() => save.Enabled);
            Type(Field<TextEdit>(add, "textEdit"), "Poker tonight");
            Save(server, add, save);

            // Reloading before reading the rows picks up both saves.
            Wait(explorer.LoadReport());
            Assert.Equal(new[] { "Play Book of Gold tonight", "Poker tonight" }, explorer.Rows.Cast<AdvertisementReport>().Select(row => row.Text).OrderBy(text => text));
            // Opening the edited advertisement again waits for its stored image, which shows that
            // the text edit kept the image.
            EditAdvertisement(explorer);
        });

        /// <summary>
        /// Opens the editor from the row of the seed advertisement, once its stored image shows.
        /// </summary>
        private static AdvertisementsForm EditAdvertisement(BLControllerBase explorer)
        {
            // The seed advertisement is found by its Url, because its text was changed earlier in
            // the test.
            Run(typeof(EditAdvertisementAction), explorer, explorer.Rows.Cast<AdvertisementReport>().Single(row => row.Url == "casino/book-of-gold"));
            var form = Opened<AdvertisementsForm>();
            // The image loads after the form opens, so the test waits until the picture box shows
            // it.
            Until(() => Field<PictureBox>(form, "imageBox").Image != null);
            return form;
        }

        private static string Status(BLControllerBase explorer, string name)
        {
            Wait(explorer.LoadReport());
            // The selected status is a BLBaseGUID whose Value is the status key compared by the
            // tests.
            return ((BLBaseGUID)Row(explorer, name).Status.Selected).Value;
        }
    }
}
