/*
 * Plays through the vehicle levels (bus, forklift, crane, boat, milk tanker, bank and train
 * derail) by building each level's objects with Obj, sending the messages physics would send
 * (OnTriggerEnter, OnTriggerStay, OnCollisionEnter), and advancing time with Engine.Frame,
 * Engine.Run and the Stay helper. BusLevel assembles a GameManager with eight level and intro
 * objects, a CarMain holding the bus, and a UIManager, and it stores the CarMain and UIManager in
 * the car and ui fields that later assertions read. Crane and Rails build the crane and derail
 * scenes, and the boat, milk and bank tests wire up their own objects. Results are read back from
 * game state, Currency, PlayerPrefs, Time.timeScale and which objects are active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class VehicleLevelTests : SceneTest
{
    /// <summary>
    /// Set by BusLevel, Panels or Crane so that assertions can reach the panels and the car of the
    /// level under test.
    /// </summary>
    UIManager ui;
    CarMain car;

    /// <summary>
    /// Simulates a collider held inside a trigger. It runs one frame per 0.02 s of the span,
    /// rounded (2.1 s gives 105 frames), and sends OnTriggerStay after each frame unless the
    /// target's collider has been disabled, so a trigger that switches itself off gets no further
    /// stays. A target with no collider still receives them.
    /// </summary>
    static void Stay(GameObject at, Collider who, float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02); i++)
        {
            Engine.Frame();
            if (at.GetComponent<Collider>()?.enabled != false) at.SendMessage("OnTriggerStay", who);
        }
    }

    static T Panels<T>(string name) where T : UIManager, new()
    {
        // Wires the gameplay UI and the success and fail panels onto any UIManager subtype; the
        // panels are built with Slide and the tests check them with In.
        return Obj<T>(name, setup: u => (u.GameplayUI, u.LevelSuccessPanel, u.LevelFailPanel) = (Obj("GameplayUI"), Slide("Success"), Slide("Fail")));
    }

    /// <summary>
    /// Deactivates the object and returns it, so an object can be created and hidden in one
    /// expression.
    /// </summary>
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    GameManager BusLevel(int level, int stops = 0)
    {
        // The level number is stored before the manager is created; CurrentLevel 3 should open
        // Levels[2], as the first test checks.
        PlayerPrefs.SetInt("CurrentLevel", level);
        GameObject bus = Obj("Bus", null, "Player");
        bus.AddComponent<BoxCollider>();
        bus.AddComponent<CarVisuals>().brakeLights = new[] { Obj<Light>("L"), Obj<Light>("R") };
        // The bus carries the named children the level uses; only engineidle starts inactive, and
        // starting the game is expected to switch it on.
        foreach (string part in new[] { "CamPos", "reversebeep", "DriveCam", "engineidle" }) Obj(part, bus).SetActive(part != "engineidle");
        GameObject[] cars = { bus }, levels = new GameObject[8], intros = new GameObject[8];
        // All eight level objects start hidden and all eight intros visible, so the assertions can
        // see which pair the current level toggles.
        for (int i = 0; i < 8; i++) (levels[i], intros[i]) = (Off(Obj("Level" + i)), Obj("Intro" + i));
        (car = Obj<CarMain>("MAIN", setup: c => c.Cars = cars)).gameObject.AddComponent<UIControllerEdy>();
        ui = Panels<UIManager>("UIManager");
        return Obj<GameManager>("GameManager", setup: g =>
        {
            (g.StopsCount, g.Cars, g.Levels, g.LvlAnimationObjects) = (stops, cars, levels, intros);
            g.EndPoint = Off(Obj<EndPointCollision>("EndPoint").gameObject);
            (g.briefingPanel, g.Map, g.TrafficText, g.AnimatedCam) = (Off(Obj("Briefing")), Off(Obj("Map")), Off(Obj("Traffic")), Off(Obj("EndCam")));
            g.parkingImage = Off(Obj<Image>("Parking").gameObject);
            (g.SirenSound, g.EngineSound) = (Obj<AudioSource>("Siren"), Obj<AudioSource>("Engine"));
            // The damage slider starts full, at 100 of 100.
            g.damageSlider = Obj<Slider>("Damage", setup: s => (s.maxValue, s.value) = (100, 100));
        });
    }

    [Fact]
    public void BusLevelRunsFromTheIntroThroughStopsAndParkingToItsCoinsAndFailsOnDamage()
    {
        // Level 3 with two stops: when the intro camera completes, the briefing and the level's
        // objects at index 2 are shown and that level's intro is hidden.
        GameManager gm = BusLevel(3, 2);
        AnimationCamScript intro = Obj<AnimationCamScript>("IntroCam");
        Engine.Frame();
        intro.OnAnimationComplete();
        Assert.True(gm.briefingPanel.activeSelf && gm.Levels[2].activeSelf && !gm.LvlAnimationObjects[2].activeSelf);
        // After EngineStarted the state stays None for about two seconds, and between 1.9 s and
        // 2.1 s it turns InGame and shows the engine idle object, the map and the gameplay UI.
        gm.EngineStarted();
        Engine.Run(1.9f);
        Assert.Equal(State.None, gm.gameState);
        Engine.Run(0.2f);
        Assert.True(gm.gameState == State.InGame && gm.Bus.transform.FindChild("engineidle").gameObject.activeSelf && gm.Map.activeSelf && ui.GameplayUI.activeSelf);

        // One stop of two leaves the end point hidden; the second stop reveals it.
        gm.StopDone();
        Assert.False(gm.EndPoint.activeSelf);
        gm.StopDone();
        Engine.Frame();
        Collider bus = gm.Bus.GetComponent<Collider>();
        // Staying 2.1 s, just over the two second hold, parks the bus: the end camera runs, the
        // brake is held and the gameplay UI hides. 7.5 s later the level succeeds and pays 10000
        // coins for level 3.
        gm.EndPoint.SendMessage("OnTriggerEnter", bus);
        Stay(gm.EndPoint, bus, 2.1f);
        Assert.True(gm.AnimatedCam.activeSelf && car.isBrake == 1 && !ui.GameplayUI.activeSelf);
        Engine.Run(7.5f);
        Assert.Equal(10000, Currency.GetCoinAmount());
        Assert.True(gm.gameState == State.LevelSuccess && In(ui.LevelSuccessPanel) && car.isBrake == 1 && !gm.EndPoint.activeSelf);

        // Level 7 puts the bus third in a three-car list, and both the manager and CarMain should
        // select it at index 2.
        Application.LoadLevel("Level7");
        gm = BusLevel(7);
        gm.Cars = car.Cars = new[] { Obj("Car1"), Obj("Car2"), gm.Cars[0] };
        Engine.Frame();
        Assert.True(gm.Bus == gm.Cars[2] && car.SelectedCar == gm.Bus && gm.carIndex == 2);
        // The first traffic warning only shows the text; the second should fail the level about a
        // second later.
        gm.ShowTrafficText(60);
        Assert.True(gm.TrafficText.activeSelf && gm.gameState == State.None);
        gm.ShowTrafficText(60);
        Engine.Run(1.1f);
        Assert.True(gm.gameState == State.LevelFail && In(ui.LevelFailPanel));
    }

    [Fact]
    public void LevelSuccessPaysByLevel()
    {
        GameManager gm = BusLevel(1);
        Engine.Frame();
        // Pay per level is nothing for levels 1 and 2, then 10000, 40000 and 60000 for levels 3, 5
        // and 7; each case compares the coin balance before and after LevelSuccess.
        foreach (var (level, pay) in new[] { (1, 0), (2, 0), (3, 10000), (5, 40000), (7, 60000) })
        {
            int before = Currency.GetCoinAmount();
            gm.CurrentLevelNum = level;
            gm.LevelSuccess();
            Assert.Equal(pay, Currency.GetCoinAmount() - before);
        }
    }

    [Fact]
    public void BusControlsReachTheCarChangeCarMovesOnAndPassengersBoardOnTheFirstLevels()
    {
        GameManager gm = BusLevel(1);
        GameObject next = Obj("Bus2");
        // The second bus gets hidden CamPos, SideCam and engineidle children, and ChangeTargetCar
        // should switch engineidle on and use SideCam as the animated camera.
        foreach (string part in new[] { "CamPos", "SideCam", "engineidle" }) Off(Obj(part, next));
        gm.Cars = car.Cars = new[] { gm.Cars[0], next };
        gm.endpointsList = new System.Collections.Generic.List<GameObject> { gm.EndPoint, Off(Obj("EndPoint2")) };
        (gm.Directional, gm.busLights) = (Obj<Light>("Sun", setup: l => l.intensity = 0.5f), Obj("BusLights"));
        car.MainCamera = Obj<CarCameras>("Cameras", setup: c => c.cameras = new[] { Obj("Back"), Off(Obj("Inside")) });
        UIControllerEdy controls = car.GetComponent<UIControllerEdy>();
        controls.MainCamera = Obj<Camera>("Main Camera").gameObject;
        Engine.Frame();
        Light brake = gm.Bus.GetComponent<CarVisuals>().brakeLights[1];
        // Reverse braking with a right steer sets Reverse to -1, lights the right brake light at
        // intensity 8 and steers +1. Idle, LeftSteer and Drive then set Forward to 1, clear
        // Reverse and the brake light, and steer -1.
        controls.ReverseBrake();
        controls.RightSteer();
        controls.isBrake(true);
        Assert.True(car.Reverse == -1 && brake.intensity == 8 && car.tempSteer == 1 && car.isBrake == 1);
        controls.Idle();
        controls.LeftSteer();
        controls.Drive();
        Assert.True(car.Forward == 1 && car.Reverse == 0 && brake.intensity == 0 && car.tempSteer == -1);
        // lightActions takes the sun from 0.5 intensity to 0 and hides the bus lights. The two
        // camera calls show the inside camera and the drive camera and set the main camera's far
        // value to 1.
        gm.lightActions();
        controls.ChangeCam();
        controls.changeCamera();
        Assert.True(gm.Directional.intensity == 0 && !gm.busLights.activeSelf && car.MainCamera.cameras[1].activeSelf);
        Assert.True(controls.DriveCam.activeSelf && controls.MainCamera.GetComponent<Camera>().far == 1);

        // Changing car hides the first bus, selects Bus2 in both the manager and CarMain, and
        // activates the second end point.
        gm.ChangeTargetCar();
        Assert.True(gm.Bus == next && car.SelectedCar == next && !gm.Cars[0].activeSelf && gm.endpointsList[1].activeSelf);
        Assert.True(next.transform.FindChild("engineidle").gameObject.activeSelf && gm.AnimatedCam.name == "SideCam");

        // Passengers board by colliding with this Player-tagged seat under the new bus.
        GameObject seat = Obj("Seat", next, "Player");
        Animator door = Obj<Animator>("car2", next, setup: a => a.enabled = false);
        ManCollision[] men = { Obj<ManCollision>("Man1"), Obj<ManCollision>("Man2") };
        foreach (ManCollision man in men)
        {
            man.canCollide = true;
            foreach (Type t in new[] { typeof(Animator), typeof(Rigidbody), typeof(CapsuleCollider) }) man.gameObject.AddComponent(t);
        }
        Engine.Frame();
        // On level 1 the first man boards: EnterCar is set, the door animator is enabled and his
        // capsule collider turns off. With CurrentLevelNum 4 the second man should instead be
        // destroyed within a frame.
        men[0].SendMessage("OnCollisionEnter", new Collision(seat));
        Assert.True(men[0].GetComponent<Animator>().GetBool("EnterCar") && door.enabled && !men[0].GetComponent<CapsuleCollider>().enabled);
        gm.CurrentLevelNum = 4;
        men[1].SendMessage("OnCollisionEnter", new Collision(seat));
        Engine.Frame();
        Assert.False(men[1]);
    }

    [Fact]
    public void ParkingNeedsTwoSecondsHeldAfterTheLastStopAndLeavingResetsIt()
    {
        // With one stop required, a second in the trigger before StopDone leaves the fill at 0.
        // After it, one second fills half of the two second hold. Leaving resets the fill and
        // hides the image, and on re-entry 1.9 s keeps the image up while 0.2 s more completes
        // parking and hides it.
        GameManager gm = BusLevel(3, 1);
        gm.EndPoint.SetActive(true);
        Engine.Frame();
        gm.StartGamePressed();
        Collider bus = gm.Bus.GetComponent<Collider>();
        Image fill = gm.parkingImage.GetComponent<Image>();
        gm.EndPoint.SendMessage("OnTriggerEnter", bus);
        Stay(gm.EndPoint, bus, 1);
        Assert.Equal(0, fill.fillAmount);
        gm.StopDone();
        Stay(gm.EndPoint, bus, 1);
        Assert.Equal(0.5f, fill.fillAmount, 3);
        gm.EndPoint.SendMessage("OnTriggerExit", bus);
        Assert.False(fill.fillAmount > 0 || gm.parkingImage.activeSelf);
        gm.EndPoint.SendMessage("OnTriggerEnter", bus);
        Stay(gm.EndPoint, bus, 1.9f);
        Assert.True(gm.parkingImage.activeSelf);
        Stay(gm.EndPoint, bus, 0.2f);
        Assert.False(gm.parkingImage.activeSelf);
    }

    /// <summary>
    /// Level 4 on a 100 by 100 ground box whose top sits at y 0 (centre -0.5, height 1), with the
    /// game already started. The manager comes back through out so the caller holds both it and the
    /// load.
    /// </summary>
    LiftObjectScript Forklift(out GameManager gm)
    {
        gm = BusLevel(4);
        Obj<BoxCollider>("Ground", setup: b => (b.size, b.center) = (new Vector3(100, 1, 100), new Vector3(0, -0.5f, 0)));
        LiftObjectScript load = Obj<LiftObjectScript>("Load");
        Engine.Frame();
        gm.StartGamePressed();
        return load;
    }

    /// <summary>
    /// Places the load at x 20 and the given height, then runs one frame so the height check sees
    /// the new position.
    /// </summary>
    static void Lift(LiftObjectScript load, float height)
    {
        load.transform.position = new Vector3(20, height, 0);
        Engine.Frame();
    }

    [Fact]
    public void ForkliftLiftsTheLoadAndSettingItOnTheEndPointCompletes()
    {
        LiftObjectScript load = Forklift(out GameManager gm);
        Collision forks = new Collision(Obj("Forks", null, "Player"));
        Collider bay = Obj<BoxCollider>("Bay", null, "EndPoint");
        // Lifted to 4 while touching the Player-tagged forks and inside the EndPoint-tagged bay,
        // the load is held and the level stays InGame; lowered to 1 inside the bay, the level
        // succeeds.
        Lift(load, 4);
        load.SendMessage("OnCollisionStay", forks);
        load.SendMessage("OnTriggerStay", bay);
        Assert.True(load.isLifted && gm.isLifterFull && gm.gameState == State.InGame);
        Lift(load, 1);
        load.SendMessage("OnTriggerStay", bay);
        Assert.Equal(State.LevelSuccess, gm.gameState);
    }

    [Fact]
    public void LiftHeightsHoldBetweenTwoAndThreeAndAFallOverThirtyFails()
    {
        LiftObjectScript load = Forklift(out GameManager gm);
        // The heights run in order: 2.5 before any lift is not lifted, 4 lifts, 2.5 keeps the load
        // lifted, 1.5 drops it and 6.5 does not lift it. The state is checked InGame before each
        // move, so only the final 30.5 move can fail the level.
        foreach (var (height, lifted) in new[] { (2.5f, false), (4f, true), (2.5f, true), (1.5f, false), (6.5f, false), (30.5f, false) })
        {
            Assert.Equal(State.InGame, gm.gameState);
            Lift(load, height);
            Assert.Equal(lifted, load.isLifted);
        }
        Assert.Equal(State.LevelFail, gm.gameState);

        // A fresh level shows that moving the load out to x 200 also fails it.
        Engine.Reset();
        load = Forklift(out gm);
        load.transform.position = new Vector3(200, 4, 0);
        Engine.Frame();
        Assert.Equal(State.LevelFail, gm.gameState);
    }

    CraneMovement Crane()
    {
        // Panels stores the ShipGameManager in ui. The crane gets a carriage, two side colliders,
        // an arm with the claw under it tilted -90 on x, and six buttons that it hides and shows
        // at its limits.
        ui = Panels<ShipGameManager>("GameManager");
        return Obj<CraneMovement>("Crane", setup: c =>
        {
            (c.CraneParent, c.RightCollider, c.LeftCollider) = (Obj("Carriage"), Obj("RC"), Obj("LC"));
            c.LongArm = Obj("Arm", c.gameObject);
            c.Clawobject = Obj<CraneClawCollision>("Claw", c.LongArm).gameObject;
            c.Clawobject.transform.localEulerAngles = new Vector3(-90, 0, 0);
            (c.moveRightButtn, c.moveLeftButtn, c.turnRightBtn, c.turnLeftBtn, c.ClawupBtn, c.clawDownbtn) = (Obj("R"), Obj("L"), Obj("TR"), Obj("TL"), Obj("U"), Obj("D"));
        });
    }

    [Fact]
    public void CraneStartsAfterItsCameraAndTheSecondDropCompletesTheLevel()
    {
        CraneMovement crane = Crane();
        AnimationCompleteMethods cam = Obj<AnimationCompleteMethods>("CraneCam");
        // Both containers share a name, so the test tells them apart only by reference.
        GameObject claw = crane.Clawobject, first = Obj("Container"), second = Obj("Container"), slot = Obj("ContainerPositionObj");
        Off(ui.GameplayUI);
        Engine.Frame();
        // Finishing the crane camera animation shows the gameplay UI and destroys the camera
        // object.
        cam.SendMessage("OnCraneCamAnimComplete", null);
        Engine.Frame();
        Assert.True(ui.GameplayUI.activeSelf && !cam);

        // The claw holds one container at a time: the first is parented to the claw and the second
        // stays free. Touching the slot releases the held container at a fixed spot. The second
        // drop lands 8.14 units further along -x, sets UnlockedLevel to 6 and shows success about
        // three seconds later.
        claw.SendMessage("OnCollisionEnter", new Collision(first));
        claw.SendMessage("OnCollisionEnter", new Collision(second));
        Assert.True(first.transform.parent == claw.transform && second.transform.parent == null);
        claw.SendMessage("OnCollisionEnter", new Collision(slot));
        Assert.True(first.transform.parent == null && first.transform.position == new Vector3(-1873.5f, 5.1f, 22.4f));
        claw.SendMessage("OnCollisionEnter", new Collision(second));
        claw.SendMessage("OnCollisionEnter", new Collision(slot));
        Assert.True(second.transform.position == new Vector3(-1881.64f, 5.1f, 22.4f) && PlayerPrefs.GetInt("UnlockedLevel") == 6);
        Engine.Run(3.1f);
        Assert.True(In(ui.LevelSuccessPanel));
    }

    [Fact]
    public void CraneMovesWithinItsLimitsAndEndStopsBlockOneWay()
    {
        CraneMovement crane = Crane();
        Transform carriage = crane.CraneParent.transform, claw = crane.Clawobject.transform, arm = crane.LongArm.transform;
        // From z 129.5, 0.1 s of moving right ends at 130.1 with moveRight cleared and its button
        // hidden. Holding Y for 4.2 s then brings the carriage to about 70, where the left button
        // hides and the right one returns.
        carriage.localPosition = new Vector3(0, 0, 129.5f);
        Engine.Frame();
        crane.MoveRight();
        Engine.Run(0.1f);
        Assert.Equal(130.1f, carriage.localPosition.z, 3);
        Assert.False(crane.moveRight || crane.moveRightButtn.activeSelf);
        Input.Press(KeyCode.Y);
        Engine.Run(4.2f);
        Assert.InRange(carriage.localPosition.z, 69.7f, 70f);
        Assert.True(crane.moveRightButtn.activeSelf && !crane.moveLeftButtn.activeSelf);
        // Raising the claw for 0.1 s ends at local y 0.15 with clawup cleared and its button
        // hidden.
        crane.Clawup();
        Engine.Run(0.1f);
        Assert.Equal(0.15f, claw.localPosition.y, 4);
        Assert.False(crane.clawup || crane.ClawupBtn.activeSelf);

        // A collision with an object named Left while turning left stops the turn and hides the
        // left button. Pressing A afterwards leaves the heading unchanged, while D turns the arm
        // back and shows the left button again.
        crane.TurnLeft();
        Engine.Run(0.1f);
        crane.Clawobject.SendMessage("OnCollisionEnter", new Collision(Obj("Left")));
        Assert.False(crane.turnLeft || crane.turnLeftBtn.activeSelf);
        float heading = arm.forward.x;
        Input.Press(KeyCode.A);
        Engine.Frame();
        Input.Release(KeyCode.A);
        Assert.Equal(heading, arm.forward.x);
        Input.Press(KeyCode.D);
        Engine.Frame();
        Assert.True(arm.forward.x > heading && crane.turnLeftBtn.activeSelf);
    }

    [Fact]
    public void BoatDrivesTurnsWhenMovingFloatsAndFailsOnTheMountain()
    {
        ui = Panels<ShipGameManager>("GameManager");
        BoatController boat = Obj<BoatController>("Boat", setup: b =>
        {
            (b.jetskiMesh, b.Steering, b.SpeedSlider) = (Obj("Mesh", b.gameObject), Obj<SteeringWheel>("Wheel"), Obj<Slider>("Throttle"));
            (b.waterLevel, b.floatHeight, b.jetSkiSpeed, b.jetSkiReverseSpeed, b.rotationFactor) = (-5, 1, 1000, 50, 90);
        });
        Rigidbody body = boat.gameObject.AddComponent<Rigidbody>();
        boat.gameObject.AddComponent<AudioSource>();
        // While A is held, the first frame raises waterLevel to -4.5. After 1.5 s it is back at -5
        // with the heading unchanged, so steering has no effect while the boat is still.
        Input.Press(KeyCode.A);
        Engine.Frame();
        Assert.Equal(-4.5f, boat.waterLevel);
        Engine.Run(1.5f);
        Assert.True(boat.waterLevel == -5 && boat.transform.forward == Vector3.forward);
        // Once W adds throttle, the held A turns the heading toward -x and the forward speed
        // passes 1.5.
        Input.Press(KeyCode.W);
        Engine.Run(0.2f);
        Input.Release(KeyCode.A);
        float heading = boat.transform.forward.x, speed = body.velocity.z;
        Assert.True(heading < 0 && speed > 1.5f);

        // Full slider throttle with the wheel at -200 turns the boat further left and speeds it
        // up; with the slider at 0, MoveBack then lowers the forward speed.
        boat.SpeedSlider.value = 1;
        boat.Steering.wheelAngle = -200;
        Engine.Run(0.2f);
        Assert.True(boat.transform.forward.x < heading && body.velocity.z > speed);
        boat.SpeedSlider.value = 0;
        boat.MoveBack();
        speed = body.velocity.z;
        Engine.Run(0.2f);
        Assert.True(body.velocity.z < speed);
        // Moved down to y -9, below the water level, the boat gains upward velocity within one
        // frame.
        boat.transform.position = new Vector3(0, -9, 0);
        speed = body.velocity.y;
        Engine.Frame();
        Assert.True(body.velocity.y > speed);
        // Hitting an object named Mountain10 shows the fail panel about a second later.
        boat.SendMessage("OnCollisionEnter", new Collision(Obj("Mountain10")));
        Engine.Run(1.1f);
        Assert.True(In(ui.LevelFailPanel));
    }

    [Fact]
    public void MilkTankerFillsTheShopHousesTakeABottleAndThePlayerFillsAndDrains()
    {
        // Scene 1 with bus level 6. The shop needs two bottles, and the shop and the three houses
        // each get a renderer, a box collider and a particle emitter.
        Application.LoadLevel(1);
        GameManager gm = BusLevel(6);
        foreach (string n in new[] { "MilkBottleNum", "DropPoints_Num" }) Obj<Text>(n);
        Obj<Slider>("FillSlider");
        Image tank = Obj<Image>("Tank");
        MilkManager shop = Obj<MilkManager>("MilkShop", setup: m => (m.MilkBottles_Required, m.TankFill_Slider) = (2, tank.gameObject));
        GameObject[] at = { shop.gameObject, null, null, null };
        for (int i = 1; i < 4; i++) at[i] = Obj<MilkCustomer>("House", setup: h => (h.MilkDrop_Slider, h.TankFill_Slider) = (Obj<Slider>("Drop").gameObject, tank.gameObject)).gameObject;
        foreach (GameObject place in at)
            foreach (Type t in new[] { typeof(Renderer), typeof(BoxCollider), typeof(ParticleEmitter) }) place.AddComponent(t);
        Collider vehicle = Obj<Rigidbody>("Tanker", null, "Vehicle").gameObject.AddComponent<BoxCollider>(), player = Obj<BoxCollider>("Player", null, "Player");
        Engine.Frame();
        // The Vehicle-tagged tanker has one bottle after 1.1 s at the shop and fills it after
        // another second. A 3.1 s stop at a house delivers one bottle and leaves one drop point,
        // and the second delivery succeeds the level.
        Stay(at[0], vehicle, 1.1f);
        Assert.Equal(1, shop.MilkBottles_Current);
        Stay(at[0], vehicle, 1);
        Assert.True(shop.isFilled);
        Stay(at[1], vehicle, 3.1f);
        Assert.True(shop.DropPointsLeft == 1 && shop.MilkBottles_Current == 1 && gm.gameState == State.None);
        Stay(at[2], vehicle, 3.1f);
        Assert.Equal(State.LevelSuccess, gm.gameState);

        // On foot, 10.1 s at a house fills the tank to 1 and disables that house's collider, and 8
        // s at the shop drains it to 0 and disables the shop's collider.
        Stay(at[3], player, 10.1f);
        Assert.True(tank.fillAmount == 1 && !at[3].collider.enabled);
        Stay(at[0], player, 8);
        Assert.False(tank.fillAmount > 0 || at[0].collider.enabled);
    }

    [Fact]
    public void Level3DrainsTheTankInStagesOfFiveSecondsEach()
    {
        // In scene 3, 5.1 s at the shop drains the tank to 0.7 and disables the shop. Once
        // re-enabled, one more second leaves it above 0.6, and another 4.1 s reaches 0.3 and
        // disables it again.
        Application.LoadLevel(3);
        foreach (string n in new[] { "MilkBottleNum", "DropPoints_Num" }) Obj<Text>(n);
        Obj<Slider>("FillSlider");
        Image tank = Obj<Image>("Tank");
        GameObject shop = Obj<MilkManager>("MilkShop", setup: m => m.TankFill_Slider = tank.gameObject).gameObject;
        shop.AddComponent<Renderer>();
        shop.AddComponent<BoxCollider>();
        Collider player = Obj<BoxCollider>("Player", null, "Player");
        Engine.Frame();
        Stay(shop, player, 5.1f);
        Assert.True(tank.fillAmount == 0.7f && !shop.collider.enabled);
        Engine.Run(3.1f);
        shop.collider.enabled = true;
        Stay(shop, player, 1);
        Assert.True(tank.fillAmount > 0.6f && shop.collider.enabled);
        Stay(shop, player, 4.1f);
        Assert.True(tank.fillAmount == 0.3f && !shop.collider.enabled);
    }

    [Fact]
    public void BankShowsCashPlacesThenTheDrivePointAndPauseFreezesTime()
    {
        Application.LoadLevel(5);
        // At start the bank hides every cash place after the first, and the drive point as well.
        BankGameManager bank = Obj<BankGameManager>("Bank", setup: b =>
        {
            b.CashPlacesParent = Obj("CashPlaces");
            Obj("Cash0", b.CashPlacesParent);
            Obj("Cash1", b.CashPlacesParent);
            (b.DriveCarPlace, b.GameplayUI, b.LevelSuccessPanel, b.PausePanel) = (Obj("DrivePoint"), Obj("GameplayUI"), Slide("Success"), Slide("Pause"));
            b.FirstDoorAnimation = Slide("Door1").GetComponent<TweenPosition>();
            b.SecondDoorAnimation = Obj<TweenRotation>("Door2", Obj<TweenRotation>("Hinge", setup: t => t.enabled = false).gameObject, setup: t => (t.to, t.enabled) = (Vector3.up, false));
        });
        GameObject second = bank.CashPlacesParent.transform.GetChild(1).gameObject;
        Engine.Frame();
        Assert.False(second.activeSelf || bank.DriveCarPlace.activeSelf);

        // CashPlaceDone shows the next cash place after a delay. Pausing holds it back for 3 s,
        // and after resume it appears within 2.1 s along with the gameplay UI. The second call,
        // made after the last of the two places, shows the drive point.
        bank.StartCoroutine(bank.CashPlaceDone());
        bank.PauseBtnPressed();
        Engine.Run(3);
        Assert.True(!second.activeSelf && In(bank.PausePanel));
        bank.ResumeBtnPressed();
        Engine.Run(2.1f);
        Assert.True(second.activeSelf && bank.GameplayUI.activeSelf && !In(bank.PausePanel));
        bank.StartCoroutine(bank.CashPlaceDone());
        Engine.Run(2.1f);
        Assert.True(bank.DriveCarPlace.activeSelf);
        // Reaching the drive point shows the success panel about a second later.
        bank.DrivePlaceReached();
        Engine.Run(1.1f);
        Assert.True(In(bank.LevelSuccessPanel));
        // In reports the first door's tween between 1.4 s and 2.6 s after it starts, and by 2.6 s
        // the second door has turned more than 0.9 degrees on y.
        bank.StartCoroutine(bank.OpenFirstDoor());
        bank.StartCoroutine(bank.OpenSecondDoor());
        Engine.Run(1.4f);
        Assert.False(In(bank.FirstDoorAnimation.gameObject));
        Engine.Run(1.2f);
        Assert.True(In(bank.FirstDoorAnimation.gameObject) && bank.SecondDoorAnimation.transform.localEulerAngles.y > 0.9f);

        // Each button is pressed with time frozen and must restore timeScale 1 and load its scene:
        // restart 5, next 1 and home 0.
        foreach (var (button, level) in new (Action, int)[] { (bank.RestartBtnPressed, 5), (bank.NextBtnPressed, 1), (bank.HomeBtnPressed, 0) })
        {
            Time.timeScale = 0;
            button();
            Assert.True(Time.timeScale == 1 && Application.loadedLevel == level);
        }
    }

    /// <summary>
    /// Loads the scene and builds what the derail script uses: a canvas, train audio, the
    /// completion event and a fail panel. It adds a Train-tagged train whose kinematic Engine and
    /// Coach carry character joints, a main camera, and a disabled fail camera under the curve.
    /// </summary>
    static De_Rail_Mechanics Rails(string scene)
    {
        Application.LoadLevel(scene);
        Obj("Canvas");
        Obj<AudioSource>("Train Movement");
        Obj<TrainLevelCompleteEvent>("Level Complete Train Event");
        Obj<GamePlayScript>("GamePlay Script", setup: g => g.LevelFailPanel = Off(Obj("FailPanel")));
        GameObject train = Obj("Train Full", null, "Train"), engine = Obj("Engine", train);
        foreach (Type t in new[] { typeof(BoxCollider), typeof(CharacterJoint), typeof(SWS.splineMove), typeof(Rigidbody) }) engine.AddComponent(t);
        engine.rigidbody.isKinematic = true;
        Obj<Rigidbody>("Coach", train).gameObject.AddComponent<CharacterJoint>();
        De_Rail_Mechanics rails = Obj<De_Rail_Mechanics>("Curve", setup: r => r.mainCamera = Obj("Main Camera"));
        Obj<Camera>("fail camera", rails.gameObject, setup: c => c.enabled = false);
        Engine.Frame();
        return rails;
    }

    /// <summary>
    /// Sets the engine's spline speed and sends the engine's collider into the curve's trigger.
    /// </summary>
    static void Pass(De_Rail_Mechanics rails, float speed)
    {
        GameObject engine = GameObject.Find("Engine");
        engine.GetComponent<SWS.splineMove>().speed = speed;
        rails.SendMessage("OnTriggerEnter", engine.collider);
    }

    [Fact]
    public void TrainOverTheLimitDerailsAndFailsThreeSecondsLater()
    {
        De_Rail_Mechanics rails = Rails("Level6");
        GameObject train = GameObject.Find("Train Full");
        // At speed 30, over the Level6 limit, the derail disables the completion event, removes
        // the canvas, makes the engine non-kinematic and hides the main camera. By 11.8 s the
        // joints are gone, the coach is moving and spinning and the spline has stopped. The fail
        // panel and canvas appear before 12.1 s, which is three seconds at the 0.25 time scale the
        // next test checks.
        Pass(rails, 30);
        Assert.False(GameObject.Find("Level Complete Train Event").GetComponent<TrainLevelCompleteEvent>().enabled || GameObject.Find("Canvas"));
        Assert.False(GameObject.Find("Engine").rigidbody.isKinematic || rails.mainCamera.activeSelf);
        Engine.Run(11.8f);
        Assert.Empty(train.GetComponentsInChildren<CharacterJoint>());
        Rigidbody coach = GameObject.Find("Coach").rigidbody;
        Assert.True(coach.velocity.magnitude > 0 && coach.angularVelocity.magnitude > 0 && !GameObject.Find("FailPanel"));
        Assert.False(GameObject.Find("Engine").GetComponent<SWS.splineMove>().isMoving);
        Engine.Run(0.3f);
        Assert.True(GameObject.Find("FailPanel") && GameObject.Find("Canvas"));
    }

    [Fact]
    public void DerailLimitIsSetPerSceneAndOnlySpeedsAboveItDerail()
    {
        // The limit is 20 for Level3, Level8 and Level2, 25 for Level6 and 10 for Level7. A speed
        // equal to the limit leaves timeScale at 1, while half a unit over slows time to 0.25, and
        // that is reset before the next scene.
        foreach (var (scene, limit) in new[] { ("Level3", 20f), ("Level6", 25f), ("Level7", 10f), ("Level8", 20f), ("Level2", 20f) })
        {
            De_Rail_Mechanics rails = Rails(scene);
            Pass(rails, limit);
            Assert.Equal(1, Time.timeScale);
            Pass(rails, limit + 0.5f);
            Assert.Equal(0.25f, Time.timeScale);
            Time.timeScale = 1;
        }
    }
}
