using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Starts the mission screens with the saved values and buttons given as arguments, for example
// user=1 level_complete=3 gun=2 textcall, and prints what the screens show once the reveals end.
MissionScene scene = new MissionScene(args);
scene.Play();

Console.WriteLine("mission_number: " + scene.missionPanel.mission_number.GetComponent<Text>().text);
Console.WriteLine("AnimatedText: " + scene.missionPanel.TextArea.text);
Console.WriteLine("AnimatedText1: " + scene.shortPanel.text_short_desp.text);
Console.WriteLine("AnimatedText2: " + scene.levelNumPanel.text_short_desp.text);
Console.WriteLine("AnimatedText3: " + scene.briefing.mission_briefing.GetComponent<Text>().text);
int[] shown = Enumerable.Range(0, scene.guns.Length).Where(i => scene.guns[i].activeSelf).ToArray();
Console.WriteLine("gun image shown: " + (shown.Length > 0 ? string.Join(", ", shown) : "none"));
Console.WriteLine("level selection: " + scene.levelSelection.level_number);
Console.WriteLine("level_complete: " + PlayerPrefs.GetInt("level_complete") + ", level_num: " + PlayerPrefs.GetInt("level_num"));
