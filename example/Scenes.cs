// The four scenes, built in code as Unity would load them from scene files: the objects the
// scripts find by name or use through their fields, in their first states.
using System.Linq;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each builder runs inside Engine.Load, which holds back Awake and OnEnable while it builds.
    /// Once the builder returns, Load wakes every active root, so the fields set here are in place
    /// before any component's Awake runs.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Splash"] = () => Add<SplashLogoRotate>("Logo").speed = 90;
        Engine.Scenes["MainMenu"] = () => Add<VehicleSelectionMenu>("VehicleSelection");
        Engine.Scenes["LevelSelection"] = LevelSelection;
        Engine.Scenes["GamePlayScene"] = GamePlay;
    }

    /// <summary>
    /// The parent is set before SetActive, so an inactive child stays inactive in the hierarchy.
    /// During a build SetActive sends no OnDisable.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    static void Sounds()
    {
        // Each source is a child of the SoundManager object with a clip named after the source, so
        // show can name whichever one is playing.
        var s = Add<SoundManager>("SoundManager");
        AudioSource Source(string name)
        {
            var a = Add<AudioSource>(name, s.gameObject);
            a.clip = new AudioClip { name = name };
            return a;
        }
        s.efxSource = Source("click");
        s.efxPlay = Source("effects");
        s.musicSource = Source("music");
        // Only the music is marked playing when the scene starts; the other sources wait for their
        // Play calls.
        s.musicSource.Play();
        s.watersplash = Source("watersplash");
        s.ak47Fire = Source("ak47Fire");
        s.levelComp = Source("levelComplete");
        s.levelFail = Source("levelFail");
        s.timesUp = Source("timesUp");
        s.machineGunFire = Source("machineGunFire");
    }

    static void LevelSelection()
    {
        Sounds();
        var ls = Add<LevelSelectionController>("LevelSelection");
        ls.loading = Add<AsynchLoadingScene>("LoadingPanel", null, false).gameObject;
        ls.lockImg = new GameObject[10];
        ls.levelImage = new GameObject[10];
        var panel = Obj("LevelPanel");
        for (int i = 0; i < 10; i++)
        {
            // Buttons are named 1 to 10, so the button built at index i is named i+1, and index 0
            // is button 1.
            var button = Obj((i + 1).ToString(), panel);
            var highlight = Obj("Highlight", button);
            highlight.tag = "hvr";
            highlight.AddComponent<Image>().enabled = false;
            ls.lockImg[i] = Obj("Lock", button);
            // Level pictures are inactive roots outside the panel, and index 0 holds
            // LevelPicture1.
            ls.levelImage[i] = Obj("LevelPicture" + (i + 1), null, false);
        }
        ls.unlockVideo = Obj("UnlockVideoBtn", null, false);
        Add<rewardedvideo>("RewardedVideo").obj = ls.unlockVideo;
    }

    static void GamePlay()
    {
        Sounds();
        var gm = Add<GamePlayManager>("GamePlayManager");
        var ui = Add<GamePlayUIController>("GPUIController");
        var lm = Add<LevelsManager>("Levelsmanager");
        // Builds ten inactive children, Level1 to Level10, under Levelsmanager in order. So
        // levelsArray[n-1] is level n, and no level's scripts wake until that level is turned on.
        lm.levelsArray = Enumerable.Range(1, 10).Select(n => Obj("Level" + n, lm.gameObject, false)).ToArray();
        Add<TestFornextLevel>("LevelTester");
        // The bullet sits under an inactive Prefabs root, so Find cannot reach it and its scripts
        // never wake. Instantiate copies keep the bullet's own active flag and get no parent, so
        // they come out active.
        var bullet = Obj("Bullet", Obj("Prefabs", null, false));
        // The Rigidbody is not kinematic, so each frame moves a copy of the bullet by its
        // velocity.
        bullet.AddComponent<Rigidbody>();

        // The car, with its water wheel, drone and forward ray.
        gm.superCar = Obj("SuperCar");
        // Kinematic, so the frame's velocity step leaves the car wherever scripts put it.
        gm.superCar.AddComponent<Rigidbody>().isKinematic = true;
        gm.superCar.AddComponent<VehicleAudio>();
        gm.superCar.AddComponent<VehicleController>().wheelData = new[] { new WheelData { transform = Obj("Wheel", gm.superCar).transform } };
        gm.superCarBody = Obj("SuperCarBody", gm.superCar);
        Add<WaterWheelControl>("WaterWheel", gm.superCar);
        gm.carDrone = Obj("CarDrone", gm.superCar);
        gm.carDrone.AddComponent<Animator>().enabled = false;
        Add<RayCastToShoot>("Ray", gm.superCar);
        // The robot and its camera start as inactive roots and stay off until a script turns them
        // on.
        gm.Robot = Obj("Robot", null, false);
        gm.RobotCam = Obj("RobotCam", null, false);

        // The flying car (also the drone's body) and its guns.
        gm.heliCopter = Obj("HeliCopter", null, false);
        gm.heliCopter.AddComponent<Rigidbody>().isKinematic = true;
        gm.heliCopter.AddComponent<AudioSource>();
        gm.heliCopter.AddComponent<HelicopterController>();
        gm.helicopterCarbody = Obj("HelicopterCarBody", gm.heliCopter);
        gm.HeliDrone = Obj("HeliDrone", gm.heliCopter, false);
        gm.heliCopterController = Obj("HeliCopterController", gm.heliCopter);
        var guns = Add<GunInOutAnimation>("FlyingCarGuns", gm.heliCopter).gameObject;
        var doors = Obj("FrontDoors", guns);
        Add<Animation>("RightDoor", doors);
        Add<Animation>("LeftDoor", doors);
        Add<Animation>("leftGunBarrel", Add<Animation>("leftGun", guns).gameObject);
        Add<Animation>("rightGunBarrel", Add<Animation>("rightGun", guns).gameObject);
        var mg = ui.flyvehicleshoting = Add<MachineGunShooting>("AirMachineGunShooting", gm.heliCopter);
        mg.bulletPrefab = mg.bulletPrefabMG2 = bullet;
        mg.spMG1 = Obj("GunPoint", guns);
        mg.spMG2 = new[] { Obj("GunPointLeft", guns), Obj("GunPointRight", guns) };
        mg.camAnim = Add<Animation>("GunCamera", null, false).gameObject;

        // The screen: vehicle UIs, mode buttons, panels, health, clock and minimap.
        var canvas = Obj("Canvas");
        // The screen starts in driving mode: the car UI and driving mode are on, while the flying
        // UI, flying mode and robot UI are off.
        gm.superCarUI = Obj("SuperCarUI", canvas);
        gm.drivingCarMode = Obj("DrivingCarMode", canvas);
        gm.heliCopterUI = Obj("HeliCopterUI", canvas, false);
        gm.flyingCarMode = Obj("FlyingCarMode", canvas, false);
        gm.RobotUI = Obj("RobotUI", canvas, false);
        ui.flyCarBtn = Obj("FlyCarBtn", canvas, false);
        ui.driveCarBtn = Obj("DriveCarBtn", canvas, false);
        ui.RobotBtn = Obj("RobotBtn", canvas, false);
        ui.flyDroneBtn = Obj("FlyDroneBtn", canvas);
        ui.droneFireBtn = Obj("DroneFireBtn", gm.heliCopterUI, false);
        ui.flyingFireBtn = Obj("FlyingFireBtn", gm.heliCopterUI, false);
        // ShowGunBtn is active itself but appears only once HeliCopterUI is turned on, while
        // HideGunBtn stays off until turned on. The gun script and the UI controller hold the same
        // two objects.
        mg.showGunbtn = ui.flycarshowgunBtn = Add<Button>("ShowGunBtn", gm.heliCopterUI).gameObject;
        mg.hideGunbtn = ui.flyCarHideGunBtn = Add<Button>("HideGunBtn", gm.heliCopterUI, false).gameObject;
        mg.firebtn = Obj("FireBtn", gm.heliCopterUI, false);
        ui.Fade = Add<GenericCoroutine>("Fade", canvas, false).gameObject;
        ui.objectives = Obj("Objectives", canvas);
        Add<Type1AnimationScript>("ObjectivePicture1", ui.objectives);
        Add<Type2AnimationScript>("ObjectivePicture2", ui.objectives);
        ui.skipInfoPanel = Add<Type3AnimationScript>("InfoPanel", canvas, false).gameObject;
        ui.Infotxt = Add<Text>("InfoText", ui.skipInfoPanel);
        ui.pausePanel = Obj("PausePanel", canvas, false);
        ui.levelCompletePanel = Obj("LevelCompletePanel", canvas, false);
        ui.lvlCmpltNextBtn = Obj("NextBtn", ui.levelCompletePanel);
        ui.levelFailPanel = Obj("LevelFailPanel", canvas, false);
        // The unlock video buttons are active children of the fail and times-up panels, so they
        // appear along with their panel.
        gm.unlockVideofail = Obj("UnlockVideoFail", ui.levelFailPanel);
        ui.levelTimesUpPanel = Obj("TimesUpPanel", canvas, false);
        gm.unlockVideoTimesUp = Obj("UnlockVideoTimesUp", ui.levelTimesUpPanel);
        ui.levelRateUsPanel = Obj("RateUsPanel", canvas, false);
        gm.player_Health = Obj("PlayerHealth", canvas);
        Add<Image>("PlayerHealthFill", gm.player_Health);
        gm.timer = Obj("Timer", canvas, false);
        // The clock starts at two minutes with countdown left at 0, so the first tick gives minute
        // 1 and countdown 59, shown as 1:59. The timer object is inactive, so it starts ticking
        // only once turned on.
        gm.timer.AddComponent<Timer>().minute = 2;
        gm.timer.AddComponent<Text>().text = "2:00";
        // The minimap sits under an inactive canvas, so it stays hidden until that canvas is
        // turned on.
        gm.minimap = Add<bl_MiniMap>("MiniMap", Obj("MiniMapCanvas", canvas, false)).gameObject;
        Add<FPSDisplay>("FPS", canvas).gameObject.AddComponent<Text>();

        // Level 1's enemies: a jeep gunner on a path, a soldier, a tank and a submarine.
        var level = lm.levelsArray[0];
        var path = Obj("JeepPath", level);
        path.AddComponent<splineMove>();
        // Level1 and Levelsmanager sit at the origin, so the path and the jeep start at world (0,
        // 0, 60).
        path.transform.position = new Vector3(0, 0, 60);
        var jeep = Obj("Jeep", path);
        // The Collider makes the jeep count as a hit for Physics.Raycast, which takes any active
        // collider object within half a unit of the ray.
        jeep.AddComponent<Collider>();
        var gunner = Add<EnemyCarShooting>("JeepGunner", jeep);
        gunner.gpManager = gm;
        gunner.spawnPoint = Obj("JeepGunPoint", gunner.gameObject);
        gunner.bulletPrefab = bullet;
        gunner.muzzelFlash = Obj("JeepMuzzleFlash", gunner.gameObject, false);
        var soldier = Add<EnemyShooting>("Soldier", level);
        soldier.transform.position = new Vector3(-40, 0, 80);
        soldier.gameObject.AddComponent<Animator>().SetBool("isStandingFire", true);
        soldier.spawnPoint = Obj("SoldierGunPoint", soldier.gameObject);
        soldier.bulletPrefab = bullet;
        soldier.muzzelFlash = Obj("SoldierMuzzleFlash", soldier.gameObject, false);
        var tank = Obj("Tank", level);
        // CreateInstance runs the behaviour's Awake at once, even mid-build. Adding it to the
        // tank's animator lets the call command reach it by name.
        tank.AddComponent<Animator>().behaviours.Add(ScriptableObject.CreateInstance<SetTimeOutFromAnimation>());
        gm.muzzleOnOff = Add<DeActiveMuzzleFlash>("TankMuzzleFlash", tank, false).gameObject;
        Add<RotateSubmarineFan>("SubmarineFan", Obj("Submarine", level));
    }
}
