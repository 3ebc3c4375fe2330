/*
 * Writes a fresh GameDataSaved snapshot as JSON to a file under Unity's persistent data path, and
 * reads it back, returning null when the file is absent.
 */
using UnityEngine;
using System.IO;

public static class SaveSystem
{
    public static string FileName = "gameData.bin";
    /// <summary>
    /// This is built once when the class loads, so later changes to FileName don't change it.
    /// </summary>
    static string Path = Application.persistentDataPath + "/" + FileName;
    public static void SaveGameData ()
    {
        string json = JsonUtility.ToJson(new GameDataSaved());

        File.WriteAllText(Path, json);
    }

    public static GameDataSaved LoadGameData ()
    {
        if (File.Exists(Path))
        {
            string json = File.ReadAllText(Path);

            GameDataSaved data = JsonUtility.FromJson<GameDataSaved>(json);
            return data;
        }
        else
            return null;
    }

}
