using UnityEngine;

/// <summary>
/// The level timer. It counts the seconds down while the level runs and sets timeUp at 0; once
/// the level is finished it stops counting.
/// </summary>
public class MyTime : MonoBehaviour 
{
	public bool timeUp;
	public bool isFinishedLevel;
	public float seconds;

	// Update is called once per frame
	void Update () 
	{
		// Time.deltaTime is 0 while the game is paused, so a pause holds the timer.
		if(!isFinishedLevel && !timeUp)
		{
			seconds -= Time.deltaTime;
			if(seconds <= 0)
			{
				seconds = 0;
				timeUp = true;
			}
		}
	}
}
