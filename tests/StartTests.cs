/*
 * Checks what starting and unloading the plug-in do, with no prefabs announced unless a test asks
 * for it. These effects are the config file, the bundle, the piece table with its categories, the
 * Harmony patches and the manager events.
 */
using System.IO;
using System.Linq;
using HarmonyLib;
using Jotunn.Managers;
using Xunit;

namespace MelriVex.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_ReadsSettingPatchesLoadsBundleAndRegistersTableWithFiveCategories()
        {
            using var game = new Game();

            // The start writes the config into the test's fresh folder, with the tool enabled by
            // default.
            Assert.Contains("EnableClutterTool = True", File.ReadAllText(Path.Combine("BepInEx", "config", MelriVexPlugin.PluginGUID + ".cfg")));
            Assert.Contains("AssetBundle loaded: cozyclutter", game.Log);
            Assert.NotNull(MelriVexPlugin.AssetBundle);
            Assert.NotNull(game.Table);
            // The five categories are numbered upward from Piece.PieceCategory.Max in tab order,
            // from Max for the first tab to Max + 4 for the fifth.
            Assert.Equal(Enumerable.Range((int)Piece.PieceCategory.Max, 5), Game.Categories.Select(category => (int)category));
            Patches patches = Harmony.GetPatchInfo(AccessTools.Method(typeof(PieceTable), nameof(PieceTable.UpdateAvailable)));
            Assert.Single(patches.Prefixes);
            Assert.Single(patches.Transpilers);
            Assert.Contains("初期化処理が完了しました", game.Log);
        }

        [Fact]
        public void Start_WithoutBundle_LogsErrorAndRegistersNothing()
        {
            using var game = new Game(noBundle: true);
            // Announcing still registers nothing, because everything depends on the missing
            // bundle.
            game.Announce();

            Assert.Contains("[Error  :Brinolix's Cozy Clutter] [Brinolix's Cozy Clutter] AssetBundleの読み込みに失敗しました", game.Log);
            Assert.Null(game.Table);
            Assert.Null(ItemManager.Instance.GetItem(MelriVexPlugin.TOOL_PREFAB_NAME));
            Assert.Null(PrefabManager.Instance.GetPrefab("DollDverger"));
        }

        [Fact]
        public void Unload_RemovesHandlersAndPatches()
        {
            using var game = new Game();
            game.Unload();

            // No patched method may still list the plug-in's Harmony id among its owners.
            Assert.DoesNotContain(Harmony.GetAllPatchedMethods(), method => Harmony.GetPatchInfo(method).Owners.Contains("com.brinolix.clutter.CategoryFix"));
            // A null backing field on the static event means no handler is left subscribed.
            Assert.Null(typeof(PrefabManager).GetField(nameof(PrefabManager.OnPrefabsRegistered), AccessTools.all)!.GetValue(null));
            Assert.Null(typeof(LocalizationManager).GetField(nameof(LocalizationManager.OnLocalizationAdded), AccessTools.all)!.GetValue(null));
            Assert.Null(MelriVexPlugin.AssetBundle);
        }
    }
}
