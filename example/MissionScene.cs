using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the mission screens: lays the scene out as the Unity scene would,
/// with the saved values and the inspector fields set, switches it on and runs its frames.
/// </summary>
public class MissionScene
{
    public const float frameTime = 0.025f;
    public MyLevelSelection levelSelection;
    public AnimatedText missionPanel;
    public AnimatedText1 shortPanel;
    public GameObject shortObject;
    public AnimatedText2 levelNumPanel;
    public AnimatedText3 briefing;
    public GameObject[] guns = new GameObject[4];
    private readonly List<Action> presses = new List<Action>();

    /// <summary>
    /// Each arg is a saved value (user=1) or a button to press after the first frame
    /// (mission_heading=N, textcall, typewriter_of_heading=N).
    /// </summary>
    public MissionScene(params string[] args)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        foreach (string arg in args)
        {
            string[] pair = arg.Split('=');
            int value = pair.Length > 1 ? int.Parse(pair[1]) : 0;
            if (pair[0] == "mission_heading")
            {
                presses.Add(() => missionPanel.mission_heading(value));
            }
            else if (pair[0] == "textcall")
            {
                presses.Add(() => missionPanel.textcall());
            }
            else if (pair[0] == "typewriter_of_heading")
            {
                presses.Add(() => shortPanel.typewriter_of_heading(value));
            }
            else
            {
                PlayerPrefs.SetInt(pair[0], value);
            }
        }

        GameObject levelSelectionObject = new GameObject();
        levelSelection = levelSelectionObject.AddComponent<MyLevelSelection>();

        GameObject missionObject = new GameObject();
        missionPanel = missionObject.AddComponent<AnimatedText>();
        missionPanel.TextArea = missionObject.AddComponent<Text>();
        missionPanel.MissionStateMent = new string[49];
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i] = new GameObject();
            guns[i].SetActive(true);
        }
        missionPanel.guns_img = guns;
        missionPanel.mission_number = new GameObject { tag = "mission_text" };
        missionPanel.mission_number.AddComponent<Text>();
        missionPanel.mission_number.SetActive(true);

        // The inspector gives the short descriptions, one per level.
        string[] shortDescriptions = Enumerable.Range(0, 49).Select(i => i % 2 == 0 ? "第 " + i + " 关: 消灭 <color=#FFCC00>目标</color>." : "第 " + i + " 关: 清理区域.").ToArray();
        shortObject = new GameObject();
        shortPanel = shortObject.AddComponent<AnimatedText1>();
        shortPanel.MissionStateMent = shortDescriptions;
        shortPanel.text_short_desp = shortObject.AddComponent<Text>();

        GameObject levelNumObject = new GameObject();
        levelNumPanel = levelNumObject.AddComponent<AnimatedText2>();
        levelNumPanel.MissionStateMent = shortDescriptions;
        levelNumPanel.text_short_desp = levelNumObject.AddComponent<Text>();

        GameObject briefingObject = new GameObject();
        briefing = briefingObject.AddComponent<AnimatedText3>();
        briefing.MissionStateMent = new string[49];
        briefing.mission_briefing = new GameObject();
        briefing.mission_briefing.AddComponent<Text>();
        briefing.mission_briefing.SetActive(true);

        levelSelectionObject.SetActive(true);
        missionObject.SetActive(true);
        shortObject.SetActive(true);
        levelNumObject.SetActive(true);
        briefingObject.SetActive(true);
    }

    /// <summary>
    /// Runs the first frame, presses the buttons while the text is still being typed, then runs
    /// frames until every reveal has ended.
    /// </summary>
    public void Play()
    {
        Engine.Frame(frameTime);
        foreach (Action press in presses)
        {
            press();
        }
        while (Engine.Frame(frameTime))
        {
        }
    }
}
