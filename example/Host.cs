// The start: plays Unity's part. It loads the main menu, then takes one command a line from
// standard input (click, set, hold, release, wait, hit, show) until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Game time of one frame; every frame runs one fixed step.</summary>
    public const float Step = 0.02f;
    public static bool quit;

    static Host()
    {
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Load("MainMenu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>Loads a scene and runs its first frame.</summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame(Step);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? words[1] : "";
        GameObject obj = GameObject.Find(name);
        KeyCode key;
        switch (words.FirstOrDefault())
        {
            case "click" when obj?.GetComponent<Button>() != null:
                obj.GetComponent<Button>().onClick.Invoke();
                break;
            case "set" when obj?.GetComponent<Slider>() != null && float.TryParse(words.ElementAtOrDefault(2), NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                obj.GetComponent<Slider>().value = value;
                break;
            case "set" when obj?.GetComponent<Dropdown>() != null && int.TryParse(words.ElementAtOrDefault(2), out int index):
                obj.GetComponent<Dropdown>().value = index;
                break;
            case "hold" when Enum.TryParse(name, out key):
                Input.SetKey(key, true);
                break;
            case "release" when Enum.TryParse(name, out key):
                Input.SetKey(key, false);
                break;
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int n = (int)Math.Round(seconds / Step); n > 0; n--)
                {
                    Engine.Frame(Step);
                }
                break;
            case "hit":
                Hit(name);
                break;
            case "show":
                Show(name);
                break;
            default:
                Console.WriteLine($"Not understood: {line}");
                break;
        }
    }

    /// <summary>What Unity's physics would report: the oldest live bullet touches that player's tank.</summary>
    static void Hit(string id)
    {
        GameObject bullet = Engine.Objects.FirstOrDefault(o => o.name == "Bullet(Clone)");
        GameObject tank = Engine.Objects.FirstOrDefault(o => o.GetComponent<Health>()?.PlayerID.ToString() == id && o.name == "Tank(Clone)");
        if (bullet == null || tank == null)
        {
            Console.WriteLine($"No live bullet or no tank of player {id}");
            return;
        }
        Engine.Collide(bullet, tank);
    }

    static void Show(string name)
    {
        var found = Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ToList();
        foreach (GameObject obj in found)
        {
            Vector3 position = obj.transform.position;
            Console.WriteLine($"{name} at ({position.x:0.##}, {position.y:0.##}){Values(obj.transform)}");
        }
        if (found.Count == 0)
        {
            Console.WriteLine($"No active object named {name}");
        }
    }

    /// <summary>The text or value of the Text, Slider and Dropdown on an object and its children.</summary>
    static string Values(Transform transform)
    {
        string values = transform.GetComponent<Text>() is Text text ? $" \"{text.text}\"" : "";
        values += transform.GetComponent<Slider>() is Slider slider ? $" {slider.value:0.##}" : "";
        values += transform.GetComponent<Dropdown>() is Dropdown dropdown ? $" {dropdown.value}" : "";
        for (int i = 0; i < transform.childCount; i++)
        {
            values += transform.GetChild(i).gameObject.activeSelf ? Values(transform.GetChild(i)) : "";
        }
        return values;
    }
}
