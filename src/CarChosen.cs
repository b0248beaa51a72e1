using UnityEngine;

/// <summary>
/// SelectedCar is 1-based, so 2 spawns Cars[1]. A missing key reads 0 and, like any value outside 1
/// to Cars.Length, spawns Cars[0]. Spawning in Awake places the car before any Start runs.
/// </summary>
public class CarChosen : MonoBehaviour
{

    //Selecting the Car
    public int SelectedCar;
    public GameObject[] Cars;

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        //Getting the Playerpref Key
        SelectedCar = PlayerPrefs.GetInt("SelectedCar");

        //Checking if Selected Car is out of the Cars range
        if (SelectedCar > Cars.Length || SelectedCar < 1)
        {
            //Instantiating the Ist Car of Cars
            Instantiate(Cars[0], transform.position, transform.rotation);
        }
        else
        {
            //Instantiating the Chosen Car
            Instantiate(Cars[SelectedCar -1 ], transform.position, transform.rotation);
        }
        
    }
}
