using UnityEngine;

/// <summary>
/// Random.Range with ints excludes the maximum, so EventIndicator is 1 to 4 and the event object
/// appears in one start out of four.
/// </summary>
public class EventRandomizer : MonoBehaviour
{
    // Assigning Event Randomizer as Float
    public float EventIndicator;
    //Grabing The Event Object for Flying Birds
    public GameObject EventObject;
    // Start is called before the first frame update
    void Start()
    {
        //Disabling the object
        EventObject.SetActive(false);

        //Assigning EventIndicator as Random Range from 1 - 4
        EventIndicator = Random.Range(1, 5);

        // Checking if Event Indicator is 3
        if (EventIndicator == 3)
        {
            //  Calling Event Enabler Function
            EventEnabler();
        }
    }

    //Custom Function to Enable Event Objects if EventIndicator Matches 3
    public void EventEnabler()
    {
        // Enabling Event Object
        EventObject.SetActive(true);
    }
}
