/*
 * Reveals a short mission description one character at a time in text_short_desp, using entries as
 * set in the Inspector. OnEnable picks the entry from PlayerPrefs, writes it whole and starts the
 * reveal. typewriter_of_heading stops any running reveal and restarts it on the given entry. The
 * coroutine reads its source from text_short_desp.text, so that text must be assigned before it
 * starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedText1 : MonoBehaviour
{
    public Text TextArea;
    public string[] MissionStateMent;
    public int stringIndex = 0;
    public int CharterIndex = 0;
    /// <summary>
    /// Points at the most recently enabled instance.
    /// </summary>
    public static AnimatedText1 ani;
    public float waitTime = 0.025f;
    private WaitForSeconds waitforsec = new WaitForSeconds(0.025f);
    public Text text_short_desp;

    private void OnEnable()
    {
        ani = this;
        // With user 0 and the tutorial flag still 0, the level counters are reset and description
        // 0 is used. With user 0 and the flag set, the description at stringIndex is written whole
        // again, so a reveal cut off when the panel was switched off starts over in full.
        if (PlayerPrefs.GetInt("user") == 0)
        {
            if (PlayerPrefs.GetInt("Tutorial_lvl1") == 0)
            {
                PlayerPrefs.SetInt("level_num", 0);
                PlayerPrefs.SetInt("level_num1", 0);
                stringIndex = PlayerPrefs.GetInt("level_num");
            }
            text_short_desp.text = MissionStateMent[stringIndex];
                
        }
        else
        {
            // Other users show entry level_complete without changing stringIndex.
            text_short_desp.text = MissionStateMent[PlayerPrefs.GetInt("level_complete")];
        }
        StartCoroutine("typewriter_Effect_short_desp");
    }

    public void typewriter_of_heading(int val)
    {
        // Stopping by name first keeps two reveals from appending into the same text. The new
        // index is kept, so a later re-enable for user 0 with the tutorial done shows it again.
        StopCoroutine("typewriter_Effect_short_desp");
        stringIndex = val;
        text_short_desp.text=MissionStateMent[val];
        StartCoroutine("typewriter_Effect_short_desp");
    }
    IEnumerator typewriter_Effect_short_desp()
    {
        string makeCopy = text_short_desp.text;
        text_short_desp.text = string.Empty;

        string colorHex = string.Empty;
        string makeSubString = string.Empty;

        for (int i = 0; i < makeCopy.Length; i++)
        {
            if (makeCopy[i] == '<')
            {
                if (makeCopy[i + 1] == 'c')//color
                {
                    makeSubString = string.Empty;
                    // Assumes an opening color tag with a # and six hex digits: i+7 is the '#',
                    // and the 15-character tag ends just before i+15.
                    colorHex = makeCopy.Substring(i + 7, 7);
                    i = (i + 15);
                    for (int j = i; j < makeCopy.Length; j++)
                    {
                        if (makeCopy[j] == '<')//color
                        {
                            i = (j + 7);
                            for (int a = 0; a < makeSubString.Length; a++)
                            {
                                text_short_desp.text += ("<color=" + colorHex + ">" + makeSubString[a] + "</color>");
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
                text_short_desp.text += makeCopy[i];
                yield return waitforsec;
            }
        }

        this.StopCoroutine("typewriter_Effect_short_desp");

    }
}
