/*
 * Keeps a set of progress flags, each a member of the nested Key enum, in one static list that
 * lasts for the whole process and is mirrored into player storage as a comma-separated string of
 * the members' integer values. SetFlag and GetFlag both call Initialize first, and Initialize
 * fills the list from UserData.GetFlagModelData only once. SetFlag then writes the whole list back
 * through Save, while AllDelete empties both the list and the stored string.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class FlagModel : MonoBehaviour {

    /// <summary>
    /// Holds each set key at most once, in the order the keys were first set; it is null until
    /// Initialize or AllDelete runs.
    /// </summary>
    private static List<Key> flagList;
    /// <summary>
    /// Becomes true after the first load, so later calls reuse the in-memory list instead of
    /// parsing storage again.
    /// </summary>
    private static bool isInitialized = false;

    // 保存データからフラグ一覧を読み込む
    private static void Initialize() {
        if (isInitialized) {
            return;
        }
        flagList = new List<Key>();
        string saveData = UserData.GetFlagModelData();
        // With no stored data, as on a first run, the list stays empty but is still marked loaded.
        if (string.IsNullOrEmpty(saveData)) {
            isInitialized = true;
            return;
        }
        // Save ends every value with a comma, so "1,2," splits into "1", "2" and a trailing empty
        // token, which the check below skips.
        string[] values = saveData.Split(new char[] { ',' });
        foreach (string value in values) {
            if (string.IsNullOrEmpty(value)) {
                continue;
            }
            // A token that is not an integer is dropped silently, but an integer with no matching
            // Key member is still added, because the enum cast does not check the value.
            try {
                flagList.Add((Key)int.Parse(value));
            } catch (Exception) {
            }
        }
        isInitialized = true;
    }

    public static void SetFlag(Key key, bool flag) {
        Initialize();
        if (flag) {
            // The IndexOf check keeps duplicates out, so setting a flag that is already set leaves
            // the list unchanged.
            if (flagList.IndexOf(key) == -1) {
                flagList.Add(key);
            }
        } else {
            flagList.Remove(key);
        }
        // Storage is rewritten on every call, even when the list did not change.
        Save();
    }

    public static bool GetFlag(Key key) {
        Initialize();
        // Linear search over a list that holds at most one entry per Key member.
        return flagList.IndexOf(key) != -1;
    }

    // フラグ一覧をカンマ区切りで保存
    private static void Save() {
        string saveData = "";
        foreach (Key key in flagList) {
            // With Test and then ItemMax set, this builds "1,2,"; an empty list builds "".
            saveData = saveData + (int)key + ",";
        }
        UserData.SetFlagModelData(saveData);
    }

    public static void AllDelete() {
        // isInitialized is left as it is: if it is still false, the next Initialize reloads from
        // the now-empty stored string, so the list ends empty either way.
        flagList = new List<Key>();
        UserData.SetFlagModelData("");
    }

    // アイテム誘導で使用
    public enum Key {
        /// <summary>
        /// Saved flags are these integer values, starting at 1 and rising by one per member
        /// (ItemMax is 2, FirstRoomImageSet1 is 3). Inserting or reordering members changes which
        /// flag a saved number means, so adding members only after GameClear keeps old saves valid.
        /// </summary>
        Test = 1,   // テスト用
        ItemMax,    // アイテムの最大所持数

        FirstRoomImageSet1, //画面上に表示している正しい絵
        FirstRoomImageSet2,
        FirstRoomImageSet3,
        FirstRoomImageSet4,
        FirstRoomImageSet5,
        FirstRoomImageSet6,
        FirstRoomImageSet7,
        FirstRoomImageSet8,
        FirstRoomImageSet9,
        FirstRoomImageSet10,
        FirstRoomImageSet11,
        SnowmanQuestClear,      // 雪だるまクエストクリア

        GetItemShovel1,         // シャベル1GET！
        UseItemShovel1,   // シャベル1を使用
        BossMoveAnimation,     //ボスが動いている一連のアニメーション画面
        GetItemStock,                // 木くずGET！
        UseItemStock,       // 木くずを使用
        GetItemMatch,               // マッチGET！
        OpenBag,               // バッグを開いた時
        WoodBoxQuestClear,    // 思い立ったが吉日クエストクリア

        GetItemAx1,          // 斧1GET！
        UseItemAx1,    // 斧1を使用
        GetItemFireWood1,              // 薪1GET！
        UseItemFireWood1,      // 薪1を使用
        UseItemMatch,      // マッチを使用
        GetItemScarf,           // スカーフGET！
        UseItemScarf,     // スカーフを使用
        GetItemTorch,            // たいまつGET！
        UseItemTorch,      // たいまつを使用
        GetItemBlanket,           // 毛布GET！
        PadlockQuestClear,    // 小さな勇者クエストクリア

        GetItemFishingRod,            // 魚釣り竿GET！
        UseItemBlanket,    // 毛布を使用
        GetItemBait,               // エサGET！
        UseItemFishingSet,    // 魚釣り竿とエサを使用
        GetItemFish,           // 魚GET！
        UseItemFish,     // 魚を使用
        CaveQuestClear,   // 光がみたいにゃ〜クエストクリア

        StatueQuestClear,   // ハナちゃんと私の秘密クエストクリア


        GetItemMoldKey,                // 雪の鍵の型GET！
        UseItemMoldKey,     // 雪の鍵の型を使用
        GetItemKey,                // 凍った鍵GET！
        UseItemKey,      // 凍った鍵を使用
        GetItemJewel,         // 邪聖剣GET！
        UseItemJewel,    // 邪聖剣を使用
        CenterDoorQuestClear,    // まんまる扉クエストクリア

        GetItemPachinko,         // パチンコGET！
        GetItemNut,     // 木の実GET！
        UseItemPachinkoSet,    // パチンコの材料を使用
        GetItemButton,   // 発電機の起動ボタンGET！
        UseItemButton,  // 発電機の起動ボタンを使用
        PowerPlantQuestClear,   // 雪の電力発電機クエストクリア

        GetItemShovel2,   // シャベル2GET！
        UseItemShovel2,   // シャベル2を使用
        PostQuestClear,   // 郵便受けクエストクリア


        GetItemKey2,        // 屋敷の鍵GET！
        UseItemKey2,  // 屋敷の鍵を使用
        GetItemTape,     // 粘着テープGET！
        GetItemAx,                  // 斧2GET！
        GetItemPaper,               // 散らばった紙片GET！

        UseItemTape,   // 粘着テープを使用
        SlideQuestClear,    // 来た道戻ってくっるさのクエストクリア

        GetItemLighter,           // ライターGET！
        MagnetQuestClear,    // マグネットクエストクリア

        GetItemMeat,                // お肉GET！
        UseItemMeat,      // お肉を使用
        GetItemLog,                // 丸太GET！
        UseItemFirewood2,   // 薪2を使用
        UseItemLighter,      // ライターを使用
        BathStatueQuestClear,   // 温泉と青蛙クエストクリア

        OnClickSled,            // そりをクリック
        SledAnimationEnd,            // そりのアニメーションが終了
        OnWaterSound, // 水の音をクリック
        OnClickBossR9St6    ,  // ラクーンドッグを冒険した後

        GetItemSledBreak,   // そりの残骸を取得
        UseItemSledBreak, // そりの残骸を使用

        GetItemEgg,   // 温泉卵を取得
        UseItemEgg,   // 温泉卵を使用
        RaccoonDogQuestClear, // ラクーンドッグの秘密

        GetItemKnit,        // 帽子を取得
        UseItemKnit,  // 帽子を使用
        GetItemKago, // カゴを取得
        UseItemKago, // カゴを使用
        EggComplete, // 温泉卵を作る
        ShelfQuestClear,   // 棚がずれてるクエストクリア

        GetItemHotEgg,                // 火を通した温泉卵を取得
        UseItemHotEgg,      // 火を通した温泉卵を使用
        GetItemCheese,                // チーズを取得
        UseItemCheese,      // チーズを使用
        GetItemPot,                // 鍋を取得
        UseItemPot,      // 鍋を使用
        GetItemCheeseFondue,                // 火を通したチーズを取得
        UseItemCheeseFondue,      // 火を通したチーズを使用
        PictureQuestClear,   // 見えるような、見えないような

        TransceiverQuestClear,

        GameClear,
     }
	}
