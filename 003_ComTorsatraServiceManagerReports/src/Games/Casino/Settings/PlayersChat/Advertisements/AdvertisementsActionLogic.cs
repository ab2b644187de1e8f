/*
 * Loads, tracks and saves a server's advertisements for the advertisement form. Both form and
 * logic share one AdvertisementsBean: the logic puts data and LoadImages and Save delegates into
 * it, and reports results back through the bean's OnLoad, OnLoadImages and OnSave callbacks.
 * Loading stores each advertisement twice: as the editable entry and as a clone keyed by Guid.
 * Save pairs each current entry with that clone, so the server gets both the new and the original
 * state. Image loads update the editable entry and its clone together.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    internal class AdvertisementsActionLogic
    {
        private readonly IServer server;
        private readonly AdvertisementsBean bean;
        private readonly BLBaseGUID advertisementId;

        /// <summary>
        /// Edit mode: after the chained constructor runs, the given id is stored so that
        /// LoadCompleted can preselect the matching advertisement.
        /// </summary>
        public AdvertisementsActionLogic(BLBaseGUID advertisementId, IServer server) : this(OperationType.Edit, server)
        {
            this.advertisementId = new BLBaseGUID(advertisementId);
        }

        public AdvertisementsActionLogic(IServer server) : this(OperationType.Create, server)
        {
        }

        private AdvertisementsActionLogic(OperationType operationType, IServer server)
        {
            this.server = server;
            // The faces list is the key set of the session cache's faces dictionary for this
            // server.
            bean = new AdvertisementsBean
            {
                OperationType = operationType,
                Faces = SessionDataCache.Instance[server].FacesDictionary.Keys,
                LoadImages = LoadImages,
                Save = Save
            };
        }

        public void Call()
        {
            var form = new AdvertisementsForm(bean);

            // The load starts asynchronously and the form is shown at once. Results reach the form
            // through bean.OnLoad when LoadCompleted runs.
            SimplifiedServiceCall
                .AsyncCall(MethodIdCM.GET_ADVERTISEMENTS, server, typeof(BLAdvertisementEditable), LoadCompleted);
            
                form.Show();
        }

        private void LoadCompleted(object sender, AsyncCallEventArgs eventArgs)
        {
            if (eventArgs.IsLoaded)
            {
                IReadOnlyList<object> advertisements = eventArgs.Objects;
                if (advertisements.Any())
                {
                    // Both collections are replaced, so reloading starts from the server's current
                    // list.
                    bean.InitialAdvertisements = new Dictionary<BLBaseGUID, BLAdvertisementEditable>(advertisements.Count);
                    bean.Advertisements = new List<BLAdvertisementEditable>(advertisements.Count);
                    foreach (BLAdvertisementEditable advertisement in advertisements)
                    {
                        bean.Advertisements.Add(advertisement);
                        // In create mode the id is null, so nothing is selected.
                        if (advertisementId != null && advertisementId.Equals(advertisement.Guid))
                        {
                            bean.SelectedAdvertisement = advertisement;
                        }

                        BLAdvertisementEditable clone = advertisement.Clone();
                        // The clone keyed by Guid is the baseline that Save compares against. Two
                        // advertisements with the same Guid make Dictionary.Add throw.
                        bean.InitialAdvertisements.Add(clone.Guid!, clone);
                    }
                }
                else
                {
                    bean.Advertisements = new List<BLAdvertisementEditable>();
                    bean.InitialAdvertisements = new Dictionary<BLBaseGUID, BLAdvertisementEditable>();
                }
            }

            // The callback runs on failure too and gets false, and in that case the bean's lists
            // are left untouched.
            bean.OnLoad?.Invoke(eventArgs.IsLoaded);
        }

        /// <summary>
        /// Called by the form through the bean, with the id of the advertisement whose images are
        /// needed.
        /// </summary>
        private void LoadImages(BLBaseGUID selectedAdvertisementId)
        {
            SimplifiedServiceCall.AsyncCall(MethodIdCM.GET_ADVERTISEMENT_IMAGES, server, new object[]{selectedAdvertisementId},
                typeof(BLAdvertisementImages), LoadAdvertisementImagesCompleted);
        }

        private void LoadAdvertisementImagesCompleted(object sender, AsyncCallEventArgs eventArgs)
        {
            BLAdvertisementEditable selectedAdvertisement = null!;
            if (eventArgs.IsLoaded)
            {
                BLAdvertisementImages advertisementImages = 
                    eventArgs.Objects.Cast<BLAdvertisementImages>().First();
                BLBaseGUID imageId = advertisementImages.Guid!;
                // Both lookups need the returned Guid to be among the loaded advertisements: First
                // throws when it is not in the list, and the indexer throws when it is not in the
                // dictionary.
                selectedAdvertisement = bean.Advertisements.First(item => item.Guid!.Equals(imageId));
                selectedAdvertisement.Image = advertisementImages.Image;
                selectedAdvertisement.PreviewImage = advertisementImages.PreviewImage;

                // The clone gets the same images so Save does not treat freshly loaded images as
                // edits.
                BLAdvertisementEditable initialAdvertisement = bean.InitialAdvertisements[imageId];
                initialAdvertisement.Image = advertisementImages.Image;
                initialAdvertisement.PreviewImage = advertisementImages.PreviewImage;
            }
            
            // On failure the callback gets false and no loaded advertisement, so receivers should
            // check the flag first.
            bean.OnLoadImages?.Invoke(eventArgs.IsLoaded, selectedAdvertisement!);
        }

        private void Save()
        {
            var advertisementArgs = new List<BLAdvertisementArgs>(bean.Advertisements.Count);
            foreach (BLAdvertisementEditable item in bean.Advertisements)
            {
                BLAdvertisementEditable? originItem = null;
                // An entry with no Guid, or one not in the loaded baseline, gets a null origin.
                // This marks it as added since the load.
                if (item.Guid != null && bean.InitialAdvertisements.ContainsKey(item.Guid))
                {
                    originItem = bean.InitialAdvertisements[item.Guid];
                }
                advertisementArgs.Add(new BLAdvertisementArgs(item, originItem));
            }
            var param = new TSetAdvertisementArgs
            {
                advertisements = TLConverter.PrepareBizObjectListToTransportArray<TAdvertisement, BLAdvertisementArgs>(advertisementArgs)
            };
            // The answer arrives in SaveCompleted, which reports through bean.OnSave.
            SimplifiedServiceCall
                .AsyncCall(MethodIdCM.SET_ADVERTISEMENTS, server, new object[]{param}, typeof(BLAdvertisement), SaveCompleted);
        }

        private void SaveCompleted(object sender, AsyncCallEventArgs eventArgs)
        {
            // The save result is reported before any logic errors are shown, and the errors are
            // shown whenever there are any, whatever IsLoaded says.
            bean.OnSave?.Invoke(eventArgs.IsLoaded);
            if (eventArgs.LogicErrors.Any())
            {
                GUIUtils.ShowLogicErrorMessages(eventArgs.LogicErrors);
            }
        }
    }
}
