/*
 * Marks every item in a container as known to the local player whenever the inventory GUI shows
 * that container, without moving its contents. Awake binds an "Enabled" switch and stores the
 * logger in statics, then applies all Harmony patches in this assembly. The static postfix reads
 * both statics, so it relies on Awake having run first. A failed patch install is rolled back and
 * logged as an error, while a failed discovery pass is logged as a warning.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace SharedRecipeFinderReborn
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    [BepInProcess("valheim.exe")]
    [BepInIncompatibility("solrafen.sharedrecipefinder.plugin")]
    public sealed class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "rallaro.sharedrecipefinderreborn";
        public const string PluginName = "SharedRecipeFinderReborn";
        public const string PluginVersion = "1.0.1";

        /// <summary>
        /// Static so the static patch class can read it; it stays null until Awake binds it, and
        /// the postfix treats null as disabled.
        /// </summary>
        private static ConfigEntry<bool> _enabled;
        private static ManualLogSource _log;
        private Harmony _harmony;

        private void Awake()
        {
            _log = Logger;
            _enabled = Config.Bind(
                "General",
                "Enabled",
                true,
                "Discover items and unlock recipes when opening a container, without taking its contents.");

            // The plugin GUID is the Harmony id that UnpatchSelf uses to pick out this plugin's
            // patches.
            _harmony = new Harmony(PluginGuid);
            try
            {
                _harmony.PatchAll(typeof(Plugin).Assembly);
                Logger.LogInfo(PluginVersion + ": container recipe discovery enabled.");
            }
            catch (System.Exception ex)
            {
                // Roll back only this plugin's own patches.
                _harmony.UnpatchSelf();
                Logger.LogError("Could not install container discovery patch: " + ex);
            }
        }

        private void OnDestroy()
        {
            // Null-conditional because Awake may not have created the Harmony instance.
            _harmony?.UnpatchSelf();
        }

        /// <summary>
        /// Runs after the container inventory is shown and marks each item in the
        /// container as known to the local player. Nothing is moved or consumed.
        /// </summary>
        [HarmonyPatch(typeof(InventoryGui), "Show", new[] { typeof(Container), typeof(int) })]
        internal static class InventoryShowPatch
        {
            [HarmonyPostfix]
            private static void Postfix(Container __0)
            {
                if (_enabled == null || !_enabled.Value || __0 == null)
                {
                    return;
                }

                Player local = Player.m_localPlayer;
                if (local == null)
                {
                    return;
                }

                try
                {
                    Inventory container = __0.GetInventory();
                    if (container == null)
                    {
                        return;
                    }

                    foreach (ItemDrop.ItemData item in container.GetAllItems())
                    {
                        // Skips null items and items without shared data before calling
                        // AddKnownItem.
                        if (item?.m_shared == null)
                        {
                            continue;
                        }

                        local.AddKnownItem(item);
                    }
                }
                catch (System.Exception ex)
                {
                    // Catching here keeps a discovery error from escaping the postfix into the
                    // Show call.
                    _log.LogWarning("Container discovery failed: " + ex);
                }
            }
        }
    }
}
