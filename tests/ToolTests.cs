/*
 * Checks the tool item built after announcing: its name, type, icon, piece table and child models.
 * Also checks that turning the tool off in the config skips only the tool.
 */
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;
using Xunit;

namespace MelriVex.Tests
{
    public class ToolTests
    {
        [Fact]
        public void Tool_IsAHammerCopyWithItsModelIconAndPieceTable()
        {
            using var game = new Game();
            game.Announce();

            CustomItem tool = ItemManager.Instance.GetItem(MelriVexPlugin.TOOL_PREFAB_NAME);
            ItemDrop.ItemData item = tool.ItemPrefab.GetComponent<ItemDrop>().m_itemData;
            Assert.Equal("$MelriVexTool", item.m_shared.m_name);
            Assert.Equal(ItemDrop.ItemData.ItemType.Tool, item.m_shared.m_itemType);
            Assert.Equal(MelriVexPlugin.TOOL_ICON_NAME, Assert.Single(item.m_shared.m_icons).name);
            // The tool must point at the same table instance that the manager holds, not a copy.
            Assert.Same(game.Table, item.m_shared.m_buildPieces);
            Assert.NotNull(tool.ItemPrefab.transform.Find("ClutterToolModel"));
            Assert.NotNull(tool.ItemPrefab.transform.Find("attach").Find("ClutterToolStandModel"));
            Assert.True(tool.ItemPrefab.GetComponent<ZNetView>().m_persistent);
        }

        [Fact]
        public void Tool_TurnedOffInConfig_IsNotMadeButPiecesStillRegister()
        {
            // The config is written before the start, so the plug-in reads the disabled setting.
            using var game = new Game(config: "[General]\nEnableClutterTool = false\n");
            game.Announce();

            Assert.Null(ItemManager.Instance.GetItem(MelriVexPlugin.TOOL_PREFAB_NAME));
            // All 149 pieces register even though the tool is not made.
            Assert.Equal(149, game.Table.m_pieces.Count);
        }
    }
}
