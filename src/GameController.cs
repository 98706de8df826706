/*
 * Runs one parking level. Start launches an interstitial ad chosen by scene name, applies the
 * saved control scheme, resets time scale, health and menus, and hides every checkpoint but the
 * first. Update watches the MyTime flags and the park slider each frame and ends the level through
 * GameOver or GameWin. The button handlers pause, resume, restart or leave the scene, and clear
 * the static Rotation.isPaused and MyCar.isGameOver flags, which would otherwise keep their values
 * into the next scene. GameWin records the cleared level and its gameTry count in PlayerPrefs
 * under keys built from the scene name.
 */
using System.Collections;
using UnityEngine;

using UnityEngine.Advertisements;

using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Heyzap;


public class GameController : MonoBehaviour 
{
	public GameObject [] points;
	public GameObject pauseMenu,gameCompleteMenu;
	
	bool isGameOver,isPauseMenu,isVictory;
	public string nextLevel;
	public string levelName;
	public Text gameCompleteText,levelNameText;
	public Slider parkTime;
	public MyTime timeUp;
	public Slider carHealth;
	public Image health;
	public GameObject myCar;
	public Image [] gameIcon;
	public MyCar myCarObjects;
	public GameObject gameControlls;
	public CarUserControl carScript;
	public GameObject [] gameOverButtons;
	public GameObject gameWinButton;
	public Image missionFailed;
	public GameObject stars;
	public Image [] brightStars;
	public Sprite bright,dull;
	public Text gameOverText;
	public GameObject buttons;
	public Rotation rot;
	public GameObject finalMission;
	bool showAd;

	public AudioClip pickup;
	
	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{

		// Odd-numbered levels wait for a Heyzap interstitial and even-numbered ones for a Unity
		// Ads video; any other scene name starts no ad.
		if (Application.loadedLevelName == "Level1")
		{
			StartCoroutine(ShowAdWhenReadyHA());
		}
		else if (Application.loadedLevelName == "Level2")
		{
			StartCoroutine(ShowAdWhenReadyUA());
		}
		else if (Application.loadedLevelName == "Level3")
		{
			StartCoroutine(ShowAdWhenReadyHA());
		}
		else if (Application.loadedLevelName == "Level4")
		{
			StartCoroutine(ShowAdWhenReadyUA());
		}
		else if (Application.loadedLevelName == "Level5")
		{
			StartCoroutine(ShowAdWhenReadyHA());
		}
		else if (Application.loadedLevelName == "Level6")
		{
			StartCoroutine(ShowAdWhenReadyUA());
		}
		else if (Application.loadedLevelName == "Level7")
		{
			StartCoroutine(ShowAdWhenReadyHA());
		}
		else if (Application.loadedLevelName == "Level8")
		{
			StartCoroutine(ShowAdWhenReadyUA());
		}
		else if (Application.loadedLevelName == "Level9")
		{
			StartCoroutine(ShowAdWhenReadyHA());
		}
		else if (Application.loadedLevelName == "Level10")
		{
			StartCoroutine(ShowAdWhenReadyUA());
		}
		else if (Application.loadedLevelName == "Level11")
		{
			StartCoroutine(ShowAdWhenReadyHA());
		}
		else if (Application.loadedLevelName == "Level12")
		{
			StartCoroutine(ShowAdWhenReadyUA());
		}
		else if (Application.loadedLevelName == "Level13")
		{
			StartCoroutine(ShowAdWhenReadyHA());
		}
		else if (Application.loadedLevelName == "Level14")
		{
			StartCoroutine(ShowAdWhenReadyUA());
		}
		else if (Application.loadedLevelName == "Level15")
		{
			StartCoroutine(ShowAdWhenReadyHA());
		}

		// The controls key is written by MainMenu.ChooseControlls: 0 means steering and enables
		// the Rotation script, 1 means on-screen buttons; with no saved key GetInt returns 0.
		if(PlayerPrefs.GetInt("controls") == 0)
		{
			buttons.SetActive(false);
			rot.enabled = true;
		}
		else if(PlayerPrefs.GetInt("controls") == 1)
		{
			buttons.SetActive(true);
			rot.enabled = false;
		}
		Rotation.isPaused = false;
		levelNameText.text = levelName; 
		carScript.enabled = true;
		gameControlls.SetActive (true);

		Time.timeScale = 1;
		carHealth.value = 10;
		isGameOver = false;
		isPauseMenu = false;
		isVictory = false;
		pauseMenu.SetActive (false);
		gameCompleteMenu.SetActive (false);
		finalMission.SetActive (false);

		// Only points[0] stays active; with three points the loop runs for i = 0 and 1 and hides
		// points[1] and points[2].
		for(int i =0; i < (points.Length-1); i++)
		{
			points[i+1].SetActive(false);
		}
	}
	
	void FixedUpdate () 
	{

	}

	void Update()
	{
		// Car input follows the level-finished flag on every frame; it stays off after a loss and
		// while the pause menu is open.
		if(timeUp.isFinishedLevel)
		{
			carScript.enabled = false;
		}
		
		if(!timeUp.isFinishedLevel && !isGameOver && !isPauseMenu)
		{
			carScript.enabled = true;
		}
		// The showAd check stops GameOver from firing again after a win or a loss has already set it.
		if (timeUp.timeUp && !showAd)
		{
			GameOver("Time Up");
		}
		
		// GameWin runs once the park slider reaches exactly 10; after a win or a loss sets showAd,
		// this check stays off.
		if(parkTime.value == 10 && !showAd)
			{
				GameWin();
			}
	}

