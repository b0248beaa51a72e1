using UnityEngine;

/// <summary>
/// Only holds the Cars array; Start and Update are empty.
/// </summary>
public class CarManager : MonoBehaviour
{
    //Storing Cars
    public GameObject[] Cars;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
