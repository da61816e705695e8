/*
 * Menu checks cover the splash timer and the bounds of the vehicle menu index, read from the scene
 * name and the Log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void Splash_turns_the_logo_and_opens_the_main_menu_after_4_seconds()
    {
        Engine.Load("Splash");
        Do("wait 1");
        // After 1 s the logo's rotation carries x onto y, a quarter turn about z. The scene
        // changes between 3.9 and 4.1 s.
        Assert.Equal(1, (Obj("Logo").transform.rotation * new Vector3(1, 0, 0)).y, 3);
        Do("wait 2.9");
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Do("wait 0.2");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Vehicle_menu_steps_within_0_to_4_and_logs_each_action()
    {
        Engine.Load("MainMenu");
        // Starting from 0, left stays at vehicle0 and the fifth right stays at vehicle4, so the
        // index is held to 0-4.
        Do("call VehicleSelection left", "call VehicleSelection right", "call VehicleSelection right", "call VehicleSelection right",
            "call VehicleSelection right", "call VehicleSelection right", "call VehicleSelection selectVehicle", "call VehicleSelection back");
        Assert.Equal("left vehicle0\nright vehicle1\nright vehicle2\nright vehicle3\nright vehicle4\nright vehicle4\n"
            + "vehicle selection\ngoing back from vehicle selection\n", Log);
    }
}
