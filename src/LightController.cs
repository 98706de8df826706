using UnityEngine;

public class LightController : MonoBehaviour
{
	public GameObject [] myLights;
	
	// Use this for initialization
	void Start () 
	{
		// Runs every half second from the start, so each light blinks at one second per full
		// on-off cycle.
		InvokeRepeating ("LightControl",0f,0.5f);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void LightControl()
	{
		// Each light flips its own state, so lights that start in different states alternate.
		for(int i =0; i < myLights.Length; i++)
		{
			if(myLights[i].activeSelf)
			{
				myLights[i].SetActive(false);
			}
			else
			{
				myLights[i].SetActive(true);
			}
		}

	}
}
