/*
 * Loads an asset bundle from the folder that holds the plugin assembly, registers a build-piece
 * table with five custom categories, and hooks localization and prefab-registration events, all
 * inside Awake. Awake runs in stages: the Harmony patches and the config entry come first. A
 * failed bundle load or a failed piece-table registration returns early, which skips the event
 * subscriptions that follow. OnDestroy removes those subscriptions and patches and clears the
 * static bundle and flag, and it still works when Awake stopped early.
 */
using System;
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;

namespace MelriVex
{
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    [BepInDependency(Jotunn.Main.ModGuid)]
    public partial class MelriVexPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// The Harmony ID in Awake repeats this text as its own literal with a suffix, so changing
        /// one does not change the other.
        /// </summary>
        public const string PluginGUID = "com.brinolix.clutter";
        public const string PluginName = "Brinolix's Cozy Clutter";
        public const string PluginVersion = "1.0.7";

        private const string LOG_PREFIX = "[Brinolix's Cozy Clutter]";
     
        /// <summary>
        /// This is a bare file name with no extension, looked up next to the plugin assembly in
        /// Awake.
        /// </summary>
        public const string ASSET_BUNDLE_NAME = "cozyclutter";
        /// <summary>
        /// This stays null until Awake loads the bundle, and is null again after a failed load or
        /// after OnDestroy, despite the non-null annotation.
        /// </summary>
        public static AssetBundle AssetBundle = null!;

        // ===== Clutter Tool 定義 =====
        public const string TOOL_PREFAB_NAME = "MelriVexTool";
        public const string TOOL_MODEL_NAME = "clutter_tool";
        public const string TOOL_ICON_NAME = "icon_clutter_tool";
        /// <summary>
        /// Awake registers the custom piece table under this name.
        /// </summary>
        public const string PIECE_TABLE_NAME = "MelriVexTable";

        // ===== 本数データ =====
        private readonly ClutterItemData[] clutterItems = new ClutterItemData[]
        {
            new ClutterItemData { DisplayName = "Doll",             PrefabName = "cc_piece_doll",              IconName = "icon_doll" },
            new ClutterItemData { DisplayName = "Sword Doll",       PrefabName = "cc_piece_sword_doll",        IconName = "icon_sword_doll" },
            new ClutterItemData { DisplayName = "Troll Doll",       PrefabName = "cc_piece_troll_doll",        IconName = "icon_troll_doll" },
            new ClutterItemData { DisplayName = "Crow Plush",       PrefabName = "cc_piece_crow_plush",        IconName = "icon_crow_plush" },

            new ClutterItemData { DisplayName = "Shell Flower",     PrefabName = "cc_piece_shell_flower",      IconName = "icon_shell_flower" },
            new ClutterItemData { DisplayName = "Hydra Flower",     PrefabName = "cc_piece_hydra_flower",      IconName = "icon_hydra_flower" },
            new ClutterItemData { DisplayName = "Ymir Flower",      PrefabName = "cc_piece_ymir_flower",       IconName = "icon_ymir_flower" },
            new ClutterItemData { DisplayName = "Observer Flower",  PrefabName = "cc_piece_observer_flower",   IconName = "icon_observer_flower" },

            new ClutterItemData { DisplayName = "Ymirjoints",       PrefabName = "cc_piece_ymirjoints",        IconName = "icon_ymirjoints" },
            new ClutterItemData { DisplayName = "Sausage",          PrefabName = "cc_piece_sausage",           IconName = "icon_sausage" },
            new ClutterItemData { DisplayName = "Hunger Horn",      PrefabName = "cc_piece_hunger_horn",       IconName = "icon_hunger_horn" },

            new ClutterItemData { DisplayName = "Compost Box",      PrefabName = "cc_piece_compost_box",       IconName = "icon_compost_box" },
            new ClutterItemData { DisplayName = "Soiled Clothes",   PrefabName = "cc_piece_soiled_clothes",    IconName = "icon_soiled_clothes" },

            new ClutterItemData { DisplayName = "Empty Backpack",   PrefabName = "cc_piece_empty_backpack",    IconName = "icon_empty_backpack" },
            new ClutterItemData { DisplayName = "Stuffed Backpack", PrefabName = "cc_piece_stuffed_backpack",  IconName = "icon_stuffed_backpack" },

            new ClutterItemData { DisplayName = "Piggy Bank",       PrefabName = "cc_piece_piggy_bank",        IconName = "icon_piggy_bank" },
            new ClutterItemData { DisplayName = "Money Bag",        PrefabName = "cc_piece_money_bag",         IconName = "icon_money_bag" },
            new ClutterItemData { DisplayName = "Coin",             PrefabName = "cc_piece_coin",              IconName = "icon_coin" },
            new ClutterItemData { DisplayName = "Silver Coin",      PrefabName = "cc_piece_silver_coin",       IconName = "icon_silver_coin" },
            new ClutterItemData { DisplayName = "Gold Coin",        PrefabName = "cc_piece_gold_coin",         IconName = "icon_gold_coin" }
        };

