/*
 * Runs the level flow of a vehicle-loading game. Start reads saved PlayerPrefs and sets the RCC
 * steering mode from the level number and the chosen control. OnTriggerEnter reacts to the tag of
 * each trigger reached: it freezes or hides the vehicle being driven, shows its loaded copy on the
 * trailer or ship, moves the active parking marker and enables the next vehicle, until a final tag
 * starts levelComplete. A Fail-tagged collision starts levelFailed. Both end routines mute audio
 * and almost freeze time, and completion advances the saved "levelnumber" that Start reads on the
 * next load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class gameplay : MonoBehaviour {

    /// <summary>
    /// Marker groups by index: 0–2 are the car drop points, 3–5 the bike drop points, 6–8 the level
    /// 9 points and 9–11 the level 10 points, each lit one at a time as the previous one is
    /// reached.
    /// </summary>
    public GameObject[] parkingPoint;
    /// <summary>
    /// Indices 0–2 are used for the car ship spots and 3–5 for the bike ship spots.
    /// </summary>
    public GameObject[] ShipparkingPoint;

    public GameObject truck;
    public GameObject CargoShip;

    public GameObject[] TrailerIncli;
    public GameObject[] ShipIncli;

    /// <summary>
    /// Same-index entries across car, Trailer_car, ship_car and ship1_car (and the bike arrays) are
    /// treated as one vehicle: the drivable one is hidden when its loaded copy is shown.
    /// </summary>
    public GameObject[] car;
    public GameObject[] Bikes;
    public GameObject[] Trailer_car;
    public GameObject[] Trailer_Bike;
    public GameObject[] ship_car;
    public GameObject[] ship_Bike;
    public GameObject[] ship1_car;
    public GameObject[] ship1_Bike;
    public GameObject[] City_Cars_Bikes;

    public GameObject levelCompletePanel;
    public GameObject levelFailPanel;

    public Text TimeText;
    public static float startTime;
    public static bool stop;

    public GameObject rcc_cam;
    public GameObject Rcc_Camera;
        
	public void Start () {

        AudioListener.volume = 1;
        if (PlayerPrefs.GetInt("night") == 0)
        {
        }
        else if (PlayerPrefs.GetInt("night") == 1)
        {
        }
        if (PlayerPrefs.GetInt("weather") == 0)
        {
        }
        else if (PlayerPrefs.GetInt("weather") == 1)
        {
        }
        else if (PlayerPrefs.GetInt("weather") == 2)
        {
        }




        // Levels 2, 7 and 10 turn off both steering modes whatever the saved control is. A level
        // number outside 1–10 leaves RCC_Settings unchanged.
        if (PlayerPrefs.GetInt("levelnumber") == 2 || PlayerPrefs.GetInt("levelnumber") == 7 || PlayerPrefs.GetInt("levelnumber") == 10)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }

        else if (PlayerPrefs.GetInt("levelnumber") == 1 || PlayerPrefs.GetInt("levelnumber") == 3 || PlayerPrefs.GetInt("levelnumber") == 4
            || PlayerPrefs.GetInt("levelnumber") == 5 || PlayerPrefs.GetInt("levelnumber") == 6 || PlayerPrefs.GetInt("levelnumber") == 8 || PlayerPrefs.GetInt("levelnumber") == 9)
        {
            // Control 1 selects accelerometer steering, 3 selects steering wheel, and 2 turns both
            // off. Any other value changes nothing.
            if (PlayerPrefs.GetInt("control") == 1)
            {
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = true;
            }
            else if (PlayerPrefs.GetInt("control") == 2)
            {
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
            }
            else if (PlayerPrefs.GetInt("control") == 3)
            {
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
            }
        }
	}


	void Update () {
    }


    /// <summary>
    /// Hitting any Fail-tagged collider ends the level as failed.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Fail"))
        {
            StartCoroutine("levelFailed");
        }
    }

    /// <summary>
    /// Each tag is checked with a separate if, but a collider has only one tag, so at most one
    /// block runs per entry.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("droppoint"))
        {
            // Making the body kinematic and disabling the controller stops the vehicle before it
            // is swapped for its trailer copy.
            car[0].GetComponent<Rigidbody>().isKinematic = true;
            car[0].GetComponent<RCC_CarControllerV3>().enabled = false;


            car[0].gameObject.tag = "Untagged";

            car[0].SetActive(false);
            Trailer_car[0].SetActive(true);

            // Hides the matching ship1 vehicle as the next car appears. Next index is 1, so
            // droppoint leads on to droppoint1 and then droppoint2.
            ship1_car[1].SetActive(false);

            car[1].SetActive(true);


            parkingPoint[0].SetActive(false);
            parkingPoint[1].SetActive(true);
        }


        if (other.gameObject.CompareTag("droppoint1"))
        {
            car[1].GetComponent<Rigidbody>().isKinematic = true;
            car[1].GetComponent<RCC_CarControllerV3>().enabled = false;


            car[1].SetActive(false);
            Trailer_car[1].SetActive(true);

            ship1_car[2].SetActive(false);

            parkingPoint[1].SetActive(false);
            parkingPoint[2].SetActive(true);

   
            car[2].SetActive(true);
        }
       

        if (other.gameObject.CompareTag("droppoint2"))
        {
            car[2].GetComponent<Rigidbody>().isKinematic = true;
            car[2].GetComponent<RCC_CarControllerV3>().enabled = false;


            parkingPoint[2].SetActive(false);


            // Third car delivered: only the marker is hidden here before completion starts.
            StartCoroutine("levelComplete");



        }


        // Bike chain mirrors the car chain, stepping Bikes 0→1→2 and parking markers 3→4→5.
        if (other.gameObject.CompareTag("droppoint3"))
        {
            Bikes[0].GetComponent<Rigidbody>().isKinematic = true;
            Bikes[0].GetComponent<BikeControl>().enabled = false;

            Bikes[0].SetActive(false);
            Trailer_Bike[0].SetActive(true);

            ship1_Bike[1].SetActive(false);

            parkingPoint[3].SetActive(false);
            parkingPoint[4].SetActive(true);

            Bikes[1].SetActive(true);





        }
        if (other.gameObject.CompareTag("droppoint4"))
        {
            Bikes[1].GetComponent<Rigidbody>().isKinematic = true;
            Bikes[1].GetComponent<BikeControl>().enabled = false;

            Bikes[1].SetActive(false);
            Trailer_Bike[1].SetActive(true);


            ship1_Bike[2].SetActive(false);

            parkingPoint[4].SetActive(false);
            parkingPoint[5].SetActive(true);

            Bikes[2].SetActive(true);



        }


        if (other.gameObject.CompareTag("droppoint5"))
        {
            Bikes[2].GetComponent<Rigidbody>().isKinematic = true;
            Bikes[2].GetComponent<BikeControl>().enabled = false;


            parkingPoint[5].SetActive(false);




            // Final bike drop hides the second trailer incline and retags the truck before
            // completing.
            TrailerIncli[1].SetActive(false);

            truck.gameObject.tag = "Player";
            StartCoroutine("levelComplete");

        }



        // Single-drive levels that end as soon as the truck stops at its spot.
        if (other.gameObject.CompareTag("trucklvl8parking"))
        {
            truck.GetComponent<Rigidbody>().isKinematic = true;
            truck.GetComponent<RCC_CarControllerV3>().enabled = false;
            StartCoroutine("levelComplete");

        }

     
        if (other.gameObject.CompareTag("seaportp1"))
        {
            truck.GetComponent<Rigidbody>().isKinematic = true;
            truck.GetComponent<RCC_CarControllerV3>().enabled = false;


            StartCoroutine("levelComplete");

        }

        // Unloading runs in reverse index order: car 2 goes to the ship first, then car 1
        // (seaportp3), then car 0 (seaportp2), each lighting the next lower ShipparkingPoint.
        if (other.gameObject.CompareTag("seaportp4"))
        {


            car[2].SetActive(false);
            ship_car[2].SetActive(true);
            Trailer_car[1].SetActive(false);

            ShipparkingPoint[2].SetActive(false);
            ShipparkingPoint[1].SetActive(true);


            car[1].SetActive(true);

        }
        if (other.gameObject.CompareTag("seaportp3"))
        {
            car[1].SetActive(false);
            ship_car[1].SetActive(true);
            Trailer_car[0].SetActive(false);

            ShipparkingPoint[1].SetActive(false);
            ShipparkingPoint[0].SetActive(true);

            car[0].SetActive(true);

        }
        // Last car unloaded: lights bike ship spot 5, swaps the trailer inclines and switches to
        // bike handling.
        if (other.gameObject.CompareTag("seaportp2"))
        {
            car[0].SetActive(false);
            ship_car[0].SetActive(true);

            ShipparkingPoint[0].SetActive(false);
            ShipparkingPoint[5].SetActive(true);

            Trailer_Bike[2].SetActive(false);


            TrailerIncli[0].SetActive(false);
            TrailerIncli[1].SetActive(true);


            // Bikes are driven by BikeControl, so the camera moves from the RCC camera to
            // BikeCamera and both RCC steering modes are turned off.
            Rcc_Camera.GetComponent<RCC_Camera>().enabled = false;
            Rcc_Camera.GetComponent<BikeCamera>().enabled = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            Bikes[2].SetActive(true);
        }


        // Bikes follow the same reverse order: Bikes 2→1→0 with ship spots 5→4→3, and seaportp5
        // finishes the level.
        if (other.gameObject.CompareTag("seaportp7"))
        {
            Bikes[2].SetActive(false);
            ship_Bike[2].SetActive(true);
            Trailer_Bike[1].SetActive(false);

            ShipparkingPoint[5].SetActive(false);
            ShipparkingPoint[4].SetActive(true);

            Bikes[1].SetActive(true);

        }

        if (other.gameObject.CompareTag("seaportp6"))
        {
            Bikes[1].SetActive(false);
            ship_Bike[1].SetActive(true);
            Trailer_Bike[0].SetActive(false);

            ShipparkingPoint[4].SetActive(false);
            ShipparkingPoint[3].SetActive(true);
             
            Bikes[0].SetActive(true);
            }

        if (other.gameObject.CompareTag("seaportp5"))
        {
            ShipparkingPoint[3].SetActive(false);
            StartCoroutine("levelComplete");
        }
        if (other.gameObject.CompareTag("seaportp8"))
        {
            StartCoroutine("levelComplete");
        }


        // Level 9 parks cars into the city in reverse, 2→1→0, with markers 8→7→6. Each parked car
        // is replaced by its City_Cars_Bikes copy at the same index.
        if (other.gameObject.CompareTag("car1lvl9"))
        {
            parkingPoint[8].SetActive(false);
            parkingPoint[7].SetActive(true);

            car[2].SetActive(false);
            City_Cars_Bikes[2].SetActive(true);
            Trailer_car[1].SetActive(false);

            car[1].SetActive(true);


        }
        if (other.gameObject.CompareTag("car2lvl9"))
        {
            parkingPoint[7].SetActive(false);
            parkingPoint[6].SetActive(true);

            car[1].SetActive(false);
            City_Cars_Bikes[1].SetActive(true);
            Trailer_car[0].SetActive(false);

            car[0].SetActive(true);
        }


        // Last level 9 car: it is frozen in place rather than swapped, then completion starts.
        if (other.gameObject.CompareTag("car3lvl9"))
        {
            parkingPoint[6].SetActive(false);
            car[0].GetComponent<Rigidbody>().isKinematic = true;
            car[0].GetComponent<RCC_CarControllerV3>().enabled = false;

            Trailer_car[0].SetActive(false);


            StartCoroutine("levelComplete");
        }
        // Level 10 repeats the pattern for bikes, using City_Cars_Bikes 5 and 4 and markers
        // 11→10→9.
        if (other.gameObject.CompareTag("bike1lvl10"))
        {
            parkingPoint[11].SetActive(false);
            parkingPoint[10].SetActive(true);

            Bikes[2].SetActive(false);
            City_Cars_Bikes[5].SetActive(true);
            Trailer_Bike[1].SetActive(false);

            Bikes[1].SetActive(true);
            
        }
        if (other.gameObject.CompareTag("bike2lvl10"))
        {
            parkingPoint[10].SetActive(false);
            parkingPoint[9].SetActive(true);

            Bikes[1].SetActive(false);
            City_Cars_Bikes[4].SetActive(true);
            Trailer_Bike[0].SetActive(false);

            Bikes[0].SetActive(true);
        }

        if (other.gameObject.CompareTag("bike3lvl10"))
        {
            parkingPoint[9].SetActive(false);
            Bikes[0].GetComponent<Rigidbody>().isKinematic = true;
            Bikes[0].GetComponent<BikeControl>().enabled = false;





            StartCoroutine("levelComplete");
        }
    }

    /// <summary>
    /// Leaving a "finish"-tagged trigger cancels a pending levelComplete. This only has effect
    /// during its waits, before the panel shows.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "finish")
        {
            // The string form stops only coroutines started by name, which is how levelComplete is
            // always started here.
            StopCoroutine("levelComplete");
        }
    }

    /// <summary>
    /// The loop body ends in yield break, so it runs once. The waits use scaled time, so timeScale
    /// is lowered only after them; lowering it earlier would stretch the waits almost without end.
    /// </summary>
    IEnumerator levelComplete()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);

            // BeginFade returns the fade's duration, and the routine then waits that long so the
            // panel appears after the fade.
            float fadetime = GameObject.Find("PlayUI").GetComponent<fade>().BeginFade(1);
            yield return new WaitForSeconds(fadetime);
            AudioListener.volume = 0;
            Time.timeScale = 0.0001f;

            levelCompletePanel.SetActive(true);

            // levelManager runs after the panel is shown, so the saved level points at the next
            // level from then on.
            levelManager();
            yield break;
        }


    }

    /// <summary>
    /// Below 10 the saved level goes up by one, for example 3 becomes 4. At 10 it is written back
    /// unchanged, so the last level stays 10.
    /// </summary>
    public void levelManager()
    {
        if (PlayerPrefs.GetInt("levelnumber") < 10)
        {
            PlayerPrefs.SetInt("levelnumber", PlayerPrefs.GetInt("levelnumber") + 1);
        }
        else if (PlayerPrefs.GetInt("levelnumber") == 10)
        {
            PlayerPrefs.SetInt("levelnumber", PlayerPrefs.GetInt("levelnumber"));
        }
    }


    /// <summary>
    /// The short wait yields one frame or so before the fail panel shows. Time is then slowed to
    /// near zero in the same way as on completion.
    /// </summary>
    IEnumerator levelFailed()
    {
        yield return new WaitForSeconds(0.001f);
        
        AudioListener.volume = 0;
        Time.timeScale = 0.0001f;

        levelFailPanel.SetActive(true);
    }

}
