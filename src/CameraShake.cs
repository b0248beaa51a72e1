using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CamShake must be run with StartCoroutine. Each frame it offsets local x and y by up to Magnitude
/// either way, keeps z, and restores the start position after Duration seconds. For example, 0.05 s
/// at 60 fps is about three frames.
/// </summary>
public class CameraShake : MonoBehaviour
{
    //Camera Shaker
    public IEnumerator CamShake(float Duration, float Magnitude)
    {

        //Storing Cameras OriginalPostion
        Vector3 OriginalPostion = transform.localPosition;

        //Assigning elapsed
        float elapsed = 0f;

        //Checking if elapsed is < total time
        while (elapsed < Duration)
        {
            //Shaking Cameras X
            float x = Random.Range(-1f, 1f) * Magnitude;

            //Shaking Cameras Y
            float y = Random.Range(-1f, 1f) * Magnitude;

            //Moving Camera to Original Postion with Shaking
            transform.localPosition = new Vector3(OriginalPostion.x + x, OriginalPostion.y + y, OriginalPostion.z);

            //Increasing the elapsed Seconds
            elapsed += Time.deltaTime;

            //Waiting For One Frame
            yield return null;
        }
        //Moving Camera back to Original Postion

        transform.localPosition = OriginalPostion;
    }
}
