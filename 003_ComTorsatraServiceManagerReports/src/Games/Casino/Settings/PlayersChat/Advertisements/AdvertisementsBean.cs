/*
 * Holds the state and callbacks for editing advertisements: operation type, face strings, the
 * advertisements before and during editing, the selection, and load, image and save delegates.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    class AdvertisementsBean
    {
        public OperationType OperationType { get; set; }

        /// <summary>
        /// The null! initializer only silences nullable warnings, so this and every other reference
        /// property stays null until it is assigned.
        /// </summary>
        public ICollection<string> Faces { get; set; } = null!;

        /// <summary>
        /// Keyed by BLBaseGUID, unlike the Advertisements list.
        /// </summary>
        public IDictionary<BLBaseGUID, BLAdvertisementEditable> InitialAdvertisements { get; set; } = null!;

        public List<BLAdvertisementEditable> Advertisements { get; set; } = null!;

        public BLAdvertisementEditable SelectedAdvertisement { get; set; } = null!;

        public BoolHandler OnLoad { get; set; } = null!;
        public Action<BLBaseGUID> LoadImages { get; set; } = null!;
        /// <summary>
        /// Takes a flag and a BLAdvertisementEditable.
        /// </summary>
        public Action<bool, BLAdvertisementEditable> OnLoadImages { get; set; } = null!;

        public SimpleHandler Save { get; set; } = null!;
        public BoolHandler OnSave { get; set; } = null!;
    }
}
