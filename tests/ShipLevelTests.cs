/*
 * Builds a playable ship level out of bare objects and drives fights, checkpoints, saves, doors,
 * the bomb, the helicopter exit and pickups by sending trigger messages and moving time forward.
 * Ship creates the player, an inactive prisoner template, the UI and the checkpoints, and stores
 * them in fields. Calling Ship again inside a test reloads the level, while the SaveLoad lists,
 * PlayerPrefs and statics from earlier in the same test are kept, which is how the tests check
 * that progress survives a reload. Damage values follow from the slider and health bar: a
 * prisoner's fist takes 0.05 from the player and the player's fist takes 0.3 from a prisoner.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShipLevelTests : SceneTest
{
    /// <summary>
    /// Ship sets these fields again on every call, so after a reload they point to the new scene's
    /// objects.
    /// </summary>
    GameObject player, prefab, fist, bat;
    CheckPointManager cpm;
    HeroUIController hero;
    UIManager ui;
    Text count;
    /// <summary>
    /// These look up the component each time they are read, so they keep working after Ship
    /// replaces the player.
    /// </summary>
    HealthScript Health => player.GetComponent<HealthScript>();
    ActiveWeapon Arms => player.GetComponent<ActiveWeapon>();
    Collider Body => player.GetComponent<Collider>();

    [Fact]
    public void CheckpointSavesProgressAndLevel1ShipReloadsThere()
    {
        Ship("Level1Ship", "CheckPoint0", "CheckPoint1", "CheckPoint2");
        Engine.Run(0.3f);
        // Checkpoint 0's PlayerPos is at x = 10 * 0 + 10 = 10, so the player has been placed at
        // the first checkpoint.
        Assert.Equal(new Vector3(10, 0, 0), player.transform.position);
        GameObject prisoner = GameObject.FindWithTag("Prisoner");
        Health.UpdateHealth(70);
        Arms.HasWeapon = true;
        hero.Attack1Down();
        Engine.Frame();
        // Five fist hits at 0.3 each take the bar 1 → 0.7 → 0.4 → 0.1 → 0, and the fifth hit is
        // the one that kills.
        Swing(fist, prisoner, 5);
        Engine.Run(3.1f);
        Assert.Equal("1 / 1", count.text);

        // The player's collider entering checkpoint 1 saves progress: the "ProgressSaved" banner
        // slides in, and a new prisoner with its own radar blip is spawned.
        cpm.checkPointArray[1].SendMessage("OnTriggerEnter", Body);
        Engine.Run(1.4f);
        Assert.True(In(cpm.ProgressSaved));
        HealthScript spawned = GameObject.FindGameObjectsWithTag("Prisoner").Last().GetComponent<HealthScript>();
        Assert.NotNull(spawned.transform.FindChild("Blip(Clone)"));
        Assert.Equal(1, spawned.prisonersCount);
        Engine.Run(3.1f);
        Assert.Equal(Vector3.zero, cpm.ProgressSaved.transform.localPosition);

        // The second build of the level has five checkpoints, and the player is expected at x =
        // 20, which is checkpoint 1's PlayerPos. The health of 70 comes back as slider 0.7, and
        // the weapon comes back too.
        Ship("Level1Ship", "CheckPoint0", "CheckPoint1", "CheckPoint2", "CheckPoint3", "CheckPoint4");
        Engine.Frame();
        Assert.Equal(new Vector3(20, 0, 0), player.transform.position);
        Assert.Equal(0.7f, Health.PlayerSlider.value, 4);
        Assert.True(bat.activeSelf && ui.weaponBtn.activeSelf && cpm.checkPointArray[1].activeSelf);
        Assert.Equal("Level1", SaveLoad.Level1[0].name);

        // Checkpoint 4 is activated by hand so its trigger can run the end shot: the main camera's
        // far clip drops to 1 while EndActionCam is on and returns to 100 after 1.1 seconds.
        cpm.checkPointArray[4].SetActive(true);
        Engine.Frame();
        cpm.checkPointArray[4].SendMessage("OnTriggerEnter", Body);
        Engine.Frame();
        Assert.True(Camera.main.farClipPlane == 1 && cpm.EndActionCam.activeSelf);
        Engine.Run(1.1f);
        Assert.True(Camera.main.farClipPlane == 100 && !cpm.EndActionCam.activeSelf);
    }

    [Fact]
    public void HitPrisonerChasesAndBeatsThePlayerUntilTheLevelFails()
    {
        Ship("Level1Ship", "CheckPoint0");
        Engine.Run(0.3f);
        GameObject prisoner = GameObject.FindWithTag("Prisoner");
        hero.Attack1Down();
        Engine.Frame();
        // One hit turns the prisoner against the player; two seconds later it is within the 1.5
        // stopping distance set on the template.
        Swing(fist, prisoner);
        Engine.Run(2);
        Assert.True(Vector3.Distance(prisoner.transform.position, player.transform.position) <= 1.5f);

        // Twenty prisoner fist hits at 0.05 each empty the slider (20 × 0.05 = 1) without killing
        // the player; the next hit kills, which switches on EndCam.
        Swing(Child(prisoner, "Fist"), player, 20);
        Assert.Equal(0, Health.PlayerSlider.value);
        Assert.False(Health.isDead);
        Swing(Child(prisoner, "Fist"), player);
        Assert.True(Child(player, "EndCam").activeSelf);
        Engine.Run(11.2f);
        Assert.True(In(ui.LevelFailPanel));
        Assert.False(prisoner.GetComponent<AIEnemyHit>().enabled);
    }

    [Fact]
    public void DamageGoesBySideAndBatNotThroughTheShieldAndDeathOnTheHitAfterTheBarEmpties()
    {
        Ship("Level1Ship", "CheckPoint1");
        // The prisoner is a copy of the inactive template and is activated by hand. The police
        // object gets a disabled NavAgentMove so the test can see whether a hit sets it moving.
        GameObject prisoner = (GameObject)Object.Instantiate(prefab), police = Obj<CapsuleCollider>("Police").gameObject;
        prisoner.SetActive(true);
        police.AddComponent<Animator>();
        police.AddComponent<PolicePrefatHit>();
        police.AddComponent<NavAgentMove>().enabled = false;
        Engine.Frame();
        hero.Attack1Down();
        // Attack1Down and the prisoner's Attack come first, so the weapon hits that follow count.
        prisoner.GetComponent<AIEnemyHit>().Attack();
        Engine.Frame();

        Slider slider = Health.PlayerSlider;
        Swing(Child(prisoner, "Fist"), player);
        // A prisoner's fist takes 0.05 and its bat 0.1, giving 1 → 0.95 → 0.85; with the shield
        // up, a bat hit takes nothing.
        Assert.Equal(0.95f, slider.value, 4);
        Swing(Child(prisoner, "Bat"), player);
        Assert.Equal(0.85f, slider.value, 4);
        Arms.isShieldActive = true;
        Swing(Child(prisoner, "Bat"), player);
        Assert.Equal(0.85f, slider.value, 4);

        HealthScript health = prisoner.GetComponent<HealthScript>();
        Transform bar = health.Bar.transform;
        Swing(fist, prisoner);
        // The player's fist takes 0.3 and the bat 0.4 from the prisoner's bar: 1 → 0.7 → 0.3.
        Assert.Equal(0.7f, bar.localScale.y, 4);
        bat.SetActive(true);
        Engine.Frame();
        Swing(bat, prisoner);
        Assert.Equal(0.3f, bar.localScale.y, 4);
        // After Attack1Up a fist hit does no damage, so the bar stays at 0.3 until Attack1Down is
        // called again.
        hero.Attack1Up();
        Engine.Frame();
        Swing(fist, prisoner);
        Assert.Equal(0.3f, bar.localScale.y, 4);
        hero.Attack1Down();
        Engine.Frame();
        Swing(fist, prisoner);
        // The hit that empties the bar does not kill; the next hit does.
        Assert.Equal(0, bar.localScale.y);
        Assert.False(health.isDead);
        Swing(fist, prisoner);
        Assert.True(health.isDead);

        // A hit from the player leaves the police still, but a hit from the prisoner sets the
        // police following that prisoner.
        Swing(fist, police);
        Assert.False(police.GetComponent<NavAgentMove>().enabled);
        Swing(Child(prisoner, "Fist"), police);
        Assert.True(police.GetComponent<NavAgentMove>().enabled);
        Assert.Same(prisoner, police.GetComponent<NavAgentMove>().FollowObject);
    }

    [Fact]
    public void Level8CompletesOnTheDeathAfterItsPrisonerCount()
    {
        PlayerPrefs.SetInt("LevelSelected", 8);
        Ship("Level1New", "CheckPoint0");
        GameObject extra = (GameObject)Object.Instantiate(prefab);
        // A second prisoner is added so the level has two kills to make.
        extra.GetComponent<HealthScript>().prisonersCount = 1;
        extra.SetActive(true);
        Engine.Run(0.3f);
        GameObject[] prisoners = GameObject.FindGameObjectsWithTag("Prisoner");
        hero.Attack1Down();
        Engine.Frame();

        Swing(fist, prisoners[0], 5);
        Engine.Run(3.1f);
        Assert.Equal("1 / 1", count.text);
        // After one kill the count shows "1 / 1" and Easy is still 0; only the second death stores
        // 9, one above the selected level 8, and shows the success panel.
        Assert.Equal(0, PlayerPrefs.GetInt("Easy"));
        Swing(fist, prisoners[1], 5);
        Engine.Run(11.2f);
        Assert.Equal("2 / 1", count.text);
        Assert.Equal(9, PlayerPrefs.GetInt("Easy"));
        Assert.True(In(ui.LevelSuccessPanel));
    }

    [Fact]
    public void CheckpointsAdvanceWhileOneIsLeftAndLevel1sFinishSendsLevel2BackToItsStart()
    {
        Ship("Level2Ship", "CheckPoint0", "CheckPoint1", "CheckPoint3");
        Engine.Frame();
        // Checkpoint 1 is reached here through UpdateCheckPoint, and touching it saves 1 as level
        // 2's current checkpoint.
        cpm.UpdateCheckPoint();
        Engine.Frame();
        cpm.checkPointArray[1].SendMessage("OnTriggerEnter", Body);
        Assert.Equal(1, SaveLoad.Level2[0].Player.CurrentCheckPoint);

        Ship("Level1Ship", "CheckPoint0", "CheckPoint5");
        Engine.Frame();
        cpm.UpdateCheckPoint();
        // There are only two checkpoints, so two advances stop at index 1, the last one.
        cpm.UpdateCheckPoint();
        Assert.Equal(1, cpm.CurrentCheckPoint);
        Engine.Frame();
        Health.UpdateHealth(50);
        Arms.HasWeapon = true;
        // Health and the weapon are changed just before the last checkpoint, so the checks can
        // show that finishing the level resets them instead of saving them.
        cpm.checkPointArray[1].SendMessage("OnTriggerEnter", Body);
        Engine.Run(1.1f);
        Assert.True(In(ui.LevelSuccessPanel));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Character saved = SaveLoad.Level1[0].Player;
        Assert.Equal(0, saved.CurrentCheckPoint);
        Assert.Equal(100, saved.PlayerHealth);
        Assert.False(saved.HasWeapon);

        // Level 2 is built again and starts at checkpoint 0 (x = 10) instead of its saved
        // checkpoint 1, because finishing level 1 sent it back to its start.
        Ship("Level2Ship", "CheckPoint0", "CheckPoint1", "CheckPoint3");
        Engine.Frame();
        Assert.Equal(new Vector3(10, 0, 0), player.transform.position);
        Assert.True(bat.activeSelf);
    }

    [Fact]
    public void DoorsOpenForThePlayerAndLevel1ShipsPushButtonDoorCountsDownToItsClose()
    {
        // The door scripts read loadedLevelName, so "Level1Ship" is loaded before anything is
        // built.
        Application.LoadLevel("Level1Ship");
        Collider body = Obj<CapsuleCollider>("Player", tag: "Player");
        Obj<Camera>("Main Camera", null, "MainCamera");
        DoorOpenPanelScript panel = Obj<DoorOpenPanelScript>("Panel", setup: p =>
        {
            p.Door = Obj("Door"); p.PushBtn = Off("PushBtn"); p.doorCloseDelay = 4;
            p.DoorCountDownText = Hidden("CountDown"); p.GetToDoorText = Hidden("GetToDoor");
        });
        automaticDoors doors = Obj<automaticDoors>("Doors");
        GameObject leaf = Slide("Leaf", panel.Door), leaf2 = Slide("Leaf2", panel.Door), doorCam = Off("Camera", panel.Door), sliding = Slide("Sliding", doors.gameObject);
        automaticDoorsTerminal terminal = Obj<automaticDoorsTerminal>("Terminal", setup: t => t.doors = doors);
        BoxCollider trigger = panel.gameObject.AddComponent<BoxCollider>();
        Engine.Frame();

        // Enter and then Stay show the push button; pressing it turns off the panel's trigger
        // until the door has closed again.
        panel.SendMessage("OnTriggerEnter", body);
        panel.SendMessage("OnTriggerStay", body);
        Assert.True(panel.PushBtn.activeSelf);
        panel.PushBtnOpenDoor();
        Assert.False(trigger.enabled);
        // Times are counted from the press: the door camera is on from 2 seconds, the leaf is open
        // by 3.1, and the camera is back with far clip 1000 by 5.1.
        Engine.Run(2);
        Assert.True(Camera.main.farClipPlane == 1 && doorCam.activeSelf);
        Engine.Run(1.1f);
        Assert.True(In(leaf) && panel.GetToDoorText.gameObject.activeSelf);
        Engine.Run(2);
        Assert.Equal(1000, Camera.main.farClipPlane);
        Assert.False(doorCam.activeSelf);
        // With doorCloseDelay 4, the countdown shows "00:2" at 5.1 seconds and "00:0" at 7.1, when
        // the leaf starts to close; by 13.1 both leaves are shut and the trigger is on again.
        Assert.Equal("00:2", panel.DoorCountDownText.text);
        Engine.Run(2);
        Assert.True(panel.DoorCountDownText.text == "00:0" && !In(leaf));
        Engine.Run(6);
        Assert.True(leaf.transform.localPosition == Vector3.zero && leaf2.transform.localPosition == Vector3.zero);
        Assert.True(trigger.enabled);
        Assert.False(panel.DoorCountDownText.gameObject.activeSelf);

        // The terminal's doors slide in while the player is inside the trigger and slide back out
        // after OnTriggerExit.
        terminal.SendMessage("OnTriggerEnter", body);
        Engine.Run(1.1f);
        Assert.True(In(sliding));
        terminal.SendMessage("OnTriggerExit", body);
        Engine.Run(1.1f);
        Assert.False(In(sliding));
    }

    [Fact]
    public void BombIsPlantedOnlyWhenCarriedAndBlowsTheDoorAfterItsCountdown()
    {
        Collider body = Obj<CapsuleCollider>("Player", tag: "Player");
        ActiveWeapon carried = body.gameObject.AddComponent<ActiveWeapon>();
        GameObject door = Obj<Exploder.ExploderObject>("Door").gameObject;
        GameObject part = Obj<Exploder.ExploderObject>("Frame", door).gameObject;
        PlantBombScript zone = Obj<PlantBombScript>("BombZone", setup: b =>
        {
            b.Player = body.gameObject; b.PushBtn = Off("PushBtn"); b.plantedBomb = Off("Bomb"); b.DoorToExplode = door;
            b.blowCamera = Off("BlowCam"); b.DoorCountDownText = Hidden("CountDown"); b.DunHaveBombText = Hidden("NoBomb");
            b.blowSound = Off("Blow").AddComponent<AudioSource>(); b.ticktocksound = Off("Tick").AddComponent<AudioSource>();
            b.doorCloseDelay = 3;
        });
        zone.gameObject.AddComponent<BoxCollider>();
        Engine.Frame();

        // Without a bomb, standing in the zone shows the "no bomb" text and no push button; after
        // BombPick another Stay lets the press go through.
        zone.SendMessage("OnTriggerEnter", body);
        zone.SendMessage("OnTriggerStay", body);
        Assert.True(zone.DunHaveBombText.gameObject.activeSelf);
        Assert.False(zone.PushBtn.activeSelf);
        carried.BombPick();
        zone.SendMessage("OnTriggerStay", body);
        zone.PushBtnOpenDoor();
        Engine.Run(2.1f);
        Assert.True(zone.plantedBomb.activeSelf && door.activeSelf);
        Assert.False(carried.hasBomb);
        // Two seconds after the press the bomb is planted and taken from the player, and the
        // countdown starts from doorCloseDelay 3.
        Assert.Equal("00:3", zone.DoorCountDownText.text);
        Engine.Run(3);
        // When the countdown ends the door and its "Frame" child are gone, and the blow camera and
        // blow sound are switched on.
        Assert.False(door.activeSelf || part.activeSelf || zone.plantedBomb.activeSelf || zone.ticktocksound.gameObject.activeSelf);
        Assert.True(zone.blowCamera.activeSelf && zone.blowSound.gameObject.activeSelf);
    }

    [Fact]
    public void CountdownCallsTheHelicopterThatTakesThePlayerAwayAndEndsTheLevel()
    {
        Application.LoadLevel("Level2Ship");
        Collider body = Obj<CapsuleCollider>("Player", tag: "Player");
        GameObject prisoner = Obj("Prisoner", null, "Prisoner"), heli = Off("HeliMove");
        UIManager ui = UI();
        HeliEnterScript enter = heli.AddComponent<HeliEnterScript>();
        enter.Player = body.gameObject;
        (enter.HeliFlyObj = Obj<BoxCollider>("Helicopter").gameObject).SetActive(false);
        enter.RightController = Off("HeliControls"); enter.PlayerCam = Obj("PlayerCam"); enter.HeliCam = Off("HeliCam");
        enter.FlyAwayText = Off("FlyAway"); enter.ObjectsToDisable = new[] { Obj("Joystick") };
        LevelCountDownTimer timer = Obj<LevelCountDownTimer>("Timer", setup: t =>
        {
            t.timerText = Obj<Text>("Time"); t.Level_clockTime = 61.5f; t.allowTimer = true;
            t.HeliMoveObject = heli; t.heliMoveText = Hidden("HeliComing"); t.checkPointtoDisable = Obj("LastCheckPoint");
        });
        HeliOutScript exit = Obj<HeliOutScript>("HeliOut", setup: h => { h.UI_Manager = ui; h.blackImage = Obj<Image>("Black"); });
        Engine.Frame();
        // 61.5 seconds shows as "01:01", one minute and one second, with the half second dropped.
        Assert.Equal("01:01", timer.timerText.text);

        // The helicopter is still hidden at 60 seconds and is shown by 60.6, along with its
        // message; the last checkpoint is turned off at the same time.
        Engine.Run(60);
        Assert.False(heli.activeSelf);
        Engine.Run(0.6f);
        Assert.True(heli.activeSelf && timer.heliMoveText.gameObject.activeSelf);
        Assert.False(timer.checkPointtoDisable.activeSelf);

        // Boarding swaps the player's camera and controls for the helicopter's, hides the player
        // and the heli trigger, and removes the prisoner.
        heli.SendMessage("OnTriggerEnter", body);
        Engine.Frame();
        Assert.True(enter.HeliCam.activeSelf && enter.HeliFlyObj.activeSelf && enter.RightController.activeSelf && enter.FlyAwayText.activeSelf);
        Assert.False(body.gameObject.activeSelf || enter.PlayerCam.activeSelf || enter.ObjectsToDisable[0].activeSelf || heli.activeSelf);
        Assert.True(prisoner == null);

        // The helicopter leaving the exit trigger stores UnlockedLevel 3 at once; 3.1 seconds
        // later the black image is fully faded in and the success panel has slid in.
        exit.SendMessage("OnTriggerExit", enter.HeliFlyObj.GetComponent<Collider>());
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
        Engine.Run(3.1f);
        Assert.Equal(1, exit.blackImage.alpha);
        Assert.True(In(ui.LevelSuccessPanel));
    }

    [Fact]
    public void PickupsHealArmAndLoadTheBombAndTheRespawnTriggerRestartsTheLevel()
    {
        Ship("Level1Ship", "CheckPoint1");
        // Each pickup's tag is the same as its name, which is how one ObjectPickScript tells a med
        // kit, a weapon and a bomb apart.
        ObjectPickScript Pick(string tag) =>
            Obj<ObjectPickScript>(tag, null, tag, p => { p.UIM = ui; p.Player = player; p.bombPickedText = Hidden("BombPicked"); });
        ObjectPickScript medKit = Pick("MedKit"), weapon = Pick("Weapon"), bomb = Pick("Bomb");
        Engine.Frame();
        Health.UpdateHealth(40);

        foreach (var pickup in new[] { medKit, weapon, bomb }) pickup.SendMessage("OnTriggerEnter", Body);
        Engine.Frame();
        // The med kit heals from 0.4 back to a full slider and is destroyed, while the weapon and
        // bomb pickups are only hidden.
        Assert.Equal(1, Health.PlayerSlider.value);
        Assert.True(medKit == null);
        Assert.True(bat.activeSelf && ui.weaponBtn.activeSelf && Arms.HasWeapon);
        Assert.Equal(HeroCtrl.WeaponState.Sword, player.GetComponent<HeroCtrl>().weaponState);
        Assert.False(weapon.gameObject.activeSelf || bomb.gameObject.activeSelf);
        Assert.True(bomb.bombPickedText.gameObject.activeSelf && Arms.hasBomb);

        // Touching the respawn trigger reloads "Level1Ship" and removes the player.
        Obj<RespawnColliderScript>("Water").SendMessage("OnTriggerEnter", Body);
        Assert.Equal("Level1Ship", Application.loadedLevelName);
        Assert.True(player == null);
    }

    /// <summary>
    /// An inactive object, used for things a script is expected to switch on.
    /// </summary>
    static GameObject Off(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A Text on an inactive object, so a test can check whether a script has shown the label.
    /// </summary>
    static Text Hidden(string name) => Off(name).AddComponent<Text>();

    /// <summary>
    /// FindChild returns null for a missing name, so a wrong name fails with a
    /// NullReferenceException on .gameObject.
    /// </summary>
    static GameObject Child(GameObject parent, string name) => parent.transform.FindChild(name).gameObject;

    /// <summary>
    /// Sends the weapon an OnTriggerEnter with the target's collider, as if the weapon had touched
    /// the target, once per hit.
    /// </summary>
    static void Swing(GameObject weapon, GameObject target, int hits = 1)
    {
        for (int i = 0; i < hits; i++) weapon.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
    }

    static UIManager UI() => Obj<UIManager>("UIManager", setup: u =>
    {
        u.GameplayUI = Obj("GameplayUI"); u.RadarCam = Obj("RadarCam"); u.weaponBtn = Obj("WeaponBtn");
        // The result panels are Slide objects, so In shows whether a panel has been shown.
        u.LevelSuccessPanel = Slide("Success"); u.LevelFailPanel = Slide("Fail");
    });

    // Checkpoint i: PlayerPos at x = 10 * i + 10, the prisoners' spawn point 5 units beside it.
    void Ship(string level, params string[] checkpoints)
    {
        // The level name is loaded first so scripts that check loadedLevelName see the level being
        // built.
        Application.LoadLevel(level);
        player = Obj<CapsuleCollider>("Player", tag: "Player").gameObject;
        player.AddComponent<Animator>();
        player.AddComponent<NavMeshAgent>();
        player.AddComponent<IsHittingScript>();
        player.AddComponent<HeroCtrl>();
        player.AddComponent<Radar>().radarBlip = Obj("Blip");
        // Weapon slots 0 to 3 start hidden under the player; slot 3 is the bat, while the fist is
        // a separate child that is always active.
        player.AddComponent<ActiveWeapon>().weapons = Enumerable.Range(0, 4).Select(i => Off("Weapon" + i, player)).ToArray();
        bat = Arms.weapons[3];
        bat.AddComponent<WeaponHit>().hasBat = true;
        fist = Obj<WeaponHit>("Fist", player).gameObject;
        player.AddComponent<HealthScript>().Bar = Obj("Bar", player);
        Health.PlayerSlider = Obj<Slider>("Slider");
        Off("EndCam", player);
        Obj<Camera>("Main Camera", null, "MainCamera");
        ui = UI();
        hero = Obj<HeroUIController>("HeroUIController", setup: h => h.Player = player);
        Obj<GeneratePrisoners>("generatePrisons", setup: g => g.PrisonerCountText = count = Obj<Text>("Count"));
        GameObject spark = Obj("Spark"), audios = Obj("Audios");
        Obj<AssignPArticleList>("ParticleList", setup: p =>
        {
            p.particlesList = Enumerable.Repeat(spark, 9).ToArray(); p.bloodParticle = spark;
            p.HitSound = Obj<AudioSource>("HitSound"); p.soundList = new AudioClip[3];
        });
        Obj<AudioSource>("Buzzer", audios);
        Obj<AudioSource>("LevelSuccessSound", audios);

        // An inactive template: checkpoints spawn copies of it, and its stopping distance of 1.5
        // is the chase distance checked in the chase test.
        prefab = Obj<CapsuleCollider>("Prisoner", tag: "Prisoner").gameObject;
        prefab.AddComponent<Animator>();
        prefab.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        prefab.AddComponent<IsHittingScript>();
        prefab.AddComponent<AIEnemyHit>();
        prefab.AddComponent<NavAgentMove>().police = true;
        prefab.AddComponent<HealthScript>().Bar = Obj("Bar", Obj("BarFrame", prefab));
        Obj<WeaponHit>("Fist", prefab);
        Obj<WeaponHit>("Bat", prefab).hasBat = true;
        prefab.SetActive(false);

        cpm = Obj<CheckPointManager>("CheckPoints", setup: c => c.ProgressSaved = Slide("ProgressSaved"));
        (cpm.EndActionCam = Off("EndActionCam")).AddComponent<TweenRotation>();
        cpm.checkPointArray = new GameObject[checkpoints.Length];
        for (int i = 0; i < checkpoints.Length; i++)
        {
            CheckPointScript cp = Obj<CheckPointScript>(checkpoints[i], cpm.gameObject);
            cp.gameObject.AddComponent<BoxCollider>();
            Obj("PlayerPos", cp.gameObject).transform.position = new Vector3(10 * i + 10, 0, 0);
            GameObject spawn = Obj("Spawn", cp.gameObject);
            spawn.transform.position = new Vector3(10 * i + 10, 0, 5);
            // The same spawn object fills all three spawn slots, so every prisoner a checkpoint
            // spawns appears at one point.
            cp.spawnPoints = new[] { spawn, spawn, spawn };
            cp.Player = player; cp.policePrefabs = new[] { prefab }; cp.prisonersCount = 1;
            (cpm.checkPointArray[i] = cp.gameObject).SetActive(false);
        }
        // The save object gets the player, the checkpoints and the UI, which are what a save
        // writes and what a reload puts back.
        cpm.SaveLoadObj = Obj<MainMenuSave>("SaveLoad", setup: m => { m.Player = player; m.CheckPointManagerObj = cpm; m.UIM = ui; });
    }
}
