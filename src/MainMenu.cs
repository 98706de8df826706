/*
 * Runs the main menu. Start initialises both ad SDKs, queues a Heyzap interstitial, restores the
 * saved volume and control scheme, and hides the exit and settings panels. isExit and isSetting
 * work as modal locks: while a panel is open, the Play and MoreGames buttons do nothing. Choices
 * persist in PlayerPrefs under "sound" and "controls", which GameController reads in each level.
 */
using Heyzap;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Serializable, so its levelStar array can be edited in the Inspector wherever it is used as a
/// field.
/// </summary>
[System.Serializable]
public class StarsGain
{
	public Image [] levelStar;
}

public class MainMenu : MonoBehaviour 
{
	public GameObject exitMenu,settingMenu;
	bool isExit,isSetting,isSteering;
	public GameObject steering,buttons;
	public Slider volume;
	float volume1;
	public AudioClip pickup;

	// Use this for initialization
	void Start ()
	{
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		StartCoroutine(ShowAdWhenReady()); 
		
		// Full volume, 1, is used when no sound key has been saved.
		volume1 = PlayerPrefs.GetFloat ("sound",1);
		AudioListener.volume = volume1;
		volume.value = volume1;

		exitMenu.SetActive (false);
		settingMenu.SetActive (false);
		isExit = false;
		isSetting = false;

		if(PlayerPrefs.GetInt("controls") == 0)
		{
			isSteering = true;
			steering.SetActive(true);
			buttons.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("controls") == 1)
		{
			isSteering = false;
			steering.SetActive(false);
			buttons.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape opens the exit prompt only while settings are closed; GetKey is true on every
		// frame the key is held, so it sets the same state each time.
		if(Input.GetKey(KeyCode.Escape) && !isSetting)
		{
			exitMenu.SetActive(true);
			isExit = true;
		}
	}

	public void ExitYes()
	{
		AudioSource.PlayClipAtPoint(pickup,transform.position);
		Application.Quit ();
		isExit = false;
		exitMenu.SetActive (false);
	}

	public void ExitNo()
	{
		AudioSource.PlayClipAtPoint(pickup,transform.position);
		isExit = false;
		exitMenu.SetActive (false);
	}

	public void MoreGames()
	{
		if(!isExit && ! isSetting)
		{
			AudioSource.PlayClipAtPoint(pickup,transform.position);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
		}
	}

	public void Setting()
	{
		if(!isExit)
		{
			AudioSource.PlayClipAtPoint(pickup,transform.position);
			isSetting = true; 
			settingMenu.SetActive (true);
			PlayerPrefs.Save ();
		}
	}

	public void SettingClose()
	{
		AudioSource.PlayClipAtPoint(pickup,transform.position);
		isSetting = false;
		settingMenu.SetActive (false); 
	}

	public void Play()
	{
		if(!isExit && !isSetting)
		{
			AudioSource.PlayClipAtPoint(pickup,transform.position);
			Application.LoadLevel("Mission");
		}
	}

	/// <summary>
	/// Flips the scheme and stores it as controls 0 for steering or 1 for buttons, the two values
	/// GameController.Start checks.
	/// </summary>
	public void ChooseControlls()
	{
		AudioSource.PlayClipAtPoint(pickup,transform.position);
		isSteering = !isSteering;
		
		if(isSteering)
		{
			steering.SetActive(true);
			buttons.SetActive(false);
			
			PlayerPrefs.SetInt("controls",0);
		}
		else if (!isSteering)
		{
			steering.SetActive(false);
			buttons.SetActive(true);
			PlayerPrefs.SetInt("controls",1);
		}
	}

	/// <summary>
	/// Bound to the volume slider, it applies the value to AudioListener, where 0 is silent and 1
	/// is full, and saves it at once.
	/// </summary>
	public void SoundControllers(float value)
	{
		AudioListener.volume = value;

		volume1 = value;
		PlayerPrefs.SetFloat ("sound",value);
	
		PlayerPrefs.Save ();
	} 

	IEnumerator ShowAdWhenReady()
	{
		while (!HZInterstitialAd.IsAvailable())
			yield return null;
		
		HZInterstitialAd.Show();
	}

}
