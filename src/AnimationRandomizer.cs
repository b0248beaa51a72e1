using UnityEngine;

/// <summary>
/// Keeps the Animator off until AniRand seconds pass. For example, AniRand 2 starts the animation
/// about two seconds in, and zero or less starts it on the first frame.
/// </summary>
public class AnimationRandomizer : MonoBehaviour
{
    //Animation Friend Gameobject
    private Animator AnimationChild;

    //Animation Randomizer
    public float AniRand;
    // Start is called before the first frame update
    void Start()
    {
        //Storing the animator component
        AnimationChild = GetComponent<Animator>();

        //Disabling the animator
        AnimationChild.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        //Checking if Animation Randomizer is 0
        if (AniRand <= 0)
        {

            // Enabling the animator
            AnimationChild.enabled = true;
        }
        else
        {
            // Keep decreasing the time per second
            AniRand -= 1 * Time.deltaTime;
        }
    }
}
