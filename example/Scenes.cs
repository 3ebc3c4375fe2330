// The start: builds the objects that the scenes "MainMenu" and "GameScene" would hold, with the
// fields the inspector would set and the callbacks it would wire; prefabs stay out of the scene.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Host hooks Build to SceneManager.sceneLoaded, so these builders run once per load, after the
/// engine has emptied the scene. Every object made here joins the scene when it is constructed,
/// unless Prefab takes it out again.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Only the two known names build anything; any other scene name leaves the freshly cleared
    /// scene empty.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "MainMenu")
        {
            MainMenu();
        }
        else if (scene == "GameScene")
        {
            GameScene();
        }
    }

    static void MainMenu()
    {
        var camera = Make("Camera", null, typeof(Camera), typeof(ChangeColor));
        // The gradient runs from (0, 0, 0.2) at time 0 to (0.2, 0, 0.2) at time 1, so
        // Evaluate(0.5) gives (0.1, 0, 0.2, 1).
        camera.GetComponent<ChangeColor>().grad = Blend(new Color(0, 0, 0.2f, 1), new Color(0.2f, 0, 0.2f, 1));
        var canvas = Make("Canvas", null, typeof(RectTransform), typeof(Canvas));
        var menu = canvas.AddComponent<MainMenuController>();
        menu.canvas = canvas.GetComponent<Canvas>();
        // One alert prefab, kept out of the scene, is shared by the menu and, further down, by the
        // slideshow.
        menu.AlertPrefab = AlertPrefab();
        // Eight colour names; the four join dropdowns built below start at values 0 to 3.
        menu.colorArr = new[] { "Red", "Blue", "Green", "Yellow", "Orange", "Pink", "Purple", "Cyan" };
        // MainPanel stays active while the four panels below start hidden, so the host's click
        // commands at first reach only MainPanel's buttons and the sound button.
        var main = Make("MainPanel", canvas.transform, typeof(RectTransform));
        var play = Panel("PlayPanel", canvas);
        var settings = Panel("SettingsPanel", canvas);
        var howTo = Panel("HowToPlayPanel", canvas);
        var credits = Panel("CreditsPanel", canvas);
        // Each tab button is made without a listener; the tab only pairs it with its panel, and
        // ReplacesScreen is set on all four.
        menu.tabs = new[] { Tab("Play", main, play), Tab("Settings", main, settings), Tab("HowToPlay", main, howTo), Tab("Credits", main, credits) };
        // Quit goes straight to the controller, so the host's "click Quit" command reaches
        // MainMenuController.Quit.
        Button("Quit", main, menu.Quit);
        var banner = Make("Banner", main.transform, typeof(RectTransform), typeof(AutoScrollHorizontal));
        // The banner is sized 800 by 0, and its one text template 200 by 30.
        banner.GetComponent<AutoScrollHorizontal>().text = Template(banner, new Vector2(800, 0), new Vector2(200, 30));

        string[] layouts = { "WSAD", "IKJL", "FCXV", "Arrows" };
        // Array.IndexOf gives each layout its own position (WSAD 0, IKJL 1, FCXV 2, Arrows 3),
        // which becomes the starting value of that join dropdown; this relies on the four names
        // being distinct.
        menu.jointabs = Array.ConvertAll(layouts, keys => Join(keys, play, Array.IndexOf(layouts, keys)));
        Button("Start", play, menu.StartGame);

        menu.GameModeDropDown = Make("GameMode", settings.transform, typeof(Dropdown)).GetComponent<Dropdown>();
        // The listener drops the new value, so SetGameMode has to read the dropdown itself; it
        // can, because the field is assigned before any change can fire.
        menu.GameModeDropDown.onValueChanged.AddListener(value => menu.SetGameMode());
        // Range 5 to 30 and range 10 to 100, each starting at the current GameData value; the
        // start value is set before the listener is added, so it cannot reach SetMapSize or
        // SetDamage.
        menu.mapSizeSlider = Slider("MapSize", settings, 5, 30, GameData.GridSize, value => menu.SetMapSize());
        menu.damageSlider = Slider("Damage", settings, 10, 100, GameData.Damage, value => menu.SetDamage());

        var sound = Make("Sound", canvas.transform, typeof(SettingsButton));
        var soundSettings = sound.GetComponent<SettingsButton>();
        // The sound panel is a child of the canvas, not of the Sound object, and starts hidden.
        soundSettings.tab = Make("SoundPanel", canvas.transform);
        soundSettings.tab.SetActive(false);
        // Both sliders run from 0 to 100 and start at 0.
        soundSettings.volumeSlider = Slider("Volume", soundSettings.tab, 0, 100, 0, value => soundSettings.onVolumeChange());
        soundSettings.FXSlider = Slider("FX", soundSettings.tab, 0, 100, 0, value => soundSettings.onFXChange());
        // Audio sources sit at the scene root, outside the canvas.
        soundSettings.audio = Sound("Music");
        soundSettings.FXSources = new[] { Sound("ClickSound") };
        // The button is a separate object from the Sound holder and calls the holder's
        // onButtonClick.
        Button("SoundButton", canvas, soundSettings.onButtonClick);

        var slideshow = howTo.AddComponent<SlideshowScript>();
        slideshow.AlertPrefab = menu.AlertPrefab;
        slideshow.parentOfSlides = Make("Slides", howTo.transform);
        // Three slides hang under their own holder: Slide1 active, Slide2 and Slide3 hidden.
        for (int n = 1; n <= 3; n++)
        {
            Make("Slide" + n, slideshow.parentOfSlides.transform).SetActive(n == 1);
        }
        // Next and Previous get no listener here.
        slideshow.nextButton = Button("Next", howTo, null);
        slideshow.previousButton = Button("Previous", howTo, null);

        var scroll = Make("CreditsScroll", credits.transform, typeof(RectTransform), typeof(AutoScrollVertical));
        // The credits scroll is 400 by 300, with a 400 by 100 template.
        scroll.GetComponent<AutoScrollVertical>().text = Template(scroll, new Vector2(400, 300), new Vector2(400, 100));
    }

    static void GameScene()
    {
        // This scene's camera has no ChangeColor, unlike the menu's.
        var camera = Make("Camera", null, typeof(Camera));
        var canvas = Make("Canvas", null, typeof(RectTransform), typeof(Canvas));
        // One object carries both the game controller and the map generator.
        var manager = Make("Manager", null, typeof(GameController), typeof(MapGenerator));
        var game = manager.GetComponent<GameController>();
        game.camera = camera;
        game.scoretext = Make("Score", canvas.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        game.music = Sound("Music");
        // Music starts when the scene is built, before any frame runs.
        game.music.Play();
        game.explosionAudio = Sound("ExplosionSound");
        game.hitAudio = Sound("HitSound");
        game.shootAudio = Sound("ShootSound");
        var map = manager.GetComponent<MapGenerator>();
        map.wallChance = 30;
        map.border = Make("Border", null).transform;
        map.map = Make("Map", null).transform;
        // Wall and floor are made in the scene and removed again by Prefab, so they exist only as
        // originals for copies.
        map.wall = Prefab(Make("Wall", null, typeof(SpriteRenderer)));
        map.FloorPrefab = Prefab(Make("Floor", null, typeof(SpriteRenderer)));

        var tank = Make("Tank", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Health), typeof(PlayerController));
        tank.tag = "Player";
        // With the 0.02 step, Rigidbody2D.Step divides velocity by 1 + 1 * 0.02 = 1.02 each frame,
        // and the turn rate by 1 + 5 * 0.02 = 1.1.
        tank.GetComponent<Rigidbody2D>().drag = 1;
        tank.GetComponent<Rigidbody2D>().angularDrag = 5;
        var bar = Make("HealthBar", tank.transform, typeof(HealthBar));
        var healthBar = bar.GetComponent<HealthBar>();
        // The health slider runs from 0 to 100, starts full and has no listener.
        healthBar.slider = Slider("HealthSlider", bar, 0, 100, 100, null);
        healthBar.fill = Make("Fill", bar.transform, typeof(Image)).GetComponent<Image>();
        healthBar.gradient = Blend(new Color(1, 0, 0, 1), new Color(0, 1, 0, 1));
        var health = tank.GetComponent<Health>();
        health.bar = healthBar;
        // Explosion has no parent, so Effect makes it a prefab of its own.
        health.ExplosionPrefab = Effect("Explosion", null);
        var controller = tank.GetComponent<PlayerController>();
        // The prefab's controller starts disabled, and copies made by Instantiate keep that field.
        controller.enabled = false;
        // The tank is still at the origin and unrotated, so this world position is also the local
        // offset 0.6 up.
        Make("FirePoint", tank.transform).transform.position = new Vector3(0, 0.6f, 0);
        // Trail is the tank's child, so it leaves the scene with the tank and is copied with it;
        // Muzzle has no parent and becomes a prefab alone.
        controller.trailFX = Effect("Trail", tank.transform);
        controller.fireFX = Effect("Muzzle", null);
        var bullet = Make("Bullet", null, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Bullet));
        bullet.GetComponent<Bullet>().lifeTime = 2;
        // The bullet prefab lies outside the tank's tree, so every copy of the tank keeps pointing
        // at this same prefab.
        controller.bullet = Prefab(bullet);
        controller.speed = 3;
        controller.torque = 400;
        controller.reloadTime = 0.5f;
        controller.maxBullets = 3;
        // Prefab removes the tank and every child (HealthBar, Fill, FirePoint and Trail) from the
        // scene.
        game.tank = Prefab(tank);
    }

    /// <summary>
    /// The GameObject constructor already adds the object to the scene; the parent is set
    /// afterwards, and null leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        var obj = new GameObject(name, types);
        obj.transform.parent = parent;
        return obj;
    }

    /// <summary>
    /// Hands back the same object, so a prefab can be built and stored in one expression.
    /// </summary>
    static GameObject Prefab(GameObject obj)
    {
        Engine.Prefab(obj);
        return obj;
    }

    /// <summary>
    /// Hiding the panel also hides its ReturnButton, which has no listener, and anything added
    /// under it later, since activeInHierarchy checks the parents.
    /// </summary>
    static GameObject Panel(string name, GameObject canvas)
    {
        var panel = Make(name, canvas.transform, typeof(RectTransform));
        Make("ReturnButton", panel.transform, typeof(Button));
        panel.SetActive(false);
        return panel;
    }

    static ButtonTab Tab(string name, GameObject main, GameObject panel)
    {
        return new ButtonTab { button = Button(name, main, null), ChildPanel = panel, ReplacesScreen = true };
    }

    /// <summary>
    /// A null onClick leaves the button with no listeners.
    /// </summary>
    static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        var button = Make(name, parent.transform, typeof(Button)).GetComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static Slider Slider(string name, GameObject parent, float min, float max, float value, UnityAction<float> onChange)
    {
        var slider = Make(name, parent.transform, typeof(Slider)).GetComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        slider.value = value;
        if (onChange != null)
        {
            slider.onValueChanged.AddListener(onChange);
        }
        return slider;
    }

    /// <summary>
    /// Builds a holder under PlayPanel with the key button and a hidden tab; the tab holds the
    /// colour dropdown.
    /// </summary>
    static JoinTab Join(string keys, GameObject play, int color)
    {
        var holder = Make("Join" + keys, play.transform);
        var tab = Make(keys + "Tab", holder.transform);
        tab.SetActive(false);
        var join = new JoinTab { button = Button(keys, holder, null).gameObject, tab = tab };
        join.colorChosen = Make(keys + "Color", tab.transform, typeof(Dropdown)).GetComponent<Dropdown>();
        join.colorChosen.value = color;
        return join;
    }

    /// <summary>
    /// The alert is 300 by 30 with one text child, and becomes a prefab together with that child.
    /// </summary>
    static GameObject AlertPrefab()
    {
        var alert = Make("Alert", null, typeof(RectTransform), typeof(Image), typeof(Alert));
        alert.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 30);
        alert.GetComponent<Alert>().textbox = Make("AlertText", alert.transform, typeof(Text)).GetComponent<Text>();
        return Prefab(alert);
    }

    /// <summary>Sizes a scroll and gives it the template of its copies.</summary>
    static GameObject Template(GameObject scroll, Vector2 size, Vector2 copySize)
    {
        scroll.GetComponent<RectTransform>().sizeDelta = size;
        // The template is named after the scroll plus "Text", for example BannerText, and shows
        // the scroll's own name as its text.
        var template = Make(scroll.name + "Text", scroll.transform, typeof(RectTransform), typeof(Text));
        template.GetComponent<RectTransform>().sizeDelta = copySize;
        template.GetComponent<Text>().text = scroll.name;
        return template;
    }

    static AudioSource Sound(string name)
    {
        return Make(name, null, typeof(AudioSource)).GetComponent<AudioSource>();
    }

    /// <summary>A particle system, playing as Unity's do on awake.</summary>
    static ParticleSystem Effect(string name, Transform parent)
    {
        // The effect starts playing before it may become a prefab, so copies cloned from it start
        // with isPlaying already true.
        var effect = Make(name, parent, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        effect.Play();
        // Only effects without a parent become prefabs; a child effect stays in place with its
        // parent.
        return parent == null ? Prefab(effect.gameObject).GetComponent<ParticleSystem>() : effect;
    }

    static Gradient Blend(Color from, Color to)
    {
        // Builds an opaque two-key gradient: Blend(red, green).Evaluate(0.5) gives (0.5, 0.5, 0,
        // 1).
        var gradient = new Gradient();
        gradient.SetKeys(
            new[] { new GradientColorKey { color = from, time = 0 }, new GradientColorKey { color = to, time = 1 } },
            new[] { new GradientAlphaKey { alpha = 1, time = 0 }, new GradientAlphaKey { alpha = 1, time = 1 } });
        return gradient;
    }
}
