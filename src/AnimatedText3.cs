/*
 * Shows a mission briefing for the saved level_num and reveals it one character at a time.
 * OnEnable rewrites the briefing table and writes the chosen entry whole into the Text on
 * mission_briefing. It then points text_desp at that same component and starts the reveal, which
 * reads its source from text_desp.text. Each colored character is wrapped in its own color tag as
 * it appears.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedText3 : MonoBehaviour
{
    public Text TextArea;
    public string[] MissionStateMent;
    public int CharterIndex = 0;
    /// <summary>
    /// Cached 0.025-second delay reused for every revealed character.
    /// </summary>
    private WaitForSeconds waitforsec = new WaitForSeconds(0.025f);
    public Text text_desp;
    public GameObject mission_briefing;
    private void OnEnable()
    {
        // Entries 0 to 48 replace Inspector values on each enable, so the array needs at least 49
        // elements. level_num indexes them and is 0 when unset.
        MissionStateMent[0] = "穿 <color=#FF0000>灰色夹克</color> 的罗伯特先生, 是一个双重间谍, 消灭他.";
        MissionStateMent[1] = "<color=#FF0000>戴帽子的家伙</color> 是去年一场音乐会大屠杀的罪魁祸首, 消灭他.";
        MissionStateMent[2] = "一项新的恐怖活动正在计划中, 杀了 <color=#FF0000>穿蓝色衬衫的那个人</color>, 他就要去密会了.";
        MissionStateMent[3] = "<color=#FF0000>阿什顿先生</color> 贩卖了一袋毒品, 消灭他!";
        MissionStateMent[4] = "消灭 <color=#FF0000>屋顶上的恐怖分子</color>.";
        MissionStateMent[5] = "干掉 <color=#FF0000>劫持人质者</color>, 小心!";
        MissionStateMent[6] = "阻止穿着 <color=#FF0000>绿色衬衫</color> 的连环杀手, 在他伤害任何人之前干掉他.";
        MissionStateMent[7] = "<color=#FF0000>提着公文包</color> 的人, 偷了机密文件, 干掉他.";
        MissionStateMent[8] = "干掉 <color=#FF0000>拿着枪的人</color>, 在他们伤害无辜之前.";
        MissionStateMent[9] = "罪犯已经认出了我们的特工, 救救他.";
        MissionStateMent[10] = "一名 <color=#FF0000>黑手党同伙</color> 身份确认了, 在他上车前消灭他.";
        MissionStateMent[11] = "<color=#FF0000>史蒂夫</color>, 一个敌方特工要出城了, 在他上车之前把他干掉.";
        MissionStateMent[12] = "<color=#FF0000>三个劫匪</color> 抢劫了附近的一家商店后正在逃跑, 向他们射击.";
        MissionStateMent[13] = "一个 <color=#FF0000>黑客</color> 正在协助他的帮派进行一次攻击行动, 在他成功之前消灭他.";
        MissionStateMent[14] = "有人在街上的咖啡馆交换情报, 杀了戴 <color=#FF0000>蓝色帽子</color> 的人, 以防情报泄露.";
        MissionStateMent[15] = "在 <color=#FF0000>女劫匪</color> 进入商店前，警方已着手阻止抢劫，消灭罪犯.";
        MissionStateMent[16] = "几个罪犯正在逃避警察的追捕, <color=#FF0000>开枪射击车辆</color> 并消灭 <color=#FF0000>从车上下来的人</color>";
        MissionStateMent[17] = "我们的探员卡齐姆和平民混在街上, 已经被发现并可能被杀死, 尽快消灭 <color=#FF0000>罪犯</color>.";
        MissionStateMent[18] = "干掉 <color=#FF0000>走向媒体车的人</color> , 他掌握国家安全重大突破消息, 并且想公开这个消息.";
        MissionStateMent[19] = "一个 <color=#FF0000>摩托车手</color> 在监视我们的安全大楼, 在他逃跑前除掉他.";
        MissionStateMent[20] = "<color=#FF0000>三个人</color> 密谋造成公共伤亡, 把他们干掉.";
        MissionStateMent[21] = "一个匪徒在和老板会面后, <color=#FF0000>从车上下来</color>, 干掉他.";
        MissionStateMent[22] = "一个 <color=#FF0000>人体炸弹</color> 出现在市区, 杀了他来保护你的城市.";
        MissionStateMent[23] = "<color=#FF0000>有四个歹徒</color> 他们被指控是街头帮派, 在他们离开之前消灭他们.";
        MissionStateMent[24] = "干掉 <color=#FF0000>有保镖的人</color>, 他是个双重间谍.";
        MissionStateMent[25] = "瑞克要出卖我们的秘密, 在他的公司里除掉他.";
        MissionStateMent[26] = "干掉屋顶上 <color=#FF0000>三个劫匪</color>, 保护知名人士——史密斯先生.";
        MissionStateMent[27] = "勇敢的警察从后门逃跑时保护着 <color=#FF0000>史密斯先生</color>, 协助他们.";
        MissionStateMent[28] = "杀了4个劫匪和他们的老大.";
        MissionStateMent[29] = "罪犯试图转移隐藏在监狱里的情报, 消灭他们.";
        MissionStateMent[30] = "开枪射击现场的直升机, 它正从囚犯尸体上获取情报.";
        MissionStateMent[31] = "邪恶的敌人把伍德先生的家人当作人质, 干掉那个 <color=#FF0000>举枪的人</color>.";
        MissionStateMent[32] = "有个人会从狗身上拿到一袋炸药, 快干掉那个 <color=#FF0000>捡起袋子的人</color>.";
        MissionStateMent[33] = "罪犯正在撤退, <color=#FF0000>消灭所有</color> 从后门逃跑的黑手党同伙.";
        MissionStateMent[34] = "罪犯发现了我们的线人, 要把他们都杀了, <color=#FF0000>拯救</color> 我们的线人.";
        MissionStateMent[35] = "将目标 <color=#FF0000>爆头</color>";
        MissionStateMent[36] = "在 <color=#FF0000>目标</color> 移动的时候干掉他.";
        MissionStateMent[37] = "拿到 3个 <color=#FF0000>爆头</color>.";
        MissionStateMent[38] = "用狙击枪杀死那个人.";
        MissionStateMent[39] = "目标把芯片藏在衣服里, <color=#FF0000>用爆头方式消灭他</color>, 以免损坏芯片.";
        MissionStateMent[40] = "得分700或以上.";

        // Bullets, tabs and line breaks contain no '<', so the reveal appends them one character
        // at a time like any other text.
        MissionStateMent[41] = "•\t得分超过400\n•\t不要浪费子弹";

        MissionStateMent[42] = "•\t在他逃跑时\n•\t爆头 \n•\t不要浪费子弹";

        MissionStateMent[43] = "在目标到达媒体车前将他爆头.";
        MissionStateMent[44] = "用4发子弹完成任务.";
        MissionStateMent[45] = "在他们逃跑时消灭其中1人\n<color=#FF0000>2人都要爆头</color>.";
        MissionStateMent[46] = "在老板躲起来之前杀了他\n将老板爆头\n并干掉所有人";
        MissionStateMent[47] = "在受挫之后, 一些罪犯正在将炸弹安放在政府大楼上，把他们都消灭掉.";
        MissionStateMent[48] = "城市被 <color=#FF0000>占领了</color>.";
        // The briefing must be written before the coroutine starts, because the coroutine runs up
        // to its first yield inside StartCoroutine and copies the text at that point.
        mission_briefing.GetComponent<Text>().text = MissionStateMent[PlayerPrefs.GetInt("level_num", 0)];
        // text_desp is replaced by the briefing's own Text before the reveal starts, so whatever
        // the Inspector assigned there is not what gets animated.
        text_desp = mission_briefing.GetComponent<Text>();
        StartCoroutine("typewriter_Effect");
    }

    /// <summary>
    /// Walks the copied text. A '&lt;' followed by 'c' opens a colored span, whose characters are
    /// collected up to the next '&lt;' and then shown one by one, each in its own color tag, so the
    /// partial text stays valid rich text. Any other '&lt;' is dropped.
    /// </summary>
    IEnumerator typewriter_Effect()
    {
        string makeCopy = this.text_desp.text;
        this.text_desp.text = string.Empty;

        string colorHex = string.Empty;
        string makeSubString = string.Empty;

        for (int i = 0; i < makeCopy.Length; i++)
        {
            if (makeCopy[i] == '<')
            {
                if (makeCopy[i + 1] == 'c')
                {
                    makeSubString = string.Empty;
                    // With a tag like color=#FF0000 at i, i+7 is the '#' and seven characters give
                    // the hex value. The opening tag is 15 characters long, so i+15 is the first
                    // colored character.
                    colorHex = makeCopy.Substring(i + 7, 7);
                    i = (i + 15);
                    for (int j = i; j < makeCopy.Length; j++)
                    {
                        if (makeCopy[j] == '<')
                        {
                            // The closing tag is 8 characters, so j+7 is its '>' and the outer i++
                            // steps past it.
                            i = (j + 7);
                            for (int a = 0; a < makeSubString.Length; a++)
                            {
                                this.text_desp.text += ("<color=" + colorHex + ">" + makeSubString[a] + "</color>");
                                yield return waitforsec;
                            }
                            break;
                        }
                        else
                        {
                            makeSubString += makeCopy[j];
                        }
                    }
                }
            }
            else
            {
                this.text_desp.text += makeCopy[i];
                yield return waitforsec;
            }
        }

        this.StopCoroutine("typewriter_Effect");

    }
}
