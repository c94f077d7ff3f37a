/*
 * Each test starts a fresh Game and announces prefabs, then checks registered prefabs. Catalogue
 * pieces are compared entry by entry against the plug-in's own data. The two table pieces outside
 * the catalogue, the large locker and the tatami bed, are checked against fixed values. One test
 * drops a single model from the bundle to show that a failure stays local and is counted in the
 * log.
 */
using System.Linq;
using Jotunn.Managers;
using UnityEngine;
using Xunit;

namespace MelriVex.Tests
{
    public class PieceTests
    {
        [Fact]
        public void EveryCataloguePiece_IsOnTheTableWithIconCategoryComfortAndCost()
        {
            using var game = new Game();
            game.Announce();

            Entry[] catalogue = Entry.Of(game.Plugin);
            // The table holds these 147 entries plus the two non-catalogue pieces, giving 149
            // pieces in all.
            Assert.Equal(147, catalogue.Length);
            // Both sides are sorted, so registration order does not matter, but a duplicate or
            // missing name still fails.
            Assert.Equal(catalogue.Select(entry => entry.PrefabName).Concat(new[] { "OtherLockerBig", "OtherTatamiBed" }).Order(),
                game.Table.m_pieces.Select(prefab => prefab.name).Order());
            Assert.All(catalogue, entry =>
            {
                Piece piece = PrefabManager.Instance.GetPrefab(entry.PrefabName).GetComponent<Piece>();
                Assert.Equal(entry.IconName, piece.m_icon.name);
                Assert.Equal(PieceManager.Instance.GetPieceCategory(entry.Category), piece.m_category);
                Assert.Equal((entry.NameKey, entry.DescriptionKey, entry.Comfort), (piece.m_name, piece.m_description, piece.m_comfort));
                // Exactly one requirement is allowed per piece. A second material or an empty cost
                // fails here.
                Piece.Requirement cost = Assert.Single(piece.m_resources);
                Assert.Equal((entry.Material, entry.Amount), (cost.m_resItem.name, cost.m_amount));
                Assert.True(piece.GetComponent<ZNetView>().m_persistent);
                // Passing true also searches inactive children, so a collider on a disabled child
                // object counts.
                Assert.NotNull(piece.GetComponentInChildren<Collider>(true));
            });
            // This log line counts registration successes and failures. Here it must report 147
            // and 0, one success for every catalogue entry.
            Assert.Contains("成功: 147 / 失敗: 0", game.Log);
        }

        [Fact]
        public void BigAndSmallCopies_AreAtTheirScaleUnderTheirOwnName()
        {
            using var game = new Game();
            game.Announce();

            // Only entries with a clone source are checked. Entries whose CloneSourcePrefab is
            // null are skipped.
            Assert.All(Entry.Of(game.Plugin).Where(entry => entry.CloneSourcePrefab != null), entry =>
            {
                GameObject copy = PrefabManager.Instance.GetPrefab(entry.PrefabName);
                Assert.Equal(entry.PrefabName, copy.name);
                // The scale is uniform. A CloneScale of 1.5 must give a localScale of (1.5, 1.5,
                // 1.5).
                Assert.Equal(Vector3.one * entry.CloneScale, copy.transform.localScale);
            });
        }

        [Fact]
        public void PieceWithoutItsModel_FailsAloneAndIsCounted()
        {
            // Game rewrites the bundle file without this asset line, so only the disco ball's
            // model is missing.
            using var game = new Game(bundleWithout: new[] { "hobby_discoball" });
            game.Announce();

            Assert.Contains("成功: 146 / 失敗: 1", game.Log);
            Assert.Contains("hobby_discoball がAssetBundleにありません。", game.Log);
            Assert.Null(PrefabManager.Instance.GetPrefab("HobbyDiscoball"));
            // The table has 149 pieces minus the failed one. The other 146 catalogue pieces and
            // both extra pieces still register.
            Assert.Equal(148, game.Table.m_pieces.Count);
        }

        [Fact]
        public void Lockers_HoldSixByFourAndTheLargeOneIsOneAndAHalfTimesAsBig()
        {
            using var game = new Game();
            game.Announce();

            GameObject locker = PrefabManager.Instance.GetPrefab("OtherLocker");
            GameObject large = PrefabManager.Instance.GetPrefab("OtherLockerBig");
            foreach (GameObject prefab in new[] { locker, large })
            {
                Container container = prefab.GetComponent<Container>();
                // Both lockers share the container name token and a 6 by 4 grid. Both check guard
                // stones, and neither is destroyed when empty.
                Assert.Equal(("$OtherLocker", 6, 4, true, false),
                    (container.m_name, container.m_width, container.m_height, container.m_checkGuardStone, container.m_autoDestroyEmpty));
            }
            // The large locker's scale is the small one's, multiplied by 1.5 on each axis.
            Assert.Equal(locker.transform.localScale * 1.5f, large.transform.localScale);
            Piece piece = large.GetComponent<Piece>();
            // The large piece keeps its own name token even though its container name is shared.
            // The cast to a nullable category matches what GetPieceCategory returns.
            Assert.Equal(("$OtherLockerBig", PieceManager.Instance.GetPieceCategory("Other")), (piece.m_name, (Piece.PieceCategory?)piece.m_category));
        }

        [Fact]
        public void TatamiBed_IsABedCopyWithTheGameBedHiddenOneFlatColliderAndNoFragments()
        {
            using var game = new Game();
            game.Announce();

            GameObject bed = PrefabManager.Instance.GetPrefab("OtherTatamiBed");
            Assert.Equal("$OtherTatamiBed", bed.GetComponent<Bed>().m_name);
            Piece piece = bed.GetComponent<Piece>();
            Assert.Equal(("$OtherTatamiBed", 1, PieceManager.Instance.GetPieceCategory("Other")), (piece.m_name, piece.m_comfort, (Piece.PieceCategory?)piece.m_category));
            // Renderers are compared in hierarchy order with their enabled flags. The game bed's
            // mesh must be disabled and the blanket enabled.
            Assert.Equal(new[] { ("bed_mesh", false), ("blanket", true) },
                bed.GetComponentsInChildren<Renderer>(true).Select(renderer => (renderer.name, renderer.enabled)));
            // Disabled colliders are ignored, and exactly one enabled collider must remain, which
            // must be a BoxCollider.
            var collider = Assert.IsType<BoxCollider>(Assert.Single(bed.GetComponentsInChildren<Collider>(true), c => c.enabled));
            // A center of 0.05 with a height of 0.10 makes the box span y = 0 to 0.10, a flat 0.95
            // by 0.95 slab.
            Assert.Equal((new Vector3(0f, 0.05f, 0f), new Vector3(0.95f, 0.10f, 0.95f)), (collider.center, collider.size));
            Assert.NotNull(bed.transform.Find("TatamiBedVisual").Find("TatamiBedModel"));
            WearNTear wear = bed.GetComponent<WearNTear>();
            Assert.True(wear.m_noRoofWear);
            Assert.False(wear.m_autoCreateFragments);
        }
    }
}
