/*
 * Launches a rock upward: for its first second it sets velocity to transform.up times a random
 * speed, then physics alone moves it, and after twenty seconds it destroys itself.
 */
using UnityEngine;

public class LavaRock : MonoBehaviour
{
    public float speed;
    public Rigidbody rb;
    public float DestroyTime;
    public float ForceTime;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        DestroyTime = 20f;
        // Integer Random.Range excludes the maximum, so ForceTime is always 1 and speed falls
        // between 50 and 99.
        ForceTime = Random.Range(1, 2);
        speed = Random.Range(50, 100);
    }

    // Update is called once per frame
    void Update()
    {
        if (DestroyTime <= 0)
        {
            Destroy();
        }
        else
        {
            DestroyTime -= 1 * Time.smoothDeltaTime;

            if(ForceTime >0){
                rb.velocity = transform.up * speed;
                ForceTime -= 1 * Time.smoothDeltaTime;
                }
        }

    }
public void Destroy()
    {
        Destroy(gameObject);
    }

    
}