        // ===== コンフィグ =====

        // Clutter Tool の有効化設定のみ残す
        private static ConfigEntry<bool> enableClutterTool = null!;
        
        // CategoryFix用
        private HarmonyLib.Harmony? categoryHarmony;
        /// <summary>
        /// It is static, so OnDestroy resets it to keep a later plugin instance from inheriting a
        /// true value.
        /// </summary>
        private static bool categoryRefreshNeeded = false;
        
        

        private void Awake()
        {
            Logger.LogInfo($"{LOG_PREFIX} 起動しました。");

            // Harmonyを生成してCategoryFixを登録
            categoryHarmony = new HarmonyLib.Harmony("com.brinolix.clutter.CategoryFix");
            // Applies every Harmony patch in this assembly under its own ID, so OnDestroy can
            // remove exactly these patches with UnpatchAll(Id) without touching other mods' patches.
            categoryHarmony.PatchAll();

            // Clutter Tool 有効化設定
            enableClutterTool = Config.Bind(
                "General",
                "EnableClutterTool",
                true,
                "家具作成ツールを有効にするかどうか"
            );
            
            // アセットバンドルの読み込み
            string bundlePath = Path.Combine(Path.GetDirectoryName(Info.Location), ASSET_BUNDLE_NAME);

            // For example, an assembly at plugins/CozyClutter/plugin.dll gives the path
            // plugins/CozyClutter/cozyclutter.
            Logger.LogInfo($"{LOG_PREFIX} AssetBundle読み込み開始: {bundlePath}");

            // A thrown exception is logged and then handled like a null result, so both kinds of
            // failure meet at the null check below.
            try
            {
                AssetBundle = AssetUtils.LoadAssetBundle(bundlePath);
            }
            catch (Exception ex)
            {
                Logger.LogError($"{LOG_PREFIX} AssetBundleの読み込み中に例外が発生しました:\n{ex}");
                AssetBundle = null!;
            }

            // Returning here leaves the patches and the config entry in place, but no piece table,
            // localization handler or prefab handler is registered.
            if (AssetBundle == null)
            {
                Logger.LogError($"{LOG_PREFIX} AssetBundleの読み込みに失敗しました:\n{bundlePath}");
                return;
            }

            Logger.LogInfo($"{LOG_PREFIX} AssetBundle loaded: cozyclutter");
            try
            {
                // UseCategories set to false hides the game's built-in category tabs, and the five
                // names below become the only tabs this table shows.
                var pieceTable = new CustomPieceTable(PIECE_TABLE_NAME, new PieceTableConfig
                {
                    CanRemovePieces = true,
                    UseCategories = false,
                    UseCustomCategories = true,
                    CustomCategories = new []
                    {
                        "Doll",
                        "Hobby",
                        "Foods",
                        "Garden",
                        "Other"
                    }
                });
            
                // The table is registered before the prefab callback is subscribed, so it already
                // exists when OnPrefabsRegistered fires.
                PieceManager.Instance.AddPieceTable(pieceTable);
                
                Logger.LogInfo($"{LOG_PREFIX} 専用PieceTableを登録しました。");
            }
            catch (Exception ex)
            {
                Logger.LogError($"{LOG_PREFIX} PieceTable登録中に例外が発生しました:\n{ex}");
                // Stopping here also skips the localization and prefab subscriptions below.
                return;
            }

            LocalizationManager.OnLocalizationAdded += AddCustomLocalizations;
            // The direct call adds the strings now, and the subscription above adds them again
            // each time the manager reports a newly added localization.
            AddCustomLocalizations();

            // Piece creation is deferred to this callback, which runs after the game's prefabs
            // have been registered.
            PrefabManager.OnPrefabsRegistered += OnPrefabsRegistered;
            
            Logger.LogInfo($"{LOG_PREFIX} 初期化処理が完了しました。");
        }

        /// <summary>
        /// Unsubscribing from the managers' static events stops them from calling into this
        /// destroyed instance. Removing a handler that was never added, as after an early return in
        /// Awake, does nothing.
        /// </summary>
        private void OnDestroy()
        {
            PrefabManager.OnPrefabsRegistered -= OnPrefabsRegistered;
            LocalizationManager.OnLocalizationAdded -= AddCustomLocalizations;

            if (categoryHarmony != null)
            {
                // Passing this instance's own ID removes only patches applied under that ID, and
                // the null check covers an Awake that threw before the Harmony instance was
                // created.
                categoryHarmony.UnpatchAll(categoryHarmony.Id);
                categoryHarmony = null;
            }

            categoryRefreshNeeded = false;
            
            // This clears the static reference, so anything that reads AssetBundle after shutdown
            // sees null rather than the old bundle.
            AssetBundle = null!;
            
            Logger.LogInfo($"{LOG_PREFIX} 終了しました。");
        }
    }
}
