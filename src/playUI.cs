/*
 * Runs one gameplay level, chosen by the integer stored under the PlayerPrefs key "levelnumber".
 * Start reads that number, turns on the level's objects, info panel, vehicles and parking spots,
 * places vehicles at named child points of the level object, and starts a countdown. The Timer
 * coroutine ticks startTime down once per scaled second and shows it as minutes and seconds.
 * Reaching zero starts levelFailed, which fades, freezes play and shows the fail panel.
 * Time.timeScale and AudioListener.volume are global and survive scene loads, so every button path
 * that leaves or resumes sets them back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class playUI : MonoBehaviour {
	
	/// <summary>
	/// Indexed by level number minus one: levelnumber 4 activates levels[3] and reads its child
	/// spawn points.
	/// </summary>
	public GameObject[] levels; //numbers of levels to play

	//objects for levels
	public  GameObject trucks;
	public  GameObject CargoShip;
	public  GameObject CargoShip1;
	public  GameObject[] Cars;
	public  GameObject[] bikes;
	//Trailer cars
	public GameObject[] Trailer_car;
	public  GameObject[] Trailer_Bike;
	//ship
	public  GameObject[] ship_car;
	public  GameObject[] ship_Bike;
	//ship1
	public  GameObject[] ship1_car;
	public  GameObject[] ship1_Bike;

	public GameObject[] shipIncli;
	public GameObject[] TrailerIncli;

	public GameObject[] rain;
	public GameObject[] snow;

	public GameObject levelPausePannel; //pause panel
	public  GameObject levelFailPannel; //fail panel
	public GameObject levelCompletePanel;
	
	public GameObject Controls; //control panel

	//extra parking sports
	public GameObject[] parkingsport;
	public GameObject[] Shipparkingsport;
	public GameObject rcccamera;
	/// <summary>
	/// RCCCamera carries both RCC_Camera and BikeCamera, and bike levels switch from the first to
	/// the second. rcccamera is a separate field, used only for its Camera clip plane in level
	/// five.
	/// </summary>
	public GameObject RCCCamera;
	
	//timer
	public Text TimeText;
	public static bool stop = false;

	public GameObject[] infoPanel;
	/// <summary>
	/// Seconds left in the current countdown. It is static, so it is shared by every playUI and
	/// kept across scene loads until Start sets a new limit.
	/// </summary>
	public static  float startTime = 0;
	/// <summary>
	/// Set by onNextLevel just before the main menu loads. Being static it outlives this scene, and
	/// nothing here clears it.
	/// </summary>
	public static bool next;
	void Start () 
	{		

		AdsManager.Instance.nativeadddestroy ();
		AdsManager.Instance.nativesmall ();
		// Resets the global time scale and volume, because a scene reached after a pause or a fail
		// would otherwise start muted and near-frozen.
		AudioListener.volume = 1;
		// Steering input settings are written before any level objects are enabled below.
		controlls();
		Time.timeScale = 1;
		// Each branch repeats the same PlayerPrefs read. A missing key gives 0, and any value
		// outside 1 to 10 matches no branch, so no level, panel or timer starts. Branch n uses
		// infoPanel[n-1] and levels[n-1].
		if (PlayerPrefs.GetInt ("levelnumber") == 1) {
			infoPanel [0].SetActive (true);
			parkingsport [0].SetActive (true);

			Cars [0].SetActive (true);
			TrailerIncli [0].SetActive (true);
			levels [0].SetActive (true);
			print ("Level one");
			startTime = 180;
			// Started by name so that levelFailed can stop it with StopCoroutine("Timer"); Unity
			// only stops a coroutine started from a string through that same string.
			StartCoroutine("Timer");
		}
		if (PlayerPrefs.GetInt ("levelnumber") == 2) {
			infoPanel [1].SetActive (true);
			parkingsport[3].SetActive (true);
			 
			TrailerIncli [1].SetActive (true);
			// Bike levels 2, 7 and 10 hand the camera object from RCC_Camera to BikeCamera.
			RCCCamera.GetComponent<RCC_Camera> ().enabled = false;
		    RCCCamera.GetComponent<BikeCamera> ().enabled  =true;
			bikes [0].SetActive (true);
			levels [1].SetActive (true);
			print ("Level two");
			startTime = 180;
			StartCoroutine("Timer");
		
		}
		if (PlayerPrefs.GetInt ("levelnumber") == 3) {
			infoPanel [2].SetActive (true);
			
			// Makes the truck the driven vehicle: it is tagged Player, its Rigidbody is made
			// non-kinematic and its RCC car controller is enabled. Level 5 does the same for
			// CargoShip, and level 8 does it again for the truck.
			trucks.gameObject.tag = "Player";
			trucks.GetComponent<Rigidbody> ().isKinematic = false;
			trucks.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Trailer_car[0].SetActive(true);
			Trailer_car[1].SetActive(true);
			Trailer_car[2].SetActive(true);
			Trailer_Bike[0].SetActive(true);
			Trailer_Bike[1].SetActive(true);
			Trailer_Bike[2].SetActive(true);

			levels [2].SetActive (true);
			print ("Level three");
			startTime = 240;
			StartCoroutine("Timer");
		}
		if (PlayerPrefs.GetInt ("levelnumber") == 4) {
	
			infoPanel [3].SetActive (true);

			// FindChild looks up a direct child by name under levels[3]. If no child named
			// truckpoint exists it returns null, the .transform access throws, and the rest of
			// Start does not run.
			trucks.transform.position = levels [3].transform.FindChild ("truckpoint").transform.position;
			trucks.transform.rotation = levels [3].transform.FindChild ("truckpoint").transform.rotation;
			Cars [2].SetActive(true);
			Shipparkingsport[2].SetActive(true);
			// Only Cars[2] is activated here. Cars[0] and Cars[1] are just moved to their points
			// and keep whatever active state the scene gave them.
			Cars [2].transform.position = levels [3].transform.FindChild ("car3point").transform.position;
			Cars[2].transform.rotation = levels [3].transform.FindChild ("car3point").transform.rotation;
			Cars [1].transform.position = levels [3].transform.FindChild ("car2point").transform.position;
			Cars[1].transform.rotation = levels [3].transform.FindChild ("car2point").transform.rotation;
			Cars [0].transform.position = levels [3].transform.FindChild ("car1point").transform.position;
			Cars[0].transform.rotation = levels [3].transform.FindChild ("car1point").transform.rotation;
			bikes [2].transform.position = levels [3].transform.FindChild ("bike3point").transform.position;
			bikes[2].transform.rotation = levels [3].transform.FindChild ("bike3point").transform.rotation;
			bikes [1].transform.position = levels [3].transform.FindChild ("bike2point").transform.position;
			bikes[1].transform.rotation = levels [3].transform.FindChild ("bike2point").transform.rotation;
			bikes [0].transform.position = levels [3].transform.FindChild ("bike1point").transform.position;
			bikes[0].transform.rotation = levels [3].transform.FindChild ("bike1point").transform.rotation;
			Trailer_car[0].SetActive(true);
			Trailer_car[1].SetActive(true);
			Trailer_Bike[0].SetActive(true);
			Trailer_Bike[1].SetActive(true);
			Trailer_Bike[2].SetActive(true);
			TrailerIncli [0].SetActive (true);
			levels [3].SetActive (true);
			print ("Level four");
			startTime = 260;
			StartCoroutine("Timer");
		}
		if (PlayerPrefs.GetInt ("levelnumber") == 5) {
			
			infoPanel [4].SetActive (true);
			CargoShip.gameObject.tag = "Player";
			CargoShip.GetComponent<Rigidbody>().isKinematic = false;
			CargoShip.GetComponent<RCC_CarControllerV3>().enabled = true;
			shipIncli [0].SetActive (false);
			shipIncli [1].SetActive (false);
			ship_car[0].SetActive(true);
			ship_car[1].SetActive(true);
			ship_car[2].SetActive(true);
			ship_Bike[0].SetActive(true);
			ship_Bike[1].SetActive(true);
			ship_Bike[2].SetActive(true);
			// Raises the far clip plane of the rcccamera Camera to 1000 units for this level.
			rcccamera.GetComponent<Camera> ().farClipPlane = 1000;
			levels [4].SetActive (true);
			print ("Level five");
			startTime = 400;
			StartCoroutine("Timer");
		}
		if (PlayerPrefs.GetInt ("levelnumber") == 6) {
			
			infoPanel [5].SetActive (true);
			// Shows CargoShip1 without changing any vehicle controller, and Cars[0] is the only
			// car this branch activates.
			CargoShip1.SetActive(true);

			trucks.transform.position = levels [5].transform.FindChild ("truckpoint").transform.position;
			trucks.transform.rotation = levels [5].transform.FindChild ("truckpoint").transform.rotation;
			Cars [0].SetActive(true);
			Cars [2].transform.position = levels [5].transform.FindChild ("car3point").transform.position;
			Cars[2].transform.rotation = levels [5].transform.FindChild ("car3point").transform.rotation;
			Cars [1].transform.position = levels [5].transform.FindChild ("car2point").transform.position;
			Cars[1].transform.rotation = levels [5].transform.FindChild ("car2point").transform.rotation;
			Cars [0].transform.position = levels [5].transform.FindChild ("car1point").transform.position;
			Cars[0].transform.rotation = levels [5].transform.FindChild ("car1point").transform.rotation;
			ship1_car[1].SetActive(true);
			ship1_car[2].SetActive(true);
			ship1_Bike[0].SetActive(true);
			ship1_Bike[1].SetActive(true);
			ship1_Bike[2].SetActive(true);
			TrailerIncli [0].SetActive (true);
			parkingsport[0].SetActive (true);
			levels [5].SetActive (true);
			print ("Level six");
			startTime = 300;
			StartCoroutine("Timer");
		}

		if (PlayerPrefs.GetInt ("levelnumber") == 7) {
			
			infoPanel [6].SetActive (true);
			CargoShip1.SetActive(true);

			RCCCamera.GetComponent<RCC_Camera> ().enabled = false;
			RCCCamera.GetComponent<BikeCamera> ().enabled  =true;
			bikes [0].SetActive (true);
			trucks.transform.position = levels [6].transform.FindChild ("truckpoint").transform.position;
			trucks.transform.rotation = levels [6].transform.FindChild ("truckpoint").transform.rotation;
			bikes [2].transform.position = levels [6].transform.FindChild ("bike3point").transform.position;
			bikes[2].transform.rotation = levels [6].transform.FindChild ("bike3point").transform.rotation;
			bikes [1].transform.position = levels [6].transform.FindChild ("bike2point").transform.position;
			bikes[1].transform.rotation = levels [6].transform.FindChild ("bike2point").transform.rotation;
			bikes [0].transform.position = levels [6].transform.FindChild ("bike1point").transform.position;
			bikes[0].transform.rotation = levels [6].transform.FindChild ("bike1point").transform.rotation;
			ship1_Bike[1].SetActive(true);
			ship1_Bike[2].SetActive(true);
			parkingsport[3].SetActive (true);
			TrailerIncli [1].SetActive (true);
			levels [6].SetActive (true);
			print ("Level seven");
			startTime = 300;
			StartCoroutine("Timer");
		}

		if (PlayerPrefs.GetInt ("levelnumber") == 8) {
			
			infoPanel [7].SetActive (true);
			trucks.transform.position = levels [7].transform.FindChild ("truckpoint").transform.position;
			trucks.transform.rotation = levels [7].transform.FindChild ("truckpoint").transform.rotation;
			trucks.gameObject.tag = "Player";
			trucks.GetComponent<Rigidbody> ().isKinematic = false;
			trucks.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Trailer_car[0].SetActive(true);
			Trailer_car[1].SetActive(true);
			Trailer_car[2].SetActive(true);
			Trailer_Bike[0].SetActive(true);
			Trailer_Bike[1].SetActive(true);
			Trailer_Bike[2].SetActive(true);
			levels [7].SetActive (true);
			print ("Level eight");
			startTime = 400;
			StartCoroutine("Timer");
		}
		if (PlayerPrefs.GetInt ("levelnumber") == 9) {
			
			infoPanel [8].SetActive (true);
			trucks.transform.position = levels [8].transform.FindChild ("truckpoint").transform.position;
			trucks.transform.rotation = levels [8].transform.FindChild ("truckpoint").transform.rotation;
			Cars [2].SetActive(true);
			Cars [2].transform.position = levels [8].transform.FindChild ("car3point").transform.position;
			Cars[2].transform.rotation = levels [8].transform.FindChild ("car3point").transform.rotation;
			Cars [1].transform.position = levels [8].transform.FindChild ("car2point").transform.position;
			Cars[1].transform.rotation = levels [8].transform.FindChild ("car2point").transform.rotation;
			Cars [0].transform.position = levels [8].transform.FindChild ("car1point").transform.position;
			Cars[0].transform.rotation = levels [8].transform.FindChild ("car1point").transform.rotation;
			Trailer_car[0].SetActive(true);
			Trailer_car[1].SetActive(true);
			Trailer_Bike[0].SetActive(true);
			Trailer_Bike[1].SetActive(true);
			Trailer_Bike[2].SetActive(true);
			TrailerIncli [0].SetActive (true);
			parkingsport[8].SetActive (true);
			levels [8].SetActive (true);
			print ("Level nine");
			startTime = 300;
			StartCoroutine("Timer");
		}
		if (PlayerPrefs.GetInt ("levelnumber") == 10) {
			
			infoPanel [9].SetActive (true);

			RCCCamera.GetComponent<RCC_Camera> ().enabled = false;
			RCCCamera.GetComponent<BikeCamera> ().enabled  =true;

			trucks.transform.position = levels [9].transform.FindChild ("truckpoint").transform.position;
			trucks.transform.rotation = levels [9].transform.FindChild ("truckpoint").transform.rotation;
			bikes [2].SetActive (true);
			bikes [2].transform.position = levels [9].transform.FindChild ("bike3point").transform.position;
			bikes[2].transform.rotation = levels [9].transform.FindChild ("bike3point").transform.rotation;
			bikes [1].transform.position = levels [9].transform.FindChild ("bike2point").transform.position;
			bikes[1].transform.rotation = levels [9].transform.FindChild ("bike2point").transform.rotation;
			bikes [0].transform.position = levels [9].transform.FindChild ("bike1point").transform.position;
			bikes[0].transform.rotation = levels [9].transform.FindChild ("bike1point").transform.rotation;
			Trailer_Bike[0].SetActive(true);
			Trailer_Bike[1].SetActive(true);
			TrailerIncli [1].SetActive (true);
			parkingsport[11].SetActive (true);
			levels[9].SetActive (true);
			print ("Level ten");
			startTime = 300;
			StartCoroutine("Timer");
		}
	}
	void controlls()
	{
		// Reads the saved steering mode, which defaults to 0 when unset. Mode 0 turns off both
		// accelerometer and steering-wheel steering, 1 turns on the wheel, and 2 turns on the
		// accelerometer. Any other value leaves the shared RCC_Settings flags as they were.
		switch (PlayerPrefs.GetInt ("controllMode",0))
		{
		case 0:
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			break;
		case 1:
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = true;
			break;
		case 2:
			RCC_Settings.Instance.useAccelerometerForSteering = true;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			break;
		}

	}
	





	#region ui
	//pause the game
	public void onPauseClick()
	{
		// Slows time to 0.001 instead of stopping it. Timer waits on scaled WaitForSeconds, so one
		// countdown tick now takes about 1000 real seconds and the clock effectively stands still.
		Time.timeScale = 0.001f;
		levelPausePannel.SetActive(true);
		Controls.SetActive(false);
		AudioListener.volume = 0;
		
	}
	//resume the game
	public void onResumeClick()
	{
		levelPausePannel.SetActive (false);
		Controls.SetActive (true);
		AudioListener.volume = 1;
		Time.timeScale = 1;
	}
	//restart the level
	public void onRestartClick()
	{
		Time.timeScale = 1;
		AudioListener.volume = 1;
		// Reloads the gameplay scene, so Start runs again with the same saved levelnumber and the
		// level restarts with a fresh time limit.
		SceneManager.LoadScene("gamePlay");
	}
	//exit the level and go to home
	public void onHomeClick()
	{
		AudioListener.volume = 1;
		Time.timeScale = 1;
		SceneManager.LoadScene ("MainMenu");
	}
		//to go to next level
	public void onNextLevel()
	{
		next = true;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		SceneManager.LoadScene ("MainMenu");
	}
	public void onGotItClick()
	{
		
	}

	
	/// <summary>
	/// Loops until levelFailed stops it.
	/// </summary>
	IEnumerator Timer()
	{
		while (true) {
			yield return new WaitForSeconds (1f);
			startTime--;
			// Example: startTime 180 drops to 179, giving minutes 2 and seconds 59, shown as 2:59.
			// Seconds are printed without padding, so 125 shows as 2:5.
			var minutes = (int)startTime / 60;
			var seconds = startTime % 60;
			string fractions = seconds.ToString ("f0");
			TimeText.text = minutes.ToString () + ":" + fractions;
			// The equality holds for one tick only: the loop keeps counting to -1 and below until
			// levelFailed stops it, so levelFailed is started once.
			if (startTime == 0) {
				StartCoroutine ("levelFailed");
			}
		}
	}
	IEnumerator levelFailed()
	{
		// Finds the object named PlayUI and its fade component. BeginFade(1) returns a duration,
		// and that wait runs in scaled time at normal speed.
		float fadetime = GameObject.Find("PlayUI").GetComponent<fade>().BeginFade(1);
		yield return new WaitForSeconds(fadetime);
		AudioListener.volume = 0;
		// Muting and near-freezing happen only after the wait, so the fade plays at normal speed
		// first.
		Time.timeScale = 0.001f;
		
		levelFailPannel.SetActive(true);
		// Ends the countdown by the name it was started with. Between the zero tick and this
		// point, Timer kept ticking below zero.
		StopCoroutine("Timer");
		
	}
	#endregion
	
}
