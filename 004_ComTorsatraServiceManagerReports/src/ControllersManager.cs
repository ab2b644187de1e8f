/*
 * Maps explorer names to controller types and creates controllers from that map by reflection.
 * Types must be registered first, and one explorer can be marked as the default. NewControllers
 * creates one controller per requested explorer, advances the splash by one step for each, adds
 * the controller to FormManager and loads it with that explorer's GUID list. NewDefaultController
 * does the same for the default explorer with a null list, so a default must already be registered
 * when it is called.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI;

namespace Com.Torsatra.ServiceManager.ReportsBase 
{
    public class ControllersManager
    {
        private readonly IDictionary<string, Type> controllerList = new Dictionary<string, Type>();

        private static ControllersManager instance;

        /// <summary>
        /// Guards the lazy creation in Instance. The second null check inside the lock stops two
        /// threads that both saw null from each creating an instance.
        /// </summary>
        private static readonly object mutex = new object();

        public static ControllersManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (mutex)
                    {
                        if (instance == null)
                        {
                            instance = new ControllersManager();
                        }
                    }
                }

                return instance;
            }
        }

        private string defaultExplorer;

        public void RegisterController(string explorer, Type controller, bool isDefault)
        {
            // A later registration with isDefault true replaces the earlier default.
            if (isDefault)
                defaultExplorer = explorer;
            RegisterController(explorer, controller);
        }

        public void RegisterController(string explorer, Type controller)
        {
            // Dictionary.Add throws if the explorer name is already registered, so each name maps
            // to exactly one type.
            controllerList.Add(explorer, controller);
        }

        public void NewDefaultController()
        {
            Dictionary<string, BLGUIDList> explorers = new Dictionary<string, BLGUIDList>();
            explorers.Add(defaultExplorer, null);
            NewControllers(explorers);
        }

        public void NewControllers(IReadOnlyDictionary<string, BLGUIDList> explorers)
        {
            foreach (KeyValuePair<string, BLGUIDList> explorer in explorers)
            {
                // CreateInstance with an empty argument array calls the parameterless constructor,
                // public or not. An explorer key that was never registered throws
                // KeyNotFoundException. A created object that is not a BLControllerBase becomes
                // null through the as cast.
                BLControllerBase newController =
                    controllerList[explorer.Key].InvokeMember(null,
                                                              System.Reflection.BindingFlags.DeclaredOnly |
                                                              System.Reflection.BindingFlags.Public |
                                                              System.Reflection.BindingFlags.NonPublic |
                                                              System.Reflection.BindingFlags.Instance |
                                                              System.Reflection.BindingFlags.CreateInstance, null,
                                                              null, new Object[0]) as BLControllerBase;

                // The splash step is taken even when the created object is not a controller and is
                // then skipped.
                Splash.DoStep(1);

                if (newController != null)
                {
                    FormManager.Instance.AddController(newController);
                    newController.Load(explorer.Value);
                }
            }
        }
    }
}
