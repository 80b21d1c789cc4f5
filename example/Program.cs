// Does the host's part: the loader starts the plugin, then the game opens a container.
using System;
using System.Reflection;
using SharedRecipeFinderReborn;

// Runs the plugin once from the command line. Awake is invoked, and a container gets one item per
// argument. Its inventory screen is then opened, and the output prints the player's known names
// and the container's item count before OnDestroy.
var plugin = new Plugin();
Call(plugin, "Awake");
Player.m_localPlayer = new Player();
var container = new Container();
foreach (string name in args)
{
    container.GetInventory().GetAllItems().Add(
        new ItemDrop.ItemData { m_shared = new ItemDrop.ItemData.SharedData { m_name = name } });
}

new InventoryGui().Show(container, 0);
Console.WriteLine("Known: " + string.Join(", ", Player.m_localPlayer.m_knownItems));
Console.WriteLine(container.GetInventory().GetAllItems().Count + " items still in the container");
Call(plugin, "OnDestroy");

// Awake and OnDestroy are non-public instance methods, so they are looked up by name with these
// flags.
static void Call(Plugin plugin, string method) =>
    typeof(Plugin).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
