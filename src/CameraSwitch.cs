using UnityEngine;

public class CameraSwitch : MonoBehaviour
{
    //Main And Chase Cameras
    public Camera MainCamera;
    public Camera ChaseCam;

    //Camera Switcher Loop
    public bool ChaseLoop;
    /// <summary>
    /// Both tagged cameras must exist and be active when Awake runs, or these lookups throw.
    /// </summary>
    private void Awake()
    {
        //Grabing a reference to the cameras with the give tag
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        ChaseCam = GameObject.FindGameObjectWithTag("ChaseCamera").GetComponent<Camera>();
        //Assigning ChaseLoop to False
        ChaseLoop = false;
    }


    /// <summary>
    /// Each CameraSwitch trigger toggles between the cameras. ChaseLoop records which one is
    /// active, so the first trigger always selects the chase camera.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Checking if our player entered the colider for switching camera
        if(other.gameObject.CompareTag("CameraSwitch"))
        {
            // Checking Condition ChaseLoop is true then switching the camera to MainCamera
            if (ChaseLoop == true)
            {
                //Enabling Main Cam
                MainCamera.enabled = true;

                //Disabling Chase Cam
                ChaseCam.enabled = false;

                ChaseLoop = false;

            }
            else
            {
                //Disabling Main Cam 
                MainCamera.enabled = false;

                //Enabling Chase Cam
                ChaseCam.enabled = true;

                ChaseLoop = true;
            }
        }
    }
}
