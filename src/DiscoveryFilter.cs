using System;
using System.Collections.Generic;

namespace SharedRecipeFinderReborn {
internal static class DiscoveryFilter {
  // Include only recipe outputs the local player doesn't already know.
  // Mutates `seen`; returns whether this output should be included.
  internal static bool TryInclude(string name, ItemDrop.ItemData.ItemType type,
      Func<string, bool> isKnown, HashSet<string> seen) {
    if (string.IsNullOrEmpty(name)) return false;
    if (type != ItemDrop.ItemData.ItemType.Material && type != ItemDrop.ItemData.ItemType.Consumable) return false;

    // Known names short-circuit before Add, so they never enter seen; Add returns false for a
    // repeated name.
    return !isKnown(name) && seen.Add(name);
  }
}
}
