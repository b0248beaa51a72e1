using UnityEngine;

public class Rotater : MonoBehaviour
{
    public float RotateSpeedX;
    public float RotateSpeedY;
    public float RotateSpeedZ;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speeds are in degrees per second on each axis.
        transform.Rotate(RotateSpeedX * Time.smoothDeltaTime, RotateSpeedY * Time.smoothDeltaTime, RotateSpeedZ * Time.smoothDeltaTime);
    }
}
