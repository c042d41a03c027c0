using UnityEngine;

/// <summary>
/// The level selection. AnimatedText hands it the next level to play through the static instance.
/// </summary>
public class MyLevelSelection : MonoBehaviour
{
    public static MyLevelSelection instance;
    public int level_number;

    private void Awake()
    {
        instance = this;
    }

    public void set_level_number(int val)
    {
        level_number = val;
    }
}
