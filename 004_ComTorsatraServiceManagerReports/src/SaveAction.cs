using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Saves objects edited in cards: through the saver registered for the object, or else by
    /// sending the object's transport to its server.
    /// </summary>
    public class SaveAction
    {
        private readonly Dictionary<object, Func<BLBase, Task<bool>>> savers = new Dictionary<object, Func<BLBase, Task<bool>>>();

        /// <summary>
        /// An editor with a save of its own registers it for the object it shows.
        /// </summary>
        public void RegisterSaver(object obj, Func<BLBase, Task<bool>> saver)
        {
            lock (savers)
            {
                savers[obj] = saver;
            }
        }

        public void UnRegisterSaver(object obj)
        {
            lock (savers)
            {
                savers.Remove(obj);
            }
        }

        /// <summary>
        /// True when the object was saved; a refusal of the server is shown and gives false.
        /// </summary>
        public async Task<bool> DoSave(BLBase obj)
        {
            Func<BLBase, Task<bool>> saver;
            lock (savers)
            {
                savers.TryGetValue(obj, out saver);
            }

            if (saver != null)
            {
                return await saver(obj);
            }

            AsyncCallEventArgs result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_OBJECT, obj.Server, new object[] { obj }, obj.GetType());
            if (!result.IsLoaded)
            {
                MessageHelper.ShowErrorMessage(result.LogicErrors.Count == 0
                    ? $"{obj} could not be saved."
                    : string.Join("\n", result.LogicErrors.Select(error => error.Code)));
            }

            return result.IsLoaded;
        }
    }
}
