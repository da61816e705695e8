/*
 * Combat checks run through the shared Play harness. Each test loads a level with Level and drives
 * it with Do command strings: call a method on a named object, move an object to x y z, or wait
 * some seconds. It then asserts on objects looked up by name, on the live Bullets and on the Log
 * text. Waits count game seconds, so bullet counts are checked as ranges to allow for where frame
 * steps fall against a fire interval.
 */
using System.Linq;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : Play
{
    [Fact]
    public void Guns_deploy_fire_volleys_of_three_and_retract()
    {
        Level(5);
        // The camera move and the left door start at once, while the barrel animation is checked
        // only after 0.9 s.
        Do("call GPUIController FlyingcarMode", "move HeliCopter 0 10 0", "wait 0.02", "call AirMachineGunShooting showGunButton FlyingCarGuns");
        Assert.True(Get<Animation>("GunCamera").IsPlaying("CamMove"));
        Assert.True(Get<Animation>("LeftDoor").IsPlaying("leftDoorOpen"));
        Do("wait 0.9");
        Assert.True(Get<Animation>("leftGunBarrel").IsPlaying("flyingGunleft"));
        Assert.Null(Obj("ShowGunBtn"));
        Assert.True(Get<Button>("HideGunBtn").interactable);
        Assert.NotNull(Obj("FireBtn"));
        // Holding fire for 0.5 s is expected to give two volleys of three, six bullets in all,
        // each moving at speed 200 to 3 decimals.
        Do("call AirMachineGunShooting fireBulletButton true", "wait 0.5", "call AirMachineGunShooting fireBulletButton false");
        Assert.Equal(6, Bullets.Length);
        Assert.All(Bullets, b => Assert.Equal(200, b.GetComponent<Rigidbody>().velocity.magnitude, 3));
        // Within 2 s every bullet is expected to be gone.
        Do("wait 2");
        Assert.Empty(Bullets);
        Do("call AirMachineGunShooting hideGunButton FlyingCarGuns", "wait 0.9");
        Assert.True(Get<Animation>("LeftDoor").IsPlaying("leftDoorClose"));
        Assert.True(Get<Button>("ShowGunBtn").interactable);
        Assert.Null(Obj("HideGunBtn"));
        // With fire still held, a switch to driving and back to flying is expected to stop the
        // shooting: no bullets after 0.3 s.
        Do("call AirMachineGunShooting fireBulletButton true", "call GPUIController DrivingcarMode", "call GPUIController FlyingcarMode", "wait 0.3");
        Assert.Empty(Bullets);
    }

    [Fact]
    public void Jeep_gunner_aims_at_the_active_vehicle_only_within_30_units()
    {
        Level(1);
        // The soldier is stopped first, so the bullets counted later can come only from the jeep
        // gunner.
        Do("call Soldier SetBool isStandingFire false", "wait 0.3");
        Assert.Empty(Bullets);
        Assert.False(Get<splineMove>("JeepPath").paused);
        // With the car moved to z 50, the jeep is expected to stop on its spline and fire 2 or 3
        // shots in 0.5 s with its forward at z -1.
        Do("move SuperCar 0 0 50", "wait 0.5");
        Assert.True(Get<splineMove>("JeepPath").paused);
        Assert.InRange(Bullets.Length, 2, 3);
        Assert.Equal(-1, Obj("JeepGunner").transform.forward.z, 3);
        // Each vehicle switch retargets the gunner to the active vehicle. The helicopter at height
        // 20 turns its forward straight up, and the robot 10 units along x turns it along +x.
        Do("call GPUIController FlyingcarMode", "move HeliCopter 0 20 60", "wait 0.02");
        Assert.Equal(1, Obj("JeepGunner").transform.forward.y, 3);
        Do("call GPUIController RobotMode", "move Robot 10 0 60", "wait 0.02");
        Assert.Equal(1, Obj("JeepGunner").transform.forward.x, 3);
        // Back at the origin the robot is out of the 30 unit range, so the jeep resumes its path.
        Do("move Robot 0 0 0", "wait 0.02");
        Assert.False(Get<splineMove>("JeepPath").paused);
    }

    [Fact]
    public void Soldier_fires_every_0_2_seconds_while_standing_fire_is_set()
    {
        Level(1);
        // At one shot every 0.2 s, 0.5 s gives 2 or 3 bullets, depending on whether a shot falls
        // at the start.
        Do("wait 0.5");
        Assert.InRange(Bullets.Length, 2, 3);
        Assert.True(Get<AudioSource>("ak47Fire").isPlaying);
        // 1.1 s after the fire flag is cleared no bullet is left, so firing has stopped and the
        // earlier shots have expired.
        Do("call Soldier SetBool isStandingFire false", "wait 1.1");
        Assert.Empty(Bullets);
    }

    [Fact]
    public void Tank_animation_events_turn_its_muzzle_flash_on_and_off()
    {
        Level(1);
        // The first start event lights the flash only briefly, and it is gone by 0.04 s. After a
        // second start it is expected to still be lit at 0.04 s, and onFireAnimationEnd turns it
        // off at once.
        Do("call Tank onFireAnimationStart");
        Assert.NotNull(Obj("TankMuzzleFlash"));
        Do("wait 0.04");
        Assert.Null(Obj("TankMuzzleFlash"));
        Do("call Tank onFireAnimationStart", "wait 0.04");
        Assert.NotNull(Obj("TankMuzzleFlash"));
        Do("call Tank onFireAnimationEnd");
        Assert.Null(Obj("TankMuzzleFlash"));
    }

    [Fact]
    public void Small_effects_run_with_the_level()
    {
        // With skip false the level opens on its objectives. Picture 1 is on screen by 0.3 s and
        // picture 2 by 0.6 s, and picture 1 is off to x between -10 and -5 by 1.1 s.
        Level(1, skip: false);
        Do("wait 0.3");
        Assert.InRange(Obj("ObjectivePicture1").transform.position.x, 1, 999);
        Do("wait 0.3");
        Assert.InRange(Obj("ObjectivePicture2").transform.position.x, 1, 999);
        Do("wait 0.5");
        Assert.InRange(Obj("ObjectivePicture1").transform.position.x, -10, -5);
        // The info panel starts above 900 and has settled at y 0 after 2.5 s. Disabling and
        // reopening it starts it from above 900 again.
        Do("call GPUIController infoPaenl", "wait 0.02");
        Assert.True(Obj("InfoPanel").transform.position.y > 900);
        Do("wait 2.5");
        Assert.Equal(0, Obj("InfoPanel").transform.position.y, 3);
        Do("call GPUIController disableInfoPanel", "call GPUIController infoPaenl", "wait 0.02");
        Assert.True(Obj("InfoPanel").transform.position.y > 900);
        Do("call GPUIController SkipObjective");

        Assert.Same(Manager, Get<TestFornextLevel>("LevelTester").gpmanager);
        // The text matches a 0.02 s frame: 1000 × 0.02 = 20 ms and 1 / 0.02 = 50 fps.
        Assert.Equal("20.0 ms (50 fps)", Get<Text>("FPS").text);
        // A first-wheel angle of π/2 is expected to leave the water wheel, 0.18 s later, facing
        // Euler(0, 180, 270) applied to forward, which is (0, 0, -1). The z turn leaves forward
        // alone and the y turn of 180 reverses it. Both sides are compared as strings, so the
        // two-decimal rounding absorbs float error.
        Manager.superCar.GetComponent<VehicleController>().wheelData[0].angularPosition = Mathf.PI / 2;
        Do("wait 0.18");
        Assert.Equal((Quaternion.Euler(0, 180, 270) * Vector3.forward).ToString(), Obj("WaterWheel").transform.forward.ToString());
        // A rotation that carries the x axis onto y is a quarter turn about z.
        Assert.Equal(1, (Obj("SubmarineFan").transform.rotation * new Vector3(1, 0, 0)).y, 3);
        Assert.DoesNotContain("There is something in front", Log);
        // Moving the car to z 52 is expected to put the obstacle warning in the log.
        Do("move SuperCar 0 0 52", "wait 0.02");
        Assert.Contains("There is something in front of the object!", Log);
    }
}
