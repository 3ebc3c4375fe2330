/*
 * Serializable per-player record holding a colour string, a score and input key bindings.
 */
using UnityEngine;


[System.Serializable]
public class PlayerData
{
    public string Color;
    public int Score;
    public static int Made;
    public KeyCode[] InputKeys;
    public PlayerData(string col, KeyCode[] ins)
    {
        Color = col;
        InputKeys = ins;
    }

    
}
