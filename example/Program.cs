// The start: does the engine's part for the scripts in src/. It builds a scene's objects as the
// scene would hold them, wires the scripts' fields, loads the scene, plays frames and delivers the
// player's triggers and button presses, printing what changed after each step.
//   dotnet run --project example -- SCENE [ARG]...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main builds scenes and plays ARGs through the static fields below; Do and Load also change them,
/// and Print compares each new snapshot with the one before.
/// </summary>
public static class Example
{
    /// <summary>The object that takes the scene's buttons, and the one standing for the driven vehicle.</summary>
    public static GameObject main, driven;
    /// <summary>
    /// Renderer specs such as "trail:2x1x4" gathered from ARGs before loading; CameraScene turns
    /// each into a child renderer and then clears them.
    /// </summary>
    static List<string> parts = new List<string>();
    /// <summary>
    /// The snapshot from the previous Print; null until the first Load takes it, so that first
    /// print shows what waking the scene and its first frame changed.
    /// </summary>
    static Dictionary<string, string> last;
    /// <summary>
    /// PlayerPrefs keys that every snapshot reports; a key never set reads as 0.
    /// </summary>
    public static string[] prefs = { "Level", "MissionCheck", "Mode", "Control", "Sound", "Gear", "Meters", "levelnumber", "controllMode", "control" };

    public static void Main(string[] args)
    {
        if (args.Length == 0) { Console.WriteLine("usage: SCENE (parking, gamePlay, camera, demoTest) [ARG]..."); return; }
        // With the invariant culture, numbers in printed vectors and texts use '.', so 1.5 prints
        // as "1.5" on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string[] rest = args.Skip(1).ToArray();
        // Prefs and renderer specs take effect before the scene is built and woken, wherever they
        // stand among the ARGs.
        foreach (string a in rest.Where(Early)) Do(a);
        Load(args[0]);
        Print();
        foreach (string a in rest.Where(a => !Early(a)))
        {
            Do(a);
            Print();
            // Only an ARG that made a script call LoadScene gets past this point.
            if (SceneManager.loaded == null) continue;
            Console.WriteLine("scene: " + SceneManager.loaded);
            // Only a request for gamePlay is built again and played on; any other requested scene
            // ends the run after it is named.
            if (SceneManager.loaded != "gamePlay") return;
            // Cleared so that the next ARG's check only sees a new request.
            SceneManager.loaded = null;
            Load("gamePlay");
            Print();
        }
    }

    /// <summary>
    /// Setting ARGs: KEY=N, or renderer specs; the "part" prefix also takes "particles:…".
    /// </summary>
    static bool Early(string a) { return a.Contains('=') || a.StartsWith("part") || a.StartsWith("trail"); }

