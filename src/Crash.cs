/*
 * Holds a shared static isGameOver flag: true while a Player-tagged collider stays in this
 * trigger, false once it leaves.
 */
using UnityEngine;

public class Crash : MonoBehaviour 
{
	public static bool isGameOver;

	void OnTriggerStay(Collider other) 
	{
		if(other.tag == "Player")
		{
			isGameOver = true;
		}
	}
	
	void OnTriggerExit(Collider other) 
	{
		if(other.tag == "Player")
		{
			isGameOver = false;
		}
	}
}
