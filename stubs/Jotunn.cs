// Small working replacement of the Jotunn modding library: the managers and entities that the
// plug-in uses, doing their work on the engine's and the game's stand-ins.
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace Jotunn
{
    /// <summary>The library's own plug-in; loading it starts its managers afresh.</summary>
    [BepInPlugin(ModGuid, "Jotunn", "2.0.0")]
    public class Main : BaseUnityPlugin
    {
        public const string ModGuid = "com.jotunn.jotunn";

        private void Awake()
        {
            PrefabManager.Instance = new PrefabManager();
            PieceManager.Instance = new PieceManager();
            ItemManager.Instance = new ItemManager();
            LocalizationManager.Instance = new LocalizationManager();
        }
    }
}

namespace Jotunn.Extensions
{
    public static class GameObjectExtensions { }
}

namespace Jotunn.Utils
{
    public static class AssetUtils
    {
        public static AssetBundle LoadAssetBundle(string bundlePath) => AssetBundle.LoadFromFile(bundlePath);
    }
}

namespace Jotunn.Configs
{
    public class RequirementConfig
    {
        public RequirementConfig(string item, int amount, int amountPerLevel, bool recover)
        {
            Item = item;
            Amount = amount;
            AmountPerLevel = amountPerLevel;
            Recover = recover;
        }

        public string Item { get; set; }
        public int Amount { get; set; }
        public int AmountPerLevel { get; set; }
        public bool Recover { get; set; }

        /// <summary>The resource item is the game's prefab of that name, or a reference object named after it.</summary>
        internal Piece.Requirement GetRequirement() => new Piece.Requirement
        {
            m_resItem = PrefabManager.Instance.GetPrefab(Item)?.GetComponent<ItemDrop>() ?? new GameObject(Item).AddComponent<ItemDrop>(),
            m_amount = Amount,
            m_amountPerLevel = AmountPerLevel,
            m_recover = Recover
        };
    }

    public class PieceTableConfig
    {
        public bool CanRemovePieces { get; set; } = true;
        public bool UseCategories { get; set; } = true;
        public bool UseCustomCategories { get; set; }
        public string[] CustomCategories { get; set; } = new string[0];
    }

    public class PieceConfig
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string PieceTable { get; set; }
        public string Category { get; set; }
        public bool AllowedInDungeons { get; set; }
        public Sprite Icon { get; set; }
        public RequirementConfig[] Requirements { get; set; } = new RequirementConfig[0];
    }

    public class ItemConfig
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string PieceTable { get; set; }
        public string CraftingStation { get; set; }
        public int MinStationLevel { get; set; } = 1;
        public float Weight { get; set; } = 1f;
        public RequirementConfig[] Requirements { get; set; } = new RequirementConfig[0];
    }
}

namespace Jotunn.Entities
{
    /// <summary>A new object holding a PieceTable set from its config.</summary>
    public class CustomPieceTable
    {
        public CustomPieceTable(string name, PieceTableConfig config)
        {
            PieceTablePrefab = new GameObject(name);
            PieceTable = PieceTablePrefab.AddComponent<PieceTable>();
            PieceTable.m_canRemovePieces = config.CanRemovePieces;
            PieceTable.m_useCategories = config.UseCategories;
            Categories = config.UseCustomCategories ? config.CustomCategories : new string[0];
        }

        public GameObject PieceTablePrefab { get; }
        public PieceTable PieceTable { get; }
        public string[] Categories { get; }
    }

    /// <summary>A piece from a prefab, or copied from a base prefab's name, with its config applied.</summary>
    public class CustomPiece
    {
        public CustomPiece(GameObject piecePrefab, bool fixReference, PieceConfig pieceConfig)
        {
            PiecePrefab = piecePrefab;
            Apply(pieceConfig);
        }

        public CustomPiece(string name, string baseName, PieceConfig pieceConfig)
        {
            PiecePrefab = PrefabManager.Instance.CreateClonedPrefab(name, baseName);
            Apply(pieceConfig);
        }

        public GameObject PiecePrefab { get; }
        public Piece Piece { get; private set; }
        public string PieceTable { get; private set; }

        private void Apply(PieceConfig config)
        {
            PieceTable = config.PieceTable;
            Piece = PiecePrefab?.GetComponent<Piece>();
            if (Piece == null) return;
            Piece.m_name = config.Name;
            Piece.m_description = config.Description;
            if (config.Icon != null) Piece.m_icon = config.Icon;
            Piece.m_category = PieceManager.Instance.GetPieceCategory(config.Category) ?? Piece.m_category;
            Piece.m_resources = config.Requirements.Select(requirement => requirement.GetRequirement()).ToArray();
        }
    }

    /// <summary>An item copied from a base prefab, with its config applied.</summary>
    public class CustomItem
    {
        public CustomItem(string name, string basePrefabName, ItemConfig itemConfig)
        {
            ItemPrefab = PrefabManager.Instance.CreateClonedPrefab(name, basePrefabName);
            ItemDrop.ItemData.SharedData shared = ItemPrefab?.GetComponent<ItemDrop>()?.m_itemData.m_shared;
            if (shared == null) return;
            shared.m_name = itemConfig.Name;
            shared.m_description = itemConfig.Description;
            shared.m_weight = itemConfig.Weight;
            shared.m_buildPieces = PieceManager.Instance.GetPieceTable(itemConfig.PieceTable);
        }

