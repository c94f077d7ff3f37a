// Starts the plug-in in the host's part and prints what a player would see.
// Usage: dotnet run --project example [-- Language]   (English by default, or Japanese)
using System;
using System.Linq;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace MelriVex.Example
{
    /// <summary>
    /// Program.cs runs three host steps in a fixed order. Load comes first because Jotunn.Main's
    /// Awake replaces PrefabManager.Instance and the other managers. If AnnouncePrefabs ran
    /// earlier, the game prefabs would land in a manager that is then thrown away.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With no command-line argument, FirstOrDefault gives null, so the language falls back
            // to "English".
            MelriVexPlugin plugin = Host.Load(args.FirstOrDefault() ?? "English");
            Host.AnnouncePrefabs();
            // The tool is null when no item of the tool's prefab name was added. Otherwise
            // SetPlaceMode runs UpdateAvailable on its table, which fills the per-category lists
            // that the tab counts below read.
            CustomItem tool = Host.EquipTool();

            Console.WriteLine();
            Console.WriteLine("== What the player sees ==");
            if (tool == null)
            {
                Console.WriteLine("Tool: none (EnableClutterTool is off)");
            }
            else
            {
                ItemDrop.ItemData.SharedData shared = tool.ItemPrefab.GetComponent<ItemDrop>().m_itemData.m_shared;
                Console.WriteLine($"Tool: {tool.ItemPrefab.name} \"{Localize(shared.m_name)}\" - {Localize(shared.m_description)}");
                Console.WriteLine($"  piece table: {shared.m_buildPieces.name}");
            }

            // When no table of this name was added, the whole listing below is skipped.
            PieceTable table = PieceManager.Instance.GetPieceTable(MelriVexPlugin.PIECE_TABLE_NAME);
            if (table != null)
            {
                Console.WriteLine($"Pieces on {table.name}: {table.m_pieces.Count}");
                // m_availablePiecesByCategory stays empty until SetPlaceMode runs, so without a
                // tool the indexing below would fail.
                if (tool == null)
                {
                    Console.WriteLine("Tabs: none, the tool is not equipped");
                }
                else
                {
                    Console.WriteLine("Tabs:");
                    // Tabs are matched to the table's categories by position: HUD tab i is printed
                    // as the tab of m_categories[i].
                    for (int i = 0; i < table.m_categories.Count; i++)
                    {
                        GameObject tab = Hud.instance.m_pieceCategoryTabs[i];
                        int count = table.m_availablePiecesByCategory[(int)table.m_categories[i]].Count;
                        // Passing true finds the label even on a hidden tab, whose children an
                        // activeInHierarchy check would otherwise skip.
                        Console.WriteLine($"  {tab.GetComponentInChildren<TMPro.TMP_Text>(true).text}: {count} pieces{(tab.activeSelf ? "" : " (hidden)")}");
                    }
                    // This prints True when every tab past the table's categories is inactive, and
                    // also when no tabs remain.
                    Console.WriteLine($"  other tabs hidden: {Hud.instance.m_pieceCategoryTabs.Skip(table.m_categories.Count).All(tab => !tab.activeSelf)}");
                }

                Console.WriteLine("Some pieces:");
                foreach (string name in new[] { "DollDverger", "DollDvergerBig", "HobbyDiscoball", "FoodMikan", "GardenKinmokusei" })
                {
                    // The ?. makes an unknown prefab name, or a prefab without a Piece, print
                    // nothing.
                    Piece piece = PrefabManager.Instance.GetPrefab(name)?.GetComponent<Piece>();
                    if (piece != null)
                        Console.WriteLine($"  {name} (scale {piece.transform.localScale}): {Localize(piece.m_name)} - {Localize(piece.m_description)}");
                }

                foreach (string name in new[] { "OtherLocker", "OtherLockerBig" })
                {
                    GameObject locker = PrefabManager.Instance.GetPrefab(name);
                    Container container = locker?.GetComponent<Container>();
                    if (container != null)
                        Console.WriteLine($"Locker {name} \"{Localize(locker.GetComponent<Piece>().m_name)}\": {container.m_width}x{container.m_height} slots, scale {locker.transform.localScale}");
                }

                GameObject bed = PrefabManager.Instance.GetPrefab("OtherTatamiBed");
                if (bed != null)
                {
                    Piece piece = bed.GetComponent<Piece>();
                    // Counting with includeInactive true also counts renderers and colliders on
                    // inactive children, as long as the component itself is enabled.
                    Console.WriteLine($"Tatami bed {bed.name} \"{Localize(piece.m_name)}\": bed {bed.GetComponent<Bed>().m_name}, comfort {piece.m_comfort}, " +
                                      $"in {PieceManager.Instance.GetPieceCategoriesMap()[piece.m_category]}, " +
                                      $"renderers on {bed.GetComponentsInChildren<Renderer>(true).Count(r => r.enabled)}, colliders on {bed.GetComponentsInChildren<Collider>(true).Count(c => c.enabled)}");
                }
            }
            Console.WriteLine();

            // Destroying the plug-in component sends it OnDestroy.
            Host.Unload(plugin);
            return 0;
        }

        /// <summary>
        /// A $token with no text in the selected language stays as written.
        /// </summary>
        private static string Localize(string text) => Localization.instance.Localize(text);
    }
}
