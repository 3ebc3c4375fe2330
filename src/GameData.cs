/*
 * Holds the match settings and player scores as static state shared across scenes, and mirrors
 * them to disk through the serializable GameDataSaved snapshot. The GameDataSaved constructor
 * copies the statics into itself, SaveSystem writes that snapshot as JSON, and Set copies a loaded
 * snapshot back into the statics. GetReady runs that save-then-load round trip.
 */
using UnityEngine;


public static class GameData
{
    /// <summary>
    /// Grid Squared Size
    /// </summary>
    public static int GridSize = 10;

    /// <summary>
    /// Number of Players
    /// </summary>
    public static int Players = 0;

    /// <summary>
    /// Number of Rounds Played
    /// </summary>
    public static int RoundNo = 0;
    public static int StyleSettings = 5;
    /// <summary>
    /// Dynamically set arrray of playerdata
    /// </summary>
    public static PlayerData[] Scores = new PlayerData[Players];

    public enum GameMode
    {
        Skirmish,CatchFlag, KingHill,Chase, Traitor,Hunter
    }

    public enum WinStyle
    {
        Timer,Score,Matches,Endless
    }

    public static float Volume = 30;
    public static float FXVolume = 30;
    public static float MusicTime = 0;
    public static float Damage = 55f;

    public static GameMode Mode = GameMode.Skirmish;
    /// <summary>
    /// With no initializer this starts as Timer, the first WinStyle value.
    /// </summary>
    public static WinStyle Style;

    public static void GetReady ()
    {
        // Saves the current statics before loading, so the load reads back what was just written.
        SaveSystem.SaveGameData();

        GameDataSaved data = SaveSystem.LoadGameData();

        if (data != null)
        {
            Set(data);
        }
        else
        {
            // Reached only when LoadGameData finds no file; the unchanged statics are written
            // again.
            SaveSystem.SaveGameData();
        }
    }

    /// <summary>
    /// Uses the saved data object to set the Games data 
    /// </summary>
    /// <param name="data">Saved game data</param>
    public static void Set (GameDataSaved data)
    {
        GridSize = data.GridSize;
        Volume = data.Volume;
        FXVolume = data.FXVolume;
        Players = data.Players;
        RoundNo = data.RoundNo;
        Damage = data.Damage;
        Mode = data.Mode;
        StyleSettings = data.StyleSettings;
        Style = data.Style;
        MusicTime = data.MusicTime;
        for (int i = 0; i < Players;i ++)
        {
            Scores[i] = data.Scores[i];
        }
    }

}

[System.Serializable]
public class GameDataSaved //Game Object to be saved
{
    public int GridSize;
    public float Volume;
    public float FXVolume = 30;
    public float MusicTime;
    public int Players;
    public int RoundNo;
    public float Damage;
    public GameData.GameMode Mode;
    public int StyleSettings;
    public GameData.WinStyle Style;
    public PlayerData[] Scores;

    public GameDataSaved ()
    {
        GridSize = GameData.GridSize;
        Volume = GameData.Volume;
        FXVolume = GameData.FXVolume;
        Players = GameData.Players;
        RoundNo = GameData.RoundNo;
        Damage = GameData.Damage;
        Mode = GameData.Mode;
        Style = GameData.Style;
        StyleSettings = GameData.StyleSettings;
        Scores = GameData.Scores;
        MusicTime = GameData.MusicTime;
    }
}
