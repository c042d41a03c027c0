/*
 * Reveals a mission statement one character at a time in TextArea and sets the matching level
 * label and weapon image when enabled. OnEnable rewrites the statement table, picks an index from
 * PlayerPrefs, writes the full statement into TextArea and starts typewriterEffect, which reads
 * that text back as its source. mission_heading restarts the reveal on another entry and textcall
 * cuts it short. Both stop the coroutine by the name it was started with.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedText : MonoBehaviour
{
    public Text TextArea;
    public string[] MissionStateMent;
    public int stringIndex = 0;
    public int CharterIndex = 0;
    public static AnimatedText ani;
    public float waitTime = 0.025f;
    private WaitForSeconds waitforsec = new WaitForSeconds(0.025f);
    public GameObject[] guns_img;
    public GameObject mission_number;
    private void OnEnable()
    {
        // A stored 49 is mapped to 46 and saved before any lookup; statements are assigned only up
        // to index 48.
        if (PlayerPrefs.GetInt("level_complete") == 49)
        {
            PlayerPrefs.SetInt("level_complete", 46);
        }
        // Entries 0 to 48 are rewritten on every enable, replacing Inspector values, so the array
        // needs at least 49 elements. Colored spans must use a # and six hex digits, the only form
        // typewriterEffect parses.
        MissionStateMent[0] = "穿 <color=#FF0000>灰色夹克</color>, 的罗伯特先生, 是一个双重间谍, 消灭他.";
        MissionStateMent[1] = "<color=#FF0000>戴帽子的家伙</color> 是去年一场音乐会大屠杀的罪魁祸首, 消灭他.";
        MissionStateMent[2] = "一项新的恐怖活动正在计划中, 杀了 <color=#FF0000>穿蓝色衬衫的那个人</color>, 他就要去密会了.";
        MissionStateMent[3] = "<color=#FF0000>阿什顿先生</color> 贩卖了一袋毒品, 消灭他!";
        MissionStateMent[4] = "消灭 <color=#FF0000>屋顶上的恐怖分子</color>.";
        MissionStateMent[5] = "干掉 <color=#FF0000>劫持人质者</color>, 小心!";
        MissionStateMent[6] = "阻止穿着 <color=#FF0000>绿色衬衫</color>的连环杀手, 在他伤害任何人之前干掉他.";
        MissionStateMent[7] = "<color=#FF0000>提着公文包</color> 的人, 偷了机密文件, 干掉他.";
        MissionStateMent[8] = "干掉 <color=#FF0000>拿着枪的人</color>, 在他们伤害无辜之前.";
        MissionStateMent[9] = "罪犯已经认出了我们的特工, 救救他.";
        MissionStateMent[10] = "一名 <color=#FF0000>黑手党同伙</color> 身份确认了, 在他上车前消灭他.";
        MissionStateMent[11] = "<color=#FF0000>史蒂夫</color>, 一个敌方特工要出城了, 在他上车之前把他干掉.";
        MissionStateMent[12] = "<color=#FF0000>三个劫匪</color> 抢劫了附近的一家商店后正在逃跑, 向他们射击.";
        MissionStateMent[13] = "一个 <color=#FF0000>黑客</color> 正在协助他的帮派进行一次攻击行动, 在他成功之前消灭他.";
        MissionStateMent[14] = "有人在街上的咖啡馆交换情报, 杀了戴 <color=#FF0000>蓝色帽子</color> 的人, 以防情报泄露.";
        MissionStateMent[15] = "在 <color=#FF0000>女劫匪</color> 进入商店前，警方已着手阻止抢劫，消灭罪犯.";
        MissionStateMent[16] = "几个罪犯正在逃避警察的追捕, <color=#FF0000>开枪射击车辆</color> 并消灭 <color=#FF0000>从车上下来的人</color>.";
        MissionStateMent[17] = "我们的探员卡齐姆和平民混在街上, 已经被发现并可能被杀死, 尽快消灭 <color=#FF0000>罪犯</color>.";
        MissionStateMent[18] = "干掉 <color=#FF0000>走向媒体车的人</color> 他掌握国家安全重大突破消息, 并且想公开这个消息.";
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
        MissionStateMent[35] = "一项新的恐怖活动正在计划中, 干掉 <color=#FF0000>穿蓝色衬衫的人</color>, 他就要去密会了, 将他爆头.";
        MissionStateMent[36] = "<color=#FF0000>阿什顿先生</color> 贩卖了一袋毒品, 当他移动的时候干掉他! ";
        MissionStateMent[37] = "消灭 <color=#FF0000>屋顶上的恐怖分子</color>. 拿到三个爆头";
        MissionStateMent[38] = "阻止穿着 <color=#FF0000>绿色衬衫</color>的连环杀手, 在他伤害任何人之前干掉他.";
        MissionStateMent[39] = "<color=#FF0000>提着公文包</color> 的人, 偷了机密文件, 将他爆头.";
        MissionStateMent[40] = "罪犯试图转移隐藏在监狱里的情报, 消灭五个人, 分数要超过700.";
        MissionStateMent[41] = "<color=#FF0000>三个劫匪</color> 抢劫了附近的一家商店后正在逃跑, 向他们射击, 分数要超过400.";
        MissionStateMent[42] = "<color=#FF0000>提着公文包</color> 的人, 偷了机密文件, 在他逃跑时将他爆头, 不要打偏.";
        MissionStateMent[43] = "干掉 <color=#FF0000>走向媒体车的人</color>, 他掌握国家安全重大突破消息, 并且想公开这个消息. 在他走向媒体车前将他爆头.";
        MissionStateMent[44] = "<color=#FF0000>有四个歹徒</color> 他们被指控是街头帮派, 干掉他们, 用四发子弹完成任务.";
        MissionStateMent[45] = "干掉 <color=#FF0000>有保镖的人</color>, 他是一个双重间谍. 在他们逃跑时消灭其中一人, 两人都要爆头.";
        MissionStateMent[46] = "杀了4个劫匪和他们的老大. 在老大躲起来之前将他爆头, 并干掉所有罪犯.";
        MissionStateMent[47] = "在受挫之后, 一些罪犯正在将炸弹安放在政府大楼上，把他们都消灭掉.";
        MissionStateMent[48] = "城市被 <color=#FF0000>占领了</color>.";
        
        ani = this;
        
        // User 0 with the tutorial flag still 0 resets the level counters and shows entry 0; with
        // the flag set, stringIndex keeps its current value. Other users show entry
        // level_complete.
        if (PlayerPrefs.GetInt("user") == 0)
        {
            if (PlayerPrefs.GetInt("Tutorial_lvl1") == 0)
            {
                PlayerPrefs.SetInt("level_num", 0);
                PlayerPrefs.SetInt("level_num1", 0);
                stringIndex = PlayerPrefs.GetInt("level_num");
            }
                
            // The whole statement is assigned first because the coroutine takes its source from
            // TextArea.text and then empties it.
            TextArea.text = MissionStateMent[stringIndex];
            StartCoroutine("typewriterEffect");
            
        }
        else
        {
            stringIndex = PlayerPrefs.GetInt("level_complete");
            TextArea.text = MissionStateMent[PlayerPrefs.GetInt("level_complete")];
            StartCoroutine("typewriterEffect");
        }
        
        // Only the image at the saved gun index is active; an index outside the array leaves all
        // of them off.
        for (int i = 0; i < guns_img.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("gun"))
            {
                guns_img[i].SetActive(true);
            }
            else
            {
                guns_img[i].SetActive(false);
            }
        }
		

	// Labels are one-based, so level 0 reads as 1. User 0 with the tutorial flag set leaves the
	// label unchanged here.
	if (PlayerPrefs.GetInt("user") == 0)
        {
            if (PlayerPrefs.GetInt("Tutorial_lvl1") == 0)
            {
                PlayerPrefs.SetInt("level_num", 0);
                PlayerPrefs.SetInt("level_num1", 0);
                GameObject.FindGameObjectWithTag("mission_text").GetComponent<Text>().text = "关卡 " + (PlayerPrefs.GetInt("level_num") + 1);
            }    
        }
        else
        {
            mission_number.GetComponent<Text>().text = "关卡 " +(PlayerPrefs.GetInt("level_complete") + 1);
        }
    }

    private void Start()
    {
        // Runs once after the first OnEnable, so a stored 49 is already 46 here.
        MyLevelSelection.instance.set_level_number(PlayerPrefs.GetInt("level_complete") + 1);
    }
    /// <summary>
    /// The label shows level_num without adding 1, and stringIndex becomes level_num − 1, yet entry
    /// val is revealed. textcall later shows entry stringIndex, so the two match only when val
    /// equals level_num − 1.
    /// </summary>
    public void mission_heading(int val)
    {
        mission_number.GetComponent<Text>().text = "关卡 "+PlayerPrefs.GetInt("level_num");
        stringIndex = PlayerPrefs.GetInt("level_num") - 1;

        StopCoroutine("typewriterEffect");
        TextArea.text = string.Empty;
        TextArea.text = MissionStateMent[val];
        StartCoroutine("typewriterEffect");
    }

    /// <summary>
    /// Plain characters are appended one per 0.025 seconds. A colored span is expanded so each
    /// character gets its own open and close color tag, which keeps the partial text well formed. A
    /// '&lt;' not followed by 'c' is dropped.
    /// </summary>
    IEnumerator typewriterEffect()
    {
        string makeCopy = this.TextArea.text;
        this.TextArea.text = string.Empty;

        string colorHex = string.Empty;
        string makeSubString = string.Empty;

        for (int i = 0; i < makeCopy.Length; i++)
        {
            if (makeCopy[i] == '<')
            {
                if (makeCopy[i + 1] == 'c')
                {
                    makeSubString = string.Empty;
                    // For a tag starting at i, i+7 is the '#' and the next 7 characters are the
                    // hex value. The opening tag spans 15 characters, so i+15 is the first colored
                    // character.
                    colorHex = makeCopy.Substring(i + 7, 7);
                    i = (i + 15);
                    for (int j = i; j < makeCopy.Length; j++)
                    {
                        if (makeCopy[j] == '<')
                        {
                            // j is the '<' of the 8-character closing tag, so j+7 is its '>' and
                            // the outer i++ moves past it. If no '<' follows, the collected span
                            // is never shown.
                            i = (j + 7);
                            for (int a = 0; a < makeSubString.Length; a++)
                            {
                                this.TextArea.text += ("<color=" + colorHex + ">" + makeSubString[a] + "</color>");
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
                this.TextArea.text += makeCopy[i];
                yield return waitforsec;
            }
        }

        this.StopCoroutine("typewriterEffect");

    }

    /// <summary>
    /// Stops the reveal and shows entry stringIndex in full at once.
    /// </summary>
    public void textcall()
    {
        StopCoroutine("typewriterEffect");
        this.TextArea.text = MissionStateMent[stringIndex];
    }
}
