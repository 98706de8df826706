/*
 * Steers a NavMeshAgent toward target at start, then sets its destination to target or target1
 * when it enters a trigger tagged point1 or point2.
 */
using UnityEngine;

public class CharacterMover : MonoBehaviour
{
	public UnityEngine.NavMeshAgent myCharacter;
	public Transform target,target1;

	// Use this for initialization
	void Start ()
	{
		myCharacter.SetDestination (target.position);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	private void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "point1")
		{
			Debug.Log("point1");
			myCharacter.SetDestination (target.position);
		}

		if(other.tag == "point2")
		{
			Debug.Log("point2");
			myCharacter.SetDestination (target1.position);
		}
	}
}
