using UnityEngine;

/// <summary>
/// The on-screen steering wheel. It turns about its z axis as the horizontal input says, and
/// stands still while isPaused is set.
/// </summary>
public class Rotation : MonoBehaviour 
{
	public static bool isPaused;

	// Update is called once per frame
	void Update () 
	{
		if(!isPaused)
		{
			transform.rotation = Quaternion.AngleAxis(-Input.GetAxis("Horizontal") * 90f, new Vector3(0, 0, 1));
		}
	}
}
