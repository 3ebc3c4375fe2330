/*
 * Drives the main menu. Start readies GameData and wires the tab and join buttons. The join tabs
 * count players, and the settings handlers write the slider and dropdown values into static
 * GameData. StartGame checks the setup, saves, builds one Scores entry for each joined tab and
 * loads the game scene. Tab buttons animate between panels: NextTab squashes the parent panel
 * vertically and grows the child horizontally, and LastTab reverses this.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public Canvas canvas;
    public GameObject AlertPrefab;
    public string gameSceneName="GameScene";
    public Dropdown GameModeDropDown;
    public Slider mapSizeSlider,damageSlider;
    public string[] colorArr;
    public JoinTab[] jointabs;
    public ButtonTab[] tabs;
    string[] joinedKeyControls;


    public void Quit() {
        Application.Quit();
    }

    public void StartGame() {
        bool BeginGame = true;
        // The player count is checked first, so only one popup shows even if the mode is also
        // invalid.
        if (GameData.Players < 2) {
            this.Popup("Need more players.");
            BeginGame = false;
        }
        else if (!GameSetup.IsGameModeValid(GameData.Mode))
        {
            this.Popup("Sorry, Game mode unavailable. Please choose another");
            BeginGame = false;
        }
        if (BeginGame)
        {
            SaveSystem.SaveGameData();            
            GameData.Scores = new PlayerData[GameData.Players];
            int i = 0;
            // i counts only activated tabs, so Scores follows tab order, not click order. If tabs
            // 0 and 2 joined, Scores[0] comes from tab 0 and Scores[1] from tab 2.
            for (int n=0;n<jointabs.Length;n++) {
                if (jointabs[n].hasBeenActivated) {
                    // The colour name comes from colorArr at the dropdown's index, and the keys
                    // come from the scheme name the tab read on joining.
                    GameData.Scores[i++] = new PlayerData(this.colorArr[jointabs[n].colorChosen.value],InputSetup.GetInputs(jointabs[n].conts));
                }
            }
            SceneManager.LoadScene(gameSceneName);
        }
    }

    public void SetDamage() {
        GameData.Damage = this.damageSlider.value;
    }

    public void SetGameMode() {
        // Dropdown options 0 to 5 map to modes in this order. Any other value shows a popup and
        // falls back to Skirmish.
        switch (this.GameModeDropDown.value) {
            case 0:
            GameData.Mode = GameData.GameMode.Skirmish;
            break;
            case 1:
            GameData.Mode = GameData.GameMode.CatchFlag;
            break;
            case 2:
            GameData.Mode = GameData.GameMode.KingHill;
            break;
            case 3:
            GameData.Mode = GameData.GameMode.Chase;
            break;
            case 4:
            GameData.Mode = GameData.GameMode.Traitor;
            break;
            case 5:
            GameData.Mode = GameData.GameMode.Hunter;
            break;
            default:
            this.Popup("Game Mode error, unrecognised game mode entered.");
            GameData.Mode = GameData.GameMode.Skirmish;
            break;
        }    
    }

    public void SetMapSize() {
        // The cast truncates, so a slider value of 15.7 gives a grid of 15.
        GameData.GridSize = (int) this.mapSizeSlider.value;
    }

    public void Popup(string message) {
        // The lookup finds the scene object named "Canvas" and does not use the canvas field.
        GameObject canvas = GameObject.Find("Canvas");
        var newAlert = Instantiate(this.AlertPrefab, canvas.transform);
        var AlertObj = newAlert.GetComponent<Alert>();
        AlertObj.Show(message);
    }

    void SetupButtons() {
        foreach (var tab in this.tabs) {
            tab.Setup();
            // Each listener keeps its own tab, because the foreach variable is new on each pass.
            tab.button.GetComponent<Button>().onClick.AddListener(()=>{StartCoroutine(NextTab(tab));});
            // The child panel must have a direct child named "ReturnButton".
            tab.ChildPanel.transform.Find("ReturnButton").gameObject.GetComponent<Button>().onClick.AddListener(()=>{StartCoroutine(LastTab(tab));});
        }
        foreach (JoinTab jtab in this.jointabs) {
            jtab.getReady();
        }
    }

    IEnumerator NextTab(ButtonTab tab)
    {
        Transform tran = tab.ParentPanel.transform;
        Vector3 oriScale = tran.localScale;
        // The parent loses 10% of its original height every 0.01 s, about ten steps, before it is
        // hidden.
        if (tab.ReplacesScreen) {
            while (tran.localScale.y > 0.0001) {
                yield return new WaitForSeconds(0.01f);
                tran.localScale -= new Vector3(0,0.1f*oriScale.y,0);
            }
            tab.ParentPanel.SetActive(false);
            // The scale is restored after hiding, so the panel comes back full size when shown
            // again.
            tran.localScale = oriScale;
        }
        tab.ChildPanel.SetActive(true);
        
        tran = tab.ChildPanel.transform;
        
        oriScale = tran.localScale;
        // The child starts almost zero wide and grows by 10% of its width per step.
        tran.localScale = new Vector3(0.0001f,oriScale.y,oriScale.z);
        while (tran.localScale.x < oriScale.x) {
            yield return new WaitForSeconds(0.01f);
            tran.localScale += new Vector3(0.1f*oriScale.x,0,0);
        }
        // The scale snaps to the exact original, because the last step can overshoot it.
        tran.localScale = oriScale;
    }

    IEnumerator LastTab(ButtonTab tab)
    {
        Transform tran = tab.ChildPanel.transform;
        Vector3 oriScale = tran.localScale;
        if (tab.ReplacesScreen) {
            // This mirrors NextTab: the child narrows to nothing, the parent is shown again, and
            // the parent then grows back to its original height.
            while (tran.localScale.x > 0.0001) {
                yield return new WaitForSeconds(0.01f);
                tran.localScale -= new Vector3(0.1f*oriScale.x,0,0);
            }
            tab.ParentPanel.SetActive(true);
            tran.localScale = oriScale;
        }
        tab.ChildPanel.SetActive(false);
        tran = tab.ParentPanel.transform;
        oriScale = tran.localScale;
        tran.localScale = new Vector3(oriScale.x,0.0001f,oriScale.z);
        while (tran.localScale.y < oriScale.y) {
            yield return new WaitForSeconds(0.01f);
            tran.localScale += new Vector3(0,0.1f*oriScale.y,0);
        }
        tran.localScale = oriScale;
    }

    private void Start() {
        GameData.GetReady();
        this.SetupButtons();
    }
}

/// <summary>
/// One join slot in the menu. Clicking it hides the join button, shows the tab, adds one to the
/// player count and reads the control scheme from its holder's name.
/// </summary>
[System.Serializable]
public class JoinTab
{
    public GameObject button, tab;
    public Dropdown colorChosen;
    [HideInInspector]
    public string conts;
    [HideInInspector]
    public bool hasBeenActivated=false;

    public void getReady() {
        this.button.GetComponent<Button>().onClick.AddListener(()=>onClick());
    }

    public void onClick()
    {
        this.hasBeenActivated = true;
        // The button is hidden after the first click, so each tab adds at most one player.
        this.button.SetActive(false);
        this.tab.SetActive(true);
        GameData.Players+=1;
        GameObject TabControlHolder = this.button.transform.parent.gameObject;
        // Takes the text after the first 'n' up to the next one: a holder named "TabnWSAD" gives
        // "WSAD". The name needs at least one 'n'.
        this.conts = (TabControlHolder.name.Split('n'))[1];
    }
}

[System.Serializable]
public class ButtonTab
{
    public Button button;
    [HideInInspector]
    public GameObject ParentPanel;
    public GameObject ChildPanel;
    public bool ReplacesScreen;

    public void Setup() {
        // Setup must run before NextTab or LastTab use ParentPanel.
        this.ParentPanel = this.button.transform.parent.gameObject;
    }
}
