using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The Player object is looked up once in Start and must carry a CarController for boosting.
/// </summary>
public class ControlRef : MonoBehaviour
{
    //Getting the Cars Reference
    private GameObject PlayerObject;
    // Start is called before the first frame update
    void Start()
    {
        //Getting the Players Car Reference
        PlayerObject = GameObject.FindGameObjectWithTag("Player");
    }


    // Building a Boost Controls Button
    public void BoostReference()
    {
        //Getting the Carcontroller
        PlayerObject.GetComponent<CarController>().Boost();
    }
}
