/*
 * Adds a custom set of build categories to one named piece table, plus a tool item that opens that
 * table. The Harmony patches on PieceTable.UpdateAvailable raise the category upper bound from the
 * built-in enum maximum to the highest id registered through Jotunn's PieceManager, and size the
 * per-category lists to match. The patches on Player.SetPlaceMode, Hud.Awake and Hud.UpdateBuild
 * rebuild the table's category list from the pieces it holds, clone HUD tabs until there are
 * enough, and then lay out and label them. The static categoryRefreshNeeded flag carries a pending
 * refresh into the next Hud.UpdateBuild. OnPrefabsRegistered runs once: it builds the tool,
 * registers the pieces, then starts the same category rebuild.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MelriVex
{
    [HarmonyPatch]
    public partial class MelriVexPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Leaves the piece unchanged when it is null, when the name is empty, or when PieceManager
        /// does not know the name.
        /// </summary>
        static void ApplyCozyCategory(Piece piece, string categoryName)
        {
            if (piece == null || string.IsNullOrEmpty(categoryName)) return;

            Piece.PieceCategory? category = PieceManager.Instance.GetPieceCategory(categoryName);
            if (category == null) return;

            piece.m_category = category.Value;
        }
        /// <summary>
        /// Looks up the enum member named "Max" at runtime instead of using a compile-time
        /// constant. Enum.Parse throws ArgumentException when no such member exists, and the fixed
        /// fallback is returned in that case.
        /// </summary>
        private static int GetVanillaMaxCategoryOrDefault()
        {
            try
            {
                return (int)Enum.Parse(typeof(Piece.PieceCategory), "Max");
            }
            catch (ArgumentException)
            {
                return 9;
            }
        }
        /// <summary>
        /// Returns one more than the highest category id known to PieceManager, so the result works
        /// as a count or exclusive bound. For example, keys 0 through 8 plus custom ids 9 and 10
        /// give 11. An empty map gives 1.
        /// </summary>
        private static int GetModifiedMaxCategory()
        {
            int maxValue = 0;
            foreach (var cat in PieceManager.Instance.GetPieceCategoriesMap().Keys)
            {
                maxValue = Math.Max(maxValue, (int)cat);
            }

            return maxValue + 1;
        }

        /// <summary>
        /// Every instruction that loads the constant equal to the built-in maximum is replaced by a
        /// call to GetModifiedMaxCategory. Loops and sizes bounded by that constant then use the
        /// runtime count. The call pushes an int just as the constant load did, so the stack stays
        /// balanced.
        /// </summary>
        static IEnumerable<CodeInstruction> CozyUpdateAvailableTranspiler(IEnumerable<CodeInstruction> instructions)
        {
            var vanillaMax = GetVanillaMaxCategoryOrDefault();
            var replacement = AccessTools.Method(typeof(MelriVexPlugin), nameof(GetModifiedMaxCategory));

            foreach (var instruction in instructions)
            {
                if (instruction.LoadsConstant(vanillaMax))
                {
                    yield return new CodeInstruction(OpCodes.Call, replacement);
                }
                else
                {
                    yield return instruction;
                }
            }
        }
        /// <summary>
        /// Runs with very high priority, ahead of other prefixes on UpdateAvailable. It grows the
        /// lists to the count the transpiled body now iterates to, so indexing by a custom category
        /// id stays in range. It only grows them and never shrinks them.
        /// </summary>
        [HarmonyPatch(typeof(PieceTable), nameof(PieceTable.UpdateAvailable))]
        [HarmonyPrefix]
        [HarmonyPriority(Priority.VeryHigh)]
        static void InitializePieceCategoryLists(PieceTable __instance)
        {
            if (__instance == null) return;
            if (__instance.m_availablePiecesByCategory == null) return;

            var categoryCount = GetModifiedMaxCategory();

            // Appends empty lists and keeps the existing ones, so pieces already sorted into
            // categories remain.
            while (__instance.m_availablePiecesByCategory.Count < categoryCount)
            {
                __instance.m_availablePiecesByCategory.Add(new List<Piece>());
            }

            // Array.Resize keeps the existing entries and pads the new slots with default values.
            if (__instance.m_selectedPiece.Length < categoryCount)
            {
                Array.Resize(ref __instance.m_selectedPiece, categoryCount);
            }

            if (__instance.m_lastSelectedPiece.Length < categoryCount)
            {
                Array.Resize(ref __instance.m_lastSelectedPiece, categoryCount);
            }
        }

        [HarmonyPatch(typeof(PieceTable), nameof(PieceTable.UpdateAvailable))]
        [HarmonyTranspiler]
        static IEnumerable<CodeInstruction> PatchPieceTableUpdateAvailable(IEnumerable<CodeInstruction> instructions)
        {
            return CozyUpdateAvailableTranspiler(instructions);
        }

        /// <summary>
        /// Acts only when the player has switched to the custom table. Order matters here. The
        /// category list is rebuilt first, then tabs are created and positioned from it, and the
        /// available-piece list is refreshed last so it reads the new categories.
        /// </summary>
        [HarmonyPatch(typeof(Player), nameof(Player.SetPlaceMode))]
        [HarmonyPostfix]
        static void RefreshCozyCategoriesAfterSetPlaceMode(Player __instance)
        {
            if (__instance == null || __instance.m_buildPieces == null) return;
            if (__instance.m_buildPieces.name != PIECE_TABLE_NAME) return;

            RebuildCozyPieceTableCategories(__instance.m_buildPieces);
            // Lets the next Hud.UpdateBuild repeat the tab layout after the HUD has done its own
            // per-frame build update.
            categoryRefreshNeeded = true;

            CreateCozyCategoryTabs();
            RepositionCozyCategories();
            __instance.UpdateAvailablePiecesList();
        }

        /// <summary>
        /// Replaces the table's categories with the subset of the five named ones that at least one
        /// piece uses, kept in the array's fixed order. For example, if the pieces use only Garden
        /// and Doll, the categories become [Doll, Garden]. Names PieceManager does not know are
        /// skipped.
        /// </summary>
        static void RebuildCozyPieceTableCategories(PieceTable pieceTable)
        {
            if (pieceTable == null) return;
            if (pieceTable.name != PIECE_TABLE_NAME) return;

            string[] order =
            {
                "Doll", "Hobby", "Foods", "Garden", "Other"
            };

            var usedCategories = new List<Piece.PieceCategory>();

            foreach (string cat in order)
            {
                Piece.PieceCategory? category = PieceManager.Instance.GetPieceCategory(cat);
                if (category == null) continue;

                bool used = false;
                // Uses a linear scan and stops at the first piece in this category, because one
                // match is enough to keep the category.
                foreach (GameObject go in pieceTable.m_pieces)
                {
                    if (go == null) continue;
                    var piece = go.GetComponent<Piece>();
                    if (piece != null && piece.m_category == category.Value)
                    {
                        used = true;
                        break;
                    }
                }

                if (used && !usedCategories.Contains(category.Value))
                {
                    usedCategories.Add(category.Value);
                }
            }

            // Both lists are cleared and refilled together, so label i always belongs to category
            // i, which RepositionCozyCategories relies on.
            pieceTable.m_categories.Clear();
            pieceTable.m_categoryLabels.Clear();

            foreach (Piece.PieceCategory cat in usedCategories)
            {
                pieceTable.m_categories.Add(cat);
                pieceTable.m_categoryLabels.Add(PieceCategoryLabelFor(cat));
            }
        }

        /// <summary>
        /// Maps the id back to its registered name through PieceManager, then to a localization
        /// token, ignoring case. Ids missing from the map, or names outside the five, yield an
        /// empty string.
        /// </summary>
        static string PieceCategoryLabelFor(Piece.PieceCategory category)
        {
            if (!PieceManager.Instance.GetPieceCategoriesMap().TryGetValue(category, out string categoryName))
                return string.Empty;

            if (string.Equals(categoryName, "Doll", StringComparison.OrdinalIgnoreCase)) return "$jotunn_cat_doll";
            if (string.Equals(categoryName, "Hobby", StringComparison.OrdinalIgnoreCase)) return "$jotunn_cat_hobby";
            if (string.Equals(categoryName, "Foods", StringComparison.OrdinalIgnoreCase)) return "$jotunn_cat_foods";
            if (string.Equals(categoryName, "Garden", StringComparison.OrdinalIgnoreCase)) return "$jotunn_cat_garden";
            if (string.Equals(categoryName, "Other", StringComparison.OrdinalIgnoreCase)) return "$jotunn_cat_other";

            return string.Empty;
        }
        /// <summary>
        /// Clones the first tab under the same parent until the HUD array is as long as the
        /// modified maximum. The clones start inactive. A first tab must exist to copy, so the
        /// method returns if that slot is null.
        /// </summary>
        static void CreateCozyCategoryTabs()
        {
            if (Hud.instance == null) return;
            if (Hud.instance.m_pieceCategoryTabs == null || Hud.instance.m_pieceCategoryTabs.Length == 0) return;

            int modifiedMaxCategory = GetModifiedMaxCategory();
            while (Hud.instance.m_pieceCategoryTabs.Length < modifiedMaxCategory)
            {
                var firstTab = Hud.instance.m_pieceCategoryTabs[0];
                if (firstTab == null) return;
                var newTab = UnityEngine.Object.Instantiate(firstTab, firstTab.transform.parent);
                newTab.SetActive(false);
                // Concat followed by ToArray builds a new array on each pass, and the field is
                // reassigned to hold it.
                Hud.instance.m_pieceCategoryTabs = Hud.instance.m_pieceCategoryTabs.Concat(new[] { newTab }).ToArray();
            }
        }

        /// <summary>
        /// Shows one tab per category of the custom table, in list order, and hides the rest. Each
        /// tab's text is set to its localized label. The tab parent is arranged as a five-column
        /// grid, with cells sized from the first tab.
        /// </summary>
        static void RepositionCozyCategories()
        {
            if (Hud.instance == null) return;
            if (Hud.instance.m_pieceCategoryTabs == null || Hud.instance.m_pieceCategoryTabs.Length == 0) return;
            if (Player.m_localPlayer == null) return;
            if (Player.m_localPlayer.m_buildPieces == null) return;

            PieceTable pieceTable = Player.m_localPlayer.m_buildPieces;
            if (pieceTable.name != PIECE_TABLE_NAME) return;

            RebuildCozyPieceTableCategories(pieceTable);

            GameObject sampleTab = Hud.instance.m_pieceCategoryTabs[0];
            if (sampleTab == null) return;

            Transform parent = sampleTab.transform.parent;
            if (parent == null) return;

            GridLayoutGroup layout = parent.GetComponent<GridLayoutGroup>();
            // Adds a GridLayoutGroup only if the parent lacks one, so repeated calls reuse and
            // reconfigure the same component.
            if (layout == null) layout = parent.gameObject.AddComponent<GridLayoutGroup>();

            RectTransform sampleRect = sampleTab.GetComponent<RectTransform>();
            if (sampleRect != null) layout.cellSize = sampleRect.rect.size;

            layout.spacing = new Vector2(0f, 1f);
            layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            layout.constraintCount = 5;
            layout.childAlignment = TextAnchor.MiddleCenter;

            // Tabs whose index is at or above this count are hidden. For example, with two used
            // categories, tabs 0 and 1 are shown and the rest are turned off.
            int count = pieceTable.m_categories.Count;

            for (int i = 0; i < Hud.instance.m_pieceCategoryTabs.Length; i++)
            {
                GameObject tab = Hud.instance.m_pieceCategoryTabs[i];
                if (tab == null) continue;

                if (i >= count)
                {
                    tab.SetActive(false);
                    continue;
                }

                tab.SetActive(true);

                // Set the correct visual label for each tab.
                string label = i < pieceTable.m_categoryLabels.Count ? pieceTable.m_categoryLabels[i] : string.Empty;

                TMP_Text text = tab.GetComponentInChildren<TMP_Text>(true);
                if (text != null) text.text = Localization.instance.Localize(label);
            }

            // Refreshes the player's piece list so that the selection matches the categories just
            // shown.
            Player.m_localPlayer.UpdateAvailablePiecesList();
        }

        /// <summary>
        /// A fresh HUD has its own tab array, so the tabs are padded again and a refresh is
        /// flagged. Layout runs immediately only if the local player already holds the custom
        /// table.
        /// </summary>
        [HarmonyPatch(typeof(Hud), nameof(Hud.Awake))]
        [HarmonyPostfix]
        static void RefreshCozyCategoriesAfterHudAwake()
        {
            categoryRefreshNeeded = true;
            CreateCozyCategoryTabs();

            if (Player.m_localPlayer != null && Player.m_localPlayer.m_buildPieces != null && Player.m_localPlayer.m_buildPieces.name == PIECE_TABLE_NAME)
            {
                RepositionCozyCategories();
            }
        }

        /// <summary>
        /// Called on every build-HUD update, but it does work only when a refresh is pending and
        /// the custom table is active. The flag is cleared before the work, so the layout runs once
        /// per request.
        /// </summary>
        [HarmonyPatch(typeof(Hud), nameof(Hud.UpdateBuild))]
        [HarmonyPostfix]
        static void RefreshCozyCategoriesAfterHudUpdateBuild()
        {
            if (!categoryRefreshNeeded) return;
            if (Player.m_localPlayer == null) return;
            if (Player.m_localPlayer.m_buildPieces == null) return;
            if (Player.m_localPlayer.m_buildPieces.name != PIECE_TABLE_NAME) return;

            categoryRefreshNeeded = false;
            CreateCozyCategoryTabs();
            RepositionCozyCategories();
        }

        /// <summary>
        /// Unsubscribes first so the handler runs only once. Clutter entries are registered one at
        /// a time, with per-entry exceptions caught, so one bad entry does not stop the rest. Null
        /// entries and false returns are counted as failures. The outer catch covers tool creation
        /// and the steps after the loop.
        /// </summary>
        void OnPrefabsRegistered()
        {
            PrefabManager.OnPrefabsRegistered -= OnPrefabsRegistered;

            Logger.LogInfo("[Brinolix's Cozy Clutter] Prefab登録処理を開始します。");

            try
            {
                if (enableClutterTool.Value)
                {
                    Logger.LogInfo("[Brinolix's Cozy Clutter] 家具作成ツール登録開始。");
                    CreateClutterTool();
                }

                int successCount = 0;
                int failCount = 0;

                foreach (ClutterItemData data in clutterItems)
                {
                    if (data == null)
                    {
                        Logger.LogError("[Brinolix's Cozy Clutter] 家具データがnullです。");
                        failCount++;
                        continue;
                    }

                    Logger.LogInfo("[Brinolix's Cozy Clutter] 家具登録開始: " + data.PrefabName);

                    try
                    {
                        if (RegisterClutterPiece(data)) successCount++;
                        else failCount++;
                    }
                    catch (Exception e)
                    {
                        failCount++;
                        Logger.LogError("[Brinolix's Cozy Clutter] 家具登録中に例外が発生しました: " + data.PrefabName + "\n" + e);
                    }
                }

                Logger.LogInfo("[Brinolix's Cozy Clutter] 家具登録処理終了。成功: " + successCount + " / 失敗: " + failCount);

                RegisterTatamiBed();

                // Runs after all pieces are added, so that only the categories actually in use
                // appear. HUD work is done only when the HUD exists; otherwise the flag and the
                // Hud.Awake patch handle it later.
                PieceTable cozyPieceTable = PieceManager.Instance.GetPieceTable(PIECE_TABLE_NAME);
                if (cozyPieceTable != null)
                {
                    RebuildCozyPieceTableCategories(cozyPieceTable);

                    categoryRefreshNeeded = true;
                    if (Hud.instance != null)
                    {
                        CreateCozyCategoryTabs();
                        RepositionCozyCategories();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("[Brinolix's Cozy Clutter] Prefab登録中にエラー:\n" + e);
            }
        }

        /// <summary>
        /// Clones the hammer through Jotunn's CustomItem and binds the clone to the custom piece
        /// table. Each failed lookup logs an error and returns before the item reaches ItemManager.
        /// </summary>
        void CreateClutterTool()
        {
            Logger.LogInfo("[Brinolix's Cozy Clutter] CreateClutterTool開始。");

            if (AssetBundle == null)
            {
                Logger.LogError("[Brinolix's Cozy Clutter] AssetBundleが読み込まれていないため、家具作成ツールを作成できません。");
                return;
            }

            GameObject toolModel = AssetBundle.LoadAsset<GameObject>(TOOL_MODEL_NAME);

            if (toolModel == null)
            {
                Logger.LogError("[Brinolix's Cozy Clutter] clutter_tool がAssetBundleにありません。");
                return;
            }

            Logger.LogInfo("[Brinolix's Cozy Clutter] ツールモデルを発見しました: " + TOOL_MODEL_NAME);
            
            Sprite toolIcon = AssetBundle.LoadAsset<Sprite>(TOOL_ICON_NAME);

            if (toolIcon == null)
            {
                Logger.LogError("[Brinolix's Cozy Clutter] icon_clutter_tool がAssetBundleにありません。");
                return;
            }

            // Sets Wood, amount 1, no extra per level, and recover on deconstruct set to true.
            ItemConfig toolConfig = new ItemConfig
            {
                Name = "$MelriVexTool",
                Description = "$MelriVexToolDesc",

                PieceTable = PIECE_TABLE_NAME,
                CraftingStation = "piece_workbench",
                MinStationLevel = 1,
                Weight = 1f,

                Requirements = new[]
                {
                    new RequirementConfig("Wood", 1, 0, true)
                }
            };

            CustomItem tool = new CustomItem(
                TOOL_PREFAB_NAME,
                "Hammer",
                toolConfig
            );

            if (tool == null || tool.ItemPrefab == null)
            {
                Logger.LogError("[Brinolix's Cozy Clutter] 家具作成ツールPrefabの作成に失敗しました。");
                return;
            }

            GameObject toolPrefab = tool.ItemPrefab;
            ItemDrop itemDrop = toolPrefab.GetComponent<ItemDrop>();

            if (itemDrop == null || itemDrop.m_itemData == null || itemDrop.m_itemData.m_shared == null)
            {
                Logger.LogError("[Brinolix's Cozy Clutter] 家具作成ツールのItemDataが正常に取得できません。");
                return;
            }

            // Overrides the shared data copied from the hammer so the tool shows its own name,
            // description and icon, and does not stack.
            itemDrop.m_itemData.m_shared.m_name = "$MelriVexTool";
            itemDrop.m_itemData.m_shared.m_description = "$MelriVexToolDesc";
            itemDrop.m_itemData.m_shared.m_maxStackSize = 1;
            itemDrop.m_itemData.m_shared.m_weight = 1f;
            itemDrop.m_itemData.m_shared.m_itemType = ItemDrop.ItemData.ItemType.Tool;

            itemDrop.m_itemData.m_quality = 1;
            itemDrop.m_itemData.m_stack = 1;
            // Points the drop prefab at the tool's own prefab, so that dropping the tool spawns
            // this item rather than the source.
            itemDrop.m_itemData.m_dropPrefab = toolPrefab;
            itemDrop.m_itemData.m_shared.m_icons = new Sprite[] { toolIcon };

            // ---------------------------------------------------------
            // Prefabの見た目
            // ---------------------------------------------------------

            foreach (Renderer r in toolPrefab.GetComponentsInChildren<Renderer>(true))
            {
                // Hides the cloned hammer's renderers instead of destroying them, so the hierarchy
                // stays intact while only the new model is visible.
                if (r != null) r.enabled = false;
            }

            GameObject visualModel = UnityEngine.Object.Instantiate(toolModel, toolPrefab.transform);
            visualModel.name = "ClutterToolModel";
            visualModel.transform.localPosition = Vector3.zero;
            visualModel.transform.localRotation = Quaternion.identity;
            visualModel.transform.localScale = Vector3.one;

            // Strips colliders, rigidbodies and LOD groups from the visual copy so it adds no
            // physics or LOD switching to the item prefab.
            foreach (Collider col in visualModel.GetComponentsInChildren<Collider>(true))
            {
                if (col != null) UnityEngine.Object.DestroyImmediate(col);
            }

            foreach (Rigidbody rb in visualModel.GetComponentsInChildren<Rigidbody>(true))
            {
                if (rb != null) UnityEngine.Object.DestroyImmediate(rb);
            }

            foreach (LODGroup lodGroup in visualModel.GetComponentsInChildren<LODGroup>(true))
            {
                if (lodGroup != null) UnityEngine.Object.DestroyImmediate(lodGroup);
            }            
            
            // ---------------------------------------------------------
            // Attachを模型の為のペアレントにする
            // ---------------------------------------------------------
            Transform attach = toolPrefab.transform.Find("attach");
            // If the clone has no "attach" child, one is created at the root, rotated 90 degrees
            // about Z.
            if (attach == null)
            {
                attach = new GameObject("attach").transform;
                attach.SetParent(toolPrefab.transform, false);
                attach.localPosition = Vector3.zero;
                attach.localRotation = Quaternion.Euler(0f, 0f, 90f);
                attach.localScale = Vector3.one;
            }

            // A second copy of the model goes under attach, rotated 90 degrees about X. Its
            // colliders and rigidbodies are stripped in the same way.
            GameObject attachedToolStand = UnityEngine.Object.Instantiate(visualModel, attach);
            attachedToolStand.name = "ClutterToolStandModel";
            attachedToolStand.transform.localPosition = Vector3.zero;
            attachedToolStand.transform.localRotation = Quaternion.Euler(90, 0, 0);
            attachedToolStand.transform.localScale = Vector3.one;

            foreach (Collider col in attachedToolStand.GetComponentsInChildren<Collider>(true))
            {
                if (col != null) UnityEngine.Object.DestroyImmediate(col);
            }

            foreach (Rigidbody rb in attachedToolStand.GetComponentsInChildren<Rigidbody>(true))
            {
                if (rb != null) UnityEngine.Object.DestroyImmediate(rb);
            }

            // Ensures the prefab has a ZNetView and marks it persistent.
            ZNetView netView = toolPrefab.GetComponent<ZNetView>();
            if (netView == null) netView = toolPrefab.AddComponent<ZNetView>();
            netView.m_persistent = true;

            // Registration comes last, so ItemManager receives the prefab only after every change
            // above.
            if (!ItemManager.Instance.AddItem(tool))
            {
                Logger.LogError("[Brinolix's Cozy Clutter] 家具作成ツールをItemManagerへ登録できませんでした。");
                return;
            }

            Logger.LogInfo("[Brinolix's Cozy Clutter] 家具作成ツールを登録しました。");
        }
    }
}
