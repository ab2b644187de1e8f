/*
 * Named rake structure entity. The constructor rejects a blank name and a null or empty items
 * list, and copies the items into a new list, so Items never reflects later changes to the
 * caller's collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure {
  internal class BLRakeStructure : Entity {
    private readonly List<BLRakeSettings> items;

    public BLRakeStructure (string name, IReadOnlyList<BLRakeSettings> items, BLBaseGUID id) : base (id) {
      if (string.IsNullOrWhiteSpace (name)) throw new ArgumentException (nameof(name));
      Name = name;

      if (items == null || !items.Any ()) throw new ArgumentException (nameof(items));
      this.items = items.ToList ();
    }

    public string Name { get; }

    public IReadOnlyList<BLRakeSettings> Items => items;
  }
}
