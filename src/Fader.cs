using TMPro;
using UnityEngine;

/// <summary>
/// Hides its object after 1.5 seconds and resets the timer, so reactivating it shows it for another
/// 1.5 seconds. Start overrides the inspector value.
/// </summary>
public class Fader : MonoBehaviour
{

    //Storing FadeDelay Timer
    public float FadeDelay;
    // Start is called before the first frame update
    void Start()
    {
        //Assigning FadeDelay as 1.5f
        FadeDelay = 1.5f; 
        
    }

    // Update is called once per frame
    void Update()
    {
        // Checking if Fade Delay is <=0
        if(FadeDelay <= 0)
        {
            //Deactivating the game object
            gameObject.SetActive(false);

            // FadeDElay is 1.5
            FadeDelay = 1.5f;
        }

        //Checking if Fade delay is greater than 0
        if(FadeDelay > 0)
        {
            //Next Second Delay as 1.5 is Decreased to 1.4
            FadeDelay -= 1f *  Time.deltaTime;
        }
    }
}
