// The host's part: does what the game and BepInEx do to run the plug-in, and no more. It makes the
// game prefabs that the plug-in copies, selects the language, creates the HUD and the local
// player, loads Jotunn and the plug-in as BepInEx does, announces the game's prefabs and equips
// the tool.
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace MelriVex.Example
{
    public static class Host
    {
        /// <summary>The game's Hammer and bed, the prefabs that the plug-in copies.</summary>
        public static GameObject[] MakeGamePrefabs()
        {
            var hammer = new GameObject("Hammer");
            hammer.AddComponent<ItemDrop>().m_itemData.m_shared.m_name = "$item_hammer";

            var bed = new GameObject("bed");
            bed.AddComponent<Piece>().m_name = "$piece_bed";
            bed.AddComponent<Bed>().m_name = "$piece_bed";
            bed.AddComponent<WearNTear>();
            bed.AddComponent<ZNetView>();
            bed.AddComponent<BoxCollider>();
            AddRenderer(bed, "bed_mesh", "BedSimple_Mat");
            AddRenderer(bed, "blanket", "Blanket_Mat");
            return new[] { hammer, bed };
        }

        private static void AddRenderer(GameObject parent, string name, string materialName)
        {
            var part = new GameObject(name);
            part.transform.SetParent(parent.transform, false);
            part.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("Standard")) { name = materialName } };
        }

        /// <summary>
        /// Selects the language, creates the HUD and the local player, then loads Jotunn and the
        /// plug-in (from the folder of MelriVex.dll) as BepInEx does, dependency first.
        /// </summary>
        public static MelriVexPlugin Load(string language)
        {
            Localization.instance.SetLanguage(language);
            new GameObject("Hud").AddComponent<Hud>();
            Player.m_localPlayer = new GameObject("Player").AddComponent<Player>();

            var manager = new GameObject("BepInEx_Manager");
            manager.AddComponent<Jotunn.Main>();
            return manager.AddComponent<MelriVexPlugin>();
        }

        /// <summary>The game registers its prefabs, and Jotunn announces them.</summary>
        public static void AnnouncePrefabs() => PrefabManager.Instance.RegisterGamePrefabs(MakeGamePrefabs());

        /// <summary>Equips the tool, if there is one: the build menu takes its piece table.</summary>
        public static CustomItem EquipTool()
        {
            CustomItem tool = ItemManager.Instance.GetItem(MelriVexPlugin.TOOL_PREFAB_NAME);
            if (tool != null) Player.m_localPlayer.SetPlaceMode(tool.ItemPrefab.GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces);
            return tool;
        }

        /// <summary>Unloads the plug-in: the engine runs its OnDestroy.</summary>
        public static void Unload(MelriVexPlugin plugin) => Object.DestroyImmediate(plugin);
    }
}
