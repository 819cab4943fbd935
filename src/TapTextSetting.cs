/*
 * Holds a table of pop-up text entries and hands out copies of them by key. The TapTextSetting
 * component builds a string-keyed Dictionary of TapTextSettingBase records in its constructor, one
 * per text ID, each giving a room number, the text, an icon name, an se string and a continuation
 * flag. GetTapTextData is the read path: it looks the ID up and returns a new TapTextSettingBase
 * with the same values and its id set to the key, which the stored records leave unset. The table
 * is filled before any lookup can happen, because the constructor builds it for each instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Unity component that only wraps the table and defines no Unity message methods, so all of its
/// state comes from the constructor below. Unity does not serialize Dictionary fields, so the table
/// cannot be edited or overridden from the Inspector.
/// </summary>
public class TapTextSetting : MonoBehaviour
{
    /// <summary>
    /// Maps text ID to record. Keys are compared with the default ordinal, case-sensitive string
    /// comparer, so the FireWood and Firewood spellings used by different keys
    /// (UseItemFireWoodBefore, UseItemFirewoodBefore1) never match each other. The field is public
    /// and reassignable: GetTapTextData reads whatever dictionary it holds at call time, and if it
    /// is set to null, every lookup throws NullReferenceException. Text values may repeat across
    /// keys, e.g. UseItemKeyBefore and UseItemDoorKeyBefore carry the same text.
    /// </summary>
    public Dictionary<string, TapTextSettingBase> tapTextSetting;

    /// <summary>
    /// Builds the table eagerly, so each instance has the full set of entries before any caller can
    /// use it. Each record is created once here and kept by the dictionary; callers receive copies
    /// through GetTapTextData, so changing a returned object does not alter the table.
    /// </summary>
    public TapTextSetting()
    {
        // The collection initializer calls Add for each pair, so a key that already exists throws
        // ArgumentException when the component is constructed; keep IDs unique when extending.
        // roomNumber groups the entries: 0 marks those shared across rooms (QuestClear,
        // QuestFailure and the Synthesis entries), and 1 to 11 mark the numbered room sections.
        // iconImage is string.Empty in every entry. Chained lines use continuation: each entry set
        // to true is followed by a key formed by appending Continuation1, Continuation2 and so on
        // to the base ID, and the last key in the chain has false, e.g. Epilogue through
        // EpilogueContinuation3.
        tapTextSetting = new()
        {
            //正解タイル
            {"QuestClear", new(){roomNumber=0, text="正确喵",iconImage=string.Empty,se="answer",continuation=false}},
            //不正解タイル
            {"QuestFailure", new(){roomNumber=0, text="错误喵",iconImage=string.Empty,se="hazure",continuation=false}},

            //一部屋目

            //爪とぎ(ぶら下がった人形)にスカーフを使う前
            {"UseItemScarfBefore", new(){roomNumber=1, text="怎么会变成这样喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //斧を使う前(枯木に)
            {"UseItemAxBefore", new(){roomNumber=1, text="是枯木。上面有被斧子砍过的痕迹",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //木柴入手
            {"GetItemFireWood", new(){roomNumber=1, text="得到了木柴",iconImage=string.Empty,se="item_get",continuation=false}},
            //釣り竿を使う前
            {"UseItemFishingSetBefore", new(){roomNumber=1, text="没有鱼饵钓不了鱼啊",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //魚入手
            {"GetItemFish", new(){roomNumber=1, text="抓到鱼啦喵！",iconImage=string.Empty,se="fanfare",continuation=false}},
            //鍵入手
            {"GetItemKey", new(){roomNumber=1, text="得到了冰之匙！",iconImage=string.Empty,se="special",continuation=false}},
            //爪とぎ(ぶら下がった人形)にスカーフを使った後
            {"UseItemScarf", new(){roomNumber=1, text="抓住这个喵～",iconImage=string.Empty,se="sakana-haneru",continuation=false}},

            //二部屋目
            
            //レール状物体にアイテム使う前
            {"UseItemShovelBefore", new(){roomNumber=2, text="老、老大！！牙白喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //白猫に話しかける時
            {"OnClickWhiteCatR2", new(){roomNumber=2, text="救命喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //ストック入手
            {"GetItemStock", new(){roomNumber=2, text="得到了滑雪杖",iconImage=string.Empty,se="item_get",continuation=false}},
            {"UseItemStockBefore", new(){roomNumber=2, text="太高了够不到",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //マッチ入手
            {"GetItemMatch", new(){roomNumber=2, text="得到了火柴",iconImage=string.Empty,se="item_get",continuation=false}},

            //三部屋目

            //二枚目スコップ入手
            {"GetItemShovel1", new(){roomNumber=3, text="得到了铲子",iconImage=string.Empty,se="item_get",continuation=false}},
            //スカーフ入手
            {"GetItemScarf", new(){roomNumber=3, text="得到了围巾",iconImage=string.Empty,se="item_get",continuation=false}},

            //四部屋目
            
            //ランタンに懐中電灯を使う前
            {"UseItemTorchBefore", new(){roomNumber=4, text="太黑了不敢进喵",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //⑫の暖炉に木柴を使う前
            {"UseItemFireWoodBefore", new(){roomNumber=4, text="这里有生火的痕迹",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //暖炉マッチ使う前 木片無し
            {"UseItemFireWoodBeforeMatch", new(){roomNumber=4, text="没有可以生火的东西喵",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //5S2白猫 ヒーターと暖炉前
            {"OnClickWhiteCatR4S2", new(){roomNumber=4, text="要冻死啦喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //二枚目用ランタン入手
            {"GetItemTorch", new(){roomNumber=4, text="得到了火炬",iconImage=string.Empty,se="item_get",continuation=false}},
            //一枚目ランタンに使う
            {"UseItemTorch", new(){roomNumber=4, text="变亮了",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //一部屋目の白猫話しかけ1
            {"OnClickWhiteCatR4S3_1", new(){roomNumber=4, text="话说回来，猫老大不见了喵",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //一部屋目の白猫話しかけ2
            {"OnClickWhiteCatR4S3_2", new(){roomNumber=4, text="牙白喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //一部屋目の白猫話しかけ3
            {"OnClickWhiteCatR4S3_3", new(){roomNumber=4, text="放松下来肚子就饿了喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //エサ入手前
            {"UseItemBlanketBefore", new(){roomNumber=4, text="冻僵的手里紧紧握着什么",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //サカナにケット足す前
            {"UseItemBlanket", new(){roomNumber=4, text="披上这个吧喵",iconImage=string.Empty,se="holy",continuation=false}},
            //餌入手
            {"GetItemBait", new(){roomNumber=4, text="得救了喵～",iconImage=string.Empty,se=string.Empty,continuation=true}},
            {"GetItemBaitContinuation1", new(){roomNumber=4, text="这个给你喵",iconImage=string.Empty,se=string.Empty,continuation=true}},
            {"GetItemBaitContinuation2", new(){roomNumber=4, text="得到了鱼饵",iconImage=string.Empty,se="item_get",continuation=false}},
            //エサ入手後
            {"GetItemBaitAfter", new(){roomNumber=4, text="暖一暖身子喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //料理型入手
            {"GetItemMoldKey", new(){roomNumber=4, text="得到了模具",iconImage=string.Empty,se="item_get",continuation=false}},

            //五部屋目

            //中央の部屋の扉の操作後移動前
            {"FirstPlaceReturn", new(){roomNumber=5, text="回到最初的地方了",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //中央の部屋の扉の操作後移動前
            {"CenterDoorQuestClear", new(){roomNumber=5, text="正解喵！",iconImage=string.Empty,se="special",continuation=false}},
            //5部屋目の白猫モブに触る
            {"OnClickWhiteCatR5", new(){roomNumber=5, text="这个门有点蹊跷喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},

            //6部屋目

            //6部屋目の白猫モブに触る
            {"OnClickWhiteCatR6", new(){roomNumber=6, text="发现宝藏啦喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //ケット入手
            {"GetItemBlanket", new(){roomNumber=6, text="得到毛毯啦",iconImage=string.Empty,se="item_get",continuation=false}},
            //釣り竿入手会話終了後
            {"GetItemFishingRod", new(){roomNumber=6, text="得到了钓鱼竿",iconImage=string.Empty,se="item_get",continuation=false}},
            //6部屋目の宝箱に使えない鍵使用
            {"UseItemKeyBefore", new(){roomNumber=6, text="上锁了",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //宝石入手
            {"GetItemJewel", new(){roomNumber=6, text="得到了宝石",iconImage=string.Empty,se="special",continuation=false}},

            //7部屋目

            //木の実入手
            {"GetItemNut", new(){roomNumber=7, text="得到了木之实",iconImage=string.Empty,se="item_get",continuation=false}},
            //7部屋目の白猫タップ
            {"OnClickBoss", new(){roomNumber=7, text="猫老大被雪人的孩子们当成玩具了…",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //子供たちに食料を与える前
            {"UseItemMeatBefore", new(){roomNumber=7, text="雪人的孩子们好像肚子饿了",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //子供たちアニメーション終了
            {"ChildAnimationEnd", new(){roomNumber=7, text="好像是回礼",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //7部屋目の白猫(子供たちに渡すアイテムを持っていない時)
            {"OnClickBossBefore", new(){roomNumber=7, text="完全玩腻了被放置在一旁",iconImage=string.Empty,se=string.Empty,continuation=true}},
            {"OnClickBossBeforeContinuation1", new(){roomNumber=7, text="这些雪有什么办法可以融化喵",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //7部屋目の白猫(子供たちに渡すアイテムを渡した後)
            {"OnClickBossAfter", new(){roomNumber=7, text="有温泉的话应该就行了吧…",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //トナカイが逃げた後
            {"ReindeerEscape", new(){roomNumber=7, text="有什么可以当诱饵的东西就好了…",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //木材入手
            {"GetItemLog", new(){roomNumber=7, text="得到了木头",iconImage=string.Empty,se="item_get",continuation=false}},
            //竹篭入手
            {"GetItemKago", new(){roomNumber=7, text="得到了竹篮",iconImage=string.Empty,se="item_get",continuation=false}},

            //8部屋目

            //スキー板にスコップ使うときの警告
            {"UseItemShovelBeforeR8", new(){roomNumber=8, text="被雪堵住了进不去",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"UseItemPachinkoSetBefore", new(){roomNumber=8, text="太高了够不到",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"UseItemPachinkoSetBefore_Null", new(){roomNumber=8, text="需要能当弹丸的东西",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //ボタン入手
            {"GetItemButton", new(){roomNumber=8, text="得到了按钮",iconImage=string.Empty,se="item_get",continuation=false}},
            {"UseItemDoorKeyBefore", new(){roomNumber=8, text="上锁了",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //スコップ入手(スキー板で取った)
            {"GetItemShovel2", new(){roomNumber=8, text="得到了铲子",iconImage=string.Empty,se="item_get",continuation=false}},
            //鍵入手
            {"GetItemDoorKey", new(){roomNumber=8, text="得到了钥匙",iconImage=string.Empty,se="item_get",continuation=false}},
            //白猫話しかける時
            {"OnClickWhiteCatR8", new(){roomNumber=8, text="得想办法进去喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},

            //9部屋目

            //弾弓入手
            {"GetItemPachinko", new(){roomNumber=9, text="得到了弹弓",iconImage=string.Empty,se="item_get",continuation=false}},
            //白猫話しかける時
            {"OnClickWhiteCatR9", new(){roomNumber=9, text="好想泡温泉喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //タップした時（ソリ破壊前）
            {"OnClickWhiteCatR9After", new(){roomNumber=9, text="成功啦喵！！",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"OnClickMouse", new(){roomNumber=9, text="小老鼠君想要温泉蛋的样子",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //温泉アニメーション後
            {"UseItemKagoBefore", new(){roomNumber=9, text="没有篮子的话会破掉",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"GetItemCheese", new(){roomNumber=9, text="从小老鼠君那里得到了奶酪",iconImage=string.Empty,se="item_get",continuation=false}},
            {"UseItemHotEggAfter", new(){roomNumber=9, text="小老鼠君好像很满意",iconImage=string.Empty,se=string.Empty,continuation=false}},

            {"OnClickBossR9St6", new(){roomNumber=9, text="哈啊～",iconImage=string.Empty,se=string.Empty,continuation=true}},
            {"OnClickBossR9St6Continuation1", new(){roomNumber=9, text="温泉最棒了喵～",iconImage=string.Empty,se=string.Empty,continuation=false}},
            //白猫タップした時
            {"OnClickBossR9", new(){roomNumber=9, text="猫老大身心都得到了满足",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"EggCompleteBefore", new(){roomNumber=9, text="还没完成",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"GetItemHotEgg", new(){roomNumber=9, text="得到了温泉蛋！",iconImage=string.Empty,se="fanfare",continuation=false}},
            {"GetItemSledBreak", new(){roomNumber=9, text="得到了雪橇",iconImage=string.Empty,se="item_get",continuation=false}},

            //10部屋目
            
            {"UseItemFirewoodBefore1", new(){roomNumber=10, text="没有柴火",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"UseItemFirewoodBefore2", new(){roomNumber=10, text="太大了放不进去~",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"GetItemPaper", new(){roomNumber=10, text="得到了碎纸片",iconImage=string.Empty,se="item_get",continuation=false}},
            {"GetItemAx", new(){roomNumber=10, text="得到了斧子",iconImage=string.Empty,se="item_get",continuation=false}},
            {"GetItemMeat", new(){roomNumber=10, text="得到了肉",iconImage=string.Empty,se="item_get",continuation=false}},
            {"UseItemSledBreakBefore", new(){roomNumber=10, text="火快熄灭了",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"UseItemSledBreak", new(){roomNumber=10, text="火又重新旺了起来",iconImage=string.Empty,se="match",continuation=false}},
            {"UseItemPotBefore", new(){roomNumber=10, text="非常烫可以烧开水的程度",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"GetItemCheeseFondue", new(){roomNumber=10, text="得到了奶酪锅！",iconImage=string.Empty,se="fanfare",continuation=false}},
            {"UseItemCheeseBefore", new(){roomNumber=10, text="需要个锅",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"GetItemEgg", new(){roomNumber=10, text="得到了鸡蛋",iconImage=string.Empty,se="item_get",continuation=false}},
            {"OnClickPicture", new(){roomNumber=10, text="驯鹿在幸福地吃着奶酪锅",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"OnClickMouseR11", new(){roomNumber=11, text="小老鼠君想要泡温泉",iconImage=string.Empty,se=string.Empty,continuation=false}},

            //11部屋目

            //白猫話しかける時
            {"OnClickWhiteCatR11", new(){roomNumber=11, text="想用无线电求助喵～这个怎么使用啊喵？",iconImage=string.Empty,se=string.Empty,continuation=false}},
            {"GetItemTape", new(){roomNumber=11, text="得到了透明胶",iconImage=string.Empty,se="item_get",continuation=false}},
            {"GetItemPot", new(){roomNumber=11, text="得到了锅",iconImage=string.Empty,se="item_get",continuation=false}},
            {"GetItemLighter", new(){roomNumber=11, text="得到了打火机",iconImage=string.Empty,se="item_get",continuation=false}},
            {"GetItemKnit", new(){roomNumber=11, text="得到了毛线帽",iconImage=string.Empty,se="item_get",continuation=false}},

            //エピローグ
            {"Epilogue", new(){roomNumber=11, text="喂喂喂，请回答喵",iconImage=string.Empty,se=string.Empty,continuation=true}},
            {"EpilogueContinuation1", new(){roomNumber=11, text="…谁……、现在……行过去……。",iconImage=string.Empty,se=string.Empty,continuation=true}},
            {"EpilogueContinuation2", new(){roomNumber=11, text="太好了！接通啦喵！！",iconImage=string.Empty,se=string.Empty,continuation=true}},
            {"EpilogueContinuation3", new(){roomNumber=11, text="要得救啦喵～！",iconImage=string.Empty,se=string.Empty,continuation=false}},

            //合成回りの文字
            {"SynthesisItemFishingSet", new(){roomNumber=0, text="得到了装好鱼饵的钓鱼竿！",iconImage=string.Empty,se="fanfare",continuation=false}},
            {"SynthesisItemFireWood", new(){roomNumber=0, text="得到了木柴",iconImage=string.Empty,se="item_get",continuation=false}},
            {"SynthesisItemPachinkoSet", new(){roomNumber=0, text="得到了准备好的弹弓",iconImage=string.Empty,se="item_get",continuation=false}},
            {"SynthesisItemMemo", new(){roomNumber=0, text="上面写着数字…",iconImage=string.Empty,se="item_get",continuation=false}},
        };
    }

    /// <summary>
    /// Returns a fresh record for textID, indexing the dictionary once per field. An ID not in the
    /// table throws KeyNotFoundException and a null ID throws ArgumentNullException; there is no
    /// fallback entry, so callers must pass an existing key spelled exactly. It returns one entry
    /// only and does not follow continuation chains; each ContinuationN key has to be requested
    /// separately. Example: GetTapTextData("GetItemFish") yields id GetItemFish, roomNumber 1, se
    /// fanfare and continuation false.
    /// </summary>
    public TapTextSettingBase GetTapTextData(string textID)
    {
        // The copy takes id from the argument, since the stored records never set it. The string
        // fields refer to the same string objects as the stored record, but strings are immutable,
        // so edits to the result cannot reach the table.
        return new TapTextSettingBase()
        {
            id = textID,
            roomNumber = tapTextSetting[textID].roomNumber,
            text = tapTextSetting[textID].text,
            iconImage = tapTextSetting[textID].iconImage,
            se = tapTextSetting[textID].se,
            continuation = tapTextSetting[textID].continuation
        };
    }
}

/// <summary>
/// Plain data record used both as the stored table value and as the copy returned to callers; only
/// the returned copies have id filled. It has no constructor or checks, so any field left out keeps
/// its C# default: null for strings, 0 for the number and false for the flag.
/// </summary>
public class TapTextSettingBase
{
    //Key
    public string id;

    //部屋番号
    public int roomNumber;
    //ポップアップさせるテキスト
    public string text;
    /// <summary>
    /// Every entry in the table leaves this as string.Empty.
    /// </summary>
    public string iconImage;
    /// <summary>
    /// Holds a short identifier such as item_get, fanfare or special, or string.Empty, which many
    /// entries use.
    /// </summary>
    public string se;
    /// <summary>
    /// True marks an entry that has a follow-up in the table, namely its key with Continuation1
    /// appended, or the next number after an existing ContinuationN. For example GetItemBait is
    /// true, GetItemBaitContinuation1 is true and GetItemBaitContinuation2 is false, which ends
    /// that chain.
    /// </summary>
    public bool continuation;
}
