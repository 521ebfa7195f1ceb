// The host's part for the game's first scene: builds the main menu's objects from code (only what MainMenu looks
// up or holds), runs MainMenu on the engine stand-in's loop, performs the button clicks named on the command line
// and prints the log, the prefs the menu set and the scene it loaded.
//
//   dotnet run --project example -- ModeSelect:easy LevelSelected:1
//
// A click is a MainMenu button method, with its argument after a colon: a button's name for the methods that
// take the button (ModeSelect:easy, BackBtnPressed:Back), a number for LevelSelected, nothing for the others
// (PlayBtnPressed, SoundBtnPressed, MusicBtnPressed, settingsBtnPressed, settingQuit, RateBtnPressed,
// MoreGameBtnPressed). A locked level button takes no click; a click with no such method or button exits with 2.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Tween<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.enabled = false;
        return tween;
    }

    static TweenPosition Slide(GameObject go, Vector3 shown)
    {
        TweenPosition tween = Tween<TweenPosition>(go, 0.5f);
        tween.from = shown + new Vector3(0, -800, 0);
        tween.to = shown;
        return tween;
    }

    static GameObject Character(string name)
    {
        GameObject go = Obj(name);
        go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<AIEnemyHit>();
        go.AddComponent<NavAgentMove>().enabled = false;
        return go;
    }

    static MainMenu BuildMainMenu()
    {
        Obj("BtnTap").AddComponent<AudioSource>();
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        TweenFOV zoom = Tween<TweenFOV>(camera, 1.5f);
        zoom.from = 60;
        zoom.to = 40;

        GameObject canvas = Obj("Canvas");
        MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
        menu.SoundText = new[] { new Sprite { name = "off" }, new Sprite { name = "on" } };
        menu.SoundBtn = Obj("Sound", canvas);
        menu.SoundBtn.AddComponent<Image>();
        menu.MusicBtn = Obj("Music", canvas);
        menu.MusicBtn.AddComponent<Image>();
        menu.BgSound = Obj("Music player");
        menu.BgSound.AddComponent<AudioSource>();
        menu.BlackImage = Obj("Black", canvas).AddComponent<Image>();
        menu.Loading = Obj("Loading", canvas);
        menu.Loading.SetActive(false);
        menu.CrosspromoImage = Obj("Crosspromo", canvas);
        menu.player = Character("Player");
        menu.Prisoner = Character("Prisoner");

        menu.logo = Obj("Logo", canvas);
        Slide(menu.logo, Vector3.zero);
        Tween<TweenRotation>(menu.logo, 0.5f);
        menu.buttons = new GameObject[5];
        for (int i = 0; i < 5; i++) Slide(menu.buttons[i] = Obj("Button" + i, canvas), new Vector3(0, -100 * i, 0));

        menu.modeSelection = Obj("Modes", canvas);
        foreach (string mode in new[] { "easy", "medium", "hard" })
            Slide(Obj(mode, menu.modeSelection), Vector3.zero).PlayForward();
        Slide(Obj("Back", canvas), Vector3.zero);

        menu.LevelSelection = Obj("Levels", canvas);
        Slide(menu.LevelSelection, Vector3.zero);
        menu.LevelBtnParent = Obj("LevelButtons", menu.LevelSelection);
        for (int i = 1; i <= 8; i++)
        {
            GameObject level = Obj(i.ToString(), menu.LevelBtnParent);
            level.AddComponent<Button>();
            Obj("unlock", level);
        }

        menu.SplashBtnParent = Obj("SplashButtons", canvas);
        menu.SettingBtnParent = Obj("SettingButtons", canvas);
        for (int i = 0; i < 2; i++)
        {
            Slide(Obj("Splash" + i, menu.SplashBtnParent), Vector3.zero).PlayForward();
            Slide(Obj("Setting" + i, menu.SettingBtnParent), Vector3.zero);
        }
        return menu;
    }

    // Delivers one click as the engine's UI would: a level button that is not interactable takes none. False when
    // there is no such method or object to click.
    static bool Click(MainMenu menu, string click)
    {
        string[] parts = click.Split(':');
        string name = parts.Length > 1 ? parts[1] : null;
        MethodInfo method = typeof(MainMenu).GetMethod(parts[0]);
        Type type = method != null && method.GetParameters().Length == 1 ? method.GetParameters()[0].ParameterType : null;
        GameObject button = type == null || name == null ? null
            : type == typeof(int) ? menu.LevelBtnParent.transform.FindChild(name)?.gameObject : GameObject.Find(name);
        if (method == null || type != null && button == null)
        {
            Console.WriteLine("cannot click " + click + ": " + (method == null ? "MainMenu has no button method " + parts[0] : "no button named " + name));
            return false;
        }
        if (type == typeof(int) && !button.GetComponent<Button>().interactable)
        {
            Console.WriteLine("> " + click + ": button " + name + " is locked");
            return true;
        }
        Console.WriteLine("> " + click);
        method.Invoke(menu, type == null ? null : new[] { type == typeof(int) ? (object)int.Parse(name) : button });
        return true;
    }

    static int Main(string[] clicks)
    {
        Application.LoadLevel("MainMenu");
        MainMenu menu = BuildMainMenu();
        Engine.Run(1);
        foreach (string click in clicks)
        {
            if (Application.loadedLevelName != "MainMenu") break;
            if (!Click(menu, click)) return 2;
            Engine.Run(2);
        }
        for (int i = 0; i < 10 && Application.loadedLevelName == "MainMenu"; i++) Engine.Run(1);

        foreach (string key in new[] { "Sound", "Music", "LevelSelected", "Easy", "Medium", "Hard" })
            Console.WriteLine("pref " + key + " = " + PlayerPrefs.GetInt(key, -1));
        Console.WriteLine("difficulty " + GeneratePrisoners.currentGameLevel);
        Console.WriteLine("scene " + (Application.loadedLevel >= 0 ? Application.loadedLevel.ToString() : Application.loadedLevelName));
        return 0;
    }
}