    /// <summary>
    /// One ARG: KEY=N or a renderer before loading, seconds of frames, enter:, exit: or hit:TAG to
    /// the driven vehicle, or else a button, sent to the scene's main script.
    /// </summary>
    public static void Do(string a)
    {
        // Splitting on both '=' and ':' gives two parts for "Level=3" and for "enter:Player"
        // alike.
        string[] kv = a.Split('=', ':');
        float seconds;
        // "Level=3" stores 3; "1.5" plays Math.Round(1.5 / 0.02) = 75 frames of 0.02 s, each
        // scaled by the time scale in Engine.Step; "hit:Wall" and its kind go to the driven
        // object; any other word is a button.
        if (a.Contains('=')) PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
        else if (Early(a)) parts.Add(a);
        else if (float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            for (int i = 0; i < Math.Round(seconds / 0.02); i++) Engine.Step(0.02f);
        else if (kv.Length == 2)
        {
            // The first scene object with that tag, or a new one named and tagged as asked, which
            // stays in the scene until the next Load.
            GameObject other = Engine.objects.FirstOrDefault(g => g.tag == kv[1]) ?? new GameObject(kv[1]) { tag = kv[1] };
            // "enter" gives OnTriggerEnter and any other word before ':' OnTriggerExit; the
            // collider is added when the object has none.
            if (kv[0] == "hit") driven.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
            else driven.SendMessage(kv[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
        }
        else main.SendMessage(a);
    }

    /// <summary>Builds the scene afresh, wakes its main script and plays the first frame.</summary>
    public static void Load(string scene)
    {
        // Drops every object, coroutine and pending Invoke of the previous scene, so nothing of it
        // runs on.
        Engine.Clear();
        // Reset so the line after the builders picks main unless the builder chose another object;
        // only GamePlay does.
        driven = null;
        main = scene == "parking" ? Parking() : scene == "gamePlay" ? GamePlay() : scene == "camera" ? CameraScene()
            : scene == "demoTest" ? DemoTest() : throw new ArgumentException("no scene " + scene);
        driven = driven ?? main;
        // Main is built inactive; marking it "on" here keeps its own activation out of the first
        // print.
        if (last == null) { last = Snapshot(); last[main.name] = "on"; }
        // Activated only once every field is wired, so the Awake calls this triggers see a
        // complete scene; the Step then runs Start and the first Update.
        main.SetActive(true);
        Engine.Step(0.02f);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        // Parented before SetActive, so an object set active under an inactive parent stays
        // unwoken until the parent is shown.
        if (parent) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static GameObject[] Many(string name, int count, bool active = false)
    {
        // Names count from 1, e.g. Many("Level", 20) gives Level1 to Level20, inactive unless
        // asked.
        return Enumerable.Range(1, count).Select(i => Obj(name + i, active: active)).ToArray();
    }

    /// <summary>
    /// Only the name matters: it lets a snapshot show which texture a terrain holds.
    /// </summary>
    static Texture2D Blank(string name) { return new Texture2D(1, 1) { name = name }; }

    static GameObject Parking()
    {
        // Built inactive; Load activates it last.
        GameObject main = Obj("PlayerController", active: false);
        PlayerController p = main.AddComponent<PlayerController>();
        p.Cars = Group("Cars", "Car", "Car", 4);
        p.Cars1 = Group("Cars1", "Car", "Car", 4);
        p.Jeeps = Group("Jeeps", "Jeep", "jeep", 2);
        p.Levels = Many("Level", 20);
        foreach (GameObject level in p.Levels)
            foreach (string area in new[] { "2", "3", "4" }) Obj(area, level, false);
        p.PausePanel = Obj("PausePanel", active: false);
        p.LevelFailPanel = Obj("LevelFailPanel", active: false);
        p.LevelCompletePanel = Obj("LevelCompletePanel", active: false);
        p.TimeText = Obj("TimeText").AddComponent<Text>();
        p.trn = Obj("Terrain").AddComponent<Terrain>();
        // The terrain starts with one splat texture, "Ground", so a swap to a Green texture shows
        // in the print.
        p.trn.terrainData = new TerrainData { splatPrototypes = new[] { new SplatPrototype { texture = Blank("Ground") } } };
        p.GreenTexture = new[] { Blank("Green1"), Blank("Green2") };
        p.gearButton = Obj("GearButton");
        p.KMH = Obj("KMH", active: false);
        p.RPM = Obj("RPM", active: false);
        return main;
    }

    // Each vehicle waits frozen, its controller off and its Arrow hidden, beside its hidden camera.
    static GameObject Group(string name, string vehicle, string cam, int count)
    {
        // The group is hidden, so its vehicles, though active themselves, stay inactive in the
        // hierarchy until it is shown.
        GameObject group = Obj(name, active: false);
        for (int i = 1; i <= count; i++)
        {
            GameObject v = Obj(vehicle + i, group);
            v.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            v.AddComponent<RCC_CarControllerV3>().enabled = false;
            Obj("Arrow", v, false);
            // The camera is the vehicle's sibling, named from the cam word, e.g. "jeep1Cam" for
            // Jeep1, and tagged CarCam.
            Obj(cam + i + "Cam", group, false, "CarCam");
        }
        return group;
    }

    static GameObject GamePlay()
    {
        GameObject main = Obj("PlayUI", active: false);
        playUI u = main.AddComponent<playUI>();
        main.AddComponent<fade>().fadeOutTexture = Blank("Fade");
        Obj("AdsManager").AddComponent<AdsManager>();
        // The Player object carries gameplay and takes the trigger and hit ARGs.
        driven = Obj("Player");
        gameplay g = driven.AddComponent<gameplay>();
        // Both scripts get the same objects, so a change one of them makes is seen by the other.
        u.trucks = g.truck = Vehicle<RCC_CarControllerV3>("Truck", true);
        u.CargoShip = g.CargoShip = Vehicle<RCC_CarControllerV3>("CargoShip", true);
        u.CargoShip1 = Obj("CargoShip1", active: false);
        u.Cars = g.car = Enumerable.Range(1, 3).Select(i => Vehicle<RCC_CarControllerV3>("Car" + i, false)).ToArray();
        u.bikes = g.Bikes = Enumerable.Range(1, 3).Select(i => Vehicle<BikeControl>("Bike" + i, false)).ToArray();
        u.Trailer_car = g.Trailer_car = Many("TrailerCar", 3);
        u.Trailer_Bike = g.Trailer_Bike = Many("TrailerBike", 3);
        u.ship_car = g.ship_car = Many("ShipCar", 3);
        u.ship_Bike = g.ship_Bike = Many("ShipBike", 3);
        u.ship1_car = g.ship1_car = Many("Ship1Car", 3);
        u.ship1_Bike = g.ship1_Bike = Many("Ship1Bike", 3);
        g.City_Cars_Bikes = Many("CityVehicle", 6);
        u.shipIncli = g.ShipIncli = Many("ShipIncline", 2, true);
        u.TrailerIncli = g.TrailerIncli = Many("TrailerIncline", 2);
        string[] tags = { "droppoint", "droppoint1", "droppoint2", "droppoint3", "droppoint4", "droppoint5",
            "car3lvl9", "car2lvl9", "car1lvl9", "bike3lvl10", "bike2lvl10", "bike1lvl10" };
        // ParkingPoint0 to ParkingPoint11, each with its own tag, at x = 10 to 120.
        u.parkingsport = g.parkingPoint = tags.Select((tag, i) => Point("ParkingPoint" + i, tag, i)).ToArray();
        // ShipParkingPoint2 to 7, tagged seaportp2 to seaportp7; index 20 + i puts them at x = 230
        // to 280.
        u.Shipparkingsport = g.ShipparkingPoint = Enumerable.Range(2, 6).Select(i => Point("ShipParkingPoint" + i, "seaportp" + i, 20 + i)).ToArray();
        u.levels = Many("Level", 10);
        Obj("Arrow", u.levels[0]).AddComponent<lookAt>(); // level 1's pointer to its drop point
        string[] spawns = { "truckpoint", "car1point", "car2point", "car3point", "bike1point", "bike2point", "bike3point" };
        for (int i = 0; i < 10; i++)
            for (int j = 0; j < spawns.Length; j++)
            {
                Transform spawn = Obj(spawns[j], u.levels[i]).transform;
                // Every level gets all seven spawn points; e.g. car2point of Level3 (i = 2, j = 2)
                // sits at (220, 0, 50), and all face 90° about y.
                spawn.position = new Vector3(100 * i + 10 * j, 0, 50);
                spawn.rotation = Quaternion.Euler(0, 90, 0);
            }
        u.infoPanel = Many("InfoPanel", 10);
        u.levelPausePannel = Obj("PausePanel", active: false);
        u.levelFailPannel = g.levelFailPanel = Obj("FailPanel", active: false);
        u.levelCompletePanel = g.levelCompletePanel = Obj("CompletePanel", active: false);
        u.Controls = Obj("Controls");
        u.TimeText = g.TimeText = Obj("TimeText").AddComponent<Text>();
        u.rcccamera = g.rcc_cam = Obj("Camera");
        u.rcccamera.AddComponent<Camera>().farClipPlane = 300;
        u.RCCCamera = g.Rcc_Camera = Obj("RCCCamera");
        u.RCCCamera.AddComponent<RCC_Camera>();
        // The bike camera sits disabled beside the chase camera on the same object.
        u.RCCCamera.AddComponent<BikeCamera>().enabled = false;
        return main;
    }

    // The truck and ship wait parked; cars and bikes are hidden until their turn, ready to drive.
    static GameObject Vehicle<T>(string name, bool parked) where T : Behaviour, new()
    {
        // Parked: active, kinematic, controller disabled; otherwise hidden, not kinematic and with
        // its controller enabled, ready for when it is shown.
        GameObject v = Obj(name, active: parked);
        v.AddComponent<Rigidbody>().isKinematic = parked;
        v.AddComponent<T>().enabled = !parked;
        return v;
    }

    static GameObject Point(string name, string tag, int i)
    {
        // Points start hidden; index i gives x = 10i + 10, e.g. 0 gives 10 and 11 gives 120.
        GameObject point = Obj(name, active: false, tag: tag);
        point.transform.position = new Vector3(10 * i + 10, 0, 0);
        return point;
    }

    static GameObject CameraScene()
    {
        // The chase camera exists and is active before the inactive Vehicle is woken.
        Obj("RCCCamera").AddComponent<RCC_Camera>();
        GameObject main = Obj("Vehicle", active: false);
        main.AddComponent<RCC_CameraConfig>();
        for (int i = 0; i < parts.Count; i++)
        {
            string[] kv = parts[i].Split(':');
            float[] d = kv[1].Split('x').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            // Children are numbered by position among the specs, e.g. the first spec "trail:2x1x4"
            // makes "trail1" with a 2 by 1 by 4 box centred on the object.
            GameObject g = Obj(kv[0] + (i + 1), main);
            // "trail" and "particles" get their own renderer types; any other kind a plain
            // Renderer.
            Renderer r = kv[0] == "trail" ? g.AddComponent<TrailRenderer>() : kv[0] == "particles" ? g.AddComponent<ParticleSystemRenderer>() : g.AddComponent<Renderer>();
            r.bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(d[0], d[1], d[2]));
        }
        parts.Clear();
        // Turned after its children are parented, so they turn with it; a 2x1x4 box turned 30°
        // about y reads as about 3.73 wide and 4.46 deep.
        main.transform.rotation = Quaternion.Euler(0, 30, 0);
        return main;
    }

    static GameObject DemoTest()
    {
        Obj("AdsManager").AddComponent<AdsManager>();
        GameObject main = Obj("demoTest", active: false);
        main.AddComponent<demoTest>();
        return main;
    }

    static Dictionary<string, string> Snapshot()
    {
        Dictionary<string, string> s = new Dictionary<string, string>();
        foreach (GameObject g in Engine.objects)
        {
            // Keys follow the hierarchy path, so same-named objects under different parents stay
            // apart, while two at the same path share keys and the later one wins.
            string p = Path(g.transform);
            s[p] = g.activeSelf ? "on" : "off";
            s[p + " tag"] = g.tag;
            s[p + " position"] = g.transform.position.ToString();
            s[p + " rotation"] = g.transform.rotation.ToString();
            // One key per behaviour type; two of one type on an object share a key.
            foreach (Behaviour b in g.GetComponents<Behaviour>()) s[p + "/" + b.GetType().Name] = b.enabled ? "enabled" : "disabled";
            Rigidbody r = g.GetComponent<Rigidbody>();
            if (r) s[p + " rigidbody"] = "isKinematic " + r.isKinematic + ", " + r.constraints;
            if (g.GetComponent<Text>()) s[p + " text"] = g.GetComponent<Text>().text;
            if (g.GetComponent<Camera>()) s[p + " far clip"] = g.GetComponent<Camera>().farClipPlane.ToString();
            RCC_Camera c = g.GetComponent<RCC_Camera>();
            if (c) s[p + " distance, height"] = c.TPSDistance + ", " + c.TPSHeight;
            Terrain t = g.GetComponent<Terrain>();
            if (t) s[p + " textures"] = string.Join(", ", t.terrainData.splatPrototypes.Select(x => x.texture.name));
            if (g.GetComponent<fade>()) s[p + " fade"] = g.GetComponent<fade>().alpha.ToString("0.##");
        }
        s["time scale"] = Time.timeScale.ToString();
        s["volume"] = AudioListener.volume.ToString();
        s["steering wheel"] = RCC_Settings.Instance.useSteeringWheelForSteering.ToString();
        s["tilt"] = RCC_Settings.Instance.useAccelerometerForSteering.ToString();
        // Empty when no AdsManager has woken.
        s["ad"] = AdsManager.Instance ? AdsManager.Instance.shown : "";
        foreach (string key in prefs) s["PlayerPrefs " + key] = PlayerPrefs.GetInt(key).ToString();
        return s;
    }

    /// <summary>
    /// E.g. the Arrow of Car1 under Cars gives "Cars/Car1/Arrow".
    /// </summary>
    static string Path(Transform t) { return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name; }

    // Prints each thing that changed since the last print, one line each.
    static void Print()
    {
        Dictionary<string, string> now = Snapshot();
        foreach (KeyValuePair<string, string> e in now)
            if (last.TryGetValue(e.Key, out string before) && before != e.Value) Console.WriteLine(e.Key + ": " + before + " -> " + e.Value);
        // The new snapshot becomes the base for the next print.
        last = now;
    }
}