        public GameObject ItemPrefab { get; }
    }

    /// <summary>Keeps the texts of one mod per language; those of the selected language reach the game.</summary>
    public class CustomLocalization
    {
        private readonly Dictionary<string, Dictionary<string, string>> translations = new Dictionary<string, Dictionary<string, string>>();

        public void AddTranslation(string language, Dictionary<string, string> texts)
        {
            if (!translations.TryGetValue(language, out Dictionary<string, string> words))
                translations[language] = words = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> text in texts)
            {
                words[text.Key] = text.Value;
                if (language == Localization.instance.GetSelectedLanguage()) Localization.instance.AddWord(text.Key, text.Value);
            }
        }
    }
}

namespace Jotunn.Managers
{
    /// <summary>The game's prefabs and those added by mods, by name.</summary>
    public class PrefabManager
    {
        private readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static PrefabManager Instance { get; internal set; } = new PrefabManager();

        /// <summary>Raised once the game's prefabs are registered.</summary>
        public static event Action OnPrefabsRegistered;

        /// <summary>Takes the game's prefabs as the game registers them, then announces them.</summary>
        public void RegisterGamePrefabs(IEnumerable<GameObject> gamePrefabs)
        {
            foreach (GameObject prefab in gamePrefabs) prefabs[prefab.name] = prefab;
            OnPrefabsRegistered?.Invoke();
        }

        public GameObject GetPrefab(string name) => prefabs.GetValueOrDefault(name);

        /// <summary>A copy of a game prefab or of one already added, or null for an unknown base.</summary>
        public GameObject CreateClonedPrefab(string name, string baseName)
        {
            GameObject basePrefab = GetPrefab(baseName);
            if (basePrefab == null) return null;
            GameObject clone = UnityEngine.Object.Instantiate(basePrefab);
            clone.name = name;
            return clone;
        }

        /// <summary>False for a name already taken.</summary>
        internal bool AddPrefab(GameObject prefab) => prefabs.TryAdd(prefab.name, prefab);
    }

    /// <summary>Piece tables, custom categories numbered from the game's Max up, and the pieces.</summary>
    public class PieceManager
    {
        private readonly Dictionary<string, PieceTable> pieceTables = new Dictionary<string, PieceTable>();
        private readonly Dictionary<Piece.PieceCategory, string> categories =
            Enumerable.Range(0, (int)Piece.PieceCategory.Max).ToDictionary(i => (Piece.PieceCategory)i, i => ((Piece.PieceCategory)i).ToString());

        public static PieceManager Instance { get; internal set; } = new PieceManager();

        public bool AddPieceTable(CustomPieceTable customPieceTable)
        {
            if (!pieceTables.TryAdd(customPieceTable.PieceTablePrefab.name, customPieceTable.PieceTable)) return false;
            foreach (string category in customPieceTable.Categories)
            {
                if (GetPieceCategory(category) == null) categories[(Piece.PieceCategory)categories.Count] = category;
            }
            return true;
        }

        public PieceTable GetPieceTable(string name) => name == null ? null : pieceTables.GetValueOrDefault(name);

        public Piece.PieceCategory? GetPieceCategory(string name) =>
            categories.Where(category => category.Value == name).Select(category => (Piece.PieceCategory?)category.Key).FirstOrDefault();

        public Dictionary<Piece.PieceCategory, string> GetPieceCategoriesMap() => new Dictionary<Piece.PieceCategory, string>(categories);

        /// <summary>Puts the piece on the table its config names; false for an unknown table or a name already added.</summary>
        public bool AddPiece(CustomPiece customPiece)
        {
            PieceTable table = GetPieceTable(customPiece.PieceTable);
            if (table == null || !PrefabManager.Instance.AddPrefab(customPiece.PiecePrefab)) return false;
            table.m_pieces.Add(customPiece.PiecePrefab);
            return true;
        }
    }

    public class ItemManager
    {
        private readonly Dictionary<string, CustomItem> items = new Dictionary<string, CustomItem>();

        public static ItemManager Instance { get; internal set; } = new ItemManager();

        /// <summary>False for a name already added.</summary>
        public bool AddItem(CustomItem customItem) =>
            PrefabManager.Instance.AddPrefab(customItem.ItemPrefab) && items.TryAdd(customItem.ItemPrefab.name, customItem);

        public CustomItem GetItem(string itemName) => items.GetValueOrDefault(itemName);
    }

    public class LocalizationManager
    {
        private readonly CustomLocalization localization = new CustomLocalization();

        public static LocalizationManager Instance { get; internal set; } = new LocalizationManager();

        /// <summary>
        /// For handlers that add texts once the localizations are loaded. Nothing here loads
        /// localizations later on, so nothing raises it.
        /// </summary>
#pragma warning disable CS0067
        public static event Action OnLocalizationAdded;
#pragma warning restore CS0067

        public CustomLocalization GetLocalization() => localization;
    }
}
