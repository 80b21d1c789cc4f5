// Stand-in for the game's own classes: only the members that src/ calls.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Show has an empty body here, while in the game it opens the inventory screen with the container.
/// </summary>
public class InventoryGui
{
    // Not inlined, so the plugin's postfix always takes.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Show(Container container, int activeGroup) { }
}

public class Container
{
    private readonly Inventory m_inventory = new Inventory();

    public Inventory GetInventory() => m_inventory;
}

public class Inventory
{
    private readonly List<ItemDrop.ItemData> m_items = new List<ItemDrop.ItemData>();

    public List<ItemDrop.ItemData> GetAllItems() => m_items;
}

public class Player
{
    public static Player m_localPlayer;
    public readonly HashSet<string> m_knownItems = new HashSet<string>();

    public void AddKnownItem(ItemDrop.ItemData item) { m_knownItems.Add(item.m_shared.m_name); }
}

public class ItemDrop
{
    public class ItemData
    {
        public SharedData m_shared;

        public class SharedData
        {
            public string m_name;
        }

        public enum ItemType { Material, Consumable }
    }
}
