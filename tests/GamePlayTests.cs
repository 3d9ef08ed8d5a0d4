/*
 * Drives the gamePlay scene through whole levels: each test picks a level and settings through
 * PlayerPrefs keys, loads the scene, then feeds it elapsed seconds, button actions and trigger
 * enters, exits or hits through SceneTest.Do, and inspects the playUI objects. Levels load, unload
 * or drive vehicles between named trigger points. A reached point freezes and hides the current
 * vehicle, shows its loaded copy and activates the next vehicle and parking spot. Finishing starts
 * a delayed completion, while the countdown running out or hitting a Fail object leads to the fail
 * panel; both slow time and mute audio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GamePlayTests : SceneTest
{
    static playUI UI { get { return Example.main.GetComponent<playUI>(); } }
    static RCC_Settings Steering { get { return RCC_Settings.Instance; } }
    /// <summary>
    /// The current level as stored under the levelnumber key, which completion raises.
    /// </summary>
    static int Level { get { return PlayerPrefs.GetInt("levelnumber"); } }

    /// <summary>
    /// A parked vehicle: kinematic body and controller disabled. The cast to MonoBehaviour lets ??
    /// fall back to BikeControl when no RCC_CarControllerV3 is returned.
    /// </summary>
    static void AssertFrozen(GameObject vehicle)
    {
        Assert.True(vehicle.GetComponent<Rigidbody>().isKinematic);
        Assert.False(((MonoBehaviour)vehicle.GetComponent<RCC_CarControllerV3>() ?? vehicle.GetComponent<BikeControl>()).enabled);
    }

    /// <summary>
    /// The state every finished level shares: complete panel on, time slowed to 0.0001 and audio
    /// muted.
    /// </summary>
    static void AssertCompleted()
    {
        Assert.True(On(UI.levelCompletePanel));
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void LevelStart()
    {
        Load("gamePlay", "levelnumber=4");
        // levelnumber is one-based while these arrays are indexed from zero, so level 4 shows
        // infoPanel[3] and levels[3].
        Assert.True(On(UI.infoPanel[3]) && On(UI.levels[3]) && On(UI.Cars[2]) && On(UI.Shipparkingsport[2]));
        Assert.True(On(UI.Trailer_car[1]) && On(UI.Trailer_Bike[2]) && On(UI.TrailerIncli[0]));
        Transform level = UI.levels[3].transform;
        // The truck is moved onto the level's truckpoint child, in both position and rotation.
        Assert.Equal(level.FindChild("truckpoint").position, UI.trucks.transform.position);
        Assert.Equal(level.FindChild("truckpoint").rotation, UI.trucks.transform.rotation);
        Assert.Equal(level.FindChild("car1point").position, UI.Cars[0].transform.position);
        Assert.Equal(level.FindChild("bike3point").position, UI.bikes[2].transform.position);
        Assert.Equal("small", AdsManager.Instance.shown);
        Do("1");
        // One second in, level 4 reads 4:19, so its countdown starts at 4:20 or just above;
        // minutes and seconds are shown without zero padding.
        Assert.Equal("4:19", UI.TimeText.text);
    }

    [Fact]
    public void LevelStartsSwapCameraFarClipAndDrivenVehicle()
    {
        Load("gamePlay", "levelnumber=2");
        // Level 2 is a bike level, so BikeCamera replaces RCC_Camera.
        Assert.False(UI.RCCCamera.GetComponent<RCC_Camera>().enabled);
        Assert.True(UI.RCCCamera.GetComponent<BikeCamera>().enabled);
        Assert.True(On(UI.bikes[0]) && On(UI.parkingsport[3]));

        Load("gamePlay", "levelnumber=3");
        // Level 3 hands control to the truck, which gets the Player tag, a non-kinematic body and
        // an enabled controller.
        Assert.Equal("Player", UI.trucks.tag);
        Assert.False(UI.trucks.GetComponent<Rigidbody>().isKinematic);
        Assert.True(UI.trucks.GetComponent<RCC_CarControllerV3>().enabled && UI.RCCCamera.GetComponent<RCC_Camera>().enabled);

        Load("gamePlay", "levelnumber=5");
        Assert.Equal("Player", UI.CargoShip.tag);
        Assert.True(UI.CargoShip.GetComponent<RCC_CarControllerV3>().enabled);
        // The ship level widens the camera's far clip to 1000 and hides both ship inclines.
        Assert.Equal(1000, UI.rcccamera.GetComponent<Camera>().farClipPlane);
        Assert.False(On(UI.shipIncli[0]) || On(UI.shipIncli[1]));
    }

    [Fact]
    public void LevelNumberOutsideTheRangeStartsNothing()
    {
        Load("gamePlay", "levelnumber=11");
        // 11 matches no level, so no level or info panel is shown.
        Assert.DoesNotContain(UI.levels, On);
        Assert.DoesNotContain(UI.infoPanel, On);
        Do("2");
        // With no level running, the countdown never writes its text.
        Assert.Equal("", UI.TimeText.text);
    }

    [Fact]
    public void SteeringFollowsTheSavedModeAndBikeLevels()
    {
        // controllMode=1 selects the steering wheel, with the accelerometer off.
        Load("gamePlay", "controllMode=1");
        Assert.True(Steering.useSteeringWheelForSteering && !Steering.useAccelerometerForSteering);

        // gameplay.Start follows control after playUI's controllMode.
        Load("gamePlay", "levelnumber=1", "control=1");
        Assert.True(!Steering.useSteeringWheelForSteering && Steering.useAccelerometerForSteering);

        // Bike levels switch both off, whatever control says.
        Load("gamePlay", "levelnumber=2", "control=3");
        Assert.False(Steering.useSteeringWheelForSteering || Steering.useAccelerometerForSteering);
    }

    [Fact]
    public void CountdownFadesThenFails()
    {
        Load("gamePlay", "levelnumber=1");
        Do("1");
        // Level 1 starts from 180 seconds: one second in, 179 remain, shown as 2:59.
        Assert.Equal("2:59", UI.TimeText.text);
        // At 180.2 seconds the text has reached 0:0, but the fail panel and muting wait for the
        // fade.
        Do("179.2");
        Assert.Equal("0:0", UI.TimeText.text);
        Assert.False(On(UI.levelFailPannel));
        Assert.Equal(1, AudioListener.volume);
        Do("0.5");
        // By 0.7 seconds past zero the fade is fully opaque and the fail state is set; this path
        // slows time to 0.001, not the 0.0001 used on completion.
        Assert.Equal(1, Example.main.GetComponent<fade>().alpha, 2);
        Assert.True(On(UI.levelFailPannel));
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);

        // The timer is stopped: even at full speed it ticks no more.
        Time.timeScale = 1;
        Do("2");
        Assert.Equal("0:0", UI.TimeText.text);
    }

    [Fact]
    public void PauseHoldsTheCountdownAndResumeLetsItRun()
    {
        Load("gamePlay", "levelnumber=1");
        // Pausing before any countdown tick leaves TimeText empty through five seconds of pause.
        Do("onPauseClick");
        Assert.True(On(UI.levelPausePannel));
        Assert.False(On(UI.Controls));
        Assert.Equal(0, AudioListener.volume);
        Do("5");
        Assert.Equal("", UI.TimeText.text);

        Do("onResumeClick");
        Assert.False(On(UI.levelPausePannel));
        Assert.True(On(UI.Controls));
        Assert.Equal(1, AudioListener.volume);
        // One second after resuming the text shows 2:59, the same as an unpaused first second, so
        // paused time is not counted.
        Do("1");
        Assert.Equal("2:59", UI.TimeText.text);
    }

    [Fact]
    public void RestartHomeAndNextLevel()
    {
        Load("gamePlay", "levelnumber=1");
        // Restart reloads gamePlay and puts time scale and volume back to 1 from the paused
        // values.
        Do("onPauseClick", "onRestartClick");
        Assert.Equal("gamePlay", SceneManager.loaded);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);

        Do("onHomeClick");
        // Home and next level both load MainMenu; only the next-level path sets the static
        // playUI.next flag.
        Assert.Equal("MainMenu", SceneManager.loaded);
        Assert.False(playUI.next);

        // Cleared so the assertion below sees the load made by onNextLevel, not the one left by
        // onHomeClick.
        SceneManager.loaded = null;
        Do("onNextLevel");
        Assert.Equal("MainMenu", SceneManager.loaded);
        Assert.True(playUI.next);
    }

    [Fact]
    public void TruckLoading()
    {
        Load("gamePlay", "levelnumber=1");
        // The drop points are reached in order: droppoint, droppoint1, droppoint2. Each one
        // freezes and hides the current car, shows its copy on the trailer and moves the active
        // parking spot on by one.
        Do("1", "enter:droppoint");
        AssertFrozen(UI.Cars[0]);
        Assert.True(!On(UI.Cars[0]) && On(UI.Trailer_car[0]) && On(UI.Cars[1]));
        Assert.True(!On(UI.parkingsport[0]) && On(UI.parkingsport[1]));

        Do("enter:droppoint1");
        AssertFrozen(UI.Cars[1]);
        Assert.True(!On(UI.Cars[1]) && On(UI.Trailer_car[1]) && On(UI.Cars[2]));
        Assert.True(!On(UI.parkingsport[1]) && On(UI.parkingsport[2]));

        // The third drop point has no next car; three seconds later the level is complete.
        Do("enter:droppoint2", "3");
        AssertFrozen(UI.Cars[2]);
        Assert.False(On(UI.parkingsport[2]));
        AssertCompleted();
    }

    [Fact]
    public void BikeLoadingSwitchesEachPointOffThenCompletes()
    {
        Load("gamePlay", "levelnumber=2");
        // Bike drop points 3 to 5 work like the car ones, with parking spots 3 to 5.
        Do("enter:droppoint3");
        AssertFrozen(UI.bikes[0]);
        Assert.True(!On(UI.bikes[0]) && On(UI.Trailer_Bike[0]) && On(UI.bikes[1]) && On(UI.parkingsport[4]));

        Do("enter:droppoint4");
        Assert.True(!On(UI.bikes[1]) && On(UI.Trailer_Bike[1]) && On(UI.bikes[2]) && On(UI.parkingsport[5]));

        Do("enter:droppoint5", "3");
        AssertFrozen(UI.bikes[2]);
        // After the last bike every parking spot is off, the second trailer incline is hidden and
        // the truck is tagged Player.
        Assert.DoesNotContain(UI.parkingsport, On);
        Assert.False(On(UI.TrailerIncli[1]));
        Assert.Equal("Player", UI.trucks.tag);
        AssertCompleted();
    }

    [Fact]
    public void DrivingToPortCompletes()
    {
        // Each pair names a driving level and the trigger at its destination; reaching it freezes
        // the truck and completes the level.
        foreach ((string level, string port) in new[] { ("levelnumber=3", "enter:seaportp1"), ("levelnumber=8", "enter:trucklvl8parking"), ("levelnumber=5", "enter:seaportp8") })
        {
            Load("gamePlay", level);
            Do(port, "3");
            AssertFrozen(UI.trucks);
            AssertCompleted();
        }
    }

    [Fact]
    public void ShipUnloading()
    {
        // Level 4 unloads the ship with the last loaded car first, seaportp4 down to seaportp2,
        // then the bikes from seaportp7 to seaportp5.
        Load("gamePlay", "levelnumber=4", "control=3");
        Do("enter:seaportp4");
        Assert.True(!On(UI.Cars[2]) && On(UI.ship_car[2]) && !On(UI.Trailer_car[1]) && On(UI.Cars[1]));
        Assert.True(!On(UI.Shipparkingsport[2]) && On(UI.Shipparkingsport[1]));

        Do("enter:seaportp3", "enter:seaportp2");
        Assert.True(!On(UI.Cars[0]) && On(UI.ship_car[1]) && On(UI.ship_car[0]) && On(UI.Shipparkingsport[5]));
        Assert.True(UI.RCCCamera.GetComponent<BikeCamera>().enabled && !UI.RCCCamera.GetComponent<RCC_Camera>().enabled);
        // Once the cars are off the bike part begins: bike camera, both steering modes off despite
        // control=3, and the other trailer incline shown.
        Assert.False(Steering.useSteeringWheelForSteering || Steering.useAccelerometerForSteering);
        Assert.True(On(UI.bikes[2]) && On(UI.TrailerIncli[1]) && !On(UI.TrailerIncli[0]));

        Do("enter:seaportp7", "enter:seaportp6");
        Assert.True(On(UI.ship_Bike[2]) && On(UI.ship_Bike[1]) && On(UI.bikes[0]) && On(UI.Shipparkingsport[3]));
        // With two of three bikes unloaded the level is not yet finished.
        Assert.False(On(UI.levelCompletePanel));

        Do("enter:seaportp5", "3");
        Assert.False(On(UI.Shipparkingsport[3]));
        AssertCompleted();
    }

    [Fact]
    public void CityUnloading()
    {
        Load("gamePlay", "levelnumber=9");
        // City unloading runs from the highest index down: parking spot 8 and Cars[2] first,
        // Cars[0] last.
        Do("enter:car1lvl9");
        Assert.True(!On(UI.parkingsport[8]) && On(UI.parkingsport[7]) && !On(UI.Cars[2]) && On(UI.Cars[1]));
        Do("enter:car2lvl9", "enter:car3lvl9", "3");
        Assert.True(!On(UI.parkingsport[6]) && !On(UI.Trailer_car[0]));
        AssertFrozen(UI.Cars[0]);
        AssertCompleted();

        Load("gamePlay", "levelnumber=10");
        Do("enter:bike1lvl10", "enter:bike2lvl10");
        Assert.True(!On(UI.parkingsport[10]) && On(UI.parkingsport[9]) && !On(UI.bikes[1]) && On(UI.bikes[0]));
        Do("enter:bike3lvl10", "3");
        Assert.False(On(UI.parkingsport[9]));
        AssertFrozen(UI.bikes[0]);
        AssertCompleted();
    }

    [Fact]
    public void LevelCompletesTwoSecondsLater()
    {
        Load("gamePlay", "levelnumber=1");
        // Entering droppoint2 alone starts the completion, which waits about two seconds: at 1.9
        // seconds nothing has changed and the level is still 1.
        Do("enter:droppoint2", "1.9");
        Assert.False(On(UI.levelCompletePanel));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Level);
        // By 2.6 seconds the fade is opaque, the level is complete and levelnumber has risen from
        // 1 to 2.
        Do("0.7");
        Assert.Equal(1, Example.main.GetComponent<fade>().alpha, 2);
        AssertCompleted();
        Assert.Equal(2, Level);
    }

    [Fact]
    public void LeavingFinishCancelsThePendingCompletion()
    {
        Load("gamePlay", "levelnumber=1");
        // Leaving the finish trigger one second into the wait cancels it, so three more seconds
        // bring neither completion nor a level increase.
        Do("enter:droppoint2", "1", "exit:finish", "3");
        Assert.False(On(UI.levelCompletePanel));
        Assert.Equal(1, Level);

        // Leaving any other trigger cancels nothing.
        Do("enter:droppoint2", "1", "exit:droppoint", "3");
        AssertCompleted();
    }

    [Fact]
    public void LevelManagerCapsAtTen()
    {
        Load("gamePlay", "levelnumber=10");
        // Completing level 10 leaves levelnumber at 10 rather than 11.
        Do("enter:bike3lvl10", "3");
        AssertCompleted();
        Assert.Equal(10, Level);

        // The cap only stops the increment: a stored 12 is left as it is when levelManager runs on
        // the driven vehicle's gameplay component.
        PlayerPrefs.SetInt("levelnumber", 12);
        Example.driven.GetComponent<gameplay>().levelManager();
        Assert.Equal(12, Level);
    }

    [Fact]
    public void CrashOnlyIntoFailFails()
    {
        Load("gamePlay", "levelnumber=1");
        // Hitting a Wall does nothing; only a Fail hit ends the level, within 0.1 seconds, with
        // the same 0.0001 time scale as completion.
        Do("hit:Wall", "1");
        Assert.False(On(UI.levelFailPannel));
        Do("hit:Fail", "0.1");
        Assert.True(On(UI.levelFailPannel));
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void ArrowTurnsTowardTheDropPoint()
    {
        Load("gamePlay", "levelnumber=1");
        Transform arrow = UI.levels[0].transform.FindChild("Arrow");
        // At 0.06 seconds the arrow has not turned yet; by 0.16 seconds it has.
        Do("0.06");
        Assert.Equal(Quaternion.identity, arrow.rotation);
        Do("0.1");
        // Rotating the local forward (0,0,1) gives the arrow's facing; x 1 and z 0 mean it points
        // along world +x.
        Vector3 forward = arrow.rotation * new Vector3(0, 0, 1);
        Assert.Equal(1, forward.x, 3);
        Assert.Equal(0, forward.z, 3);
    }
}
