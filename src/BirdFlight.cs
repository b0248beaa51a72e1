using UnityEngine;

/// <summary>
/// Force is added every frame while the bird is alive, so it keeps speeding up along its right
/// axis.
/// </summary>
public class BirdFlight : MonoBehaviour
{
    //Bird Movement
    public float speed;
    public Rigidbody rb;

    /// <summary>
    /// Start overwrites this with 20, so the inspector value is never used.
    /// </summary>
    public float DestroyTime;
    // Start is called before the first frame update
    void Start()
    {
        // Storing The Rgibody component
        rb = GetComponent<Rigidbody>();
        //Assigning the destroy time 20
        DestroyTime = 20f;
    }

    // Update is called once per frame
    void Update()
    {
        //Checking if DestroyTime is <= 0
        if (DestroyTime <= 0)
        {
            // Destroying the Bird
            DestroyBird();
        }
        else {
            // Keep Decreasing The DestroyTime
            DestroyTime -= 1 * Time.smoothDeltaTime;

            //Bird Moving Right
            rb.AddForce(transform.right * speed);
        }

    }


    // Function to destroy the bird
    public void DestroyBird()
    {
        Destroy(gameObject);
    }
}
