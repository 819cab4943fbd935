/// <summary>
/// Stage and item numbers used by the stage logic of the mountain-hut rooms and close-ups. Item
/// numbers are the keys of ItemSetting's tables.
/// </summary>
public class Const
{
    // Stage 6: paper from the fireplace, firewood and lighter (hints 15-18).
    public const int StartChallenge_StageNumber = 6;
    // Stage 7, the last of the seven: sled, pot, cheese and picture (hints 19-24).
    public const int End_StageNumber = 7;

    public const int ITEM_AX = 4;               // 斧
    public const int ITEM_FIREWOOD_2 = 5;       // 薪, made from the ax (4) and the log (24)
    public const int ITEM_LIGHTER = 22;         // ライター
    public const int ITEM_MEAT = 23;            // お肉
    public const int ITEM_RATTANROD = 24;       // 丸太, "too big to go in" the fireplace
    public const int ITEM_SLED_BREAK = 25;      // ソリの残骸
    public const int ITEM_KNIT = 27;            // 毛糸の帽子
    public const int ITEM_CHEESE_BLACK = 30;    // チーズ
    public const int ITEM_CHEESE_FONDUE = 31;   // チーズフォンデュ
    public const int ITEM_PAPER = 32;           // 紙切れ
    public const int ITEM_REMOVAL = 33;         // メモ (tape + paper), used up by the slide lock
    public const int ITEM_POT = 34;             // 鍋
}
