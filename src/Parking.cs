/*
 * Shows a slider while a "Player"-tagged object stays inside this trigger and fills it every
 * frame; when the player leaves, the slider is hidden and reset to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parking : MonoBehaviour
{
    public Slider parkTime;

    public GameObject parkSlider;

    bool isPark;
    // Use this for initialization
    void Start()
    {

        parkSlider.SetActive(false);
        isPark = false;
        parkTime.value = 0;


    }

    // Update is called once per frame
    void Update()
    {
        if (isPark)
        {

            parkSlider.SetActive(true);
            // Adds 0.05 per frame with no Time.deltaTime scaling, so a slider with maximum 1 fills
            // in 20 frames; Slider clamps the value at its maximum.
            parkTime.value += 0.05f;
        }
        else if (!isPark)
        {
            parkSlider.SetActive(false);
            parkTime.value = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            isPark = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {

            isPark = false;
        }
    }
}
