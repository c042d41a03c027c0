/*
 * Each test builds a MissionScene from saved values and button presses, runs its frames through
 * Play or by calling Engine.Frame itself, and then checks the texts, gun images and saved values
 * the mission screens end with. Every new scene calls Engine.Reset and PlayerPrefs.DeleteAll, so
 * no state carries over from one test to the next. Engine's lists and PlayerPrefs are static,
 * though, so two tests running at once would share them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MissionPanelTests
{
    /// <summary>
    /// The highlight tag the mission panel is expected to wrap around each highlighted character,
    /// each closed with its own &lt;/color&gt;.
    /// </summary>
    private const string Red = "<color=#FF0000>";

    /// <summary>
    /// MissionScene tags mission_number "mission_text" and gives it a Text, which this reads.
    /// </summary>
    private static string Heading(MissionScene scene)
    {
        return scene.missionPanel.mission_number.GetComponent<Text>().text;
    }

    [Fact]
    public void ReturningPlayerSeesTheLevelAfterTheLastCompleted()
    {
        // Neither argument names a button, so both become PlayerPrefs ints; the expected heading
        // is level 4, one past level_complete 3.
        MissionScene scene = new MissionScene("user=1", "level_complete=3");
        scene.Play();

        Assert.Equal(Red + "阿</color>" + Red + "什</color>" + Red + "顿</color>" + Red + "先</color>" + Red + "生</color> 贩卖了一袋毒品, 消灭他!", scene.missionPanel.TextArea.text);
        Assert.Equal("关卡 4", Heading(scene));
    }

    [Fact]
    public void ReturningPlayerWithAllLevelsDoneSeesLevel47()
    {
        MissionScene scene = new MissionScene("user=1", "level_complete=49");
        scene.Play();

        Assert.Equal("关卡 47", Heading(scene));
        // With level_complete at 49, the heading is expected to be 47 and the saved value to be
        // lowered to 46.
        Assert.Equal(46, PlayerPrefs.GetInt("level_complete"));
        Assert.EndsWith("并干掉所有罪犯.", scene.missionPanel.TextArea.text);
    }

    [Fact]
    public void NewPlayerInTheTutorialStartsAtLevel1()
    {
        // With user 0, both saved counters are expected to be zeroed and the heading to show level
        // 1.
        MissionScene scene = new MissionScene("user=0", "level_num=5", "level_num1=5");
        scene.Play();

        Assert.Equal("关卡 1", Heading(scene));
        Assert.StartsWith("穿 " + Red + "灰</color>", scene.missionPanel.TextArea.text);
        Assert.Equal(0, PlayerPrefs.GetInt("level_num"));
        Assert.Equal(0, PlayerPrefs.GetInt("level_num1"));
    }

    [Fact]
    public void NewPlayerPastTheTutorialSeesTheStringIndexAlreadySet()
    {
        // Without a user key, GetInt falls back to 0; level_num is expected to stay 5 and the
        // heading to stay empty.
        MissionScene scene = new MissionScene("Tutorial_lvl1=1", "level_num=5");
        scene.Play();

        Assert.StartsWith("穿 " + Red + "灰</color>", scene.missionPanel.TextArea.text);
        Assert.Equal(5, PlayerPrefs.GetInt("level_num"));
        Assert.Equal("", Heading(scene));
    }

    [Theory]
    [InlineData(2, new[] { false, false, true, false })]
    [InlineData(7, new[] { false, false, false, false })]
    public void OnlyTheChosenGunShows(int gun, bool[] shown)
    {
        // There is no Play here, so the images are checked after Awake and OnEnable but before any
        // Start; gun 7 is past the four images, so none is expected to show.
        MissionScene scene = new MissionScene("user=1", "gun=" + gun);

        Assert.Equal(shown, System.Array.ConvertAll(scene.guns, image => image.activeSelf));
    }

    [Fact]
    public void LevelSelectionGetsTheNextLevel()
    {
        MissionScene scene = new MissionScene("user=1", "level_complete=3");
        scene.Play();

        Assert.Equal(4, scene.levelSelection.level_number);
    }

    [Fact]
    public void MissionHeadingRestartsTheRevealWithAnotherDescription()
    {
        // The mission_heading press runs after the first frame; stringIndex is expected to be 9,
        // while the heading follows level_num 10.
        MissionScene scene = new MissionScene("user=1", "level_complete=3", "level_num=10", "mission_heading=9");
        scene.Play();

        Assert.Equal("关卡 10", Heading(scene));
        Assert.Equal(9, scene.missionPanel.stringIndex);
        Assert.Equal("罪犯已经认出了我们的特工, 救救他.", scene.missionPanel.TextArea.text);
    }

    [Fact]
    public void TextcallDuringTheRevealLeavesTheWholeDescription()
    {
        MissionScene scene = new MissionScene("user=1", "level_complete=3", "textcall");
        scene.Play();

        // A textcall pressed mid-reveal is expected to leave entry 3 whole.
        Assert.Equal(scene.missionPanel.MissionStateMent[3], scene.missionPanel.TextArea.text);
    }

    [Fact]
    public void RevealTypesOneCharacterPerWaitAndTagsEachHighlightedOne()
    {
        MissionScene scene = new MissionScene("user=1", "level_complete=48");
        // Each entry is the text expected before one more 0.025 s frame, beginning with the state
        // right after construction.
        string[] expected = { "城", "城市", "城市被", "城市被 ", "城市被 " + Red + "占</color>", "城市被 " + Red + "占</color>" + Red + "领</color>" };
        foreach (string text in expected)
        {
            Assert.Equal(text, scene.missionPanel.TextArea.text);
            Engine.Frame(MissionScene.frameTime);
        }
        // Play runs the rest of the frames, until no coroutine remains.
        scene.Play();

        Assert.Equal("城市被 " + Red + "占</color>" + Red + "领</color>" + Red + "了</color>.", scene.missionPanel.TextArea.text);
    }

    [Fact]
    public void RevealTagsEveryCharacterOfTwoRuns()
    {
        MissionScene scene = new MissionScene("user=1", "level_complete=16");
        scene.Play();

        Assert.EndsWith(Red + "辆</color> 并消灭 " + Red + "从</color>" + Red + "车</color>" + Red + "上</color>" + Red + "下</color>" + Red + "来</color>" + Red + "的</color>" + Red + "人</color>.", scene.missionPanel.TextArea.text);
        // Splitting on the tag yields one more piece than there are tags, so 13 highlighted
        // characters are expected.
        Assert.Equal(13, scene.missionPanel.TextArea.text.Split(Red).Length - 1);
    }
}

public class ShortDescriptionTests
{
    [Fact]
    public void TutorialTypesDescription0AndResetsTheCounters()
    {
        MissionScene scene = new MissionScene("user=0", "level_num=4");
        scene.Play();

        // The description's #FFCC00 run is expected to be split so that each character gets its
        // own tag.
        Assert.Equal("第 0 关: 消灭 <color=#FFCC00>目</color><color=#FFCC00>标</color>.", scene.shortPanel.text_short_desp.text);
        Assert.Equal(0, PlayerPrefs.GetInt("level_num"));
    }

    [Fact]
    public void ReturningPlayerGetsTheLevelCompleteDescription()
    {
        MissionScene scene = new MissionScene("user=1", "level_complete=3");
        scene.Play();

        Assert.Equal("第 3 关: 清理区域.", scene.shortPanel.text_short_desp.text);
    }

    [Fact]
    public void TypewriterOfHeadingReplacesTheRunningReveal()
    {
        MissionScene scene = new MissionScene("user=1", "level_complete=3", "typewriter_of_heading=5");
        scene.Play();

        Assert.Equal("第 5 关: 清理区域.", scene.shortPanel.text_short_desp.text);
    }

    [Fact]
    public void AniReachesTheShortDescriptionPanel()
    {
        MissionScene scene = new MissionScene("user=1", "level_complete=3");
        // ani is static and is used before any frame, so the test expects the short panel to have
        // set it during Awake or OnEnable.
        AnimatedText1.ani.typewriter_of_heading(5);
        scene.Play();

        Assert.Equal("第 5 关: 清理区域.", scene.shortPanel.text_short_desp.text);
    }

    [Fact]
    public void PanelSwitchedOffMidRevealTypesTheWholeDescriptionAgain()
    {
        MissionScene scene = new MissionScene("Tutorial_lvl1=1");
        scene.shortPanel.typewriter_of_heading(5);
        Engine.Frame(MissionScene.frameTime);
        // Switching off stops this object's coroutines, and switching on calls OnEnable again but
        // not Awake.
        scene.shortObject.SetActive(false);
        scene.shortObject.SetActive(true);
        scene.Play();

        Assert.Equal("第 5 关: 清理区域.", scene.shortPanel.text_short_desp.text);
    }

    [Theory]
    [InlineData("level_num=7", "第 7 关: 清理区域.")]
    [InlineData("user=1", "第 0 关: 消灭 <color=#FFCC00>目</color><color=#FFCC00>标</color>.")]
    public void LevelNumPanelTypesDescriptionLevelNum(string saved, string shown)
    {
        MissionScene scene = new MissionScene("Tutorial_lvl1=1", saved);
        // The first character is expected to show already, before any frame runs.
        Assert.Equal("第", scene.levelNumPanel.text_short_desp.text);
        scene.Play();

        Assert.Equal(shown, scene.levelNumPanel.text_short_desp.text);
    }
}

public class BriefingTests
{
    [Fact]
    public void BriefingTypesItsOwnEntryLevelNum()
    {
        MissionScene scene = new MissionScene("user=1", "level_num=41");
        Text briefing = scene.briefing.mission_briefing.GetComponent<Text>();
        Assert.Equal("•", briefing.text);
        scene.Play();

        Assert.Equal("•\t得分超过400\n•\t不要浪费子弹", briefing.text);
        // The briefing is expected to come from its own entries, not from the mission panel's
        // entry 41.
        Assert.NotEqual(scene.missionPanel.MissionStateMent[41], briefing.text);
    }
}
