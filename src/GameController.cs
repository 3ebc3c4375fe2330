/*
 * Runs one round of the match and advances to the next one through static GameData, which survives
 * scene reloads. Start generates the map, spawns a tank for each player at the map's spawn points,
 * fits the camera to the grid and shows the scores. Each tank's Health calls PlayerDestroyed. At
 * one survivor a coroutine waits, awards the point, saves, and reloads this scene, whose Start
 * begins the next round.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public GameObject tank;
    public GameObject camera;
    public Text scoretext;
    public AudioSource music;
    public AudioSource explosionAudio;
    public AudioSource hitAudio;
    public AudioSource shootAudio;

    public int PlayersLeft;

    public void PlayerDestroyed()
    {
        this.PlayersLeft -= 1;
        // The round ends once, when the count reaches one survivor; if the last two die together,
        // the count passes one and then zero, and the wait finds nobody to score.
        if (this.PlayersLeft == 1)
        {
            // The coroutine runs on this controller rather than on the dying tank, so destroying
            // the tank does not stop it.
            StartCoroutine(WaitAndStartNext(this.PlayersLeft));
        }
    }

    private void GivePoint()
    {
        // Finds the survivor by the name Unity gives an instantiated copy. Its PlayerID indexes
        // Scores.
        var Tank = GameObject.Find("Tank(Clone)");
        var Script = Tank.GetComponent<Health>();
        var ID = Script.PlayerID;
        GameData.Scores[ID].Score++;
    }

    private void ShowScores()
    {
        string scoretxt = "";
        foreach (PlayerData player in GameData.Scores) {
            // Builds text such as "Red:2 Blue:0 " from each player's colour and score.
            scoretxt += player.Color +":"+player.Score.ToString()+" ";
        }
        scoretext.text = scoretxt;
    }

    private void SpawnPlayer(int playerID, Vector3 pos, string playerColor,KeyCode[] Inputs)
    {
        var spawnedtank = Instantiate(tank, pos, Quaternion.identity);
        SpriteRenderer Renderer= spawnedtank.GetComponent<SpriteRenderer>();
        Health healthScript = spawnedtank.GetComponent<Health>();
        PlayerController controllerScript = spawnedtank.GetComponent<PlayerController>();
        Renderer.material.color = InputSetup.GetColor(playerColor);
        healthScript.Manager = gameObject.GetComponent<GameController>();
        healthScript.PlayerID = playerID;
        healthScript.explosionAudio = this.explosionAudio;
        healthScript.hitAudio=this.hitAudio;
        controllerScript.shootAudio=this.shootAudio;
        // Copies the first five keys in left, right, up, down, fire order, so Inputs needs at
        // least five entries.
        KeyCode[] controls = new KeyCode[5];
        for (int i=0;i<5;i++) {
            controls[i] =Inputs[i];
        }
        controllerScript.Controls = controls;
        // The controller is enabled only after its Controls and audio are assigned.
        controllerScript.enabled = true;
    }

    IEnumerator WaitAndStartNext(int calledWithPlayers)
    {
        yield return new WaitForSeconds(3);
        // The point is awarded only if the survivor is still alive after the 3 s wait. The round
        // advances either way.
        if (calledWithPlayers==this.PlayersLeft && this.PlayersLeft == 1)
        {
            this.GivePoint();
        }
        GameData.RoundNo++;
        // Storing the music position lets Start resume the music at the same point after the
        // reload.
        GameData.MusicTime = music.time;
        SaveSystem.SaveGameData();
        // Reloading the active scene reruns Start, which builds the next round from GameData.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    void Start()
    {
        GameData.GetReady();
        this.PlayersLeft = GameData.Players;
        music.time = GameData.MusicTime;
        MapGenerator mapgen = this.gameObject.GetComponent<MapGenerator>();
        mapgen.GenerateMap();
        // SpawnPoints must hold at least Players entries, because index n runs up to Players - 1.
        Vector3[] SpawnPoints = mapgen.GetSpawnPoints(GameData.Players);
        for (int n=0;n<GameData.Players;n++) {
            this.SpawnPlayer(n,SpawnPoints[n],GameData.Scores[n].Color,GameData.Scores[n].InputKeys);
        }
        // Half the grid as a float, so 15 gives a size of 7.5; the camera sits at the grid centre.
        this.camera.GetComponent<Camera>().orthographicSize=GameData.GridSize/2f;
        this.camera.transform.position = new Vector3(GameData.GridSize/2f,GameData.GridSize/2f,-10);
        this.ShowScores();
    }
}
