/*
 * Checks how the build HUD shows the five custom tabs once the tool's table is active, when the
 * HUD exists only after the pieces do, and that a different piece table keeps its own categories.
 */
using System.Linq;
using Jotunn.Managers;
using MelriVex.Example;
using TMPro;
using UnityEngine;
using Xunit;

namespace MelriVex.Tests
{
    public class TabTests
    {
        /// <summary>The shown tabs' texts, and that all the others are hidden.</summary>
        private static string[] ShownTabs()
        {
            GameObject[] tabs = Hud.instance.m_pieceCategoryTabs;
            // The tab array must end just past the highest custom category. If that category is
            // Max + 4, there are Max + 5 tabs.
            Assert.Equal(Game.Categories.Max() + 1, (Piece.PieceCategory)tabs.Length);
            // Every tab past the first five must be hidden.
            Assert.All(tabs.Skip(Game.Tabs.Length), tab => Assert.False(tab.activeSelf));
            // Only the active tabs among the first five are read, taking the label from a text
            // component that may sit on an inactive child.
            return tabs.Take(Game.Tabs.Length).Where(tab => tab.activeSelf).Select(tab => tab.GetComponentInChildren<TMP_Text>(true).text).ToArray();
        }

        [Fact]
        public void EquippingTheTool_ShowsTheFiveTabsAndListsEachPieceUnderItsTab()
        {
            using var game = new Game("Japanese");
            game.Announce();
            Host.EquipTool();

            Assert.Equal(Game.Categories, game.Table.m_categories);
            // Each tab shows its Jotunn category token in Japanese. For example, Doll is shown
            // through "$jotunn_cat_doll".
            Assert.Equal(Game.Tabs.Select(tab => Localization.instance.Localize("$jotunn_cat_" + tab.ToLower())), ShownTabs());
            // These per-tab counts sum to 149, every piece on the table.
            Assert.Equal(new[] { 53, 28, 9, 34, 25 }, Game.Categories.Select(category => game.Table.m_availablePiecesByCategory[(int)category].Count));
            // Each piece must appear in the available list of its own category.
            Assert.All(game.Table.m_pieces.Select(prefab => prefab.GetComponent<Piece>()),
                piece => Assert.Contains(piece, game.Table.m_availablePiecesByCategory[(int)piece.m_category]));
        }

        [Fact]
        public void HudMadeAfterThePieces_LaysOutTheTabsOnItsUpdate()
        {
            using var game = new Game();
            game.Announce();
            // The HUD is created only after the pieces are announced, and setting the player's
            // table before UpdateBuild lets it lay out the tabs.
            new GameObject("Hud").AddComponent<Hud>();
            Player.m_localPlayer.m_buildPieces = game.Table;
            Hud.instance.UpdateBuild();

            Assert.Equal(Game.Tabs, ShownTabs());
        }

        [Fact]
        public void AnotherPieceTable_IsLeftAsItIs()
        {
            using var game = new Game();
            game.Announce();
            var table = new GameObject("_HammerPieceTable").AddComponent<PieceTable>();
            table.m_categories.Add(Piece.PieceCategory.Misc);
            Player.m_localPlayer.SetPlaceMode(table);

            // The added Misc category is kept, and the first tab is labelled Misc rather than one
            // of the custom tabs.
            Assert.Equal(new[] { Piece.PieceCategory.Misc }, table.m_categories);
            Assert.Equal("Misc", Hud.instance.m_pieceCategoryTabs[0].GetComponentInChildren<TMP_Text>(true).text);
        }
    }
}
