// Stand-in for the game's own classes (global namespace): plain data with behaviour only where the
// plug-in's jobs meet it. The methods that the plug-in patches with Harmony are not inlined.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

public class Piece : MonoBehaviour
{
    public enum PieceCategory
    {
        Misc, Crafting, BuildingWorkbench, BuildingStonecutter, Furniture, Feasts, Food, Meads, Defense, Max
    }

    [System.Serializable]
    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount = 1;
        public int m_amountPerLevel = 1;
        public bool m_recover = true;
    }

    public string m_name = "";
    public string m_description = "";
    public Sprite m_icon;
    public PieceCategory m_category;
    public int m_comfort;
    public bool m_canBeRemoved = true;
    public bool m_allowRotatedOverlap;
    public Requirement[] m_resources = new Requirement[0];
}

public class PieceTable : MonoBehaviour
{
    public List<GameObject> m_pieces = new List<GameObject>();
    public bool m_useCategories = true;
    public bool m_canRemovePieces = true;
    public List<Piece.PieceCategory> m_categories = new List<Piece.PieceCategory>();
    public List<string> m_categoryLabels = new List<string>();
    public List<List<Piece>> m_availablePiecesByCategory = new List<List<Piece>>();
    public Vector2Int[] m_selectedPiece = new Vector2Int[(int)Piece.PieceCategory.Max];
    public Vector2Int[] m_lastSelectedPiece = new Vector2Int[(int)Piece.PieceCategory.Max];

    /// <summary>Files each piece of the table into the list of its category.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateAvailable()
    {
        if (m_availablePiecesByCategory.Count == 0)
        {
            for (int i = 0; i < (int)Piece.PieceCategory.Max; i++)
            {
                m_availablePiecesByCategory.Add(new List<Piece>());
            }
        }
        foreach (List<Piece> list in m_availablePiecesByCategory)
        {
            list.Clear();
        }
        // The stub files every piece on the table with no further check. The game's
        // UpdateAvailable instead filters the pieces by the player's known recipes.
        foreach (GameObject prefab in m_pieces)
        {
            Piece piece = prefab.GetComponent<Piece>();
            m_availablePiecesByCategory[(int)piece.m_category].Add(piece);
        }
    }
}

public struct Vector2Int
{
    public int x, y;
}

public class Player : MonoBehaviour
{
    public static Player m_localPlayer;

    public PieceTable m_buildPieces;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPlaceMode(PieceTable buildPieces)
    {
        m_buildPieces = buildPieces;
        UpdateAvailablePiecesList();
    }

    public void UpdateAvailablePiecesList()
    {
        if (m_buildPieces != null) m_buildPieces.UpdateAvailable();
    }
}

public class Hud : MonoBehaviour
{
    public static Hud instance;

    public GameObject[] m_pieceCategoryTabs;

    /// <summary>Makes the build menu's tabs, one per game category, under one parent.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        instance = this;
        var tabParent = new GameObject("PieceCategories", typeof(RectTransform));
        tabParent.transform.SetParent(transform, false);
        m_pieceCategoryTabs = new GameObject[(int)Piece.PieceCategory.Max];
        for (int i = 0; i < m_pieceCategoryTabs.Length; i++)
        {
            var tab = new GameObject(((Piece.PieceCategory)i).ToString(), typeof(RectTransform));
            tab.transform.SetParent(tabParent.transform, false);
            var label = new GameObject("Text", typeof(RectTransform), typeof(TextMeshProUGUI));
            label.transform.SetParent(tab.transform, false);
            label.GetComponent<TMP_Text>().text = tab.name;
            m_pieceCategoryTabs[i] = tab;
        }
    }

    /// <summary>The build menu's per-frame update.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateBuild() { }
}

public class ItemDrop : MonoBehaviour
{
    [System.Serializable]
    public class ItemData
    {
        public enum ItemType { None, Material, Consumable, OneHandedWeapon, Tool }

        [System.Serializable]
        public class SharedData
        {
            public string m_name = "";
            public string m_description = "";
            public ItemType m_itemType = ItemType.None;
            public Sprite[] m_icons = new Sprite[0];
            public int m_maxStackSize = 1;
            public float m_weight = 1f;
            public PieceTable m_buildPieces;
        }

        public SharedData m_shared = new SharedData();
        public int m_stack = 1;
        public int m_quality = 1;
        public GameObject m_dropPrefab;
    }

    public ItemData m_itemData = new ItemData();
}

public class ZNetView : MonoBehaviour
{
    public bool m_persistent;
}

public class WearNTear : MonoBehaviour
{
    public bool m_noRoofWear;
    public bool m_autoCreateFragments = true;
}

public class Bed : MonoBehaviour
{
    public string m_name = "";
}

public class Container : MonoBehaviour
{
    public string m_name = "";
    public int m_width = 3;
    public int m_height = 2;
    public bool m_checkGuardStone;
    public bool m_autoDestroyEmpty;
}

/// <summary>Turns $tokens into the selected language's texts.</summary>
public class Localization
{
    private readonly Dictionary<string, string> m_translations = new Dictionary<string, string>();
    private string m_language = "English";

    public static Localization instance { get; } = new Localization();

    /// <summary>Selecting a language drops the texts of the one before.</summary>
    public void SetLanguage(string language)
    {
        m_language = language;
        m_translations.Clear();
    }

    public string GetSelectedLanguage() => m_language;

    public void AddWord(string key, string text) => m_translations[key] = text;

    public string Localize(string text) =>
        Regex.Replace(text, @"\$(\w+)", match => m_translations.TryGetValue(match.Groups[1].Value, out string word) ? word : match.Value);
}
