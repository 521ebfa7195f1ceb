/*
 * Drives the main menu, level selection and lifter selection scripts on a bare scene built from
 * the SceneTest helpers, moving time forward with Engine.Frame and Engine.Run and checking
 * PlayerPrefs, the loaded scene and how far Slide objects have moved. Menu, Levels and Lifters
 * each fill in the fields a script reads, and every test runs one frame after building so the
 * script's start-up code runs before any button is pressed. Durations in Engine.Run add up: two
 * calls of 0.9 and 1.2 seconds place the check 2.1 seconds after the press.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    static GameObject Slides(string name, params string[] children)
    {
        GameObject parent = Obj(name);
        foreach (string child in children) Slide(child, parent);
        return parent;
    }

    /// <summary>
    /// A Slide tweens its local position toward Vector3.up, so y is 0 before the tween starts and 1
    /// once it has fully slid in.
    /// </summary>
    static float Y(GameObject go) { return go.transform.localPosition.y; }

    /// <summary>
    /// Lists Button.interactable for each child in sibling order, so { true, false } means the
    /// first level button is open and the second is locked.
    /// </summary>
    static bool[] Open(GameObject parent)
    {
        return parent.transform.Cast<Transform>().Select(b => b.GetComponent<Button>().interactable).ToArray();
    }

    static GameObject Actor(string name)
    {
        GameObject actor = Obj<Animator>(name).gameObject;
        actor.AddComponent<NavAgentMove>().enabled = false;
        return actor;
    }

    /// <summary>
    /// Wires every MainMenu field the tests touch: BtnTap is looked up by name in one test, the
    /// camera is tagged MainCamera with its TweenFOV off, and eight level buttons named "1" to "8"
    /// each get an "unlock" child that marks them as locked.
    /// </summary>
    MainMenu Menu()
    {
        Obj<AudioSource>("BtnTap");
        Obj<Camera>("Main Camera", tag: "MainCamera").gameObject.AddComponent<TweenFOV>().enabled = false;
        MainMenu menu = Obj<MainMenu>("Menu");
        menu.BlackImage = Obj<Image>("Black");
        menu.SoundBtn = Obj<Image>("Sound").gameObject;
        menu.MusicBtn = Obj<Image>("Music").gameObject;
        // Index 0 is the sprite shown when a setting is off and index 1 the one shown when it is
        // on, as the toggle test expects.
        menu.SoundText = new[] { new Sprite(), new Sprite() };
        menu.BgSound = Obj<AudioSource>("BGsound").gameObject;
        menu.player = Actor("Player");
        menu.Prisoner = Actor("Prisoner");
        menu.CrosspromoImage = Obj("Crosspromo");
        menu.Loading = Obj("Loading");
        menu.Loading.SetActive(false);
        menu.buttons = Enumerable.Range(0, 5).Select(i => Slide("Button" + i)).ToArray();
        menu.modeSelection = Slides("Modes", "easy", "medium", "hard");
        menu.LevelSelection = Slide("Levels");
        menu.LevelBtnParent = Obj("LevelButtons");
        for (int i = 1; i <= 8; i++) Obj("unlock", Obj<Button>("" + i, menu.LevelBtnParent).gameObject);
        menu.SplashBtnParent = Slides("Splash", "Play", "Settings");
        menu.SettingBtnParent = Slides("SettingButtons", "Sfx", "Bgm");
        return menu;
    }

    [Fact]
    public void ModeOpensItsLevelsAndTheChosenLevelLoadsTheGameAfterTheCutscene()
    {
        // LevelSelected starts at 5 so the check after the first frame shows the menu resetting it
        // to 1; Medium = 3 decides how many medium level buttons open.
        PlayerPrefs.SetInt("Medium", 3);
        PlayerPrefs.SetInt("LevelSelected", 5);
        MainMenu menu = Menu();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));

        // Child 1 of Modes is the "medium" slide.
        menu.ModeSelect(menu.modeSelection.transform.GetChild(1).gameObject);
        Assert.Equal(GeneratePrisoners.GameLevel.Medium, GeneratePrisoners.currentGameLevel);
        // After 0.9 seconds the level panel has not moved yet; by 2.1 seconds it has fully slid
        // in.
        Engine.Run(0.9f);
        Assert.Equal(0, Y(menu.LevelSelection));
        Engine.Run(1.2f);
        Assert.Equal(1, Y(menu.LevelSelection));
        // Three open buttons match the Medium value of 3 set at the start, and the "unlock" marker
        // is hidden on button 3 and shown on button 4 to match.
        Assert.Equal(new[] { true, true, true, false, false, false, false, false }, Open(menu.LevelBtnParent));
        Assert.False(menu.LevelBtnParent.transform.GetChild(2).FindChild("unlock").gameObject.activeSelf);
        Assert.True(menu.LevelBtnParent.transform.GetChild(3).FindChild("unlock").gameObject.activeSelf);

        menu.LevelSelected(3);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelSelected"));
        // Three seconds after choosing a level, the level panel has slid back out and the player
        // has started walking, which marks the cutscene.
        Engine.Run(3);
        Assert.Equal(0, Y(menu.LevelSelection));
        Assert.True(menu.player.GetComponent<NavAgentMove>().enabled);
        // The scene is still unloaded at 6.5 seconds (3 + 3.5) and "Level1New" is loaded by 7.1
        // seconds, so the load happens within that window.
        Engine.Run(3.5f);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.6f);
        Assert.Equal("Level1New", Application.loadedLevelName);
    }

    [Fact]
    public void SoundAndMusicToggleTheirPrefsAndSprites()
    {
        // Sound is stored as 0 before the menu starts, yet it reads 1 after the first frame.
        PlayerPrefs.SetInt("Sound", 0);
        MainMenu menu = Menu();
        Engine.Frame();
        Image sound = menu.SoundBtn.GetComponent<Image>(), music = menu.MusicBtn.GetComponent<Image>();
        AudioSource tap = GameObject.Find("BtnTap").GetComponent<AudioSource>();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Same(menu.SoundText[1], sound.overrideSprite);
        Assert.True(menu.BgSound.GetComponent<AudioSource>().isPlaying);

        menu.MusicBtnPressed();
        // Reading with a default of 1 means the assert passes only if the press actually wrote 0,
        // not if the key were missing.
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        Assert.Same(menu.SoundText[0], music.overrideSprite);
        Assert.False(menu.BgSound.GetComponent<AudioSource>().isPlaying);
        menu.MusicBtnPressed();
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Same(menu.SoundText[1], music.overrideSprite);
        Assert.True(menu.BgSound.GetComponent<AudioSource>().isPlaying);
        // No frames run between presses: BtnTap is silent after the second press, which turns
        // music back on, and playing after the third, which turns it off again.
        Assert.False(tap.isPlaying);
        menu.MusicBtnPressed();
        Assert.True(tap.isPlaying);

        menu.SoundBtnPressed();
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.Same(menu.SoundText[0], sound.overrideSprite);
        menu.SoundBtnPressed();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Same(menu.SoundText[1], sound.overrideSprite);
    }

    [Fact]
    public void BackWaitsForATweenThenStepsFromLevelsToModes()
    {
        MainMenu menu = Menu();
        Engine.Frame();
        GameObject easy = menu.modeSelection.transform.GetChild(0).gameObject;
        // Hard is chosen and Back is pressed at once, while the slides are still moving; 2.2
        // seconds later the levels are in and the modes are out, so that Back did nothing.
        menu.ModeSelect(menu.modeSelection.transform.GetChild(2).gameObject);
        menu.BackBtnPressed(Obj("Back"));
        Engine.Run(2.2f);
        Assert.Equal(0, Y(easy));
        Assert.Equal(1, Y(menu.LevelSelection));
        // Only the first hard level is open, since no "Hard" pref was set.
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Open(menu.LevelBtnParent));

        // Pressed again after the tweens have finished, Back reverses the step within 1.1 seconds.
        menu.BackBtnPressed(Obj("Back"));
        Engine.Run(1.1f);
        Assert.Equal(1, Y(easy));
        Assert.Equal(0, Y(menu.LevelSelection));
    }

    [Fact]
    public void SettingsSlideInAfterTheSplashButtonsAndBackOut()
    {
        MainMenu menu = Menu();
        Engine.Frame();
        GameObject play = menu.SplashBtnParent.transform.GetChild(0).gameObject;
        GameObject setting = menu.SettingBtnParent.transform.GetChild(0).gameObject;
        // The Play slide is moved in by hand first, so settingsBtnPressed starts from the state
        // the splash screen would be in.
        play.GetComponent<TweenPosition>().PlayForward();
        Engine.Run(1.1f);

        menu.settingsBtnPressed();
        Engine.Run(1.1f);
        Assert.Equal(0, Y(play));
        // At 1.1 seconds the splash buttons are out but the settings button is still less than
        // halfway in; it is fully in one second later, so the two moves happen one after the
        // other.
        Assert.True(Y(setting) < 0.5f);
        Engine.Run(1);
        Assert.Equal(1, Y(setting));

        menu.settingQuit();
        Engine.Run(2.2f);
        Assert.Equal(0, Y(setting));
        Assert.Equal(1, Y(play));
    }

    LevelSelection Levels()
    {
        // Loading "LevelSelection" first gives loadedLevelName a starting value, so the tests can
        // tell that no other scene was loaded.
        Application.LoadLevel("LevelSelection");
        Obj<AudioSource>("BtnTap");
        LevelSelection levels = Obj<LevelSelection>("LevelSelection");
        levels.CoinsText = Obj<Text>("Coins");
        levels.loadingimage = Obj("Loading");
        levels.LevelBtnParent = Obj("LevelButtons");
        for (int i = 1; i <= 3; i++)
        {
            GameObject button = Obj<Button>("" + i, levels.LevelBtnParent).gameObject;
            Obj("Lockimage", button);
            // The "cost" text of 600 is the price UnlockLevel charges: 1000 coins minus 600 leaves
            // the "400" checked in the unlock test.
            Obj<Text>("cost", Obj("unlock", button), setup: t => t.text = "600");
        }
        return levels;
    }

    [Fact]
    public void LevelButtonsFollowUnlockedLevelAndLoadTheirShipScene()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        LevelSelection levels = Levels();
        Engine.Frame();
        // UnlockedLevel 2 opens the first two buttons and hides their lock image; the third stays
        // locked.
        Assert.Equal(new[] { true, true, false }, Open(levels.LevelBtnParent));
        Assert.False(levels.LevelBtnParent.transform.GetChild(1).FindChild("Lockimage").gameObject.activeSelf);
        Assert.True(levels.LevelBtnParent.transform.GetChild(2).FindChild("Lockimage").gameObject.activeSelf);

        levels.LevelSelectBtnPressed(2);
        Assert.Equal("Level2Ship", Application.loadedLevelName);
    }

    [Fact]
    public void NextStoresTheLevelAndLoadsItsSceneTwoSecondsLater()
    {
        LevelSelection levels = Levels();
        Engine.Frame();
        // Next with no level chosen loads nothing, even after 2.1 seconds.
        levels.NextBtnPressed();
        Engine.Run(2.1f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);

        levels.LevelSelectBtnPressed(4);
        levels.NextBtnPressed();
        // Choosing button 4 stores CurrentLevel as 6, not 4; BoatScene loads between 1.9 and 2.1
        // seconds after Next.
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentLevel"));
        Engine.Run(1.9f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("BoatScene", Application.loadedLevelName);
    }

    [Fact]
    public void UnlockLevelSpendsThePriceAndRefusesWhenCoinsFallShort()
    {
        Currency.UpdateCoins(1000, false);
        LevelSelection levels = Levels();
        Engine.Frame();
        GameObject second = levels.LevelBtnParent.transform.GetChild(1).gameObject;
        GameObject third = levels.LevelBtnParent.transform.GetChild(2).gameObject;

        // The second level costs 600 of the 1000 coins, so the text shows "400" and the unlocked
        // list becomes { 1, 2 }.
        levels.UnlockLevel(second);
        Assert.True(second.GetComponent<Button>().interactable);
        Assert.False(second.transform.FindChild("unlock").gameObject.activeSelf);
        Assert.Equal("400", levels.CoinsText.text);
        Assert.Equal(new[] { 1, 2 }, UnlockLevelList.GetUnlockLevels());

        // The third level also costs 600, which is more than the 400 left, so it stays locked and
        // the coins and unlocked list do not change.
        levels.UnlockLevel(third);
        Assert.False(third.GetComponent<Button>().interactable);
        Assert.True(third.transform.FindChild("unlock").gameObject.activeSelf);
        Assert.Equal(400, Currency.GetCoinAmount());
        Assert.Equal(new[] { 1, 2 }, UnlockLevelList.GetUnlockLevels());

        // Building the level screen again checks that the unlocked level was saved: level 2 opens
        // without being bought again.
        levels = Levels();
        Engine.Frame();
        Assert.Equal(new[] { true, true, false }, Open(levels.LevelBtnParent));
        Assert.False(levels.LevelBtnParent.transform.GetChild(1).FindChild("Lockimage").gameObject.activeSelf);
    }

    [Fact]
    public void RewardedVideoAddsCoinsAndGoesHome()
    {
        LevelSelection levels = Levels();
        Engine.Frame();
        // The test expects the reward to add 2500 to an empty balance and load scene index 0.
        levels.incentivizeUsers();
        Assert.Equal(2500, Currency.GetCoinAmount());
        Assert.Equal(0, Application.loadedLevel);
    }

    LifterSelection Lifters()
    {
        Obj<AudioSource>("BtnTap");
        // The panel's Animator holds the Right and Left bools the paging buttons set, and leftBtn
        // starts hidden because the first lifter is showing.
        LifterSelection lifters = Obj<LifterSelection>("LifterSelection");
        lifters.lifterPanel = Obj<Animator>("Panel").gameObject;
        lifters.lifterPanel.AddComponent<Busselectcam>();
        lifters.rightBtn = Obj("Right");
        lifters.leftBtn = Obj("Left");
        lifters.leftBtn.SetActive(false);
        lifters.lockImage = Obj("Lock");
        lifters.unlockAll = Obj("UnlockAll");
        lifters.loadingimage = Obj("Loading");
        return lifters;
    }

    [Fact]
    public void PagingWaitsForThePanelsEndEventAndSelectLoadsTheLevel()
    {
        LifterSelection lifters = Lifters();
        Engine.Frame();
        Animator panel = lifters.lifterPanel.GetComponent<Animator>();

        // Pressing Right sets the Right animation and hides the right button and lock until the
        // panel reports it has finished.
        lifters.RightBtnPressed();
        Assert.True(panel.GetBool("Right"));
        Assert.False(lifters.rightBtn.activeSelf);
        Assert.False(lifters.lockImage.activeSelf);
        // Left is ignored while the Right animation is running, so the right button stays hidden.
        lifters.LeftButtonPressed();
        Assert.False(lifters.rightBtn.activeSelf);

        // This stands in for the animation event that ends the slide; it clears the Right bool so
        // paging can happen again.
        lifters.lifterPanel.SendMessage("OnRightComplete");
        Assert.False(panel.GetBool("Right"));
        lifters.LeftButtonPressed();
        Assert.True(panel.GetBool("Left"));
        Assert.True(lifters.rightBtn.activeSelf);
        Assert.False(lifters.leftBtn.activeSelf);

        // One page right and one back returns to lifter 1; with CurrentLevel unset, Select loads
        // scene index 3.
        lifters.SelectBtnPressed();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLifter"));
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void SelectOnLevelSevenLoadsSceneFour()
    {
        // CurrentLevel 7 with lifter 2 selected loads scene index 4 instead of 3.
        PlayerPrefs.SetInt("CurrentLevel", 7);
        LifterSelection lifters = Lifters();
        Engine.Frame();
        lifters.RightBtnPressed();
        lifters.SelectBtnPressed();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLifter"));
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void UnlockAllStaysLockedUntilTheStoreReportsSuccess()
    {
        LifterSelection lifters = Lifters();
        Engine.Frame();
        // Pressing the button alone unlocks nothing; only the store's success callback with the
        // "unlockall" id hides the lock and sets Lifter3Unlock.
        lifters.UnlockAllBtnPressed();
        Assert.True(lifters.lockImage.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Lifter3Unlock"));

        lifters.PurchaseSuccessful("unlockall");
        Assert.False(lifters.lockImage.activeSelf);
        Assert.False(lifters.unlockAll.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Lifter3Unlock"));
    }
}