	/// <summary>
	/// Does nothing once the level is won or lost. Time.timeScale 0 freezes physics and scaled time
	/// until Resume or a scene load sets it back to 1.
	/// </summary>
	public void PauseMenu()
	{
		if(!isGameOver && !isVictory)
		{
			AudioSource.PlayClipAtPoint(pickup,transform.position);
			Advertisement.Show();
			pauseMenu.SetActive(true);
			Time.timeScale = 0;
			isPauseMenu = true;
			carScript.enabled = false;
			Rotation.isPaused = true;
		}
	}

	public void Resume()
	{
		AudioSource.PlayClipAtPoint(pickup,transform.position);
		Rotation.isPaused = false;
		Time.timeScale = 1;
		pauseMenu.SetActive(false);
		isPauseMenu = false;
		carScript.enabled = true;
	}

	/// <summary>
	/// Level15 restarts at Level1 rather than reloading itself.
	/// </summary>
	public void Restart()
	{
		AudioSource.PlayClipAtPoint(pickup,transform.position);
		Rotation.isPaused = false;
		if(Application.loadedLevelName != "Level15" )
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		else
		{
			Application.LoadLevel("Level1");
		}
		Time.timeScale = 1;
		pauseMenu.SetActive(false);
		isPauseMenu = false;
		timeUp.timeUp = false;
		MyCar.isGameOver = false;
	}

	public void MainMenu()
	{
		AudioSource.PlayClipAtPoint(pickup,transform.position);
		Application.LoadLevel("MainMenu");
		timeUp.timeUp = false;
		MyCar.isGameOver = false;
		Rotation.isPaused = false;
	}

	public void NextLevel()
	{
		AudioSource.PlayClipAtPoint(pickup,transform.position);
		Rotation.isPaused = false;

			Application.LoadLevel(nextLevel);

		timeUp.timeUp = false;
		MyCar.isGameOver = false;

	}

	/// <summary>
	/// Update calls this with "Time Up". Setting showAd here stops Update from calling GameOver
	/// again or calling GameWin afterwards.
	/// </summary>
	public void GameOver(string gameOverHeading)
	{
		isGameOver = true;
		showAd = true;
		Advertisement.Show();
		Rotation.isPaused = true;
		gameCompleteMenu.SetActive (true);
		gameCompleteText.text = "Game Over";
		gameControlls.SetActive (false);
		carScript.enabled = false;
		gameOverText.text = gameOverHeading;

		// The loss screen hides every gameOverButtons entry and the stars; GameWin turns them back
		// on.
		for(int i = 0; i < gameOverButtons.Length; i++)
		{
			gameOverButtons[i].SetActive(false);
		}
		
		stars.SetActive (false);

	}

	/// <summary>
	/// Called at most once, guarded by showAd in Update. It first saves a key of the scene name
	/// plus "s", holding the scene name, to mark the level as cleared. It then shows the completion
	/// menu, or finalMission on Level15.
	/// </summary>
	void GameWin()
	{
		isVictory = true;
		Rotation.isPaused = true;

		PlayerPrefs.SetString(Application.loadedLevelName + "s",Application.loadedLevelName);
		PlayerPrefs.Save();
		
		gameControlls.SetActive (false);
		carScript.enabled = false;
		if(Application.loadedLevelName != "Level15")
		{
			gameCompleteMenu.SetActive (true);
		}
		else
		{
			finalMission.SetActive(true);
		}
		gameCompleteText.text = "Well Done!";
		gameWinButton.SetActive (false);
		missionFailed.enabled = false;

		// With the level marked finished, Update keeps car input off on every later frame.
		timeUp.isFinishedLevel = true;

		stars.SetActive (true);
		
		for(int i = 0; i < gameOverButtons.Length; i++)
		{
			gameOverButtons[i].SetActive(true);
		}

		// Star sprites follow gameTry: 1 lights one star, 2 lights two, 3 lights all three; any
		// other value leaves the sprites unchanged. brightStars needs at least three entries.
		for(int i = 0; i < brightStars.Length; i++)
		{
			if(myCarObjects.gameTry == 1)
			{
				brightStars[0].sprite = bright;
				brightStars[1].sprite = dull;
				brightStars[2].sprite = dull;
			}

			if(myCarObjects.gameTry == 2)
			{
				brightStars[0].sprite = bright;
				brightStars[1].sprite = bright;
				brightStars[2].sprite = dull;
			}

			if(myCarObjects.gameTry == 3)
			{
				brightStars[0].sprite = bright;
				brightStars[1].sprite = bright;
				brightStars[2].sprite = bright;
			}
		}
		// The key is the scene name itself, so Level4 finished with gameTry 2 saves Level4 = 2.
		PlayerPrefs.SetInt(Application.loadedLevelName,myCarObjects.gameTry);
		PlayerPrefs.Save();

		showAd = true;

		Debug.Log ("asd");
	}
	/// <summary>
	/// Polls once per frame until a Heyzap interstitial is available, then shows it. It has no
	/// timeout and ends only when it shows the ad or when this object is destroyed.
	/// </summary>
	IEnumerator ShowAdWhenReadyHA()
	{
		while (!HZInterstitialAd.IsAvailable())
			yield return null;
		
		HZInterstitialAd.Show();
	}
	IEnumerator ShowAdWhenReadyUA()
	{
		while (!Advertisement.IsReady())
			yield return null;
		
		Advertisement.Show();
	}
}
