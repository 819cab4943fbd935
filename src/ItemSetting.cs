/*
 * Builds two item lookup tables and hands out copies of an entry chosen by the current language.
 * One table holds Japanese names and the other holds the names used for every other language. The
 * constructor fills each dictionary with 34 entries keyed 1 to 34, and each key equals that
 * entry's itemNumber. Apart from itemName, the two tables hold the same values entry for entry.
 * GetItemData reads the static Initializer.language on every call, picks a table, and copies each
 * field into a new ItemSettingBase, so callers never hold a reference into either table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component that owns both item tables. They are filled in the constructor, so they exist as soon
/// as Unity creates the component, before Awake or Start run.
/// </summary>
public class ItemSetting : MonoBehaviour
{
    /// <summary>
    /// Table read when the language is Japanese. GetItemData also reads itemImage and itemGetImage
    /// from here in its other branch, so every ID looked up in either language must have a key
    /// here. Unity does not serialize Dictionary fields, so this table is never set from the
    /// Inspector and holds only what the constructor puts in.
    /// </summary>
    public Dictionary<int, ItemSettingBase> itemSetting;
    /// <summary>
    /// Table read when Initializer.language is anything other than "Japanese", including null. Its
    /// keys and every non-name value mirror itemSetting entry for entry.
    /// </summary>
    public Dictionary<int, ItemSettingBase> itemSetting_Overseas;

    /// <summary>
    /// Builds each table in a local dictionary and assigns the field only after all 34 Add calls,
    /// so a field never points at a half-built table. Dictionary.Add throws ArgumentException on a
    /// duplicate key, so reusing an ID here makes construction fail rather than overwrite an
    /// earlier entry.
    /// </summary>
    public ItemSetting()
    {
        // Every entry follows one pattern. itemImage is "Item_" plus the ID and itemGetImage is
        // "ItemGet_" plus the ID. itemText and face are empty. synthesisNumber and
        // completionNumber are -1 unless isSynthesis is set.
        Dictionary<int, ItemSettingBase> japaneseTable = new Dictionary<int, ItemSettingBase>();
        japaneseTable.Add(1, new ItemSettingBase { itemNumber = 1, itemName = "スコップ", itemText = string.Empty, itemImage = "Item_1", itemGetImage = "ItemGet_1", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(2, new ItemSettingBase { itemNumber = 2, itemName = "ストック", itemText = string.Empty, itemImage = "Item_2", itemGetImage = "ItemGet_2", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(3, new ItemSettingBase { itemNumber = 3, itemName = "マッチ", itemText = string.Empty, itemImage = "Item_3", itemGetImage = "ItemGet_3", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        // Items 4 and 24 name each other as synthesisNumber and share completionNumber 5. The same
        // mirrored layout holds for 9 and 10 with result 11, for 16 and 17 with 18, and for 21 and
        // 32 with 33. Changing one side of a pair needs the matching change on the other side, and
        // in both tables.
        japaneseTable.Add(4, new ItemSettingBase { itemNumber = 4, itemName = "斧", itemText = string.Empty, itemImage = "Item_4", itemGetImage = "ItemGet_4", face = string.Empty, isSynthesis = true, synthesisNumber = 24, completionNumber = 5 });
        japaneseTable.Add(5, new ItemSettingBase { itemNumber = 5, itemName = "薪", itemText = string.Empty, itemImage = "Item_5", itemGetImage = "ItemGet_5", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(6, new ItemSettingBase { itemNumber = 6, itemName = "マフラー", itemText = string.Empty, itemImage = "Item_6", itemGetImage = "ItemGet_6", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(7, new ItemSettingBase { itemNumber = 7, itemName = "たいまつ", itemText = string.Empty, itemImage = "Item_7", itemGetImage = "ItemGet_7", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(8, new ItemSettingBase { itemNumber = 8, itemName = "毛布", itemText = string.Empty, itemImage = "Item_8", itemGetImage = "ItemGet_8", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        // Item 11, the completionNumber shared by 9 and 10, has its own entry with -1 links, so
        // looking up the result ID succeeds like any other item.
        japaneseTable.Add(9, new ItemSettingBase { itemNumber = 9, itemName = "釣り竿", itemText = string.Empty, itemImage = "Item_9", itemGetImage = "ItemGet_9", face = string.Empty, isSynthesis = true, synthesisNumber = 10, completionNumber = 11 });
        japaneseTable.Add(10, new ItemSettingBase { itemNumber = 10, itemName = "釣りエサ", itemText = string.Empty, itemImage = "Item_10", itemGetImage = "ItemGet_10", face = string.Empty, isSynthesis = true, synthesisNumber = 9, completionNumber = 11 });
        japaneseTable.Add(11, new ItemSettingBase { itemNumber = 11, itemName = "エサ付き釣り竿", itemText = string.Empty, itemImage = "Item_11", itemGetImage = "ItemGet_11", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(12, new ItemSettingBase { itemNumber = 12, itemName = "魚", itemText = string.Empty, itemImage = "Item_12", itemGetImage = "ItemGet_12", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(13, new ItemSettingBase { itemNumber = 13, itemName = "金型", itemText = string.Empty, itemImage = "Item_13", itemGetImage = "ItemGet_13", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(14, new ItemSettingBase { itemNumber = 14, itemName = "氷の鍵", itemText = string.Empty, itemImage = "Item_14", itemGetImage = "ItemGet_14", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(15, new ItemSettingBase { itemNumber = 15, itemName = "宝石", itemText = string.Empty, itemImage = "Item_15", itemGetImage = "ItemGet_15", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(16, new ItemSettingBase { itemNumber = 16, itemName = "パチンコ", itemText = string.Empty, itemImage = "Item_16", itemGetImage = "ItemGet_16", face = string.Empty, isSynthesis = true, synthesisNumber = 17, completionNumber = 18 });
        japaneseTable.Add(17, new ItemSettingBase { itemNumber = 17, itemName = "木の実", itemText = string.Empty, itemImage = "Item_17", itemGetImage = "ItemGet_17", face = string.Empty, isSynthesis = true, synthesisNumber = 16, completionNumber = 18 });
        japaneseTable.Add(18, new ItemSettingBase { itemNumber = 18, itemName = "パチンコセット", itemText = string.Empty, itemImage = "Item_18", itemGetImage = "ItemGet_18", face = string.Empty, isSynthesis = true, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(19, new ItemSettingBase { itemNumber = 19, itemName = "ボタン", itemText = string.Empty, itemImage = "Item_19", itemGetImage = "ItemGet_19", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(20, new ItemSettingBase { itemNumber = 20, itemName = "鍵", itemText = string.Empty, itemImage = "Item_20", itemGetImage = "ItemGet_20", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        // Item 21's partner, 32, is added later in the table. The links are stored as plain ints,
        // not object references, so an entry can name an ID that is added after it.
        japaneseTable.Add(21, new ItemSettingBase { itemNumber = 21, itemName = "セロテープ", itemText = string.Empty, itemImage = "Item_21", itemGetImage = "ItemGet_21", face = string.Empty, isSynthesis = true, synthesisNumber = 32, completionNumber = 33 });
        japaneseTable.Add(22, new ItemSettingBase { itemNumber = 22, itemName = "ライター", itemText = string.Empty, itemImage = "Item_22", itemGetImage = "ItemGet_22", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(23, new ItemSettingBase { itemNumber = 23, itemName = "お肉", itemText = string.Empty, itemImage = "Item_23", itemGetImage = "ItemGet_23", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(24, new ItemSettingBase { itemNumber = 24, itemName = "丸太", itemText = string.Empty, itemImage = "Item_24", itemGetImage = "ItemGet_24", face = string.Empty, isSynthesis = true, synthesisNumber = 4, completionNumber = 5 });
        japaneseTable.Add(25, new ItemSettingBase { itemNumber = 25, itemName = "ソリの残骸", itemText = string.Empty, itemImage = "Item_25", itemGetImage = "ItemGet_25", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(26, new ItemSettingBase { itemNumber = 26, itemName = "タマゴ", itemText = string.Empty, itemImage = "Item_26", itemGetImage = "ItemGet_26", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(27, new ItemSettingBase { itemNumber = 27, itemName = "毛糸の帽子", itemText = string.Empty, itemImage = "Item_27", itemGetImage = "ItemGet_27", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(28, new ItemSettingBase { itemNumber = 28, itemName = "カゴ", itemText = string.Empty, itemImage = "Item_28", itemGetImage = "ItemGet_28", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(29, new ItemSettingBase { itemNumber = 29, itemName = "温泉卵", itemText = string.Empty, itemImage = "Item_29", itemGetImage = "ItemGet_29", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(30, new ItemSettingBase { itemNumber = 30, itemName = "チーズ", itemText = string.Empty, itemImage = "Item_30", itemGetImage = "ItemGet_30", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(31, new ItemSettingBase { itemNumber = 31, itemName = "チーズフォンデュ", itemText = string.Empty, itemImage = "Item_31", itemGetImage = "ItemGet_31", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(32, new ItemSettingBase { itemNumber = 32, itemName = "紙切れ", itemText = string.Empty, itemImage = "Item_32", itemGetImage = "ItemGet_32", face = string.Empty, isSynthesis = true, synthesisNumber = 21, completionNumber = 33 });
        japaneseTable.Add(33, new ItemSettingBase { itemNumber = 33, itemName = "メモ", itemText = string.Empty, itemImage = "Item_33", itemGetImage = "ItemGet_33", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        japaneseTable.Add(34, new ItemSettingBase { itemNumber = 34, itemName = "鍋", itemText = string.Empty, itemImage = "Item_34", itemGetImage = "ItemGet_34", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        // Assigned after the last Add, so the field only ever holds the complete table.
        this.itemSetting = japaneseTable;

        // Built with the same 34 keys as the Japanese table. A key present in only one table would
        // make GetItemData throw for that ID in one language and not the other.
        Dictionary<int, ItemSettingBase> overseasTable = new Dictionary<int, ItemSettingBase>();
        // Image keys repeat the Japanese table's values. The non-Japanese branch of GetItemData
        // takes both image fields from itemSetting and never reads these.
        overseasTable.Add(1, new ItemSettingBase { itemNumber = 1, itemName = "铲子", itemText = string.Empty, itemImage = "Item_1", itemGetImage = "ItemGet_1", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(2, new ItemSettingBase { itemNumber = 2, itemName = "滑雪杖", itemText = string.Empty, itemImage = "Item_2", itemGetImage = "ItemGet_2", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(3, new ItemSettingBase { itemNumber = 3, itemName = "火柴", itemText = string.Empty, itemImage = "Item_3", itemGetImage = "ItemGet_3", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        // Synthesis flags and links copy the Japanese table exactly, so both languages report the
        // same partner and result IDs.
        overseasTable.Add(4, new ItemSettingBase { itemNumber = 4, itemName = "斧", itemText = string.Empty, itemImage = "Item_4", itemGetImage = "ItemGet_4", face = string.Empty, isSynthesis = true, synthesisNumber = 24, completionNumber = 5 });
        overseasTable.Add(5, new ItemSettingBase { itemNumber = 5, itemName = "木柴", itemText = string.Empty, itemImage = "Item_5", itemGetImage = "ItemGet_5", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(6, new ItemSettingBase { itemNumber = 6, itemName = "围巾", itemText = string.Empty, itemImage = "Item_6", itemGetImage = "ItemGet_6", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(7, new ItemSettingBase { itemNumber = 7, itemName = "火炬", itemText = string.Empty, itemImage = "Item_7", itemGetImage = "ItemGet_7", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(8, new ItemSettingBase { itemNumber = 8, itemName = "毛毯", itemText = string.Empty, itemImage = "Item_8", itemGetImage = "ItemGet_8", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(9, new ItemSettingBase { itemNumber = 9, itemName = "钓鱼竿", itemText = string.Empty, itemImage = "Item_9", itemGetImage = "ItemGet_9", face = string.Empty, isSynthesis = true, synthesisNumber = 10, completionNumber = 11 });
        overseasTable.Add(10, new ItemSettingBase { itemNumber = 10, itemName = "鱼饵", itemText = string.Empty, itemImage = "Item_10", itemGetImage = "ItemGet_10", face = string.Empty, isSynthesis = true, synthesisNumber = 9, completionNumber = 11 });
        overseasTable.Add(11, new ItemSettingBase { itemNumber = 11, itemName = "装了鱼饵的钓竿", itemText = string.Empty, itemImage = "Item_11", itemGetImage = "ItemGet_11", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(12, new ItemSettingBase { itemNumber = 12, itemName = "鱼", itemText = string.Empty, itemImage = "Item_12", itemGetImage = "ItemGet_12", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(13, new ItemSettingBase { itemNumber = 13, itemName = "模具", itemText = string.Empty, itemImage = "Item_13", itemGetImage = "ItemGet_13", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(14, new ItemSettingBase { itemNumber = 14, itemName = "冰之匙", itemText = string.Empty, itemImage = "Item_14", itemGetImage = "ItemGet_14", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(15, new ItemSettingBase { itemNumber = 15, itemName = "宝石", itemText = string.Empty, itemImage = "Item_15", itemGetImage = "ItemGet_15", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(16, new ItemSettingBase { itemNumber = 16, itemName = "弹弓", itemText = string.Empty, itemImage = "Item_16", itemGetImage = "ItemGet_16", face = string.Empty, isSynthesis = true, synthesisNumber = 17, completionNumber = 18 });
        overseasTable.Add(17, new ItemSettingBase { itemNumber = 17, itemName = "木之实", itemText = string.Empty, itemImage = "Item_17", itemGetImage = "ItemGet_17", face = string.Empty, isSynthesis = true, synthesisNumber = 16, completionNumber = 18 });
        overseasTable.Add(18, new ItemSettingBase { itemNumber = 18, itemName = "准备好的弹弓", itemText = string.Empty, itemImage = "Item_18", itemGetImage = "ItemGet_18", face = string.Empty, isSynthesis = true, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(19, new ItemSettingBase { itemNumber = 19, itemName = "按钮", itemText = string.Empty, itemImage = "Item_19", itemGetImage = "ItemGet_19", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(20, new ItemSettingBase { itemNumber = 20, itemName = "钥匙", itemText = string.Empty, itemImage = "Item_20", itemGetImage = "ItemGet_20", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(21, new ItemSettingBase { itemNumber = 21, itemName = "透明胶", itemText = string.Empty, itemImage = "Item_21", itemGetImage = "ItemGet_21", face = string.Empty, isSynthesis = true, synthesisNumber = 32, completionNumber = 33 });
        overseasTable.Add(22, new ItemSettingBase { itemNumber = 22, itemName = "打火机", itemText = string.Empty, itemImage = "Item_22", itemGetImage = "ItemGet_22", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(23, new ItemSettingBase { itemNumber = 23, itemName = "肉", itemText = string.Empty, itemImage = "Item_23", itemGetImage = "ItemGet_23", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(24, new ItemSettingBase { itemNumber = 24, itemName = "木头", itemText = string.Empty, itemImage = "Item_24", itemGetImage = "ItemGet_24", face = string.Empty, isSynthesis = true, synthesisNumber = 4, completionNumber = 5 });
        overseasTable.Add(25, new ItemSettingBase { itemNumber = 25, itemName = "雪橇的残骸", itemText = string.Empty, itemImage = "Item_25", itemGetImage = "ItemGet_25", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(26, new ItemSettingBase { itemNumber = 26, itemName = "鸡蛋", itemText = string.Empty, itemImage = "Item_26", itemGetImage = "ItemGet_26", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(27, new ItemSettingBase { itemNumber = 27, itemName = "毛线帽子", itemText = string.Empty, itemImage = "Item_27", itemGetImage = "ItemGet_27", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(28, new ItemSettingBase { itemNumber = 28, itemName = "篮子", itemText = string.Empty, itemImage = "Item_28", itemGetImage = "ItemGet_28", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(29, new ItemSettingBase { itemNumber = 29, itemName = "温泉蛋", itemText = string.Empty, itemImage = "Item_29", itemGetImage = "ItemGet_29", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(30, new ItemSettingBase { itemNumber = 30, itemName = "奶酪", itemText = string.Empty, itemImage = "Item_30", itemGetImage = "ItemGet_30", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(31, new ItemSettingBase { itemNumber = 31, itemName = "奶酪火锅", itemText = string.Empty, itemImage = "Item_31", itemGetImage = "ItemGet_31", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(32, new ItemSettingBase { itemNumber = 32, itemName = "碎纸片片", itemText = string.Empty, itemImage = "Item_32", itemGetImage = "ItemGet_32", face = string.Empty, isSynthesis = true, synthesisNumber = 21, completionNumber = 33 });
        overseasTable.Add(33, new ItemSettingBase { itemNumber = 33, itemName = "笔记", itemText = string.Empty, itemImage = "Item_33", itemGetImage = "ItemGet_33", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        overseasTable.Add(34, new ItemSettingBase { itemNumber = 34, itemName = "锅", itemText = string.Empty, itemImage = "Item_34", itemGetImage = "ItemGet_34", face = string.Empty, isSynthesis = false, synthesisNumber = -1, completionNumber = -1 });
        // Once this assignment runs, both tables are complete and GetItemData can be called for
        // any key from 1 to 34.
        this.itemSetting_Overseas = overseasTable;
    }

    /// <summary>
    /// Returns a new ItemSettingBase filled from the table for the current language. itemID must be
    /// a key from 1 to 34; otherwise the dictionary indexer throws KeyNotFoundException. Example:
    /// with language "Japanese", GetItemData(9) returns itemNumber 9, itemImage "Item_9",
    /// isSynthesis true, synthesisNumber 10 and completionNumber 11.
    /// </summary>
    public ItemSettingBase GetItemData(int itemID)
    {
        // A fresh object is filled field by field. All fields are ints, bools or immutable
        // strings, so a caller that edits the result leaves the shared table entry unchanged.
        ItemSettingBase select = new ItemSettingBase();

        // Ordinal, case-sensitive comparison against the exact string "Japanese". Any other value,
        // including null or a different casing, takes the overseas branch.
        if (Initializer.language == "Japanese")
        {
            // Each field repeats the key lookup instead of caching the entry. The values match
            // because nothing changes the table between reads.
            select.itemNumber = this.itemSetting[itemID].itemNumber;
            select.itemName = this.itemSetting[itemID].itemName;
            select.itemText = this.itemSetting[itemID].itemText;
            select.itemImage = this.itemSetting[itemID].itemImage;
            select.itemGetImage = this.itemSetting[itemID].itemGetImage;
            select.face = this.itemSetting[itemID].face;
            select.isSynthesis = this.itemSetting[itemID].isSynthesis;
            select.synthesisNumber = this.itemSetting[itemID].synthesisNumber;
            select.completionNumber = this.itemSetting[itemID].completionNumber;
        }
        else
        {
            // Name, text, face and synthesis links come from the overseas table.
            select.itemNumber = this.itemSetting_Overseas[itemID].itemNumber;
            select.itemName = this.itemSetting_Overseas[itemID].itemName;
            select.itemText = this.itemSetting_Overseas[itemID].itemText;
            // Both image keys are read from itemSetting in this branch too. The images returned
            // for every language therefore follow the Japanese table's entries.
            select.itemImage = this.itemSetting[itemID].itemImage;
            select.itemGetImage = this.itemSetting[itemID].itemGetImage;
            select.face = this.itemSetting_Overseas[itemID].face;
            select.isSynthesis = this.itemSetting_Overseas[itemID].isSynthesis;
            select.synthesisNumber = this.itemSetting_Overseas[itemID].synthesisNumber;
            select.completionNumber = this.itemSetting_Overseas[itemID].completionNumber;
        }

        // The returned object shares no reference with either table, so it stays valid and
        // unchanged even if a table is rebuilt later.
        return select;
    }
}

/// <summary>
/// Plain data record for one item. GetItemData copies all nine fields into a new instance on each
/// call.
/// </summary>
public class ItemSettingBase
{
    /// <summary>
    /// Equals the dictionary key in every entry of both tables, from 1 to 34.
    /// </summary>
    public int itemNumber;
    public string itemName;
    public string itemText;
    /// <summary>
    /// Holds a name string of the form "Item_N" built from the ID, not a loaded asset. itemGetImage
    /// holds "ItemGet_N" the same way.
    /// </summary>
    public string itemImage;
    public string itemGetImage;
    /// <summary>
    /// Empty in every entry of both tables.
    /// </summary>
    public string face;
    /// <summary>
    /// Set on items 4, 9, 10, 16, 17, 18, 21, 24 and 32 in both tables.
    /// </summary>
    public bool isSynthesis;
    /// <summary>
    /// ID of the partner item, or -1 for none. Within each pair the two entries name each other;
    /// for example, 9 lists 10 and 10 lists 9.
    /// </summary>
    public int synthesisNumber;
    /// <summary>
    /// ID of the item the pair leads to, or -1. Both members of a pair carry the same value; for
    /// example, 4 and 24 both hold 5.
    /// </summary>
    public int completionNumber;
}
