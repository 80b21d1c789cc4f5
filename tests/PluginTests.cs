/*
 * Tests the plugin the way the host drives it. Start runs the non-public Awake by reflection and
 * sets a fresh local player. Open fills a container and shows it through InventoryGui.Show. The
 * tests then check the names the player has learned: named items should be known, items without
 * shared data skipped, nothing removed from the container, and nothing learned when the config
 * disables the plugin or after OnDestroy.
 */
using System.IO;
using System.Reflection;
using SharedRecipeFinderReborn;
using Xunit;

// One class: Harmony's patches and the plugin's statics are process-wide.
public class PluginTests
{
    /// <summary>
    /// If no non-public instance method has this name, GetMethod gives null and the call throws a
    /// NullReferenceException.
    /// </summary>
    private static void Call(Plugin plugin, string method) =>
        typeof(Plugin).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);

    private static Plugin Start()
    {
        var plugin = new Plugin();
        Call(plugin, "Awake");
        Player.m_localPlayer = new Player();
        return plugin;
    }

    // Opens a container as the game does; a null name is an item with no shared data.
    private static Container Open(params string[] names)
    {
        var container = new Container();
        foreach (string name in names)
        {
            container.GetInventory().GetAllItems().Add(new ItemDrop.ItemData
            {
                m_shared = name == null ? null : new ItemDrop.ItemData.SharedData { m_name = name },
            });
        }
        new InventoryGui().Show(container, 0);
        return container;
    }

    [Fact]
    public void OpeningTeachesEachItemAndMovesNone()
    {
        Plugin plugin = Start();
        Container container = Open("Wood", null, "Stone");
        Call(plugin, "OnDestroy");
        Assert.Equal(new[] { "Wood", "Stone" }, Player.m_localPlayer.m_knownItems);
        // The count is 3 because the item with null shared data stays as well, so showing the
        // container removed nothing.
        Assert.Equal(3, container.GetInventory().GetAllItems().Count);
    }

    [Fact]
    public void DisabledSettingTeachesNothing()
    {
        // This is the same path the BaseUnityPlugin stub builds from the plugin's GUID, so the
        // Bind calls in Awake read it.
        string path = Path.Combine("BepInEx", "config", Plugin.PluginGuid + ".cfg");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "[General]\nEnabled = false\n");
        Plugin plugin = Start();
        // The stub reads the file only while Awake binds, so deleting it here changes nothing for
        // this plugin and leaves later tests on their defaults.
        File.Delete(path);
        Open("Wood");
        Call(plugin, "OnDestroy");
        Assert.Empty(Player.m_localPlayer.m_knownItems);
    }

    [Fact]
    public void DestroyedPluginTeachesNothing()
    {
        // OnDestroy runs before any container is opened, so the fresh player set by Start has to
        // stay empty.
        Call(Start(), "OnDestroy");
        Open("Wood");
        Assert.Empty(Player.m_localPlayer.m_knownItems);
    }
}
