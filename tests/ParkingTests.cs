/*
 * Plays the parking scene, whose PlayerController reads Level, Mode, Control, Sound, Gear, Meters
 * and MissionCheck from PlayerPrefs on load. Each level activates one vehicle group, such as Cars
 * or Jeeps, and one level object, and Mode picks the countdown length. Each CheckWhichLevel call
 * parks the driven vehicle and hands control to the next one, showing that level's next target
 * area, until the last call completes the level. Completing or running out of time slows time to
 * 0.0001, and ChangeControls cycles the steering mode held in RCC_Settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ParkingTests : SceneTest
{
    static PlayerController Player { get { return Example.main.GetComponent<PlayerController>(); } }
    static RCC_Settings Steering { get { return RCC_Settings.Instance; } }

    // The vehicle under control: unfrozen, its controller, arrow and camera on.
    static void AssertDriven(GameObject group, string vehicle, string cam)
    {
        Transform v = group.transform.FindChild(vehicle);
        Assert.Equal(RigidbodyConstraints.None, v.GetComponent<Rigidbody>().constraints);
        Assert.True(v.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(On(v, "Arrow"));
        Assert.True(On(group.transform, cam));
    }

    /// <summary>
    /// Names of the terrain's splat textures, which show which ground the level set.
    /// </summary>
    static string[] Textures() { return Player.trn.terrainData.splatPrototypes.Select(s => s.texture.name).ToArray(); }

    [Fact]
    public void LevelStart()
    {
        Load("parking", "Level=11", "Mode=1");
        Assert.True(On(Player.Cars));
        // Level 11 drives Car2 and freezes Car1 until the handover, and swaps in the Green1 and
        // Green2 terrain.
        AssertDriven(Player.Cars, "Car2", "Car2Cam");
        Assert.Equal(RigidbodyConstraints.FreezeAll, Player.Cars.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints);
        Assert.True(On(Player.Levels[10]));
        Assert.Equal(new[] { "Green1", "Green2" }, Textures());
        Do("1");
        // Mode 1 counts down from 50 whole seconds, shown without minutes: 49 after one second.
        Assert.Equal("49", Player.TimeText.text);

        // A first play of level 1 unlocks it; levels 1-10 keep the scene's terrain.
        Load("parking", "Level=1");
        AssertDriven(Player.Cars, "Car1", "Car1Cam");
        Assert.Equal(1, PlayerPrefs.GetInt("MissionCheck"));
        Assert.Equal(new[] { "Ground" }, Textures());
    }

    [Fact]
    public void PlayerSettingsOnLoad()
    {
        // Each setting's non-default value takes its branch: accelerometer steering, muted audio,
        // gear button shown, RPM instead of KMH.
        Load("parking", "Control=2", "Sound=1", "Gear=1", "Meters=1");
        Assert.True(Steering.useAccelerometerForSteering);
        Assert.False(Steering.useSteeringWheelForSteering);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(On(Player.gearButton));
        Assert.True(On(Player.RPM));
        Assert.False(On(Player.KMH));
    }

    [Fact]
    public void SettingsZeroOneAndOutOfRange()
    {
        // Volume starts at 0.5 so that reading back 1 proves Sound=0 sets it rather than leaving
        // it.
        AudioListener.volume = 0.5f;
        Load("parking");
        Assert.True(Steering.useSteeringWheelForSteering);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(On(Player.gearButton));
        Assert.True(On(Player.KMH));

        // Control=1 turns both steering modes off.
        Load("parking", "Control=1");
        Assert.False(Steering.useSteeringWheelForSteering || Steering.useAccelerometerForSteering);

        // Values outside the handled range leave each setting as it was.
        Steering.useSteeringWheelForSteering = true;
        AudioListener.volume = 0.5f;
        Load("parking", "Control=9", "Sound=9", "Gear=9", "Meters=9");
        Assert.True(Steering.useSteeringWheelForSteering);
        Assert.Equal(0.5f, AudioListener.volume);
        // The gear button and both meters keep the state the loaded scene gives them.
        Assert.True(On(Player.gearButton));
        Assert.False(On(Player.KMH) || On(Player.RPM));
    }

    [Fact]
    public void CountdownFailsAtZero()
    {
        Load("parking", "Level=1", "Mode=2");
        // Mode 2 is 30 seconds: at 29 the text reads 1 and play goes on at full speed.
        Do("29");
        Assert.Equal("1", Player.TimeText.text);
        Assert.False(On(Player.LevelFailPanel));
        Assert.Equal(1, Time.timeScale);
        // Reaching 0 fails at once, with no fade delay.
        Do("1");
        Assert.Equal("0", Player.TimeText.text);
        Assert.True(On(Player.LevelFailPanel));
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void ModePicksTheCountdownAndAnotherModeLeavesItAtZero()
    {
        // Modes 0 to 2 count from 60, 50 and 30 seconds; mode 3 leaves the countdown at 0, so one
        // second later it reads -1.
        foreach ((string mode, string first) in new[] { ("Mode=0", "59"), ("Mode=1", "49"), ("Mode=2", "29"), ("Mode=3", "-1") })
        {
            Load("parking", "Level=1", mode);
            Do("1");
            Assert.Equal(first, Player.TimeText.text);
        }
        // Counting down from 0 never reaches 0 again, so it never fails.
        Do("3");
        Assert.False(On(Player.LevelFailPanel));
    }

    [Fact]
    public void LevelOutsideTheRangeActivatesNothing()
    {
        // 0 and 21 lie just outside levels 1 to 20, which the other tests load.
        foreach (string level in new[] { "Level=0", "Level=21" })
        {
            Load("parking", level);
            Assert.False(On(Player.Cars) || On(Player.Cars1) || On(Player.Jeeps));
            Assert.DoesNotContain(Player.Levels, On);
            Assert.Equal(new[] { "Ground" }, Textures());
        }
    }

    [Fact]
    public void ParkingHandsOverThenCompletes()
    {
        // MissionCheck=2 makes level 2 the newest unlocked level, so finishing it raises the value
        // to 3.
        Load("parking", "Level=2", "MissionCheck=2");
        // First check: Car2 is parked, Car1 takes over with its camera, and the level's second
        // target area appears.
        Do("CheckWhichLevel");
        Assert.False(On(Player.Cars.transform, "Car2Cam"));
        AssertDriven(Player.Cars, "Car1", "Car1Cam");
        Assert.True(On(Player.Levels[1].transform, "2"));
        Assert.False(On(Player.LevelCompletePanel));

        Do("CheckWhichLevel");
        Assert.False(On(Player.Cars.transform, "Car1Cam"));
        Assert.Equal(3, PlayerPrefs.GetInt("MissionCheck"));
        Assert.True(On(Player.LevelCompletePanel));
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void MissionCheckRisesOnlyForTheNewestLevel()
    {
        // Replaying an older level completes it but leaves a higher MissionCheck unchanged; level
        // 7 completes after a single check.
        Load("parking", "Level=7", "MissionCheck=9");
        Do("CheckWhichLevel");
        Assert.True(On(Player.LevelCompletePanel));
        Assert.Equal(9, PlayerPrefs.GetInt("MissionCheck"));

        // Loading level 2 unlocks nothing, unlike a first play of level 1.
        Load("parking", "Level=2", "MissionCheck=0");
        Assert.Equal(0, PlayerPrefs.GetInt("MissionCheck"));
    }

    [Fact]
    public void JeepLevelsHandOverToJeep1()
    {
        // Levels 8 and 16 use the Jeeps group, handing over from Jeep2 to Jeep1 before the second
        // check completes.
        foreach (string level in new[] { "Level=8", "Level=16" })
        {
            Load("parking", level);
            Do("CheckWhichLevel");
            Assert.False(On(Player.Jeeps.transform, "jeep2Cam"));
            AssertDriven(Player.Jeeps, "Jeep1", "jeep1Cam");
            Do("CheckWhichLevel");
            Assert.True(On(Player.LevelCompletePanel));
        }
    }

    [Fact]
    public void FourCarLevelShowsItsOwnTargetAreas()
    {
        Load("parking", "Level=20");
        // Level 20 takes three handovers before Car1 is driven and shows target areas 2 to 4 in
        // Levels[19] only; Levels[3] keeps its own area 2 off.
        Do("CheckWhichLevel", "CheckWhichLevel", "CheckWhichLevel");
        AssertDriven(Player.Cars, "Car1", "Car1Cam");
        Assert.True(On(Player.Levels[19].transform, "2") && On(Player.Levels[19].transform, "3") && On(Player.Levels[19].transform, "4"));
        Assert.False(On(Player.Levels[3].transform, "2"));
        Do("CheckWhichLevel");
        Assert.True(On(Player.LevelCompletePanel));
    }

    [Fact]
    public void ChangeControlsCycles()
    {
        Load("parking", "Control=1");
        // Starting from both off, the cycle goes wheel, accelerometer, then off again.
        Do("ChangeControls");
        Assert.True(Steering.useSteeringWheelForSteering && !Steering.useAccelerometerForSteering);
        Do("ChangeControls");
        Assert.True(!Steering.useSteeringWheelForSteering && Steering.useAccelerometerForSteering);
        Do("ChangeControls");
        Assert.False(Steering.useSteeringWheelForSteering || Steering.useAccelerometerForSteering);

        // With both on, no branch matches and nothing changes.
        Steering.useSteeringWheelForSteering = Steering.useAccelerometerForSteering = true;
        Do("ChangeControls");
        Assert.True(Steering.useSteeringWheelForSteering && Steering.useAccelerometerForSteering);
    }
}
