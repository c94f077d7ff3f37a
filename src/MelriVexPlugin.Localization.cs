/*
 * Registers the display names and descriptions for the plugin's placeable items with the Jotunn
 * localization manager, in Japanese and English. A single private method fetches the localization
 * object and then adds four dictionaries in order: a Japanese batch, the matching English batch,
 * and a second Japanese and English pair that covers further item keys. Each dictionary maps a
 * token key, such as an item key, a description key or a category key, to the text shown for it in
 * that language. An info line is logged between the two pairs. Any exception thrown along the way
 * is caught and logged as an error rather than leaving the method.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using BepInEx;
using BepInEx.Logging;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;

namespace MelriVex
{
    public partial class MelriVexPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Takes no input and returns nothing; its only effects are the translations it hands to
        /// Jotunn and the log lines it writes. The four AddTranslation calls run in source order,
        /// so a key placed in a later batch is registered only if every earlier batch went through.
        /// The dictionaries built here use the default string comparer, which treats keys that
        /// differ only in letter case as distinct. Each item usually has a name key and a
        /// description key with Desc appended, for example DollTroll and DollTrollDesc. The keys
        /// starting with jotunn_cat_ carry category labels, which both languages leave in English.
        /// </summary>
        private void AddCustomLocalizations()
        {
            // Everything sits inside this try, including building the dictionaries. A collection
            // initializer calls Add for each pair, and Add throws ArgumentException if the same
            // key appears twice in one dictionary. A repeated key would therefore abort the
            // remaining batches and show up only through the error log below. Batches already
            // passed to AddTranslation before a failure stay registered, because nothing here
            // rolls them back.
            try
            {
                // The localization object is fetched once and reused for all four AddTranslation
                // calls, so every batch lands on the same instance. If getting the manager
                // instance or this call throws, no translation is added and control goes straight
                // to the catch. The tool entry in each first batch is keyed by the
                // TOOL_PREFAB_NAME constant rather than a literal, so its display text follows
                // whatever value that constant holds.
                var loc = LocalizationManager.Instance.GetLocalization();

            // =========================
            // 日本語
            // =========================
            loc.AddTranslation("Japanese", new Dictionary<string, string>
            {
                // tool
                { TOOL_PREFAB_NAME, "ツール CozyTool Stick" },
                { "jotunn_cat_doll", "Doll" },
                { "MelriVexToolDesc", "Brinolix's Cozy Clutterのツール。雑多な家具や飾りを設置するための道具。" },

                // ---------------------------
                // ぬいぐるみ
                // ---------------------------

                { "DollDverger", "ドヴェルグのぬいぐるみ" },
                { "DollDvergerDesc", "ドヴェルグを模したかわいいぬいぐるみ。" },
                { "DollDvergerBig", "ドヴェルグのBIGぬいぐるみ" },
                { "DollDvergerBigDesc", "ドヴェルグを模した大きなぬいぐるみ。" },

                { "DollTroll", "トロルのぬいぐるみ" },
                { "DollTrollDesc", "トロルを模したかわいいぬいぐるみ。" },
                { "DollTrollBig", "トロルのBIGぬいぐるみ" },
                { "DollTrollBigDesc", "トロルを模した大きいぬいぐるみ。" },

                { "DollRion", "みなぬいぐるみ" },
                { "DollRionDesc", "Vtuber佐藤美奈のぬいぐるみ。https://video.example/@sato-mina/featured" },
                { "DollRionBig", "みなのBIGぬいぐるみ" },
                { "DollRionBigDesc", "Vtuber佐藤美奈のBIGぬいぐるみ。https://video.example/@sato-mina/featured" },

                { "DollEikthyr", "エイクスュルのぬいぐるみ" },
                { "DollEikthyrDesc", "エイクスュルを模したかわいいぬいぐるみ。" },
                { "DollEikthyrBig", "エイクスュルのBIGぬいぐるみ" },
                { "DollEikthyrBigDesc", "エイクスュルを模した大きいぬいぐるみ。" },

                { "DollGoblin", "フーリングのぬいぐるみ" },
                { "DollGoblinDesc", "フーリングを模したかわいいぬいぐるみ。" },
                { "DollGoblinBig", "フーリングのBIGぬいぐるみ" },
                { "DollGoblinBigDesc", "フーリングを模した大きいぬいぐるみ。" },

                { "DollGreyling", "グレイリングのぬいぐるみ" },
                { "DollGreylingDesc", "グレイリングを模したかわいいぬいぐるみ。" },

                { "DollNeck", "ネックのぬいぐるみ" },
                { "DollNeckDesc", "星2ネックを模したかわいいぬいぐるみ。" },
                { "DollNeckBig", "ネックのBIGぬいぐるみ" },
                { "DollNeckBigDesc", "星2ネックを模した大きいぬいぐるみ。" },

                { "DollSheep", "おやすみ羊のぬいぐるみ" },
                { "DollSheepDesc", "おやすみ羊のかわいいぬいぐるみ。" },

                { "DollModer", "モデルのぬいぐるみ" },
                { "DollModerDesc", "モデルを模したかわいいぬいぐるみ。" },
                { "DollModerBig", "モデルのBIGぬいぐるみ" },
                { "DollModerBigDesc", "モデルを模した大きいぬいぐるみ。" },

                { "DollElder", "長老のぬいぐるみ" },
                { "DollElderDesc", "長老を模したかわいいぬいぐるみ。" },
                { "DollElderBig", "長老のBIGぬいぐるみ" },
                { "DollElderBigDesc", "長老を模した大きいぬいぐるみ。" },

                { "DollLox", "ロックスのぬいぐるみ" },
                { "DollLoxDesc", "ロックスを模したかわいいぬいぐるみ" },
                { "DollLoxBig", "ロックスのBIGぬいぐるみ" },
                { "DollLoxBigDesc", "ロックスを模した大きいぬいぐるみ" },

                { "DollHildir", "ヒルディルのぬいぐるみ" },
                { "DollHildirDesc", "ヒルディルを模したかわいいぬいぐるみ" },
                { "DollHildirBig", "ヒルディルのBIGぬいぐるみ" },
                { "DollHildirBigDesc", "ヒルディルを模した大きいぬいぐるみ" },

                { "DollDraugr", "ドラウグルのぬいぐるみ" },
                { "DollDraugrDesc", "ドラウグルを模したかわいいぬいぐるみ。" },
                { "DollDraugrBig", "ドラウグルのBIGぬいぐるみ" },
                { "DollDraugrBigDesc", "ドラウグルを模した大きなぬいぐるみ。" },

                { "DollGreyShaman", "灰色ドワーフのシャーマンのぬいぐるみ" },
                { "DollGreyShamanDesc", "灰色ドワーフのシャーマンを模したかわいいぬいぐるみ。" },
                { "DollGreyShamanBig", "灰色ドワーフのシャーマンのBIGぬいぐるみ" },
                { "DollGreyShamanBigDesc", "灰色ドワーフのシャーマンを模した大きなぬいぐるみ。" },

                { "DollGreyBrute", "灰色ドワーフの暴漢のぬいぐるみ" },
                { "DollGreyBruteDesc", "灰色ドワーフの暴漢を模したかわいいぬいぐるみ。" },
                { "DollGreyBruteBig", "灰色ドワーフの暴漢のBIGぬいぐるみ" },
                { "DollGreyBruteBigDesc", "灰色ドワーフの暴漢を模した大きなぬいぐるみ。" },

                { "DollValkyrie", "堕ちたヴァルキリー人形" },
                { "DollValkyrieDesc", "堕ちたヴァルキリーを模した人形。" },
                { "DollValkyrieBig", "堕ちたヴァルキリーBIG人形" },
                { "DollValkyrieBigDesc", "堕ちたヴァルキリーを模した大きな人形。" },

                { "DollCat", "猫のぬいぐるみ" },
                { "DollCatDesc", "猫のぬいぐるみ。" },
                { "DollCatBig", "猫のBIGぬいぐるみ" },
                { "DollCatBigDesc", "おおきな猫のぬいぐるみ。" },

                { "DollPiggy", "ウリ坊のぬいぐるみ" },
                { "DollPiggyDesc", "かわいいウリ坊のぬいぐるみ。" },

                { "DollSilverArmor", "銀装備の兵士のぬいぐるみ" },
                { "DollSilverArmorDesc", "銀装備かっこいいよね。" },
                { "DollSilverArmorBig", "銀装備の兵士のBIGぬいぐるみ" },
                { "DollSilverArmorBigDesc", "銀装備かっこいいよね。" },

                { "DollBrinolix", "女の子のぬいぐるみ" },
                { "DollBrinolixDesc", "膝ペタ座りで無表情" },
                { "DollBrinolixBig", "女の子のBIGぬいぐるみ" },
                { "DollBrinolixBigDesc", "膝ペタ座りで無表情" },

                { "DollHiryu", "男の子のぬいぐるみ" },
                { "DollHiryuDesc", "デビルパーカーの男の子" },

                { "DollStone", "ただの石のぬいぐるみ" },
                { "DollStoneDesc", "海外でこういうの人気らしい…？" },

                { "DollHimarin", "はるなのぬいぐるみ" },
                { "DollHimarinDesc", "バーテン姿のぬいぐるみ" },
                { "DollHimarinBig", "はるなのBIGぬいぐるみ" },
                { "DollHimarinBigDesc", "大きいぬいぐるみ" },

                // ---------------------------
                // Hobby
                // ---------------------------

                { "jotunn_cat_hobby", "Hobby" },
                { "HobbyDiscoball", "ディスコボール" },
                { "HobbyDiscoballDesc", "ミラーボール" },

                { "HobbyTank1", "ミリタリーフィギュア" },
                { "HobbyTank1Desc", "のってきたぞ～！" },

                { "HobbyGamepad1", "ゲームコントローラー" },
                { "HobbyGamepad1Desc", "ゲーム用のコントローラー" },

                { "HobbyGamepad2", "ゲームコントローラー" },
                { "HobbyGamepad2Desc", "ゲーム用のコントローラー" },

                { "HobbyHeadset1", "猫耳ヘッドホン" },
                { "HobbyHeadset1Desc", "猫耳付きの飾りヘッドセット" },

                { "HobbyHeadset2", "マイク付きゲーミングヘッドセット" },
                { "HobbyHeadset2Desc", "マルチプレイやボイスチャットには欠かせない" },

                { "HobbyKeyblue", "PC用キーボード（青）" },
                { "HobbyKeyblueDesc", "青色のキーボード" },

                { "HobbyKeygreen", "PC用キーボード（緑）" },
                { "HobbyKeygreenDesc", "緑色のキーボード" },

                { "HobbyKeypink", "PC用キーボード（ピンク）" },
                { "HobbyKeypinkDesc", "ピンク色のキーボード" },

                { "HobbyKeypurple", "PC用キーボード（パープル）" },
                { "HobbyKeypurpleDesc", "紫色のキーボード" },

                { "HobbyKeyred", "PC用キーボード（赤）" },
                { "HobbyKeyredDesc", "赤いキーボード" },

                { "HobbyKeywhite", "PC用キーボード（黒）" },
                { "HobbyKeywhiteDesc", "黒のキーボード" },

                { "Hobbymouse", "PC用のマウス" },
                { "HobbymouseDesc", "動きが悪いとストレスになります。" },

                { "HobbyMicro", "マイク" },
                { "HobbymicroDesc", "PC用マイク" },

                { "HobbyPCblue", "ゲーミングPC（青）" },
                { "HobbypcblueDesc", "時々エアダスターで掃除してあげましょう。" },

                { "HobbyPCgreen", "ゲーミングPC（緑）" },
                { "HobbypcgreenDesc", "メモリの増設が高すぎて出来ない。" },

                { "HobbyPCpink", "ゲーミングPC（ピンク）" },
                { "HobbypcpinkDesc", "常に空き容量との闘い。" },

                { "HobbyPCpurple", "ゲーミングPC（パープル）" },
                { "HobbypcpurpleDesc", "MOD入れ過ぎて重い。" },

                { "HobbyPCred", "ゲーミングPC（赤）" },
                { "HobbypcredDesc", "更新後にOBSの音声周りのチェック" },

                { "HobbyPCwhite", "ゲーミングPC（黒）" },
                { "HobbypcwhiteDesc", "とりあえずSteam見ちゃう" },


                { "Hobbypcmoniter", "パソコンモニター" },
                { "HobbypcmoniterDesc", "Valheimを起動中" },

                { "Hobbypcretro", "レトロなパソコン" },
                { "HobbypcretroDesc", "98か95ぐらいかな？" },

                { "HobbyPentab", "ペンタブレット" },
                { "HobbyPentabDesc", "絵描きには必須" },

                { "jotunn_cat_garden", "Garden" },
                { "GardenChristmasRose1", "クリスマスローズ(白)" },
                { "GardenChristmasRose1Desc", "冬に咲く人気のお花。" },

                { "GardenChristmasRose2", "クリスマスローズ(ピンク)" },
                { "GardenChristmasRose2Desc", "冬に咲く人気のお花。" },

                { "GardenChristmasRose3", "クリスマスローズ(多色)" },
                { "GardenChristmasRose3Desc", "冬に咲く人気のお花。" },

                { "GardenCyclamen1", "ガーデンシクラメン（赤）" },
                { "GardenCyclamen1Desc", "外に植えるのに適したシクラメン。" },

                { "GardenCyclamen2", "ガーデンシクラメン（ピンク）" },
                { "GardenCyclamen2Desc", "外に植えるのに適したシクラメン。" },

                { "GardenFlowerpot1", "植木鉢1" },
                { "GardenFlowerpot1Desc", "植物を植える鉢" },

                { "GardenFlowerpot2", "植木鉢2" },
                { "GardenFlowerpot2Desc", "植物を植える鉢" },

                { "GardenFlowerpot3", "植木鉢3" },
                { "GardenFlowerpot3Desc", "植物を植える鉢" },

                { "GardenGlobeamaranth", "千日紅" },
                { "GardenGlobeamaranthDesc", "夏によく植えられる園芸花。" },

                { "GardenHeuchera", "ヒューケラ" },
                { "GardenHeucheraDesc", "人気のカラーリーフ。" },

                { "GardenKasumisou", "カスミソウ" },
                { "GardenKasumisouDesc", "ピンク色の園芸向けのカスミソウ。" },

                { "GardenLavender", "ラベンダー" },
                { "GardenLavenderDesc", "装飾用のラベンダー。良い香り。" },

                { "GardenOrnamentKale", "葉ボタン" },
                { "GardenOrnamentKaleDesc", "冬の定番の園芸草花の1つ。" },

                { "GardenPoinsettia", "ポインセチア" },
                { "GardenPoinsettiaDesc", "クリスマスシーズンによく出回る。実は花に見える部分は花ではない。" },

                { "GardenPrimrose1", "プリムラ（ピンク）" },
                { "GardenPrimrose1Desc", "冬から春にかけて人気の園芸草花" },

                { "GardenPrimrose2", "プリムラ（黄色）" },
                { "GardenPrimrose2Desc", "冬から春にかけて人気の園芸草花。黄色はなぜか良い香りがする。" },

                { "GardenRanunculus", "ラナンキュラス" },
                { "GardenRanunculusDesc", "バラのような花弁の園芸草花。球根は戻してから植える。" },

                { "GardenSakuraBonsai", "一才桜" },
                { "GardenSakuraBonsaiDesc", "小さい桜の園芸品種。可愛いサイズ。" },

                { "GardenSilverleaf", "シルバーリーフ" },
                { "GardenSilverleafDesc", "寄せ植えで映えるシルバーリーフ。" },

                { "GardenYoseue1", "コリウスの寄せ植え" },
                { "GardenYoseue1Desc", "秋に黄葉するコリウスの鉢植え" },
                
                { "GardenYoseue2", "バラ咲きプリムラの寄せ植え" },
                { "GardenYoseue2Desc", "冬向けの寄せ植え。" },

                { "jotunn_cat_other", "Other" },
                { "OtherBirikensan", "ビリケンさん（ミニ）" },
                { "OtherBirikensanDesc", "小さいビリケンさん。気軽に飾れる。" },

                { "OtherBirikensanBig", "ビリケンさん" },
                { "OtherBirikensanBigDesc", "通天閣に登らなくても実はあちこちある。足の裏をなでなでしよう。" },

                { "OtherKadomatsu", "角松（ミニ）" },
                { "OtherKadomatsuDesc", "小型の角松。気軽に飾れる。" },

                { "OtherKadomatsuBig", "角松" },
                { "OtherKadomatsuBigDesc", "日本の新年の飾り物。もはやコンビニでもどこでも飾られる。" },

                { "OtherManekineko", "招き猫（ミニ）" },
                { "OtherManekinekoDesc", "小さめの招き猫。気軽に飾れる。" },

                { "OtherManekinekoBig", "招き猫" },
                { "OtherManekinekoBigDesc", "日本のお店に飾られる伝統的な猫の置物。" },

                { "OtherTanuki", "たぬき" },
                { "OtherTanukiDesc", "日本のお店に飾られる伝統的な狸の像。" },

                { "GardenStrawberry", "いちごの鉢植え" },
                { "GardenStrawberryDesc", "赤いいちごの鉢植え。" },

                { "GardenRose", "バラの鉢植え" },
                { "GardenroseDesc", "バラの鉢植え" },

                { "GardenPlant", "ヤシの鉢植え" },
                { "GardenplantDesc", "室内観葉植物" },

                { "GardenPlant2", "グリーンの鉢植え" },
                { "Gardenplant2Desc", "室内観葉植物" },

                { "GardenPlant3", "サボテンの鉢植え" },
                { "Gardenplant3Desc", "室内観葉植物" },

                { "GardenKinmokusei", "金木犀の鉢植え" },
                { "GardenkinmokuseiDesc", "秋は良い香りがする" },

                { "jotunn_cat_foods", "Foods" },
                { "FoodBerryBowl", "ベリーボール" },
                { "FoodBerryBowlDesc", "ミックスベリーの入ったボウル。" },

                { "FoodStrawberry", "いちご" },
                { "FoodStrawberryDesc", "赤いいちご。" },

                { "FoodApple", "リンゴ" },
                { "FoodappleDesc", "箱に入った青りんご" },

                { "FoodLafrance", "洋ナシ" },
                { "FoodlafranceDesc", "洋ナシの入ったカゴ" },

                { "OtherTatami", "たたみ" },
                { "OtherTatamiDesc", "日本の家屋の床" },

                { "OtherTatamiBed", "寝られるたたみ" },
                { "OtherTatamiBedDesc", "畳の上でそのまま寝られる、雑魚寝用のたたみ。" },

                { "OtherSign1", "看板1イノシシ" },
                { "OtherSign1Desc", "壁付けの看板" },

                { "OtherSign2", "看板2 ネック" },
                { "OtherSign2Desc", "壁付けの看板" },

                { "OtherSign3", "看板3 オオカミ" },
                { "OtherSign3Desc", "壁付けの看板" },

                { "OtherSign4", "看板4 ロックス" },
                { "OtherSign4Desc", "壁付けの看板" },

                { "OtherSign5", "看板5 アスクスヴィン" },
                { "OtherSign5Desc", "壁付けの看板" },

                { "OtherSign6", "看板6 NOトロル" },
                { "OtherSign6Desc", "壁付けの看板" },

                { "GardenTulip1", "チューリップ（赤）" },
                { "GardenTulip1Desc", "春先に咲く花" },

                { "GardenTulip2", "チューリップ（オレンジ）" },
                { "GardenTulip2Desc", "春先に咲く花" },

                { "GardenTulip3", "チューリップ（ピンク）" },
                { "GardenTulip3Desc", "春先に咲く花" },

                { "GardenPrimrose3", "プリムラ（紫）" },
                { "GardenPrimrose3Desc", "冬から春に咲く花" },

                { "GardenPrimrose4", "プリムラ（薄ピンク）" },
                { "GardenPrimrose4Desc", "冬から春に咲く花" },

                { "GardenKasumisou2", "カスミソウ（白）" },
                { "GardenKasumisou2Desc", "白い小花。" },

                { "GardenLeaf", "シュガーバイン" },
                { "GardenLeafDesc", "ツル性の葉" },

                { "HobbyGame1", "ゲーム1" },
                { "HobbyGame1Desc", "ゲームコンソール機" },

                { "HobbyGame2", "ゲーム２" },
                { "HobbyGame2Desc", "ゲームコンソール機" },

                { "HobbyGame3", "ゲーム３" },
                { "HobbyGame3Desc", "ゲームコンソール機" },

                { "HobbyGame4", "ゲーム４" },
                { "HobbyGame4Desc", "ゲームコンソール機" },

                { "HobbyGame5", "ゲーム５" },
                { "HobbyGame5Desc", "ゲームコンソール機" },

                { "OtherHachiko", "ハチ公" },
                { "OtherHachikoDesc", "待ってる犬の像。" },

                { "OtherSimenawa", "しめ縄" },
                { "OtherSimenawaDesc", "日本の年末年始に飾るもの" },

                { "OtherOpenflower", "開店の花" },
                { "OtherOpenflowerDesc", "お店がオープンするときに大体飾られる。" },

                { "OtherLocker", "ロッカー" },
                { "OtherLockerDesc", "荷物入れ。" },

                { "OtherLockerBig", "ロッカー（大）" },
                { "OtherLockerBigDesc", "大きめのロッカー。飾りとしても使いやすい。" }
            });

            // =========================
            // English
            // =========================
            loc.AddTranslation("English", new Dictionary<string, string>
            {
                { TOOL_PREFAB_NAME, "CozyTool Stick" },
                { "jotunn_cat_doll", "Doll" },
                { "MelriVexToolDesc", "A tool for placing various decorative furniture and clutter. (Brinolix's Cozy Clutter)" },

                // ---------------------------
                // Plushies
                // ---------------------------

                { "DollDverger", "Dvergr Plushie" },
                { "DollDvergerDesc", "A cute plushie modeled after a Dvergr." },

                { "DollDvergerBig", "Big Dvergr Plushie" },
                { "DollDvergerBigDesc", "A large plushie modeled after a Dvergr." },

                { "DollTroll", "Troll Plushie" },
                { "DollTrollDesc", "A cute plushie modeled after a Troll." },

                { "DollTrollBig", "Big Troll Plushie" },
                { "DollTrollBigDesc", "A large plushie modeled after a Troll." },

                { "DollRion", "Mina Plushie" },
                { "DollRionDesc", "A cute plushie modeled after Japanese Vtuber Sato Mina. https://video.example/@sato-mina/featured" },

                { "DollRionBig", "Mina BIG Plushie" },
                { "DollRionBigDesc", "A large Mina plushie. Japanese Vtuber Sato Mina. https://video.example/@sato-mina/featured" },

                { "DollGreyling", "Greyling Plushie" },
                { "DollGreylingDesc", "A cute plushie modeled after a Greyling." },

                { "DollGoblin", "Goblin Plushie" },
                { "DollGoblinDesc", "A cute plushie modeled after a Goblin." },

                { "DollGoblinBig", "Big Goblin Plushie" },
                { "DollGoblinBigDesc", "A large plushie modeled after a Goblin." },

                { "DollNeck", "Neck Plushie" },
                { "DollNeckDesc", "A cute plushie modeled after a Neck." },

                { "DollNeckBig", "Big Neck Plushie" },
                { "DollNeckBigDesc", "A large plushie modeled after a Neck." },

                { "DollEikthyr", "Eikthyr Plushie" },
                { "DollEikthyrDesc", "A cute plushie modeled after Eikthyr." },

                { "DollEikthyrBig", "Big Eikthyr Plushie" },
                { "DollEikthyrBigDesc", "A large plushie modeled after Eikthyr." },

                { "DollElder", "Elder Plushie" },
                { "DollElderDesc", "A cute plushie modeled after the Elder." },

                { "DollElderBig", "Big Elder Plushie" },
                { "DollElderBigDesc", "A large plushie modeled after the Elder." },

                { "DollModer", "Moder Plushie" },
                { "DollModerDesc", "A cute plushie modeled after Moder." },

                { "DollModerBig", "Big Moder Plushie" },
                { "DollModerBigDesc", "A large plushie modeled after Moder." },

                { "DollLox", "Lox Plushie" },
                { "DollLoxDesc", "A cute plushie modeled after Lox." },

                { "DollLoxBig", "Big Lox Plushie" },
                { "DollLoxBigDesc", "A large plushie modeled after Lox." },

                { "DollHildir", "Hildir Plushie" },
                { "DollHildirDesc", "A cute plushie modeled after Hildir." },

                { "DollHildirBig", "Big Hildir Plushie" },
                { "DollHildirBigDesc", "A large plushie modeled after Hildir." },

                { "DollSheep", "Sleep Sheep Plushie" },
                { "DollSheepDesc", "A cute sleeping sheep plushie." },

                { "DollDraugr", "Draugr Plushie" },
                { "DollDraugrDesc", "A cute plushie modeled after a Draugr." },

                { "DollDraugrBig", "Big Draugr Plushie" },
                { "DollDraugrBigDesc", "A large plushie modeled after a Draugr." },

                { "DollGreyShaman", "Grey Dwarf Shaman Plushie" },
                { "DollGreyShamanDesc", "A cute plushie modeled after a Grey Dwarf Shaman." },

                { "DollGreyShamanBig", "Big Grey Dwarf Shaman Plushie" },
                { "DollGreyShamanBigDesc", "A large plushie modeled after a Grey Dwarf Shaman." },

                { "DollGreyBrute", "Grey Dwarf Brute Plushie" },
                { "DollGreyBruteDesc", "A cute plushie modeled after a Grey Dwarf Brute." },

                { "DollGreyBruteBig", "Big Grey Dwarf Brute Plushie" },
                { "DollGreyBruteBigDesc", "A large plushie modeled after a Grey Dwarf Brute." },

                { "DollValkyrie", "Fallen Valkyrie Doll" },
                { "DollValkyrieDesc", "A doll modeled after a Fallen Valkyrie." },

                { "DollValkyrieBig", "Big Fallen Valkyrie Doll" },
                { "DollValkyrieBigDesc", "A large doll modeled after a Fallen Valkyrie." },

                { "DollPiggy", "Piglet Plushie" },
                { "DollPiggyDesc", "A cute piglet plushie." },

                { "DollCat", "Cat Doll" },
                { "DollCatDesc", "A doll modeled after a Cat." },

                { "DollCatBig", "Big Cat Doll" },
                { "DollCatBigDesc", "A large doll modeled after a Cat." },

                { "DollSilverArmor", "Silver Armor Warrior Plushie" },
                { "DollSilverArmorDesc", "So Cool Armor! " },

                { "DollSilverArmorBig", "Big Silver Armor Warrior Plushie" },
                { "DollSilverArmorBigDesc", "So Cool Armor!" },

                { "DollBrinolix", "Girl Plushie" },
                { "DollBrinolixDesc", "Girl Plushie" },

                { "DollBrinolixBig", "Big Girl Plushie" },
                { "DollBrinolixBigDesc", "Big Girl Plushie" },

                { "DollHiryu", "Boy Plushie" },
                { "DollHiryuDesc", "Boy Plushie" },

                { "DollStone", "Rocky!?" },
                { "DollStoneDesc", "like a Pet ROCK Plushie" },
                
                { "DollHimarin", "Haruna Plushie" },
                { "DollHimarinDesc", "Haruna Plushie" },

                { "DollHimarinBig", "Big Haruna Plushie" },
                { "DollHimarinBigDesc", "Big Haruna Plushie" },

                // ---------------------------
                // Hobby
                // ---------------------------

                { "jotunn_cat_hobby", "Hobby" },
                { "HobbyDiscoball", "Disco Ball" },
                { "HobbyDiscoballDesc", "Mirror ball" },

                { "HobbyTank1", "Military Figure" },
                { "HobbyTank1Desc", "Military figure" },

                { "HobbyGamepad1", "Game Controller 1" },
                { "HobbyGamepad1Desc", "Gaming controller" },

                { "HobbyGamepad2", "Game Controller 2" },
                { "HobbyGamepad2Desc", "Gaming controller" },

                { "HobbyHeadset1", "Cat Ear Headphones" },
                { "HobbyHeadset1Desc", "Decorative cat-ear headset" },

                { "HobbyHeadset2", "Gaming Headset" },
                { "HobbyHeadset2Desc", "Essential for multiplayer and voice chat" },

                { "HobbyKeyblue", "PC Keyboard (Blue)" },
                { "HobbyKeyblueDesc", "Blue keyboard" },

                { "HobbyKeygreen", "PC Keyboard (Green)" },
                { "HobbyKeygreenDesc", "Green keyboard" },

                { "HobbyKeypink", "PC Keyboard (Pink)" },
                { "HobbyKeypinkDesc", "Pink keyboard" },

                { "HobbyKeypurple", "PC Keyboard (Purple)" },
                { "HobbyKeypurpleDesc", "Purple keyboard" },

                { "HobbyKeyred", "PC Keyboard (Red)" },
                { "HobbyKeyredDesc", "Red keyboard" },

                { "HobbyKeywhite", "PC Keyboard (Black & White)" },
                { "HobbyKeywhiteDesc", "Black and white keyboard" },

                { "Hobbymouse", "PC Mouse" },
                { "HobbymouseDesc", "A PC mouse" },

                { "HobbyMicro", "Microphone" },
                { "HobbymicroDesc", "PC microphone" },

                { "HobbyPCblue", "Gaming PC (Blue)" },
                { "HobbypcblueDesc", "Gaming PC" },

                { "HobbyPCgreen", "Gaming PC (Green)" },
                { "HobbypcgreenDesc", "Gaming PC" },

                { "HobbyPCpink", "Gaming PC (Pink)" },
                { "HobbypcpinkDesc", "Gaming PC" },

                { "HobbyPCpurple", "Gaming PC (Purple)" },
                { "HobbypcpurpleDesc", "Gaming PC" },

                { "HobbyPCred", "Gaming PC (Red)" },
                { "HobbypcredDesc", "Gaming PC" },

                { "HobbyPCwhite", "Gaming PC (Black & White)" },
                { "HobbypcwhiteDesc", "Gaming PC" },

                { "Hobbypcmoniter", "PC Monitor" },
                { "HobbypcmoniterDesc", "PC Monitor" },

                { "Hobbypcretro", "Retro PC" },
                { "HobbypcretroDesc", "Maybe Windows 98 or 95?" },

                { "HobbyPentab", "Pen Tablet" },
                { "HobbyPentabDesc", "Essential for drawing" },

                { "jotunn_cat_garden", "Garden" },
                { "GardenChristmasRose1", "Christmas Rose (White)" },
                { "GardenChristmasRose1Desc", "A popular flower that blooms in winter." },

                { "GardenChristmasRose2", "Christmas Rose (Pink)" },
                { "GardenChristmasRose2Desc", "A popular flower that blooms in winter." },

                { "GardenChristmasRose3", "Christmas Rose (Multi-color)" },
                { "GardenChristmasRose3Desc", "A popular flower that blooms in winter." },

                { "GardenCyclamen1", "Garden Cyclamen (Red)" },
                { "GardenCyclamen1Desc", "A cyclamen suitable for planting outdoors." },

                { "GardenCyclamen2", "Garden Cyclamen (Pink)" },
                { "GardenCyclamen2Desc", "A cyclamen suitable for planting outdoors." },

                { "GardenFlowerpot1", "Flower Pot 1" },
                { "GardenFlowerpot1Desc", "A pot for planting flowers." },

                { "GardenFlowerpot2", "Flower Pot 2" },
                { "GardenFlowerpot2Desc", "A pot for planting flowers." },

                { "GardenFlowerpot3", "Flower Pot 3" },
                { "GardenFlowerpot3Desc", "A pot for planting flowers." },

                { "GardenGlobeamaranth", "Globe Amaranth" },
                { "GardenGlobeamaranthDesc", "An ornamental flower often planted in summer." },

                { "GardenHeuchera", "Heuchera" },
                { "GardenHeucheraDesc", "A popular colorful foliage plant." },

                { "GardenKasumisou", "Baby’s Breath" },
                { "GardenKasumisouDesc", "Pink baby’s breath for gardening." },

                { "GardenLavender", "Lavender" },
                { "GardenLavenderDesc", "Decorative lavender with a pleasant scent." },

                { "GardenOrnamentKale", "Ornamental Kale" },
                { "GardenOrnamentKaleDesc", "One of the classic ornamental plants for winter." },

                { "GardenPoinsettia", "Poinsettia" },
                { "GardenPoinsettiaDesc", "Commonly seen during the Christmas season. The colorful parts are not actually flowers." },

                { "GardenPrimrose1", "Primrose (Pink)" },
                { "GardenPrimrose1Desc", "A popular ornamental flower from winter to spring." },

                { "GardenPrimrose2", "Primrose (Yellow)" },
                { "GardenPrimrose2Desc", "A popular ornamental flower from winter to spring. The yellow variety has a surprisingly pleasant scent." },

                { "GardenRanunculus", "Ranunculus" },
                { "GardenRanunculusDesc", "An ornamental flower with rose-like petals. Soak the bulb before planting." },

                { "GardenSakuraBonsai", "Miniature Cherry Blossom" },
                { "GardenSakuraBonsaiDesc", "A small ornamental variety of cherry tree. Cute and compact." },

                { "GardenSilverleaf", "Silver Leaf" },
                { "GardenSilverleafDesc", "Silver foliage that looks great in mixed plantings." },

                { "GardenYoseue1", "Potted Coleus Arrangement" },
                { "GardenYoseue1Desc", "A potted coleus arrangement that turns yellow in autumn." },

                { "GardenYoseue2", "Potted Primrose Arrangement" },
                { "GardenYoseue2Desc", "A mixed planting for winter." },

                { "jotunn_cat_other", "Other" },
                { "OtherBirikensan", "Mini Billiken" },
                { "OtherBirikensanDesc", "A small Billiken that is easy to display." },

                { "OtherBirikensanBig", "Billiken" },
                { "OtherBirikensanBigDesc", "You can find them in many places without climbing Tsutenkaku. Give the soles of his feet a rub." },

                { "OtherKadomatsu", "Mini Kadomatsu" },
                { "OtherKadomatsuDesc", "A small kadomatsu that is easy to display." },

                { "OtherKadomatsuBig", "Kadomatsu" },
                { "OtherKadomatsuBigDesc", "A traditional Japanese New Year decoration, now seen everywhere from convenience stores to homes." },

                { "OtherManekineko", "Mini Maneki-neko" },
                { "OtherManekinekoDesc", "A small maneki-neko that is easy to display." },

                { "OtherManekinekoBig", "Maneki-neko" },
                { "OtherManekinekoBigDesc", "A traditional Japanese cat figurine displayed in shops." },

                { "OtherTanuki", "Tanuki" },
                { "OtherTanukiDesc", "A traditional Japanese tanuki statue displayed at shops." },

                { "GardenStrawberry", "Potted Strawberry Plant" },
                { "GardenStrawberryDesc", "A potted strawberry plant." },

                { "GardenRose", "Rose" },
                { "GardenroseDesc", "Rose in a vase" },

                { "GardenPlant", "Plant" },
                { "GardenplantDesc", "Indoor plant" },

                { "GardenPlant2", "Plant" },
                { "Gardenplant2Desc", "Indoor plant" },

                { "GardenPlant3", "Plant" },
                { "Gardenplant3Desc", "Indoor plant" },

                { "GardenKinmokusei", "fragrant olive" },
                { "GardenkinmokuseiDesc", "Autumn has a pleasant scent." },

                { "jotunn_cat_foods", "Foods" },
                { "FoodBerryBowl", "Berry Bowl" },
                { "FoodBerryBowlDesc", "A bowl of mixed berries." },

                { "FoodStrawberry", "Strawberry" },
                { "FoodStrawberryDesc", "A ripe strawberry." },

                { "FoodApple", "Apple" },
                { "FoodappleDesc", "Green apples in a box" },

                { "FoodLafrance", "La France Pear" },
                { "FoodlafranceDesc", "La France pears in a basket" },

                { "OtherTatami", "Tatami" },
                { "OtherTatamiDesc", "Flooring in traditional Japanese houses" },

                { "OtherTatamiBed", "Tatami Bed" },
                { "OtherTatamiBedDesc", "A tatami floor you can sleep on. Perfect for a casual nap." },

                { "OtherSign1", "Sign1 Boar" },
                { "OtherSign1Desc", "Wall-mounted sign" },

                { "OtherSign2", "Sign2 Neck" },
                { "OtherSign2Desc", "Wall-mounted sign" },

                { "OtherSign3", "Sign3 Wolf" },
                { "OtherSign3Desc", "Wall-mounted sign" },

                { "OtherSign4", "Sign4 Lox" },
                { "OtherSign4Desc", "Wall-mounted sign" },

                { "OtherSign5", "Sign5 Asksvin" },
                { "OtherSign5Desc", "Wall-mounted sign" },

                { "OtherSign6", "Sign6 NO!Troll" },
                { "OtherSign6Desc", "Wall-mounted sign" },

                { "GardenTulip1", "Red Tulip" },
                { "GardenTulip1Desc", "A flower that blooms in early spring." },

                { "GardenTulip2", "Orange Tulip" },
                { "GardenTulip2Desc", "A flower that blooms in early spring." },

                { "GardenTulip3", "Pink Tulip" },
                { "GardenTulip3Desc", "A flower that blooms in early spring." },

                { "GardenPrimrose3", "Purple Primrose" },
                { "GardenPrimrose3Desc", "A flower that blooms from winter to spring." },

                { "GardenPrimrose4", "Light Pink Primrose" },
                { "GardenPrimrose4Desc", "A flower that blooms from winter to spring." },

                { "GardenKasumisou2", "White Baby's Breath" },
                { "GardenKasumisou2Desc", "Small white flowers." },

                { "GardenLeaf", "Sugar Vine" },
                { "GardenLeafDesc", "Trailing vine leaves." },

                { "HobbyGame1", "Game Console 1" },
                { "HobbyGame1Desc", "A game console." },

                { "HobbyGame2", "Game Console 2" },
                { "HobbyGame2Desc", "A game console." },

                { "HobbyGame3", "Game Console 3" },
                { "HobbyGame3Desc", "A game console." },

                { "HobbyGame4", "Game Console 4" },
                { "HobbyGame4Desc", "A game console." },

                { "HobbyGame5", "Game Console 5" },
                { "HobbyGame5Desc", "A game console." },

                { "OtherHachiko", "Hachiko" },
                { "OtherHachikoDesc", "A statue of a dog waiting for its owner." },

                { "OtherSimenawa", "Shimenawa" },
                { "OtherSimenawaDesc", "A traditional New Year's decoration in Japan." },

                { "OtherOpenflower", "Opening Flower Stand" },
                { "OtherOpenflowerDesc", "Flowers commonly displayed when a shop opens." },

                { "OtherLocker", "Locker" },
                { "OtherLockerDesc", "A storage locker." },

                { "OtherLockerBig", "Large Locker" },
                { "OtherLockerBigDesc", "A larger storage locker, useful as decoration." }
            });

            // Reached only after both first-batch dictionaries were added without an exception, so
            // this line confirms that the Japanese and English base sets went in. It says nothing
            // about the two batches that follow, which run afterwards. If one of those fails, the
            // log shows this info line followed by the error from the catch.
            Logger.LogInfo("[Brinolix's Cozy Clutter] 日本語・英語のLocalizationを登録しました。");

            // Adds a second Japanese dictionary under the same language name used above. It
            // carries only keys that are absent from the first Japanese batch: big variants of
            // items that first had only a regular version, further plushies, the tabletop food
            // items, and the kotatsu and statue entries. The language string must match the first
            // call exactly, because a different spelling would file these entries under a separate
            // language. For example, DollSheep comes from the first batch and DollSheepBig from
            // this one, and both have Japanese text once this call completes.
            loc.AddTranslation("Japanese", new Dictionary<string, string>
            {
                { "DollGreylingBig", "グレイリングのBIGぬいぐるみ" },
                { "DollGreylingBigDesc", "グレイリングを模した大きなぬいぐるみ。" },

                { "DollSheepBig", "おやすみ羊のBIGぬいぐるみ" },
                { "DollSheepBigDesc", "眠る羊の大きなぬいぐるみ。" },

                { "DollPiggyBig", "ウリ坊のBIGぬいぐるみ" },
                { "DollPiggyBigDesc", "かわいいウリ坊の大きなぬいぐるみ。" },

                { "DollStoneBig", "石のBIGぬいぐるみ" },
                { "DollStoneBigDesc", "石を模した大きなぬいぐるみ。" },

                { "DollHiryuBig", "飛竜のBIGぬいぐるみ" },
                { "DollHiryuBigDesc", "飛竜を模した大きなぬいぐるみ。" },

                { "DollElaking", "エラキングのぬいぐるみ" },
                { "DollElakingDesc", "エラキングを模したぬいぐるみ" },

                { "DollBonemass", "大骨のぬいぐるみ" },
                { "DollBonemassDesc", "大骨を模したぬいぐるみ。クッションかもしれない。" },
                { "DollBonemassBig", "大骨のBIGぬいぐるみ" },
                { "DollBonemassBigDesc", "大骨を模した大きなぬいぐるみ。クッションかもしれない。" },

                { "DollCharredMagician", "黒焦げの魔術師のぬいぐるみ" },
                { "DollCharredMagicianDesc", "黒焦げの魔術師を模したカワイイぬいぐるみ" },
                { "DollCharredMagicianBig", "黒焦げの魔術師のBIGぬいぐるみ" },
                { "DollCharredMagicianBigDesc", "黒焦げの魔術師を模した大きなぬいぐるみ" },

                { "DollGoblinShaman", "フーリングのシャーマンのぬいぐるみ" },
                { "DollGoblinShamanDesc", "ゴブリン魔術師のぬいぐるみ" },
                { "DollGoblinShamanBig", "フーリングのシャーマンのBIGぬいぐるみ" },
                { "DollGoblinShamanBigDesc", "ゴブリン魔術師の大きなぬいぐるみ" },

                { "FoodMikan", "みかん" },
                { "FoodMikanDesc", "こたつの上に置くのにちょうどいい" },

                { "FoodOhashi", "お箸" },
                { "FoodOhashiDesc", "日本食と一緒に置くとさらにそれっぽくなる" },

                { "FoodSyouyusashi", "醤油さし" },
                { "FoodSyouyusashiDesc", "お刺身と一緒に置くとさらにそれっぽくなる" },

                { "FoodTofunokobati", "豆腐の小鉢" },
                { "FoodTofunokobatiDesc", "食べ物と一緒に置くと日本食感が増す。" },

                { "FoodTyukarenge", "中華れんげ" },
                { "FoodTyukarengeDesc", "ラーメンやチャーハンのそばに置くとさらにそれっぽくなる" },

                { "OtherKotatuBlue", "こたつ（青）" },
                { "OtherKotatuBlueDesc", "冬に置くとそれっぽくなる" },
                { "OtherKotatuBlueSmall", "ちいさめこたつ（青）" },
                { "OtherKotatuBlueSmallDesc", "1人用の小さめこたつ" },
                { "OtherKotatuRed", "こたつ（赤）" },
                { "OtherKotatuRedDesc", "冬に置くとそれっぽくなる" },
                { "OtherKotatuRedSmall", "ちいさめこたつ（赤）" },
                { "OtherKotatuRedSmallDesc", "1人用の小さめこたつ" },

                { "OtherRion", "みな像" },
                { "OtherRionDesc", "佐藤美奈の銅像。おうち用。かわいい。" }
            });

            // The English counterpart of the preceding batch lists the same keys in the same
            // order, so every item added there in Japanese also gets English text. When adding an
            // item, put its name key and its Desc key in both this dictionary and the Japanese one
            // above; an item present in only one of them has text in that language alone. For
            // instance, FoodMikan is set here to Mandarin Orange and to its Japanese name in the
            // batch above.
            loc.AddTranslation("English", new Dictionary<string, string>
            {
                { "DollGreylingBig", "Big Greyling Plushie" },
                { "DollGreylingBigDesc", "A large plushie modeled after a Greyling." },

                { "DollSheepBig", "Big Sleeping Sheep Plushie" },
                { "DollSheepBigDesc", "A large plushie of a sleeping sheep." },

                { "DollPiggyBig", "Big Piglet Plushie" },
                { "DollPiggyBigDesc", "A large cute piglet plushie." },

                { "DollStoneBig", "Big Stone Plushie" },
                { "DollStoneBigDesc", "A large plushie modeled after a stone." },

                { "DollHiryuBig", "Big Boy Plushie" },
                { "DollHiryuBigDesc", "A large plushie of the horned boy." },

                { "DollElaking", "Elaking Plushie" },
                { "DollElakingDesc", "A plushie modeled after Elaking." },

                { "DollBonemass", "Bonemass Plushie" },
                { "DollBonemassDesc", "A plushie modeled after Bonemass. Maybe it's a cushion." },
                { "DollBonemassBig", "Big Bonemass Plushie" },
                { "DollBonemassBigDesc", "A large Bonemass plushie. Maybe it's a cushion." },

                { "DollCharredMagician", "Charred Mage Plushie" },
                { "DollCharredMagicianDesc", "A cute plushie modeled after a Charred Mage." },
                { "DollCharredMagicianBig", "Big Charred Mage Plushie" },
                { "DollCharredMagicianBigDesc", "A large Charred Mage plushie." },

                { "DollGoblinShaman", "Fuling Shaman Plushie" },
                { "DollGoblinShamanDesc", "A Goblin mage plushie." },
                { "DollGoblinShamanBig", "Big Fuling Shaman Plushie" },
                { "DollGoblinShamanBigDesc", "A large Goblin mage plushie." },

                { "FoodMikan", "Mandarin Orange" },
                { "FoodMikanDesc", "Just right for placing on a kotatsu." },

                { "FoodOhashi", "Chopsticks" },
                { "FoodOhashiDesc", "Makes a Japanese meal setting look even more authentic." },

                { "FoodSyouyusashi", "Soy Sauce Dispenser" },
                { "FoodSyouyusashiDesc", "Makes an even better pairing with sashimi." },

                { "FoodTofunokobati", "Small Tofu Bowl" },
                { "FoodTofunokobatiDesc", "Adds a more Japanese feel when placed with food." },

                { "FoodTyukarenge", "Chinese Soup Spoon" },
                { "FoodTyukarengeDesc", "Looks right next to ramen or fried rice." },

                { "OtherKotatuBlue", "Blue Kotatsu" },
                { "OtherKotatuBlueDesc", "Looks just right in winter." },
                { "OtherKotatuBlueSmall", "Small Blue Kotatsu" },
                { "OtherKotatuBlueSmallDesc", "A small kotatsu for one person." },
                { "OtherKotatuRed", "Red Kotatsu" },
                { "OtherKotatuRedDesc", "Looks just right in winter." },
                { "OtherKotatuRedSmall", "Small Red Kotatsu" },
                { "OtherKotatuRedSmallDesc", "A small kotatsu for one person." },

                { "OtherRion", "Mina Statue" },
                {"OtherRionDesc","A statue of Sato Mina. For your home. Cute."}
            });
            }
            catch (Exception ex)
            {
                // Catches any exception from fetching the localization or from building or adding
                // any batch, and logs it with the full exception text. String concatenation calls
                // ToString on the exception, so the log includes its type, message and stack
                // trace. The method then returns normally, so a localization failure does not
                // interrupt plugin startup. Items keep whatever tokens were registered before the
                // throw, and keys from the unfinished batches are simply left without text.
                Logger.LogError("[Brinolix's Cozy Clutter] Localization登録中にエラー:\n" + ex);
            }

        }
    }
}
