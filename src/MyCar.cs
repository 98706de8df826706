/*
 * Runs the player car's crash count and direction arrows. Each hit on a "hurdle" or "SHurdle"
 * collider costs one try and hides one try icon. When tries reach zero, Update calls
 * gameControlObject.GameOver("Crash") once, with showAds as a one-time latch. Start blinks the
 * straight arrow. Points objects set the right, left and straight flags through RArrows, LArrows
 * and SArrows. Entering a "points" trigger makes BlinkController switch blinking to the flagged
 * arrow, and entering "parking" stops all blinking.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyCar : MonoBehaviour
{

    public static bool isGameOver;

    public int gameIcon;
    public AudioClip crashSound;
    public AudioClip checkSound;
    public GameObject rightArrow;
    public GameObject leftArrow;
    public GameObject straightArrow;
    public bool right;
    public bool left;
    public bool straight;
    public GameObject[] gameTryIcons;
    /// <summary>
    /// Index into gameTryIcons that moves up by one for each counted hit, so icons are hidden in
    /// array order starting at 0.
    /// </summary>
    private int counterTry = 0;
    public int gameTry = 3;
    public GameController gameControlObject;
    /// <summary>
    /// Latch that makes sure GameOver is sent only once: after it is set, Update skips the call on
    /// every later frame.
    /// </summary>
    public bool showAds;

    void Start()
    {

        // A zero delay and a 0.5s repeat toggle the straight arrow at once and then every half
        // second, so one full on/off blink takes 1s.
        InvokeRepeating("StraightArrow", 0, 0.5f);
    }


    void Update()
    {

        // Testing <= 0 rather than == 0 also catches a negative value set from outside, which is
        // then clamped to 0.
        if (gameTry <= 0)
        {
            gameTry = 0;
            if (!showAds)
            {
                gameControlObject.GameOver("Crash");
                showAds = true;

            }
        }




    }

    void OnCollisionEnter(Collision other)
    {

        if (other.transform.tag == "hurdle" || other.transform.tag == "SHurdle")
        {

            // Hits after the tries run out play no sound and hide no icon. With gameTry 3, three
            // hits hide icons 0, 1 and 2 and leave counterTry at 3.
            if (gameTry > 0)
            {
                GetComponent<AudioSource>().PlayOneShot(crashSound);
                gameTry--;
                gameTryIcons[counterTry].SetActive(false);
                counterTry++;
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "points")
        {

            GetComponent<AudioSource>().PlayOneShot(checkSound);

            BlinkController();
        }
        if (other.tag == "parking")
        {

            // With no arguments, CancelInvoke stops every repeating arrow toggle on this
            // component; the arrows are then hidden so none is left visible mid-blink.
            CancelInvoke();
            straightArrow.SetActive(false);
            leftArrow.SetActive(false);
            rightArrow.SetActive(false);
        }
    }

    /// <summary>
    /// The method is called by name through InvokeRepeating strings, so renaming it breaks those
    /// calls silently; the same holds for LeftArrow and StraightArrow.
    /// </summary>
    void RightArrow()
    {
        if (rightArrow.activeSelf)
        {
            rightArrow.SetActive(false);
        }
        else
        {
            rightArrow.SetActive(true);
        }
    }
    void LeftArrow()
    {
        if (leftArrow.activeSelf)
        {
            leftArrow.SetActive(false);
        }
        else
        {
            leftArrow.SetActive(true);
        }
    }
    void StraightArrow()
    {
        if (straightArrow.activeSelf)
        {
            straightArrow.SetActive(false);
        }
        else
        {
            straightArrow.SetActive(true);
        }
    }
    /// <summary>
    /// Restarting the chosen arrow's invoke resets its 0.5s phase, and cancelling and hiding the
    /// others leaves one arrow blinking. Each flag is cleared after use. If several flags are true,
    /// the later blocks win: right and straight together end with only straight blinking.
    /// </summary>
    void BlinkController()
    {
        if (right)
        {

            CancelInvoke("RightArrow");
            InvokeRepeating("RightArrow", 0, 0.5f);
            CancelInvoke("LeftArrow");
            CancelInvoke("StraightArrow");
            straightArrow.SetActive(false);
            leftArrow.SetActive(false);
            right = false;
        }
        if (left)
        {
            CancelInvoke("LeftArrow");
            InvokeRepeating("LeftArrow", 0, 0.5f);
            CancelInvoke("RightArrow");
            CancelInvoke("StraightArrow");
            straightArrow.SetActive(false);
            rightArrow.SetActive(false);
            left = false;

        }
        if (straight)
        {

            CancelInvoke("StraightArrow");
            InvokeRepeating("StraightArrow", 0, 0.5f);
            CancelInvoke("RightArrow");
            CancelInvoke("LeftArrow");
            rightArrow.SetActive(false);
            leftArrow.SetActive(false);
            straight = false;
        }
    }
    /// <summary>
    /// RArrows, LArrows and SArrows receive the SendMessage calls from Points, matched by method
    /// name.
    /// </summary>
    void RArrows(bool rArrow)
    {

        right = rArrow;

    }
    void LArrows(bool lArrow)
    {
        left = lArrow;
    }
    void SArrows(bool sArrow)
    {
        straight = sArrow;
    }
}
