using UnityEngine;

public class Cmaera : MonoBehaviour 
{
	public Transform target;

	void Start ()
	{
		// Aims the camera only once, so it does not follow target if it moves later.
		transform.LookAt(target);	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
