/*
 * Runs one driving level in which the player controls one or more vehicles in turn against a
 * countdown, with the level chosen by the integer "Level" in PlayerPrefs. Awake applies the saved
 * control, sound, gear and speed-meter preferences, wakes the first vehicle, shows that level's
 * object, sets the countdown from "Level" and "Mode", and then starts TimeLeft. TimeLeft ticks the
 * countdown once per scaled second and shows the fail panel when it reaches zero. Each outside
 * call to CheckWhichLevel hands control to the next vehicle and counts the handover in ParkedCars.
 * The final call raises the "MissionCheck" progress value and runs Complete. Both the fail path
 * and the complete path slow Time.timeScale to 0.0001, and Awake sets it back to 1 each time this
 * component wakes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerController : MonoBehaviour {
	
    /// <summary>
    /// Parent of Car1 to Car4 and their cameras Car1Cam to Car4Cam, used for levels 1–4, 11–13 and
    /// 20. Awake activates it only for those levels.
    /// </summary>
    public GameObject Cars;
    /// <summary>
    /// Second parent looked up with the same child names as Cars, used for levels 5, 6, 14 and 15.
    /// Car1 and Car3 start those levels, and Car2 and Car4 take over in CheckWhichLevel.
    /// </summary>
    public GameObject Cars1;
    /// <summary>
    /// Parent of Jeep1 and Jeep2 and their cameras jeep1Cam and jeep2Cam, used for levels 7–10 and
    /// 16–19. The camera names start with a lowercase j, and FindChild needs the exact spelling.
    /// </summary>
    public GameObject Jeeps;
    /// <summary>
    /// Indexed as Level minus one, so level 20 needs Levels[19]. Awake activates a whole element,
    /// and CheckWhichLevel later activates its children named "2", "3" and "4" one per handover.
    /// </summary>
    public GameObject[] Levels;
    /// <summary>
    /// Starts at the field default of 0 on each scene load and is only ever incremented. In
    /// CheckWhichLevel its value picks whether the next call hands over to another vehicle or
    /// completes the level.
    /// </summary>
    int ParkedCars;
    public GameObject PausePanel;
    public GameObject LevelFailPanel;
    public GameObject LevelCompletePanel;
    /// <summary>
    /// Seconds left, set once in Awake and lowered by one per tick in TimeLeft. It stays at its
    /// default of 0 when no branch in Awake assigns it.
    /// </summary>
    int time;
    /// <summary>
    /// TimeLeft writes this only after each tick, so for the first second it shows whatever text
    /// the scene gave it.
    /// </summary>
    public Text TimeText;
    int CurrentLevel;
    bool IsLevelComplete;
    public Text CollisionText;
    int CollisionCounter;
    /// <summary>
    /// GreenSeen turns these textures into terrain layers in array order, but only for levels
    /// 11–20.
    /// </summary>
    public Texture2D[] GreenTexture;
    public Terrain trn;

    public Transform Race;
    public Transform Brake;
    /// <summary>
    /// GearControl shows or hides this from the "Gear" preference, and other values leave its scene
    /// state unchanged.
    /// </summary>
    public GameObject gearButton;

    /// <summary>
    /// ChangeMeter activates at most one of KMH and RPM and never deactivates either, so the one
    /// not chosen keeps its scene state.
    /// </summary>
    public GameObject KMH;
    public GameObject RPM;

    // Use this for initialization

    void Start ()
    {

    }

    void Awake()
    {
        // Complete and TimeLeft leave the global Time.timeScale at 0.0001, and that value carries
        // over a scene reload. Without this reset a restarted level would run ten thousand times
        // slower.
        Time.timeScale = 1;

        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save reads MissionCheck as 0.
        // Setting it to 1 lets the equality check in CheckWhichLevel match level 1 and raise the
        // value to 2 when that level is finished.
        if (PlayerPrefs.GetInt("Level") == 1 && (PlayerPrefs.GetInt("MissionCheck") == 0))
        {
            PlayerPrefs.SetInt("MissionCheck", 1);
        }
        // These four calls read "Control", "Sound", "Gear" and "Meters". Each touches a different
        // setting and none depends on Level, so their order among themselves does not change the
        // result.
        ChangeCont();
        SoundControl();
        GearControl();
        ChangeMeter();
        // The branches below mix else-if with separate if statements, but Level holds one value,
        // so at most one body runs. A Level outside 1–20 activates no vehicle or level object and
        // leaves time at 0.
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            // Level 1 uses Car1 alone, and the first CheckWhichLevel call completes it. Every
            // branch repeats the same steps: activate the parent, clear all Rigidbody constraints
            // so physics can move the chosen vehicle, enable its RCC_CarControllerV3, and show its
            // camera and its "Arrow" child. FindChild returns null for a name it cannot find, and
            // the next member access then throws, which ends Awake before the countdown starts.
            Cars.SetActive(true);
            Cars.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars.transform.FindChild("Car1Cam").gameObject.SetActive(true);
            Cars.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[0].SetActive(true);

            // Mode picks the countdown, and in every level Mode 0 gives the most time and Mode 2
            // the least. Here that is 60, 50 or 30 seconds, and a Mode outside 0–2 leaves time at
            // 0.
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 60;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }

        else if (PlayerPrefs.GetInt("Level") == 2)
        {
            // Level 2 starts with Car2. The first CheckWhichLevel call switches to Car1 and the
            // second completes the level.
            Cars.SetActive(true);
            Cars.transform.FindChild("Car2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars.transform.FindChild("Car2").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars.transform.FindChild("Car2Cam").gameObject.SetActive(true);
            Cars.transform.FindChild("Car2").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[1].SetActive(true);
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 80;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 60;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 3)
        {
            // Level 3 runs Car3, then Car2, then Car1, so CheckWhichLevel completes it on its
            // third call.
            Cars.SetActive(true);
            Cars.transform.FindChild("Car3").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars.transform.FindChild("Car3").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars.transform.FindChild("Car3Cam").gameObject.SetActive(true);
            Cars.transform.FindChild("Car3").transform.FindChild("Arrow").gameObject.SetActive(true);

            Levels[2].SetActive(true);
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 70;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 4)
        {
            // Level 4 runs Car4, then Car3, Car2 and Car1, so it takes four CheckWhichLevel calls.
            Cars.SetActive(true);
            Cars.transform.FindChild("Car4").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars.transform.FindChild("Car4").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars.transform.FindChild("Car4Cam").gameObject.SetActive(true);
            Cars.transform.FindChild("Car4").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[3].SetActive(true);
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 100;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 70;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 5)
        {
            // Level 5 starts with Car1 under Cars1, and the first CheckWhichLevel call switches to
            // Car2 under the same parent.
            Cars1.SetActive(true);
            Cars1.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars1.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars1.transform.FindChild("Car1Cam").gameObject.SetActive(true);
            Cars1.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[4].SetActive(true);
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 6)
        {
            // Level 6 starts with Car3 under Cars1 and hands over to Car4 under Cars1 on the first
            // CheckWhichLevel call.
            Cars1.SetActive(true);
            Cars1.transform.FindChild("Car3").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars1.transform.FindChild("Car3").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars1.transform.FindChild("Car3Cam").gameObject.SetActive(true);
            Cars1.transform.FindChild("Car3").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[5].SetActive(true);
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        // Level 7 uses Jeep1 alone and completes on the first CheckWhichLevel call. Its Mode 2
        // time is 40, not the usual 30.
        if (PlayerPrefs.GetInt("Level") == 7)
        {
            Jeeps.SetActive(true);
            Jeeps.transform.FindChild("Jeep1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Jeeps.transform.FindChild("Jeep1").GetComponent<RCC_CarControllerV3>().enabled = true;
            Jeeps.transform.FindChild("jeep1Cam").gameObject.SetActive(true);
            Jeeps.transform.FindChild("Jeep1").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[6].SetActive(true);
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 100;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 70;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 40;
            }

        }
        if (PlayerPrefs.GetInt("Level") == 8)
        {
            // Level 8 starts with Jeep2 and hands over to Jeep1. Level 7 and level 8 are the only
            // levels with a Mode 2 time of 40.
            Jeeps.SetActive(true);
            Jeeps.transform.FindChild("Jeep2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Jeeps.transform.FindChild("Jeep2").GetComponent<RCC_CarControllerV3>().enabled = true;
            Jeeps.transform.FindChild("jeep2Cam").gameObject.SetActive(true);
            Jeeps.transform.FindChild("Jeep2").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[7].SetActive(true);
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 70;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 40;
            }

        }
        if (PlayerPrefs.GetInt("Level") == 9)
        {
            // Level 9 uses the same Jeep1 as level 7 but shows Levels[8], and it completes on the
            // first call.
            Jeeps.SetActive(true);
            Jeeps.transform.FindChild("Jeep1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Jeeps.transform.FindChild("Jeep1").GetComponent<RCC_CarControllerV3>().enabled = true;
            Jeeps.transform.FindChild("jeep1Cam").gameObject.SetActive(true);
            Jeeps.transform.FindChild("Jeep1").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[8].SetActive(true);
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 100;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        if (PlayerPrefs.GetInt("Level") == 10)
        {
            // Level 10 uses Jeep2 alone and completes on the first CheckWhichLevel call.
            Jeeps.SetActive(true);
            Jeeps.transform.FindChild("Jeep2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Jeeps.transform.FindChild("Jeep2").GetComponent<RCC_CarControllerV3>().enabled = true;
            Jeeps.transform.FindChild("jeep2Cam").gameObject.SetActive(true);
            Jeeps.transform.FindChild("Jeep2").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[9].SetActive(true);
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 11)
        {
            // Level 11 repeats level 2's vehicles, Car2 and then Car1, but on the green terrain
            // layers.
            Cars.SetActive(true);
            Cars.transform.FindChild("Car2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars.transform.FindChild("Car2").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars.transform.FindChild("Car2Cam").gameObject.SetActive(true);
            Cars.transform.FindChild("Car2").transform.FindChild("Arrow").gameObject.SetActive(true);

            Levels[10].SetActive(true);
            // Only levels 11–20 call GreenSeen, and they call it after the level object is active.
            // Levels 1–10 keep the terrain layers the scene already has.
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 12)
        {
            // Level 12 repeats level 3's order, Car3, Car2 and then Car1, so it takes three calls.
            Cars.SetActive(true);
            Cars.transform.FindChild("Car3").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars.transform.FindChild("Car3").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars.transform.FindChild("Car3Cam").gameObject.SetActive(true);
            Cars.transform.FindChild("Car3").transform.FindChild("Arrow").gameObject.SetActive(true);

            Levels[11].SetActive(true);
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 13)
        {
            // Level 13 runs Car4, Car3, Car2 and Car1 and takes four CheckWhichLevel calls.
            Cars.SetActive(true);
            Cars.transform.FindChild("Car4").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars.transform.FindChild("Car4").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars.transform.FindChild("Car4Cam").gameObject.SetActive(true);
            Cars.transform.FindChild("Car4").transform.FindChild("Arrow").gameObject.SetActive(true);

            Levels[12].SetActive(true);
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 14)
        {
            // Level 14 starts with Car1 under Cars1 and hands over to Car2 under Cars1.
            Cars1.SetActive(true);
            Cars1.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars1.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars1.transform.FindChild("Car1Cam").gameObject.SetActive(true);
            Cars1.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);

            Levels[13].SetActive(true);
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 70;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 15)
        {
            // Level 15 starts with Car3 under Cars1 and hands over to Car4 under Cars1.
            Cars1.SetActive(true);
            Cars1.transform.FindChild("Car3").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars1.transform.FindChild("Car3").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars1.transform.FindChild("Car3Cam").gameObject.SetActive(true);
            Cars1.transform.FindChild("Car3").transform.FindChild("Arrow").gameObject.SetActive(true);

            Levels[14].SetActive(true);
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        if (PlayerPrefs.GetInt("Level") == 16)
        {
            // Level 16 starts with Jeep2 and hands over to Jeep1 on the first CheckWhichLevel
            // call.
            Jeeps.SetActive(true);
            Jeeps.transform.FindChild("Jeep2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Jeeps.transform.FindChild("Jeep2").GetComponent<RCC_CarControllerV3>().enabled = true;
            Jeeps.transform.FindChild("jeep2Cam").gameObject.SetActive(true);
            Jeeps.transform.FindChild("Jeep2").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[15].SetActive(true);
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        if (PlayerPrefs.GetInt("Level") == 17)
        {
            // Level 17 uses Jeep1 alone and completes on the first call.
            Jeeps.SetActive(true);
            Jeeps.transform.FindChild("Jeep1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Jeeps.transform.FindChild("Jeep1").GetComponent<RCC_CarControllerV3>().enabled = true;
            Jeeps.transform.FindChild("jeep1Cam").gameObject.SetActive(true);
            Jeeps.transform.FindChild("Jeep1").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[16].SetActive(true);
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 50;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        if (PlayerPrefs.GetInt("Level") == 18)
        {
            // Level 18 uses Jeep2 alone and completes on the first call.
            Jeeps.SetActive(true);
            Jeeps.transform.FindChild("Jeep2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Jeeps.transform.FindChild("Jeep2").GetComponent<RCC_CarControllerV3>().enabled = true;
            Jeeps.transform.FindChild("jeep2Cam").gameObject.SetActive(true);
            Jeeps.transform.FindChild("Jeep2").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[17].SetActive(true);
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 90;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 70;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        if (PlayerPrefs.GetInt("Level") == 19)
        {
            // Level 19 uses Jeep1 alone and completes on the first call, with 100, 70 or 30
            // seconds.
            Jeeps.SetActive(true);
            Jeeps.transform.FindChild("Jeep1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Jeeps.transform.FindChild("Jeep1").GetComponent<RCC_CarControllerV3>().enabled = true;
            Jeeps.transform.FindChild("jeep1Cam").gameObject.SetActive(true);
            Jeeps.transform.FindChild("Jeep1").transform.FindChild("Arrow").gameObject.SetActive(true);
            Levels[18].SetActive(true);
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 100;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 70;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 30;
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 20)
        {
            // Level 20 runs Car4, Car3, Car2 and Car1 over four calls. Its Mode 2 time of 50 is
            // the largest Mode 2 time of any level.
            Cars.SetActive(true);
            Cars.transform.FindChild("Car4").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Cars.transform.FindChild("Car4").GetComponent<RCC_CarControllerV3>().enabled = true;
            Cars.transform.FindChild("Car4Cam").gameObject.SetActive(true);
            Cars.transform.FindChild("Car4").transform.FindChild("Arrow").gameObject.SetActive(true);

            Levels[19].SetActive(true);
            GreenSeen();
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                time = 100;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                time = 70;
            }
            else if (PlayerPrefs.GetInt("Mode") == 2)
            {
                time = 50;
            }

        }
        // The coroutine is started by its string name, so renaming TimeLeft also means changing
        // this string. It starts even when no level branch matched.
        StartCoroutine("TimeLeft");

    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so each tick is one game second. With time 60, the text
    /// reads 59 after one second and 0 after sixty seconds, and the fail panel appears then. Once
    /// the scale drops to 0.0001, the next wait lasts about ten thousand real seconds, which in
    /// practice halts the countdown. The loop has no exit and runs until this object is destroyed
    /// or deactivated.
    /// </summary>
    IEnumerator TimeLeft ()
    {

        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            time = time - 1;
            TimeText.text = time.ToString();
            // The check matches zero exactly, and the loop keeps going afterwards at the slowed
            // scale.
            if (time == 0)
            {
                // Scaled time, physics and scaled timers all run ten thousand times slower rather
                // than stopping outright.
                Time.timeScale = 0.0001f;
                LevelFailPanel.SetActive(true);
                // Mutes the global listener regardless of the "Sound" preference. Only
                // SoundControl in the next Awake raises the volume again.
                AudioListener.volume = 0.0f;
            }
        }
        
    }

    /// <summary>
    /// A missing "Meters" key reads as 0 and shows KMH. Values other than 0 and 1 activate neither
    /// object.
    /// </summary>
    private void ChangeMeter()
    {
        if (PlayerPrefs.GetInt("Meters") == 0)
        {
            KMH.SetActive(true);
            
        }

        else if (PlayerPrefs.GetInt("Meters") == 1)
        {
            RPM.SetActive(true);
        }

    }

    /// <summary>
    /// A missing "Gear" key reads as 0, which hides the gear button.
    /// </summary>
    private void GearControl()
    {

        if (PlayerPrefs.GetInt("Gear") == 0)
        {
            gearButton.SetActive(false);
            
        }

        else if (PlayerPrefs.GetInt("Gear") == 1)
        {
            gearButton.SetActive(true);
        }

    }

    /// <summary>
    /// In the "Sound" preference, 0 means audible and 1 means muted, so a fresh save plays at full
    /// volume. AudioListener.volume is global, so this also overrides the mute set by the fail path
    /// of an earlier run.
    /// </summary>
    private void SoundControl()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.volume = 1.0f;
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 0.0f;
        }
    }

    /// <summary>
    /// Writes to the shared RCC_Settings.Instance, so every reader of those settings sees the
    /// change. Control 0 selects the steering wheel, 1 turns both wheel and tilt off, and 2 selects
    /// tilt. Any other value leaves both flags as the settings object already holds them.
    /// </summary>
    private void ChangeCont()
    {
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        
        }
        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        }
        else if (PlayerPrefs.GetInt("Control") == 2)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = true;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }
    }

    /// <summary>
    /// Cycles both-off, then wheel, then tilt, then both-off. Starting from Control 1, three calls
    /// give wheel, tilt and both-off in turn. If both flags are true, no branch matches and nothing
    /// changes. The choice is not written to PlayerPrefs, so the next Awake resets it from
    /// "Control".
    /// </summary>
    public void ChangeControls ()
    {
        if (RCC_Settings.Instance.useSteeringWheelForSteering == false && RCC_Settings.Instance.useAccelerometerForSteering == false)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        }
        else if (RCC_Settings.Instance.useSteeringWheelForSteering == true && RCC_Settings.Instance.useAccelerometerForSteering == false)
        {
            Debug.Log("TIltOn");
            RCC_Settings.Instance.useAccelerometerForSteering = true;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }
        else if (RCC_Settings.Instance.useSteeringWheelForSteering == false && RCC_Settings.Instance.useAccelerometerForSteering == true)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        }
    }

    /// <summary>
    /// Runs entirely within the StartCoroutine call because it reaches yield break in its first
    /// step. It does not stop TimeLeft, which keeps ticking at the slowed scale.
    /// </summary>
    IEnumerator Complete ()
    {
        LevelCompletePanel.SetActive(true);
        Time.timeScale = 0.0001f;
        yield break;
    }

   
	// Update is called once per frame
	void Update () {
        
    }

    /// <summary>
    /// Builds one SplatPrototype per entry in GreenTexture, with every setting except the texture
    /// left at its default. Layer i of the terrain then shows GreenTexture[i], so the array order
    /// decides which painted channel gets which texture. An empty array yields a terrain with no
    /// layers.
    /// </summary>
    void GreenSeen()
    {
        SplatPrototype[] sp = new SplatPrototype[GreenTexture.Length];
        for (int i = 0; i < GreenTexture.Length; i++)
        {
            sp[i] = new SplatPrototype();
            sp[i].texture = GreenTexture[i];
        }
        // The assignment replaces the terrain's whole layer list, not single entries.
        trn.terrainData.splatPrototypes = sp;
    }

    /// <summary>
    /// Being static, it is shared by every instance and is not reset by loading a scene again
    /// within the same run.
    /// </summary>
    public static bool IsNextLevelButtonClicked = false;

    /// <summary>
    /// Called from outside once each time the current vehicle's task ends. Levels 1, 7, 9, 10, 17,
    /// 18 and 19 complete on the first call. Levels 2, 5, 6, 8, 11, 14, 15 and 16 complete on the
    /// second call, levels 3 and 12 on the third, and levels 4, 13 and 20 on the fourth. A handover
    /// turns off only the current camera, so the vehicle driven until now keeps its enabled
    /// controller, unlocked body and arrow. A Level outside 1–20 does nothing.
    /// </summary>
    public void CheckWhichLevel()
    {

        if (PlayerPrefs.GetInt("Level") == 1)
        {
            // FindGameObjectWithTag finds only active objects, so this relies on the camera of the
            // vehicle in use being the one active object tagged "CarCam".
            GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

            // Raises progress only when MissionCheck equals the level just played. With
            // MissionCheck 5, finishing level 5 sets it to 6, while finishing level 3 leaves it at
            // 5.
            if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
            }
            // Complete is also started by its string name, so renaming that method means changing
            // every such string.
            StartCoroutine("Complete");

        }
        else if (PlayerPrefs.GetInt("Level") == 2)
        {
            

            // First call in level 2 moves from Car2 to Car1 and activates Car1's camera, body,
            // controller and arrow.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car1Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);

                // Reveals the level object's child named "2", which stays inactive until this
                // handover.
                Levels[1].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {

                // Second call in level 2 turns off Car1's camera and finishes the level.
                // ParkedCars is not raised here, so a further call would take this branch again.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 3)
        {
       

            // First call in level 3 moves from Car3 to Car2.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car2Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car2").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car2").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[2].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {
                // Second call in level 3 moves from Car2 to Car1 and reveals child "3".
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car1Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[2].transform.FindChild("3").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 2)
            {

                // Third call in level 3 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 4)
        {
            

            // Level 4's handovers go Car4 to Car3, then to Car2, then to Car1, revealing children
            // "2", "3" and "4" in that order.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car3Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car3").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car3").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car3").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[3].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car2Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car2").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car2").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[3].transform.FindChild("3").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 2)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car1Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[3].transform.FindChild("4").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 3)
            {

                // Fourth call in level 4 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 5)
        {
           

            // Level 5 switches from Car1 to Car2, both under Cars1 rather than Cars.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars1.transform.FindChild("Car2Cam").gameObject.SetActive(true);
                Cars1.transform.FindChild("Car2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars1.transform.FindChild("Car2").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars1.transform.FindChild("Car2").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[4].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {

                // Second call in level 5 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 6)
        {
            

            // Level 6 switches from Car3 to Car4 under Cars1.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars1.transform.FindChild("Car4Cam").gameObject.SetActive(true);
                Cars1.transform.FindChild("Car4").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars1.transform.FindChild("Car4").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars1.transform.FindChild("Car4").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[5].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {

                // Second call in level 6 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 7)
        {
            // Level 7 has a single vehicle, so its first call completes it.
            GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

            if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
            }
            StartCoroutine("Complete");

        }
        else if (PlayerPrefs.GetInt("Level") == 8)
        {
            // Level 8 switches from Jeep2 to Jeep1, using jeep1Cam with the lowercase name.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Jeeps.transform.FindChild("jeep1Cam").gameObject.SetActive(true);
                Jeeps.transform.FindChild("Jeep1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Jeeps.transform.FindChild("Jeep1").GetComponent<RCC_CarControllerV3>().enabled = true;
                Jeeps.transform.FindChild("Jeep1").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[7].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {

                // Second call in level 8 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }

        else if (PlayerPrefs.GetInt("Level") == 9)
        {
            // Levels 9 and 10 each have a single vehicle, so the first call completes them.
            GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

            if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
            }
            StartCoroutine("Complete");

        }
        else if (PlayerPrefs.GetInt("Level") == 10)
        {
            GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

            if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
            }
            StartCoroutine("Complete");

        }
        else if (PlayerPrefs.GetInt("Level") == 11)
        {
            // Level 11 switches from Car2 to Car1, just as level 2 does.
            if (ParkedCars == 0)
            {

                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car1Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[10].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }
            else if (ParkedCars == 1)
            {

                // Second call in level 11 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");

            }
        }
        else if (PlayerPrefs.GetInt("Level") == 12)
        {
            // Level 12 goes Car3 to Car2 on the first call and Car2 to Car1 on the second.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car2Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car2").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car2").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[11].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car1Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[11].transform.FindChild("3").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 2)
            {

                // Third call in level 12 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }

        else if (PlayerPrefs.GetInt("Level") == 13)
        {
            
            // Level 13 follows level 4's order, Car4, Car3, Car2 and Car1, revealing children "2",
            // "3" and "4" of Levels[12].
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car3Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car3").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car3").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car3").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[12].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car2Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car2").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car2").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[12].transform.FindChild("3").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 2)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car1Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[12].transform.FindChild("4").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 3)
            {

                // Fourth call in level 13 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }

        else if (PlayerPrefs.GetInt("Level") == 14)
        {
            

            // Level 14 switches from Car1 to Car2 under Cars1.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars1.transform.FindChild("Car2Cam").gameObject.SetActive(true);
                Cars1.transform.FindChild("Car2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars1.transform.FindChild("Car2").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars1.transform.FindChild("Car2").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[13].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {

                // Second call in level 14 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }

        else if (PlayerPrefs.GetInt("Level") == 15)
        {
            

            // Level 15 switches from Car3 to Car4 under Cars1.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars1.transform.FindChild("Car4Cam").gameObject.SetActive(true);
                Cars1.transform.FindChild("Car4").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars1.transform.FindChild("Car4").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars1.transform.FindChild("Car4").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[14].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {

                // Second call in level 15 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 16)
        {
            // Level 16 switches from Jeep2 to Jeep1.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Jeeps.transform.FindChild("jeep1Cam").gameObject.SetActive(true);
                Jeeps.transform.FindChild("Jeep1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Jeeps.transform.FindChild("Jeep1").GetComponent<RCC_CarControllerV3>().enabled = true;
                Jeeps.transform.FindChild("Jeep1").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[15].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {
                // Second call in level 16 finishes it.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 17)
        {
            // Levels 17, 18 and 19 each have a single vehicle and complete on the first call.
            GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

            if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
            }
            StartCoroutine("Complete");
        }
        else if (PlayerPrefs.GetInt("Level") == 18)
        {
            GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

            if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
            }
            StartCoroutine("Complete");
        }
        else if (PlayerPrefs.GetInt("Level") == 19)
        {
            GameObject.FindGameObjectWithTag("CarCam").SetActive(false);

            if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
            }
            StartCoroutine("Complete");
        }
        else if (PlayerPrefs.GetInt("Level") == 20)
        {
            // Level 20 follows level 13's order: Car4, Car3, Car2 and then Car1.
            if (ParkedCars == 0)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car3Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car3").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car3").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car3").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[19].transform.FindChild("2").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 1)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car2Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car2").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car2").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[19].transform.FindChild("3").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 2)
            {
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                Cars.transform.FindChild("Car1Cam").gameObject.SetActive(true);
                Cars.transform.FindChild("Car1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Cars.transform.FindChild("Car1").GetComponent<RCC_CarControllerV3>().enabled = true;
                Cars.transform.FindChild("Car1").transform.FindChild("Arrow").gameObject.SetActive(true);

                Levels[19].transform.FindChild("4").gameObject.SetActive(true);
                ParkedCars++;
            }

            else if (ParkedCars == 3)
            { 

                // Fourth call in level 20 finishes it and raises MissionCheck to 21 when it was
                // 20.
                GameObject.FindGameObjectWithTag("CarCam").SetActive(false);
                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);
                }
                StartCoroutine("Complete");
            }
        }
        

    }
}
