/*
 * When the player enters, this checkpoint hides itself, activates nextObject, and sends its three
 * direction flags to the object named "Car" for MyCar to read.
 */
using UnityEngine;

public class Points : MonoBehaviour
{
    public GameObject nextObject;



    public bool right;

    public bool left;

    public bool straight;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            this.gameObject.SetActive(false);
            nextObject.SetActive(true);
            GameObject.Find("Car").SendMessage("RArrows", right);
            GameObject.Find("Car").SendMessage("LArrows", left);
            GameObject.Find("Car").SendMessage("SArrows", straight);
        }
    }
}
