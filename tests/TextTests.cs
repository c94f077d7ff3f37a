/*
 * For each language, collects every text token the tool, tabs and pieces use, and requires each
 * one to localize to text with no leftover "$".
 */
using System.Collections.Generic;
using System.Linq;
using MelriVex.Example;
using Xunit;

namespace MelriVex.Tests
{
    public class TextTests
    {
        [Theory]
        [InlineData("English")]
        [InlineData("Japanese")]
        public void EveryToolTabAndPieceToken_HasItsText(string language)
        {
            using var game = new Game(language);
            game.Announce();
            Host.EquipTool();

            IEnumerable<string> tokens = new[] { "$MelriVexTool", "$MelriVexToolDesc" }
                .Concat(game.Table.m_categoryLabels)
                .Concat(game.Table.m_pieces.Select(prefab => prefab.GetComponent<Piece>()).SelectMany(piece => new[] { piece.m_name, piece.m_description }));

            Assert.Equal(5, game.Table.m_categoryLabels.Count);
            // There are 2 tool tokens, 5 tab labels, and a name and description for each of the
            // 149 pieces, which makes 305 tokens.
            Assert.Equal(2 + 5 + 2 * 149, tokens.Count());
            Assert.All(tokens, token => Assert.DoesNotContain("$", Localization.instance.Localize(token)));
        }
    }
}
