/*
 * Drives a world-select screen of three worlds with five missions each, fifteen levels in all. On
 * start it reads saved progress from PlayerPrefs to brighten earned stars and remove lock icons,
 * then shows world 1. NextWorld and PreviousWorld move a world index between 1 and 3 and swap the
 * matching world panel, background, heading and arrow buttons. Each mission button loads its level
 * scene only if the level before it is saved as finished, under a string key "LevelNs" holding
 * "LevelN". The integer key "LevelN" holds that level's star count, and Escape or the back button
 * returns to the MainMenu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Mission : MonoBehaviour {


	public Text heading;
	public GameObject arrowPoint;
	public GameObject previousButton;
	public GameObject nextButton;
	public GameObject world1;
	public GameObject world2;
	public GameObject world3;
	/// <summary>
	/// Lock icons indexed by the level that removes them: element k is hidden once level k+1 is
	/// finished, so it covers mission k+2; LockManger reads indices 0 to 13, so the array needs at
	/// least 14 entries.
	/// </summary>
	public GameObject[] lockImage;
	/// <summary>
	/// Backgrounds for worlds 1 to 3 at indices 0 to 2; Start and NextWorld switch on only the one
	/// matching the current world.
	/// </summary>
	public GameObject[] bg;

	/// <summary>
	/// One entry per level, at index level number minus one, so fifteen are needed; each levelStar
	/// list must hold at least three icons because StarsActive touches indices 0 to 2.
	/// </summary>
	public StarsGain[] stars;
	public Sprite brightStar;

	/// <summary>
	/// Current world, held between 1 and 3 by the clamps in NextWorld and PreviousWorld; it starts
	/// at 1 to match the world 1 view that Start builds.
	/// </summary>
	private int clicks = 1;

	public GameObject loading;
	public AudioClip pickup;
	// Use this for initialization
	void Start () {

		// The loading overlay stays hidden until a mission button is accepted.
		loading.SetActive (false);

		// Visibility and brightness both come from the same saved counts: StarsActive hides the
		// icons of levels with no stars, then StarCollectorManger gives earned icons the bright
		// sprite.
		StarsActive ();

		StarCollectorManger ();

		bg [0].SetActive (true);
		bg [1].SetActive (false);
		bg [2].SetActive (false);

		previousButton.SetActive (false);
		nextButton.SetActive (true);
		world1.SetActive (true);
		world2.SetActive (false);
		world3.SetActive (false);

		// Locks are cleared last, after the world 1 view is in place, from the finish flags saved
		// by the levels.
		LockManger ();

	}
	void Update()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
	}
	public void NextWorld()
	{
		AudioSource.PlayClipAtPoint (pickup, transform.position);

	
		// Example: from world 2, clicks becomes 3 and the last branch shows world 3 and hides
		// Next; any value above 3 is clamped back to 3.
		clicks++;

		if (clicks <= 1) {
			clicks = 1;
			world1.SetActive (true);
			world2.SetActive (false);
			world3.SetActive (false);
			previousButton.SetActive (false);
			heading.text = "WORLD 1";
			bg [0].SetActive (true);
			bg [1].SetActive (false);
			bg [2].SetActive (false);

		} else if (clicks == 2) {
			world1.SetActive (false);
			world2.SetActive (true);
			world3.SetActive (false);
			previousButton.SetActive (true);
			nextButton.SetActive (true);
			heading.text = "WORLD 2";
			bg [0].SetActive (false);
			bg [1].SetActive (true);
			bg [2].SetActive (false);
		} else if (clicks >= 3) {
			bg [0].SetActive (false);
			bg [1].SetActive (false);
			bg [2].SetActive (true);
			clicks = 3;
			world1.SetActive (false);
			world2.SetActive (false);
			world3.SetActive (true);
			previousButton.SetActive (true);
			nextButton.SetActive (false);
			heading.text = "WORLD 3";
		}

	}

	public void PreviousWorld()
	{
		AudioSource.PlayClipAtPoint (pickup, transform.position);



		// Example: from world 2, clicks becomes 1 and the first branch shows world 1 and hides
		// Previous; any value below 1 is clamped back to 1.
		clicks--;

		if (clicks <= 1) {
			clicks = 1;
			world1.SetActive (true);
			world2.SetActive (false);
			world3.SetActive (false);
			previousButton.SetActive (false);
			nextButton.SetActive (true);
			heading.text = "World 1";
			bg [0].SetActive (true);
			bg [1].SetActive (false);
			bg [2].SetActive (false);
		} else if (clicks == 2) {
			world1.SetActive (false);
			world2.SetActive (true);
			world3.SetActive (false);
			previousButton.SetActive (true);
			nextButton.SetActive (true);
			heading.text = "World 2";
			bg [0].SetActive (false);
			bg [1].SetActive (true);
			bg [2].SetActive (false);
		} else if (clicks >= 3) {
			clicks = 3;
			world1.SetActive (false);
			world2.SetActive (false);
			world3.SetActive (true);
			previousButton.SetActive (true);
			nextButton.SetActive (false);
			heading.text = "World 3";
		}


	}

	public void BackPress()
	{
		AudioSource.PlayClipAtPoint (pickup, transform.position);

		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// The first mission has no unlock check, so it always loads.
	/// </summary>
	public void World1Mission1()
	{
		AudioSource.PlayClipAtPoint (pickup, transform.position);
		loading.SetActive (true);
		// Scenes are loaded by name, so Level1 to Level15 and MainMenu must exist in the build
		// under exactly these names.
		Application.LoadLevel ("Level1");
	}
	public void World1Mission2()

	{
		// Loads Level2 only when key "Level1s" holds "Level1"; if the key is absent or holds
		// anything else, the tap does nothing, not even the sound. Each mission below follows this
		// pattern, checking the level before it.
		if ((PlayerPrefs.GetString ("Level1s")) == "Level1") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level2");
		}
	}
	public void World1Mission3()
	{
		if ((PlayerPrefs.GetString ("Level2s")) == "Level2") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			Application.LoadLevel ("Level3");
			loading.SetActive (true);
		}
	}
	public void World1Mission4()
	{
		if ((PlayerPrefs.GetString ("Level3s")) == "Level3") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level4");
		}
		}

	public void World1Mission5()
	{
		if ((PlayerPrefs.GetString ("Level4s")) == "Level4") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			Application.LoadLevel ("Level5");
			loading.SetActive (true);
		}
	}

	public void World2Mission1()
	{
		// Entering world 2 needs level 5, the last mission of world 1.
		if ((PlayerPrefs.GetString ("Level5s")) == "Level5") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			Application.LoadLevel ("Level6");
			loading.SetActive (true);
		}
	}
	public void World2Mission2()
	{
		if ((PlayerPrefs.GetString ("Level6s")) == "Level6") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level7");
		}
	}
	public void World2Mission3()
	{
		if ((PlayerPrefs.GetString ("Level7s")) == "Level7") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level8");
		}
	}
	public void World2Mission4()
	{
		if ((PlayerPrefs.GetString ("Level8s")) == "Level8") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level9");
		}
	}
	public void World2Mission5()
	{
		if ((PlayerPrefs.GetString ("Level9s")) == "Level9") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level10");
		}
	}

	public void World3Mission1()
	{
		// Entering world 3 needs level 10, the last mission of world 2.
		if ((PlayerPrefs.GetString ("Level10s")) == "Level10") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level11");
		}
	}
	public void World3Mission2()
	{
		if ((PlayerPrefs.GetString ("Level11s")) == "Level11") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level12");
		}
	}
	public void World3Mission3()
	{
		if ((PlayerPrefs.GetString ("Level12s")) == "Level12") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level13");
		}
	}
	public void World3Mission4()
	{
		if ((PlayerPrefs.GetString ("Level13s")) == "Level13") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level14");
		}
	}
	public void World3Mission5()
	{
		if ((PlayerPrefs.GetString ("Level14s")) == "Level14") 
		{
			AudioSource.PlayClipAtPoint (pickup, transform.position);
			loading.SetActive (true);
			Application.LoadLevel ("Level15");
		}
	}
	/// <summary>
	/// Runs once from Start, so a lock only disappears when this scene is loaded again after a
	/// level is finished. Level 15's finish flag is not read here, as no mission follows it.
	/// </summary>
	void LockManger()
	{
		if ((PlayerPrefs.GetString ("Level1s")) == "Level1") 
		{
			lockImage [0].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level2s")) == "Level2") 
		{
			lockImage [1].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level3s")) == "Level3") 
		{
			lockImage [2].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level4s")) == "Level4") 
		{
			lockImage [3].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level5s")) == "Level5") 
		{
			lockImage [4].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level6s")) == "Level6") 
		{
			lockImage [5].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level7s")) == "Level7") 
		{
			lockImage [6].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level8s")) == "Level8") 
		{
			lockImage [7].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level9s")) == "Level9") 
		{
			lockImage [8].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level10s")) == "Level10") 
		{
			lockImage [9].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level11s")) == "Level11") 
		{
			lockImage [10].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level12s")) == "Level12") 
		{
			lockImage [11].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level13s")) == "Level13") 
		{
			lockImage [12].SetActive (false);
		}
		if ((PlayerPrefs.GetString ("Level14s")) == "Level14") 
		{
			lockImage [13].SetActive (false);
		}

	}
	/// <summary>
	/// Worked example: if "Level3" holds 2, the loop runs for i = 0 and 1 and gives
	/// stars[2].levelStar[0] and [1] the bright sprite, leaving the third as set in the scene. A
	/// missing key reads as 0, so nothing changes for that level. The saved count must not exceed
	/// the number of icons in that level's levelStar.
	/// </summary>
	void StarCollectorManger()
	{
		for (int i = 0; i < PlayerPrefs.GetInt ("Level1"); i++) 
		{
			stars[0].levelStar[i].sprite = brightStar;
		}

		for (int i = 0; i < PlayerPrefs.GetInt ("Level2"); i++) 
		{
			stars[1].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level3"); i++) 
		{
			stars[2].levelStar[i].sprite = brightStar;
		}

		for (int i = 0; i < PlayerPrefs.GetInt ("Level4"); i++) 
		{
			stars[3].levelStar[i].sprite = brightStar;
		}

		for (int i = 0; i < PlayerPrefs.GetInt ("Level5"); i++) 
		{
			stars[4].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level6"); i++) 
		{
			stars[5].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level7"); i++) 
		{
			stars[6].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level8"); i++) 
		{
			stars[7].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level9"); i++) 
		{
			stars[8].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level10"); i++) 
		{
			stars[9].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level11"); i++) 
		{
			stars[10].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level12"); i++) 
		{
			stars[11].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level13"); i++) 
		{
			stars[12].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level14"); i++) 
		{
			stars[13].levelStar[i].sprite = brightStar;
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("Level15"); i++) 
		{
			stars[14].levelStar[i].sprite = brightStar;
		}
	}
	/// <summary>
	/// For each of the three icon slots, every level whose saved star count is 0, or which has no
	/// saved count, gets that icon disabled, so an unplayed level shows no star icons at all.
	/// </summary>
	void StarsActive()
	{
		for (int i = 0; i < 3; i++) 
		{
			if (PlayerPrefs.GetInt ("Level1") == 0) 
			{
				stars [0].levelStar [i].enabled = false;

			}
			if (PlayerPrefs.GetInt ("Level2") == 0) 
			{
				stars [1].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level3") == 0) 
			{
				stars [2].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level4") == 0) 
			{
				stars [3].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level5") == 0) 
			{
				stars [4].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level6") == 0) 
			{
				stars [5].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level7") == 0) 
			{
				stars [6].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level8") == 0) 
			{
				stars [7].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level9") == 0) 
			{
				stars [8].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level10") == 0) 
			{
				stars [9].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level11") == 0) 
			{
				stars [10].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level12") == 0) 
			{
				stars [11].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level13") == 0) 
			{
				stars [12].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level14") == 0) 
			{
				stars [13].levelStar [i].enabled = false;
			}
			if (PlayerPrefs.GetInt ("Level15") == 0) 
			{
				stars [14].levelStar [i].enabled = false;
			}
		}
	}


	/// <summary>
	/// A coroutine: it checks the interstitial ad's availability once per frame, yielding null
	/// between checks, and shows the ad as soon as one is available. It only runs when started with
	/// StartCoroutine, and it keeps waiting until an ad appears, the coroutine is stopped or the
	/// object is destroyed.
	/// </summary>
	private IEnumerator ShowAdWhenReady() {
		
		while( !Heyzap.HZInterstitialAd.IsAvailable() ) {
			yield return null;
		}
		
		Heyzap.HZInterstitialAd.Show();
	}

}
