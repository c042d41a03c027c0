/*
 * Shows the description at the saved level_num, defaulting to 0, and reveals it one character
 * every 0.025 seconds, with each colored character wrapped in its own color tag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedText2 : MonoBehaviour {
	public string[] MissionStateMent;
	public float waitTime = 0.025f;
	private WaitForSeconds waitforsec = new WaitForSeconds (0.025f);
	public Text text_short_desp;

	void OnEnable()
	{
		// The typewriter reads its source from the text, so the text is assigned whole first.
		text_short_desp.text = MissionStateMent [PlayerPrefs.GetInt ("level_num", 0)];
		StartCoroutine ("typewriter_Effect_short_desp");
	}

	IEnumerator typewriter_Effect_short_desp()
	{
		string makeCopy = this.text_short_desp.text;
		this.text_short_desp.text = string.Empty;

		string colorHex = string.Empty;
		string makeSubString = string.Empty;

		for (int i = 0; i < makeCopy.Length; i++) 
		{
			if (makeCopy[i]=='<')
			{
				// Only a '<' followed by 'c' starts a colored span, which is read as a
				// 15-character opening tag ending in a 7-character hex value; any other '<' is
				// dropped from the output.
				if(makeCopy[i+1]=='c')
				{
					makeSubString = string.Empty;
					colorHex = makeCopy.Substring(i + 7, 7);
					i = (i + 15);
					for(int j = i;j < makeCopy.Length;j++)
					{
						if(makeCopy[j]=='<')
						{
							i = (j + 7);
							for (int a = 0; a < makeSubString.Length; a++) 
							{
								this.text_short_desp.text += ("<color=" + colorHex + ">" + makeSubString[a] + "</color>");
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
				this.text_short_desp.text += makeCopy[i];
				yield return waitforsec;
			}
		}

		this.StopCoroutine ("typewriter_Effect_short_desp");

	}
}
