/*
 * Tests the reports base layer: report rows with their transports, explorer creation, report
 * loading through a filter, saving, default actions on double-click, permissions, features and
 * multi-selection state. The static constructor binds a GameServer channel, adds a "testRows"
 * report and registers the explorer and both nodes before starting two logins that every test
 * awaits. As a result the tests share the server's stored rows, both sessions, the static rowsNode
 * and the static RecordingAction.Executed list. They keep apart by unique name prefixes, by
 * clearing that list and by resetting what they change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.ReportsBase
{
    [Serializable]
    public class TTestRow : TBaseTransportObject
    {
        /// <summary>
        /// Null for a row made with the public constructor. It is set only from a transport read
        /// back from the server.
        /// </summary>
        public TGuid guid;

        public string name;

        public bool deleted;
    }

    [Serializable]
    public class TTestRowFilter : TBaseTransportObject
    {
        public string name;
    }

    /// <summary>
    /// A report row as the reports define them: built from its transport, saved as its transport.
    /// </summary>
    internal class TestRow : BLBase, IReportObject, ITransportable
    {
        private readonly TGuid guid;

        public TestRow(IServer server, string name, bool deleted = false)
            : base(server)
        {
            Name = name;
            // A deleted row is what the double-click and multi-selection tests use to see actions
            // disabled.
            StatusState = deleted ? ObjectStatus.Deleted : ObjectStatus.Normal;
        }

        protected TestRow(TTestRow transport, IServer server)
            : this(server, transport.name, transport.deleted)
        {
            guid = transport.guid;
        }

        [DisplayText("Name")]
        public string Name { get; set; }

        public string GuidString => guid?.value;

        public string GetCaption() => Name;

        public string[] GetCommonTopProperties() => new string[0];

        public string[] GetOrderProperties() => new string[0];

        public string[] GetCommonBottomProperties() => new string[0];

        /// <summary>
        /// Sends the guid read from the transport, or null for a new row, and turns the status back
        /// into the deleted flag.
        /// </summary>
        public object GetTransport() => new TTestRow { guid = guid, name = Name, deleted = StatusState == ObjectStatus.Deleted };
    }

    internal class TestRowFilter : BLBaseFilter, ITransportable
    {
        /// <summary>
        /// The server argument is not kept. The filter holds only the Name that GetTransport sends.
        /// </summary>
        protected TestRowFilter(IServer server)
        {
        }

        public string Name { get; set; }

        /// <summary>
        /// The load test expects this name to match rows by a case-insensitive prefix, since "-ALP"
        /// finds only "-alpha".
        /// </summary>
        public object GetTransport() => new TTestRowFilter { name = Name };
    }

    /// <summary>
    /// GENERAL passes even with no server. TICKETS and SHORT_ID pass only once AddFeature has
    /// granted them.
    /// </summary>
    internal enum TestFeatureKeys
    {
        GENERAL,
        TICKETS,
        SHORT_ID
    }

    /// <summary>
    /// A default action that records the rows it ran on.
    /// </summary>
    internal class RecordingAction : SingleSelectionAction
    {
        /// <summary>
        /// Static, so it is shared by every RecordingAction and by SpecialRecordingAction. The
        /// double-click helper clears it before each call.
        /// </summary>
        public static readonly List<BLBase> Executed = new List<BLBase>();

        public override string GetCaption() => "Edit";

        /// <summary>
        /// The admin login holds this permission, so the action can run.
        /// </summary>
        protected override string Permission => "Edit news";

        protected override void Execute(BLBase selectedObject) => Executed.Add(selectedObject);
    }

    /// <summary>
    /// Identical to RecordingAction except for a permission the admin does not hold, so it never
    /// records anything.
    /// </summary>
    internal class UngrantedAction : RecordingAction
    {
        protected override string Permission => "Not granted";
    }

    internal class SpecialRecordingAction : SpecialAction
    {
        public override string GetCaption() => "Special";

        /// <summary>
        /// This permission is not granted, yet the action still runs. That shows special actions
        /// skip the permission check.
        /// </summary>
        protected override string Permission => "Not granted";

        /// <summary>
        /// Records every selected row, not just one.
        /// </summary>
        protected override void Execute(ActionArgs args) => RecordingAction.Executed.AddRange(args.Controller.SelectedObjects);
    }

    internal class TestMultiAction : MultiSelectionReportAction
    {
        /// <summary>
        /// Lets a test make CheckState refuse, to show that the subclass's veto disables the
        /// action.
        /// </summary>
        public bool Allowed = true;

        public override string GetCaption() => "Multi";

        protected override bool CheckState(IList<BLBase> selectedObjects) => Allowed;

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
        }
    }

    /// <summary>
    /// A bare IController that exposes only the selected objects and returns null for everything
    /// else. That is all CheckActionState needs here.
    /// </summary>
    internal class Selection : IController
    {
        public IReadOnlyList<BLBase> SelectedObjects { get; set; } = new BLBase[0];

        public bool IsRootObject(ILinkValue value) => false;

        public object CurrentNode => null;

        public IServer CurrentServer => null;

        public IReportContext CurrentReportContext => null;

        public ILinksManager LinksManager => null;

        public object GetRootObject() => null;
    }

    public class ReportsBaseTests
    {
        private const string Url = "http://reports.test/";

        private static readonly GameServer gameServer = new GameServer();

        private static readonly BLReportNode rowsNode = new BLReportNode("Rows", typeof(TestRow), typeof(TestRowFilter));

        /// <summary>
        /// The tickets node needs the TICKETS feature, which no server has when the explorer is
        /// built.
        /// </summary>
        private static readonly BLReportNode ticketsNode = new BLReportNode("Tickets")
        {
            Features = new FeaturesSet(FeatureOperator.And, new Feature(TestFeatureKeys.TICKETS))
        };

        /// <summary>
        /// Each login is started once in the static constructor and awaited by every test, so all
        /// tests share these two sessions.
        /// </summary>
        private static readonly Task<ServerConnect> admin;

        private static readonly Task<ServerConnect> siteAdmin;

        static ReportsBaseTests()
        {
            // Order matters: the channel and the report must exist before the logins, and the
            // nodes must be registered before any explorer is created.
            ServerManager.Instance.SetChannel(Url, gameServer);
            gameServer.AddReport<TTestRowFilter, TTestRow>("testRows");
            // As the start registers the default explorer; the reports' registrators add the nodes.
            ControllersManager.Instance.RegisterController(ServerExplorer.NAME, typeof(ServerExplorer), true);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, rowsNode);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, ticketsNode);
            admin = ServerManager.Instance.Login(Url, "admin", "admin");
            siteAdmin = ServerManager.Instance.Login(Url, "siteadmin", "siteadmin");
        }

        /// <summary>
        /// Saves rows the way a card does, then opens the report in a new default explorer.
        /// </summary>
        private static async Task<ServerExplorer> OpenRows(ServerConnect server, params TestRow[] rows)
        {
            // Each row is saved through the object manager, and the test fails at once if a save
            // returns false.
            foreach (var row in rows)
            {
                Assert.True(await DefaultOpenObjectManager.Instance.SaveObject(row));
            }

            ControllersManager.Instance.NewDefaultController();
            // The new explorer is taken to be the last controller in the form manager's list.
            var explorer = (ServerExplorer)FormManager.Instance.Controllers.Last();
            // Opening the node sets CurrentFilter, which the callers cast to TestRowFilter.
            await explorer.OpenNode(server, rowsNode);
            return explorer;
        }

        [Fact]
        public async Task DefaultExplorerIsCreatedFromItsRegistrationWithTheServersTrees()
        {
            var server = await admin;
            // Records the splash position so the test can check that creating the controller
            // advances it by exactly one step.
            var steps = Splash.Position;

            ControllersManager.Instance.NewDefaultController();

            var explorer = Assert.IsType<ServerExplorer>(FormManager.Instance.Controllers.Last());
            Assert.Equal(steps + 1, Splash.Position);
            Assert.Contains(server, explorer.Servers);
            // The tickets node needs a feature that the stand-in grants no server.
            Assert.Empty(server.Features);
            // The areas' registrators may add their own nodes beside these.
            Assert.Contains(rowsNode, explorer.GetNodes(server));
            // The tickets node is left out because the server's feature set is empty.
            Assert.DoesNotContain(ticketsNode, explorer.GetNodes(server));
        }

        [Fact]
        public async Task ReportLoadsItsRowsThroughItsFilterAndACardSaveKeepsTheRow()
        {
            var server = await admin;
            // A prefix unique to each run keeps rows saved by other tests on the shared server out
            // of this filter.
            var prefix = Guid.NewGuid().ToString("N");
            var explorer = await OpenRows(server, new TestRow(server, prefix + "-alpha"), new TestRow(server, prefix + "-beta"));

            ((TestRowFilter)explorer.CurrentFilter).Name = prefix + "-ALP";
            await explorer.LoadReport();
            var alpha = (TestRow)Assert.Single(explorer.Rows);
            Assert.Equal(prefix + "-alpha", alpha.Name);
            Assert.NotNull(alpha.GuidString);

            // The saved row replaces the stored one with its guid; the report shows the change.
            alpha.Name = prefix + "-alpha2";
            Assert.True(await ActionManager.Instance.SaveAction.DoSave(alpha));
            ((TestRowFilter)explorer.CurrentFilter).Name = prefix;
            await explorer.LoadReport();
            // After the save, the report shows the renamed row in place of the original, next to
            // beta.
            Assert.Equal(new[] { prefix + "-alpha2", prefix + "-beta" }, explorer.Rows.Select(row => ((TestRow)row).Name));

            // A registered saver saves instead of the server until it is unregistered.
            var saved = new List<BLBase>();
            // The saver returns false, so DoSave reports false and nothing reaches the server.
            // Once it is unregistered, saving succeeds again, and the saver has seen alpha exactly
            // once.
            ActionManager.Instance.SaveAction.RegisterSaver(alpha, obj => { saved.Add(obj); return Task.FromResult(false); });
            Assert.False(await ActionManager.Instance.SaveAction.DoSave(alpha));
            ActionManager.Instance.SaveAction.UnRegisterSaver(alpha);
            Assert.True(await ActionManager.Instance.SaveAction.DoSave(alpha));
            Assert.Equal(new BLBase[] { alpha }, saved);
        }

        [Fact]
        public async Task DoubleClickRunsThePermittedDefaultActionElseOpensCardsWhereAllowed()
        {
            var server = await admin;
            var prefix = Guid.NewGuid().ToString("N");
            var explorer = await OpenRows(server, new TestRow(server, prefix + "-a"), new TestRow(server, prefix + "-b"), new TestRow(server, prefix + "-gone", true));
            ((TestRowFilter)explorer.CurrentFilter).Name = prefix;
            await explorer.LoadReport();
            // Cards would open in WPF windows: the report does not allow them, so a fallback does nothing.
            rowsNode.IsOpenCardAllowed = false;

            // Sets the node's default action, selects rows by index and clears the log, so each
            // assertion sees only this call.
            void DoubleClick(Type defaultAction, params int[] rows)
            {
                rowsNode.DefaultActionType = defaultAction;
                explorer.SetSelectedObjects(rows.Select(row => explorer.Rows[row]).ToList());
                RecordingAction.Executed.Clear();
                explorer.ReportData.CallDefaultAction(explorer.SelectedObjects);
            }

            DoubleClick(typeof(RecordingAction), 0);
            Assert.Equal(explorer.SelectedObjects, RecordingAction.Executed);

            // Two rows disable a single-selection action; a deleted row, no permission or no
            // default action stop it too.
            DoubleClick(typeof(RecordingAction), 0, 1);
            Assert.Empty(RecordingAction.Executed);
            // Row 2 is the row saved with the deleted flag.
            DoubleClick(typeof(RecordingAction), 2);
            Assert.Empty(RecordingAction.Executed);
            DoubleClick(typeof(UngrantedAction), 0);
            Assert.Empty(RecordingAction.Executed);
            DoubleClick(null, 0);
            Assert.Empty(RecordingAction.Executed);

            // A special action runs without the permission check.
            DoubleClick(typeof(SpecialRecordingAction), 0, 1);
            // Both rows are recorded, even with two selected and no permission granted.
            Assert.Equal(2, RecordingAction.Executed.Count);
            // The context reads the static node's flag live. Setting it back to true restores it
            // for the other tests.
            Assert.False(explorer.CurrentReportContext.IsOpenCardAllowed);
            rowsNode.IsOpenCardAllowed = true;
            Assert.True(explorer.CurrentReportContext.IsOpenCardAllowed);
        }

        [Fact]
        public async Task PermissionsAreTheAdministratorsFromTheServer()
        {
            var server = await admin;
            var site = await siteAdmin;

            // The admin has "Create medal" and the site admin does not.
            Assert.True(PermissionsUtils.Check("Create medal", server));
            Assert.False(PermissionsUtils.Check("Create medal", site));
            // Any of the permissions of a PermissionsInfo is enough; none required passes.
            Assert.True(PermissionsUtils.Check(new PermissionsInfo("Create medal", "Edit news"), site));
            Assert.True(PermissionsUtils.Check(new PermissionsInfo(), site));
            // A null permission passes.
            Assert.True(PermissionsUtils.Check((string)null, site));
        }

        [Fact]
        public async Task FeatureManagerChecksKeysFacesVisibilityAndSets()
        {
            // Own logins, so that no other test sees these features.
            var server = await ServerManager.Instance.Login(Url, "admin", "admin");
            var site = await ServerManager.Instance.Login(Url, "siteadmin", "siteadmin");
            var features = FeatureManager.Instance;
            var tickets = new Feature(TestFeatureKeys.TICKETS);
            var shortId = new Feature(TestFeatureKeys.SHORT_ID);

            // GENERAL passes even with a null server.
            Assert.True(features.HasFeature(new Feature(TestFeatureKeys.GENERAL), null));
            Assert.False(features.HasFeature(tickets, server));
            // A Feature built with false holds only while the feature is absent, as this line and
            // the check after AddFeature show.
            Assert.True(features.HasFeature(new Feature(TestFeatureKeys.TICKETS, false), server));

            // TICKETS is granted to the admin with no faces and to the site admin with the face
            // "demo".
            features.AddFeature(TestFeatureKeys.TICKETS, new BLFeatureConfigItem("TICKETS", null), server);
            features.AddFeature(TestFeatureKeys.TICKETS, new BLFeatureConfigItem("TICKETS", new[] { "demo" }), site);
            features.AddFeature(TestFeatureKeys.SHORT_ID, new BLFeatureConfigItem("SHORT_ID", new[] { "other" }), server);
            features.AddFeature(TestFeatureKeys.SHORT_ID, new BLFeatureConfigItem("SHORT_ID", new[] { "other" }), site);
            // Adding the same key twice for the same server throws.
            Assert.Throws<TorsatraException>(() => features.AddFeature(TestFeatureKeys.TICKETS, new BLFeatureConfigItem("TICKETS", null), server));

            // Faces: a faces administrator needs a face of the feature; a requested face must be listed.
            Assert.True(features.HasFeature(tickets, server));
            Assert.True(features.HasFeature(tickets, site));
            Assert.True(features.HasFeature(shortId, server));
            Assert.False(features.HasFeature(shortId, site));
            // SHORT_ID lists only the face "other", so asking for "demo" fails.
            Assert.False(features.HasFeature(shortId, server, "demo"));
            Assert.False(features.HasFeature(new Feature(TestFeatureKeys.TICKETS, false), server));

            var and = new FeaturesSet(FeatureOperator.And, tickets, shortId);
            var or = new FeaturesSet(FeatureOperator.Or, tickets, shortId);
            Assert.False(features.HasFeatures(and, site));
            Assert.True(features.HasFeatures(or, site));
            // An And over an Or that holds and an empty Or passes, so an empty set does not block.
            Assert.True(features.HasFeatures(new FeaturesSet(FeatureOperator.And, new Feature[0], new[] { or, new FeaturesSet(FeatureOperator.Or) }), site));
            // An Or whose only member is the failing And fails.
            Assert.False(features.HasFeatures(new FeaturesSet(FeatureOperator.Or, new Feature[0], new[] { and }), site));

            // Reset clears a server's features. The site admin is reset too, so the shared
            // FeatureManager is left clean.
            features.Reset(server);
            Assert.Empty(features.GetServerFeatures(server));
            features.Reset(site);
        }

        [Fact]
        public void MultiSelectionActionNeedsRowsNotDeletedFromOneServer()
        {
            // Servers with no connection, which differ only by name. Rows on different servers
            // must not share a multi-selection.
            var one = new TestServerConnectless("one");
            var two = new TestServerConnectless("two");
            var action = new TestMultiAction();
            var selection = new Selection();
            var args = new ActionArgs(selection, false);

            // Replaces the selection and returns the state the action computes for it.
            ActionState StateOf(params BLBase[] rows)
            {
                selection.SelectedObjects = rows;
                return action.CheckActionState(args);
            }

            // No rows, a deleted row or rows from two servers each disable the action. Two live
            // rows on one server enable it, unless CheckState refuses.
            Assert.Equal(ActionState.Disabled, StateOf());
            Assert.Equal(ActionState.Disabled, StateOf(new TestRow(one, "a"), new TestRow(one, "b", true)));
            Assert.Equal(ActionState.Disabled, StateOf(new TestRow(one, "a"), new TestRow(two, "b")));
            Assert.Equal(ActionState.Normal, StateOf(new TestRow(one, "a"), new TestRow(one, "b")));
            action.Allowed = false;
            Assert.Equal(ActionState.Disabled, StateOf(new TestRow(one, "a")));
        }

        private class TestServerConnectless : IServer
        {
            public TestServerConnectless(string name)
            {
                ServerName = name;
            }

            public string ServerName { get; }

            public string Url => "http://" + ServerName + ".test/";
        }
    }
}
