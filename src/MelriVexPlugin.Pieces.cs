/*
 * Registers custom build pieces with Jotunn's PieceManager: a tatami bed cloned from the vanilla
 * "bed" with its visuals and collider swapped, data-driven clutter pieces either loaded from the
 * AssetBundle or cloned from a named prefab, and a locker plus a 1.5× larger copy. Every
 * registration path reads the shared AssetBundle, targets PIECE_TABLE_NAME, calls
 * ApplyCozyCategory just before PieceManager.AddPiece, and on failure logs an error and stops.
 * DisableRainWear and ConfigureLocker edit a prefab in place before it is wrapped in a
 * CustomPiece. The large locker depends on call order: it is created only inside
 * RegisterClutterPiece, after the "OtherLocker" piece has been added, and it clones that prefab by
 * name.
 */
using System;
using System.Reflection;
using BepInEx;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace MelriVex
{
    public partial class MelriVexPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Sets m_noRoofWear on every WearNTear in the hierarchy, including inactive children
        /// because of the true argument, so the piece takes no wear from standing without a roof. A
        /// null prefab returns silently.
        /// </summary>
        private static void DisableRainWear(GameObject prefab)
        {
            if (prefab == null)
            {
                return;
            }

            WearNTear[] wearNTears = prefab.GetComponentsInChildren<WearNTear>(true);

            foreach (WearNTear wearNTear in wearNTears)
            {
                if (wearNTear == null)
                {
                    continue;
                }

                wearNTear.m_noRoofWear = true;
            }
        }
       /// <summary>
       /// Each early return logs and leaves the bed unregistered, because AddPiece is the last
       /// step. Checks made after the CustomPiece exists also return before AddPiece, so the clone
       /// is built but never added.
       /// </summary>
       private void RegisterTatamiBed()
{
    if (AssetBundle == null)
    {
        Logger.LogError("[Brinolix's Cozy Clutter] AssetBundleがnullのため、畳ベッドを登録できません。");
        return;
    }

    // This bundle prefab is never registered itself; further down, a copy of it is instantiated
    // under the cloned bed as the only visible model.
    GameObject tatamiBedPrefab = AssetBundle.LoadAsset<GameObject>("other_tatamibed");

    if (tatamiBedPrefab == null)
    {
        Logger.LogError("[Brinolix's Cozy Clutter] other_tatamibed がAssetBundleにありません。");
        return;
    }

    Sprite tatamiBedIcon = AssetBundle.LoadAsset<Sprite>("icon_othertatamibed");

    if (tatamiBedIcon == null)
    {
        Logger.LogError("[Brinolix's Cozy Clutter] icon_othertatamibed がAssetBundleにありません。");
        return;
    }

   // The requirement is one Wood. The last RequirementConfig argument is Jotunn's recover flag, so
   // the wood is returned when the piece is removed.
   PieceConfig pieceConfig = new PieceConfig
{
    Name = "$OtherTatamiBed",
    Description = "$OtherTatamiBedDesc",
    PieceTable = PIECE_TABLE_NAME,
    Category = "Other",
    AllowedInDungeons = false,
    Icon = tatamiBedIcon,
    Requirements = new RequirementConfig[]
    {
        new RequirementConfig("Wood", 1, 0, true)
    }
};
    // This constructor clones the vanilla prefab named "bed" under the new name, so the piece
    // keeps the vanilla Bed, Piece and WearNTear components edited below.
    CustomPiece customPiece = new CustomPiece(
    "OtherTatamiBed",
    "bed",
    pieceConfig
);

if (customPiece == null || customPiece.PiecePrefab == null)
{
    Logger.LogError("[Brinolix's Cozy Clutter] 畳ベッドのCustomPiece作成に失敗しました。");
    return;
}

// 畳ベッドはバニラbedをベースに作る
GameObject bedPrefab = customPiece.PiecePrefab;

// バニラbedに元から付いているBedコンポーネントを使う
Bed tatamiBedComponent = bedPrefab.GetComponentInChildren<Bed>(true);

if (tatamiBedComponent == null)
{
    Logger.LogError("[Brinolix's Cozy Clutter] バニラbedからBedコンポーネントを取得できませんでした。");
    return;
}

// Bedベースにした場合でも、宿の部屋判定で byValheim を避ける
FieldInfo nameField = typeof(Bed).GetField(
    "m_name",
    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
);

if (nameField != null)
{
    nameField.SetValue(tatamiBedComponent, "$OtherTatamiBed");
}

if (customPiece.Piece == null)
{
    Logger.LogError("[Brinolix's Cozy Clutter] 畳ベッドのPieceコンポーネントを取得できませんでした。");
    return;
}

// 宿などの快適エリア用
customPiece.Piece.m_comfort = 1;

// 建設メニュー側の「削除可能」設定
customPiece.Piece.m_canBeRemoved = true;
customPiece.Piece.m_icon = tatamiBedIcon;
// バニラbed由来の表示Rendererはそのまま使わない
// 固まる原因になっていたため無効化して、AssetBundleの畳ベッドモデルだけ表示する
int disabledVanillaBedRendererCount = 0;

// A renderer is disabled when any of its materials matches one of the two names, ignoring case. "
// (Instance)" is stripped so that instanced material copies also match. Renderers using other
// materials stay enabled.
Renderer[] vanillaRenderers = bedPrefab.GetComponentsInChildren<Renderer>(true);

foreach (Renderer renderer in vanillaRenderers)
{
    if (renderer == null)
    {
        continue;
    }

    bool shouldDisable = false;

    Material[] renderMaterials = renderer.sharedMaterials;

    if (renderMaterials != null)
    {
        foreach (Material material in renderMaterials)
        {
            if (material == null)
            {
                continue;
            }

            string materialName = material.name.Replace(" (Instance)", "");

            if (
                string.Equals(materialName, "BedSimple_Mat", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(materialName, "BedSimple_worn_Mat", StringComparison.OrdinalIgnoreCase)
            )
            {
                shouldDisable = true;
                break;
            }
        }
    }

    if (shouldDisable)
    {
        renderer.enabled = false;
        disabledVanillaBedRendererCount++;

        Logger.LogInfo(
            "[Brinolix's Cozy Clutter] バニラBed表示Rendererを無効化: " +
            renderer.gameObject.name
        );
    }
}

Logger.LogInfo(
    "[Brinolix's Cozy Clutter] バニラBed表示Renderer無効化完了: " +
    disabledVanillaBedRendererCount + "個"
);

// バニラbed内部にColliderが複数付いている場合があるため、
// 元の当たり判定は無効化して、畳ベッド専用のColliderを1つだけ新規に作る
Collider[] vanillaBedColliders = bedPrefab.GetComponentsInChildren<Collider>(true);

foreach (Collider collider in vanillaBedColliders)
{
    if (collider != null)
    {
        collider.enabled = false;
    }
}

// バニラbed全体サイズに近づけた、かなり低く扁平な畳ベッド判定を作成
BoxCollider tatamiBedCollider = bedPrefab.GetComponent<BoxCollider>();

// If the root already has a BoxCollider, the loop above has just disabled it; it is reused here
// and enabled again.
if (tatamiBedCollider == null)
{
    tatamiBedCollider = bedPrefab.AddComponent<BoxCollider>();
}

tatamiBedCollider.enabled = true;

// バニラbedより「高さだけ薄い」判定にする
// 位置も合わせて少し上げる
tatamiBedCollider.center = new Vector3(0f, 0.05f, 0f);
// With center y 0.05 and height 0.10, the box spans local y 0 to 0.10, so its bottom sits at the
// prefab pivot, with a 0.95 by 0.95 footprint.
tatamiBedCollider.size = new Vector3(0.95f, 0.10f, 0.95f);

// 畳ベッドモデルをColliderと同じレイヤーの子オブジェクトに置く
GameObject tatamiBedVisualRoot = new GameObject("TatamiBedVisual");

// Passing false for worldPositionStays, then resetting position, rotation and scale, makes the
// visual root coincide exactly with the bed's origin.
tatamiBedVisualRoot.transform.SetParent(bedPrefab.transform, false);
tatamiBedVisualRoot.transform.localPosition = Vector3.zero;
tatamiBedVisualRoot.transform.localRotation = Quaternion.identity;
tatamiBedVisualRoot.transform.localScale = Vector3.one;

int bedLayer = bedPrefab.layer;
tatamiBedVisualRoot.layer = bedLayer;

// The model keeps its own prefab local scale, which is logged below. Only its position and
// rotation are reset to the root.
GameObject tatamiBedModel = UnityEngine.Object.Instantiate(
    tatamiBedPrefab,
    tatamiBedVisualRoot.transform,
    false
);

if (tatamiBedModel == null)
{
    Logger.LogError("[Brinolix's Cozy Clutter] 畳ベッド表示モデルのInstantiateに失敗しました。");
    return;
}

tatamiBedModel.name = "TatamiBedModel";
tatamiBedModel.transform.localPosition = Vector3.zero;
tatamiBedModel.transform.localRotation = Quaternion.identity;

Vector3 modelScale = tatamiBedModel.transform.localScale;

Logger.LogInfo(
    "[Brinolix's Cozy Clutter] 畳ベッドモデルScale: " + modelScale.ToString()
);

// 必須：モデル内部の非表示を解除
Transform[] modelTransforms = tatamiBedModel.GetComponentsInChildren<Transform>(true);

// GetComponentsInChildren includes the model root itself, so the whole model, inactive parts
// included, is switched on and moved to the bed's layer.
foreach (Transform modelTransform in modelTransforms)
{
    if (modelTransform == null)
    {
        continue;
    }

    modelTransform.gameObject.SetActive(true);
    modelTransform.gameObject.layer = bedLayer;
}
// 重要：Unityのbasemat.001は透過向けのRenderQueueになっており、
// 世界背景や床より先に描画されて消えることがある。
Renderer[] modelRenderers = tatamiBedModel.GetComponentsInChildren<Renderer>(true);

Logger.LogInfo(
    "[Brinolix's Cozy Clutter] 畳ベッド表示モデルを確認: Renderer=" +
    modelRenderers.Length
);

foreach (Renderer modelRenderer in modelRenderers)
{
    if (modelRenderer == null)
    {
        continue;
    }

    modelRenderer.enabled = true;
    modelRenderer.forceRenderingOff = false;

    Logger.LogInfo(
        "[Brinolix's Cozy Clutter] 畳ベッドRenderer詳細: " +
        modelRenderer.gameObject.name +
        " / Enabled=" + modelRenderer.enabled +
        " / ForceOff=" + modelRenderer.forceRenderingOff +
        " / Bounds=" + modelRenderer.bounds
    );

    modelRenderer.gameObject.layer = bedLayer;

  Material[] materials = modelRenderer.sharedMaterials;

// Each non-null material is copied into a new Material, so the bundle's shared assets are not
// edited. A null slot stays null in fixedMaterials.
if (materials != null && materials.Length > 0)
{
    Material[] fixedMaterials = new Material[materials.Length];

    for (int i = 0; i < materials.Length; i++)
    {
        Material mat = materials[i];

        if (mat == null)
        {
            continue;
        }

        Material fixedMat = new Material(mat);
        fixedMat.name = mat.name + "_TatamiBed";

        // 必須：このMaterial側をOpaqueとして扱わせる
        if (fixedMat.HasProperty("_Mode"))
        {
            // On shaders that have these properties, _Mode 0, a source blend of One (1), a
            // destination blend of Zero (0) and ZWrite on give the Standard shader's opaque setup.
            // Alpha is forced to 1.
            fixedMat.SetFloat("_Mode", 0f);
        }

        if (fixedMat.HasProperty("_Color"))
        {
            Color color = fixedMat.GetColor("_Color");
            color.a = 1f;
            fixedMat.SetColor("_Color", color);
        }

        if (fixedMat.HasProperty("_SrcBlend"))
        {
            fixedMat.SetFloat("_SrcBlend", 1f);
        }

        if (fixedMat.HasProperty("_DstBlend"))
        {
            fixedMat.SetFloat("_DstBlend", 0f);
        }

        if (fixedMat.HasProperty("_ZWrite"))
        {
            fixedMat.SetFloat("_ZWrite", 1f);
        }

        fixedMat.DisableKeyword("_ALPHATEST_ON");
        fixedMat.DisableKeyword("_ALPHABLEND_ON");
        fixedMat.DisableKeyword("_ALPHAPREMULTIPLY_ON");

        // 不透明ジオメトリの描画順にする
        fixedMat.renderQueue = 2000;

        fixedMaterials[i] = fixedMat;

        Logger.LogInfo(
            "[Brinolix's Cozy Clutter] 畳ベッドMaterialをOpaque化: " +
            fixedMat.name +
            " / RenderQueue=" +
            fixedMat.renderQueue
        );
    }

    // The renderer's materials are replaced with the copies. Reading sharedMaterials below then
    // returns those copies, which is what the log shows.
    modelRenderer.materials = fixedMaterials;
}

// 確認用ログ
Material[] finalMaterials = modelRenderer.sharedMaterials;

// Only the first material slot is logged. An empty array or a null first slot logs nothing.
if (finalMaterials != null && finalMaterials.Length > 0 && finalMaterials[0] != null)
{
    Material mat = finalMaterials[0];

    Logger.LogInfo(
        "[Brinolix's Cozy Clutter] 畳ベッドRenderer: " +
        modelRenderer.gameObject.name +
        " / Material=" + mat.name +
        " / Shader=" + (mat.shader != null ? mat.shader.name : "null") +
        " / Queue=" + mat.renderQueue
    );
}
}

tatamiBedVisualRoot.SetActive(true);
tatamiBedModel.SetActive(true);
// 畳ベッド表示モデルに付いたColliderは削除する
// Colliderが付くと、表示用モデルのmeshColliders警告で処理が止まることがあるため
Collider[] modelColliders = tatamiBedModel.GetComponentsInChildren<Collider>(true);

// DestroyImmediate removes these components at once rather than at the end of the frame, so they
// are already gone when the prefab is handed to the CustomPiece and PieceManager.
foreach (Collider modelCollider in modelColliders)
{
    if (modelCollider != null)
    {
        UnityEngine.Object.DestroyImmediate(modelCollider);
    }
}

// 表示モデルにRigidbodyが付いていたら外す
Rigidbody[] modelRigidbodies = tatamiBedModel.GetComponentsInChildren<Rigidbody>(true);

foreach (Rigidbody modelRigidbody in modelRigidbodies)
{
    if (modelRigidbody != null)
    {
        UnityEngine.Object.DestroyImmediate(modelRigidbody);
    }
}

// LODGroupが付いでいた場合、モデルが消える原因になりやすいので外す
LODGroup[] modelLODGroups = tatamiBedModel.GetComponentsInChildren<LODGroup>(true);

foreach (LODGroup modelLODGroup in modelLODGroups)
{
    if (modelLODGroup != null)
    {
        UnityEngine.Object.DestroyImmediate(modelLODGroup);
    }
}

Logger.LogInfo(
    "[Brinolix's Cozy Clutter] 畳ベッド表示モデルを有効化しました。 / Active=" +
    tatamiBedModel.activeInHierarchy +
    " / LossyScale=" +
    tatamiBedModel.transform.lossyScale
);

// 衝撃破壊で破片Prefabを探して落ちるのを防ぐ
WearNTear tatamiBedWearNTear = bedPrefab.GetComponentInChildren<WearNTear>(true);

if (tatamiBedWearNTear != null)
{
    tatamiBedWearNTear.m_noRoofWear = true;
    tatamiBedWearNTear.m_autoCreateFragments = false;

    Logger.LogInfo(
        "[Brinolix's Cozy Clutter] 畳ベッドの破壊フラグメント生成を無効化しました。"
    );
}
else
{
    Logger.LogWarning(
        "[Brinolix's Cozy Clutter] 畳ベッドのWearNTearが見つからないため、破壊フラグメント生成を変更できませんでした。"
    );
}

// The category is applied before AddPiece so that the value is in place when the piece is added.
ApplyCozyCategory(customPiece.Piece, "Other");
if (!PieceManager.Instance.AddPiece(customPiece))
{
    Logger.LogError("[Brinolix's Cozy Clutter] 畳ベッドをPieceManagerへ登録できませんでした。");
    return;
}

Logger.LogInfo("[Brinolix's Cozy Clutter] 畳ベッドを登録しました。");
}
/// <summary>
/// Uses the first Container in the hierarchy, or adds one to the root if none exists. A 6×4 grid
/// gives 24 slots. m_autoDestroyEmpty is cleared, and m_allowRotatedOverlap is set only when a
/// Piece sits on the root object.
/// </summary>
private static void ConfigureLocker(GameObject prefab)
{
    if (prefab == null)
    {
        return;
    }

    Container container = prefab.GetComponentInChildren<Container>(true);

    if (container == null)
    {
        container = prefab.AddComponent<Container>();
    }

    container.m_name = "$OtherLocker";

    container.m_width = 6;
    container.m_height = 4;

    container.m_checkGuardStone = true;

    // 空になっても自壊しないようにする
    container.m_autoDestroyEmpty = false;

    Piece piece = prefab.GetComponent<Piece>();

    if (piece != null)
    {
        piece.m_allowRotatedOverlap = true;
    }
}
/// <summary>
/// Called only after the small locker has been added, so CreateClonedPrefab can look up
/// sourcePrefab.name. A null source or icon returns without logging.
/// </summary>
private void RegisterLargeLocker(GameObject sourcePrefab, Sprite icon)
{
    if (sourcePrefab == null || icon == null)
    {
        return;
    }

    GameObject largePrefab = PrefabManager.Instance.CreateClonedPrefab(
        "OtherLockerBig",
        sourcePrefab.name
    );

    if (largePrefab == null)
    {
        Logger.LogError("[Brinolix's Cozy Clutter] 大型ロッカーのPrefab複製に失敗しました。");
        return;
    }

    largePrefab.name = "OtherLockerBig";

    // 見た目を1.5倍にする
    largePrefab.transform.localScale =
        sourcePrefab.transform.localScale * 1.5f;
DisableRainWear(largePrefab);

    // 6×4、Guard Stone対策などを適用
    ConfigureLocker(largePrefab);

    Piece piece = largePrefab.GetComponent<Piece>();

    if (piece == null)
    {
        Logger.LogError("[Brinolix's Cozy Clutter] 大型ロッカーにPieceがありません。");
        return;
    }

    // These are set on the cloned prefab's own Piece before it is wrapped. fixReference is false,
    // so Jotunn does not resolve mock references on the clone.
    piece.m_icon = icon;
    piece.m_comfort = 1;
    piece.m_canBeRemoved = true;

    PieceConfig pieceConfig = new PieceConfig
    {
        Name = "$OtherLockerBig",
        Description = "$OtherLockerBigDesc",
        PieceTable = PIECE_TABLE_NAME,
        Category = "Other",
        AllowedInDungeons = false,
        Icon = icon,
        Requirements = new RequirementConfig[]
        {
            new RequirementConfig("Wood", 1, 0, true)
        }
    };

    CustomPiece customPiece = new CustomPiece(
        largePrefab,
        false,
        pieceConfig
    );

    if (customPiece.Piece == null)
    {
        Logger.LogError("[Brinolix's Cozy Clutter] 大型ロッカーのCustomPiece作成に失敗しました。");
        return;
    }

    ApplyCozyCategory(customPiece.Piece, "Other");
    if (!PieceManager.Instance.AddPiece(customPiece))
    {
        Logger.LogError("[Brinolix's Cozy Clutter] 大型ロッカーをPieceManagerへ登録できませんでした。");
        return;
    }

    Logger.LogInfo(
        "[Brinolix's Cozy Clutter] 大型ロッカーを登録しました。サイズ: 1.5倍 / 容量: 6x4"
    );
}
        /// <summary>
        /// Returns true only when PieceManager.AddPiece succeeds. Every failure logs and returns
        /// false. The prefab either comes from the bundle or is cloned from CloneSourcePrefab, and
        /// is then given Piece, ZNetView and collider fallbacks before being wrapped and added.
        /// </summary>
        private bool RegisterClutterPiece(ClutterItemData data)
        {
            if (data == null)
            {
                Logger.LogError("[Brinolix's Cozy Clutter] ClutterItemDataがnullです。");
                return false;
            }

            if (AssetBundle == null)
            {
                Logger.LogError(
                    "[Brinolix's Cozy Clutter] AssetBundleがnullのため家具登録を中止します: " +
                    data.PrefabName
                );
                return false;
            }

            GameObject prefab = null;

            // Even the clone path requires data.AssetName in the bundle, but only for its scale.
            // For example, a bundle scale of (1, 1, 1) with CloneScale 0.5 gives a clone scale of
            // (0.5, 0.5, 0.5).
            if (!string.IsNullOrEmpty(data.CloneSourcePrefab))
            {
                // 複製元Prefabから作る場合は、AssetBundle側のモデルをスケール基準にだけ使う
                GameObject sourceForScale = AssetBundle.LoadAsset<GameObject>(data.AssetName);

                if (sourceForScale == null)
                {
                    Logger.LogError(
                        "[Brinolix's Cozy Clutter] 複製元モデルがAssetBundleにありません: " +
                        data.AssetName
                    );
                    return false;
                }

                prefab = PrefabManager.Instance.CreateClonedPrefab(
                    data.PrefabName,
                    data.CloneSourcePrefab
                );

                if (prefab != null)
                {
                    prefab.transform.localScale = sourceForScale.transform.localScale * data.CloneScale;
                }
            }
            else
            {
                prefab = AssetBundle.LoadAsset<GameObject>(data.AssetName);
            }

            if (prefab == null)
            {
                Logger.LogError(
                    "[Brinolix's Cozy Clutter] " + data.AssetName + " がAssetBundleにありません。"
                );
                return false;
            }

            // On the bundle path this renames the loaded asset itself, not a copy.
            prefab.name = data.PrefabName;

            Logger.LogInfo(
                "[Brinolix's Cozy Clutter] Prefabを発見しました: " + data.PrefabName
            );

            // PieceConfigに渡すアイコンも失敗時nullになるため、
            // RegisterClutterPiece内で必ずnullチェックする。
            Sprite iconSprite = null;

            // An empty IconName leaves iconSprite null, so registration stops; the error message
            // then contains an empty name.
            if (!string.IsNullOrEmpty(data.IconName))
            {
                iconSprite = AssetBundle.LoadAsset<Sprite>(data.IconName);
            }

            if (iconSprite == null)
            {
                Logger.LogError(
                    "[Brinolix's Cozy Clutter] " + data.IconName +
                    " がAssetBundleにありません。家具登録を中止します: " + data.PrefabName
                );
                return false;
            }

            Piece prefabPiece = prefab.GetComponent<Piece>();

            if (prefabPiece == null)
            {
                prefabPiece = prefab.AddComponent<Piece>();

                Logger.LogInfo(
                    "[Brinolix's Cozy Clutter] " + data.PrefabName + " へPieceを追加しました。"
                );
            }

            if (prefabPiece == null)
            {
                Logger.LogError(
                    "[Brinolix's Cozy Clutter] " + data.PrefabName + " へPieceを追加できませんでした。"
                );
                return false;
            }

            prefabPiece.m_icon = iconSprite;
            prefabPiece.m_comfort = data.Comfort;
            prefabPiece.m_canBeRemoved = true;

            // A ZNetView is added if missing and marked persistent, so placed instances get
            // networked, saved world data.
            ZNetView prefabZNetView = prefab.GetComponent<ZNetView>();

            if (prefabZNetView == null)
            {
                prefabZNetView = prefab.AddComponent<ZNetView>();

                Logger.LogInfo(
                    "[Brinolix's Cozy Clutter] " + data.PrefabName + " へZNetViewを追加しました。"
                );
            }

            if (prefabZNetView != null)
            {
                prefabZNetView.m_persistent = true;
            }
DisableRainWear(prefab);
            // The comparison is exact and case-sensitive, so only this one PrefabName gets the
            // locker setup and, further down, the large copy.
            if (data.PrefabName == "OtherLocker")
            {
                ConfigureLocker(prefab);
            }

            // The check searches inactive children too. The fallback box is 0.5 by 1 by 0.5 and
            // centered at y 0.5, so it spans local y 0 to 1 from the pivot.
            if (prefab.GetComponentInChildren<Collider>(true) == null)
            {
                BoxCollider fallbackCollider = prefab.AddComponent<BoxCollider>();

                fallbackCollider.center = new Vector3(0f, 0.5f, 0f);
                fallbackCollider.size = new Vector3(0.5f, 1f, 0.5f);

                Logger.LogWarning(
                    "[Brinolix's Cozy Clutter] " + data.PrefabName +
                    " にColliderが無かったため、簡易BoxColliderを追加しました。"
                );
            }

            // The single requirement takes its item and count from the data record, and its
            // recover flag is true.
            PieceConfig pieceConfig = new PieceConfig
            {
                Name = data.NameKey,
                Description = data.DescriptionKey,
                PieceTable = PIECE_TABLE_NAME,
                Category = data.Category,
                AllowedInDungeons = false,

                Icon = iconSprite,

                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig(
                        data.Material,
                        data.Amount,
                        0,
                        true
                    )
                }
            };

            Logger.LogInfo(
                "[Brinolix's Cozy Clutter] CustomPiece作成開始: " + data.PrefabName
            );

            CustomPiece customPiece = new CustomPiece(
                prefab,
                false,
                pieceConfig
            );

            if (customPiece == null || customPiece.PiecePrefab == null)
            {
                Logger.LogError(
                    "[Brinolix's Cozy Clutter] CustomPiece作成に失敗しました: " + data.PrefabName
                );
                return false;
            }

            if (customPiece.Piece == null)
            {
                Logger.LogError(
                    "[Brinolix's Cozy Clutter] CustomPieceにPieceがありません: " + data.PrefabName
                );
                return false;
            }

            // CreateClonedPiece側では.Pieceが取れない場合があったため、確実に設定する。
            customPiece.Piece.m_comfort = data.Comfort;
            customPiece.Piece.m_canBeRemoved = true;
            ApplyCozyCategory(customPiece.Piece, data.Category);

            // The cast to int logs the numeric category ID that ApplyCozyCategory assigned.
            Logger.LogInfo(
                "[Brinolix's Cozy Clutter] カテゴリ設定: " +
                data.PrefabName +
                " -> " + data.Category +
                " / ID=" + ((int)customPiece.Piece.m_category)
            );

            Logger.LogInfo(
                "[Brinolix's Cozy Clutter] PieceManager登録開始: " + data.PrefabName
            );

            if (!PieceManager.Instance.AddPiece(customPiece))
            {
                Logger.LogError(
                    "[Brinolix's Cozy Clutter] PieceManagerへ登録できませんでした: " + data.PrefabName
                );
                return false;
            }

            Logger.LogInfo(
                "[Brinolix's Cozy Clutter] PieceManager登録成功: " + data.PrefabName
            );
// RegisterLargeLocker returns void, so a failure there is only logged and this method still
// returns true for the small locker.
if (data.PrefabName == "OtherLocker")
{
    // OtherLockerBigは、登録済みのOtherLockerから複製して作る
    RegisterLargeLocker(prefab, iconSprite);
}        
            return true;
        }
    }
}
