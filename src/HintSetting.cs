/*
 * Holds a fixed table of puzzle hint texts, written in Chinese and keyed by integers 1 through 24,
 * and hands out copies of single entries. The table is a static dictionary built once when the
 * class is first used, so every HintSetting component reads the same data. GetHintData looks up an
 * entry and returns a new HintSettingBase carrying that entry's three strings. HintSettingBase is
 * the plain holder used both for table entries and for the returned copies.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Because the class derives from MonoBehaviour, GetHintData is reached through a component
/// instance even though the data it reads is static.
/// </summary>
public class HintSetting : MonoBehaviour {

    /// <summary>
    /// Keys run from 1 to 24 with no gaps, and each value fills hintFirst, hintSecond and answer
    /// through an object initializer. A repeated key makes the collection initializer throw while
    /// the dictionary is built, and the type then fails to initialize, so each new entry needs an
    /// unused key.
    /// </summary>
    private static Dictionary<int,HintSettingBase> hintSetting = new Dictionary<int, HintSettingBase>{
        {
            1, new HintSettingBase{
                hintFirst = "解开雪人的谜题吧",
                hintSecond = "寻找雪人肚子面板上描绘的物品吧",
                answer = "面板上描绘的物品的颜色就是答案。答案是「绿、黄、红」，然后就能用得到的铲子救出猫老大，进入洞穴"
            }
        },
        {
            2, new HintSettingBase{
                hintFirst = "把挂在松树上的背包拿下来吧",
                hintSecond = "用长长的棒状物应该就能够到树上的背包了吧",
                answer = "雪地里掉落的滑雪杖正好够长，背包的袋子里有火柴哦"
            }
        },
        {
            3, new HintSettingBase{
                hintFirst = "解开洞穴里木箱的迷吧",
                hintSecond = "仔细调查湖边的树桩吧",
                answer = "树桩上的年轮的颜色和大小就是答案，从左往右从小到大。答案是「绿<红<黄<绿」"
            }
        },
        {
            4, new HintSettingBase{
                hintFirst = "点火来取暖吧",
                hintSecond = "去找找有没有可以生火的东西吧",
                answer = "对着湖边的枯木使用斧子可以得到木柴。在洞穴里生火痕迹处使用木柴和火柴就能点火了"
            }
        },
        {
            5, new HintSettingBase{
                hintFirst = "帮助湖里的猫老大吧",
                hintSecond = "用长长的东西应该可以把猫老大拉上来",
                answer = "使用洞穴门口的雪人身上的围巾帮助猫老大脱险了"
            }
        },
        {
            6, new HintSettingBase{
                hintFirst = "调查洞穴的深处吧",
                hintSecond = "从火堆里拿到火把，用它来点亮洞穴深处吧",
                answer = "洞穴里左边墙上的壁画就是提示。左右分叉路的正确顺序是「右穴→左穴→左穴→右穴」"
            }
        },
        {
            7, new HintSettingBase{
                hintFirst = "解开洞穴深处房间里木箱的迷吧",
                hintSecond = "上面描绘着鱼的图样。有没有在其他地方能看到鱼吗？",
                answer = "湖中心猫老大挖开的地方可以看到鱼游过。答案是「3 2 3 1」"
            }
        },
        {
            8, new HintSettingBase{
                hintFirst = "想办法抓鱼吧",
                hintSecond = "猫老大冻僵了手打不开，想办法温暖他一下吧喵",
                answer = "给猫老大披上毛毯就能得到「鱼饵」。和木箱中拿到的鱼竿组合起来。用它在湖中冰洞里钓鱼，然后烤来吃吧"
            }
        },
        {
            9, new HintSettingBase{
                hintFirst = "解开洞穴里石像的迷吧",
                hintSecond = "石像的谜题板上的颜色是不是有点眼熟呢，去找找看相同配色的东西吧？",
                answer = "湖边排列着的雪人身上就有提示哦。答案如下"
            }
        },
        {
            10, new HintSettingBase{
                hintFirst = "打开深处房间里的宝箱吧",
                hintSecond = "向模具里灌入液体可能可以做出钥匙哦",
                answer = "把模具放入湖中的冰窟窿里就能得到冰做成的钥匙。用它打开宝箱吧"
            }
        },
        {
            11, new HintSettingBase{
                hintFirst = "解开洞穴分叉路口处的门的谜吧",
                hintSecond = "菱形面板的中间可以嵌入什么。去找找看有没有相同形状的东西吧？",
                answer = "雪原中的树上有些被刻了数字。按数字的顺序按下按钮吧。答案是「左→上→下→上→下→右」"
            }
        },
        {
            12, new HintSettingBase{
                hintFirst = "拿到林间小屋房顶上闪光的东西吧",
                hintSecond = "用弹弓把它打下来吧",
                answer = "温泉青蛙石像的口中有弹弓，雪原的灌木丛中有木之实。把这两个合成以后对着屋顶上的闪光处使用吧"
            }
        },
        {
            13, new HintSettingBase{
                hintFirst = "林间小屋左侧的发电机箱处使用「按钮」然后解开谜题吧",
                hintSecond = "去找找发电机箱谜题上的颜色、数量类似的东西？",
                answer = "林间小屋窗户上的冰柱就是提示。答案如下。用发电机箱中的铲子就能处理小屋前面的积雪了"
            }
        },
        {
            14, new HintSettingBase{
                hintFirst = "解开邮箱的迷吧",
                hintSecond = "仔细观察雪人的孩子们和猫老大的样子吧",
                answer = "根据雪人的孩子滚动猫老大的顺序，左右转动邮箱上的旋钮吧。答案是「右→左→右→左→左」邮箱中就有林间小屋的钥匙哦"
            }
        },
        {
            15, new HintSettingBase{
                hintFirst = "解开林间小屋中抽屉上的迷吧",
                hintSecond = "壁炉里找到的碎纸片能不能想办法修复一下呢？",
                answer = "用桌子上的透明胶可以修复碎纸片，可以得到答案1206。"
            }
        },
        {
            16, new HintSettingBase{
                hintFirst = "给雪人的孩子寻找食物吧",
                hintSecond = "冰箱里好像有食物哦。上面吸铁石的颜色似乎是暗示？",
                answer = "雪人的孩子们的围巾就是提示。按照雪人的孩子位置关系移动吸铁石。答案是「左上红、右上黄、左下绿、右下蓝」打开冰箱拿到肉给孩子们吧"
            }
        },
        {
            17, new HintSettingBase{
                hintFirst = "给壁炉里点上火吧",
                hintSecond = "点火需要木柴和打火机",
                answer = "壁炉旁边的斧子和雪人的孩子身边的木头组合得到木材，放到壁炉中使用打火机吧"
            }
        },
        {
            18, new HintSettingBase{
                hintFirst = "把猫老大放到温泉中吧",
                hintSecond = "壁炉点燃以后烟囱里冒烟了呢",
                answer = "按顺序读取烟的文字「BATH」。输入青蛙石像温泉就会复活，把放在雪橇上的猫老大推到温泉里吧"
            }
        },
        {
            19, new HintSettingBase{
                hintFirst = "壁炉的火快熄灭了想办法再烧旺一点吧",
                hintSecond = "还有什么可以当做柴火来烧的东西吗？",
                answer = "拿温泉旁边雪橇的残骸当柴烧吧"
            }
        },
        {
            20, new HintSettingBase{
                hintFirst = "解开狸猫置物柜的迷吧",
                hintSecond = "刚刚给壁炉加了火，烟囱又冒出新的烟啦",
                answer = "烟组成的数字就是答案「743」"
            }
        },
        {
            21, new HintSettingBase{
                hintFirst = "制作温泉蛋吧",
                hintSecond = "制作温泉蛋需要鸡蛋和篮子",
                answer = "冰箱里有鸡蛋，篮子需要毛线帽和带着篮子的雪人孩子交换。然后把鸡蛋和篮子组合以后放入温泉中，需要等待先去干别的吧"
            }
        },
        {
            22, new HintSettingBase{
                hintFirst = "柜子的谜题吧",
                hintSecond = "冰箱左下露出来一点纸，点击它可以看到侧面的日历",
                answer = "冰箱左侧的日历上有些日子上有标记，颜色和雪人孩子们的帽子相同。按日期和颜色顺序读取帽子上的字母得到密码「SANTA」"
            }
        },
        {
            23, new HintSettingBase{
                hintFirst = "抓住驯鹿吧",
                hintSecond = "给它喜欢的食物说不定就会过来了",
                answer = "把温泉蛋给小老鼠君他会给你奶酪。把锅放在壁炉上面再放入奶酪可以得到奶酪锅，用这个吸引驯鹿吧"
            }
        },
        {
            24, new HintSettingBase{
                hintFirst = "解开无线电设备的迷吧",
                hintSecond = "仔细观察驯鹿角上的蝴蝶结",
                answer = "林间小屋的墙上装饰的挂画，根据蝴蝶结的示的顺序点击4个角，答案是「右上、左下、左下、左上、右下、左上」。挂画掉落后可以在墙上看到无线电的密码「5750」"
            }
        }
    };
    // 使用するか未定
    public HintSettingBase GetHintData(int hintID){
        // Each field is read by its own lookup, so an ID outside 1 to 24 throws
        // KeyNotFoundException on the first one instead of returning null. The result is a
        // separate object: a caller that reassigns its fields leaves the table's entry untouched,
        // and the shared strings cannot be modified.
        return new HintSettingBase(){
            hintFirst = hintSetting[hintID].hintFirst,
            hintSecond = hintSetting[hintID].hintSecond,
            answer = hintSetting[hintID].answer
			

        };
    }
}
/// <summary>
/// Plain data holder with public fields and no constructor logic; any field left unset stays null.
/// </summary>
public class HintSettingBase {
	/// <summary>
	/// The first text of an entry, set in all 24 entries.
	/// </summary>
	public string hintFirst;
    /// <summary>
    /// The second text, also set in every entry.
    /// </summary>
    public string hintSecond;
    /// <summary>
    /// The fullest text of an entry; several entries spell out the exact sequence or code the
    /// puzzle expects.
    /// </summary>
    public string answer;
}
