/*
 * Spawns track zones ahead of the player: once the player's z comes within two zone lengths of the
 * next spawn point, it picks a prefab by the saved GameMode, places it there and advances the
 * spawn point by one length. Easy and unknown modes draw from the first eight prefabs, Medium from
 * thirteen, Hard and Extreme from all, and only Extreme may turn a zone around.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{
    public GameObject[] Zone;
    GameObject Player;
    public float OriginalGenPosition;
    public float NewGenPosition;
    public int ZoneNumber;
    public int RandID;
    public bool GenRotator;
    public string Mode;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        Mode = PlayerPrefs.GetString("GameMode");
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with OriginalGenPosition 100 and NewGenPosition 300, a zone spawns when the
        // player passes z 100, then the threshold moves to 200; at most one zone spawns per frame.
        if ((Player.transform.position.z >= NewGenPosition - (OriginalGenPosition * 2)))
        {
            if (Mode == "Easy")
            {
                GenRotator = false;
                // Integer Random.Range excludes its upper bound, so this yields 0 to 7.
                ZoneNumber = Random.Range(0, 8);
            }
            else if (Mode == "Medium")
            {
                GenRotator = false;
                ZoneNumber = Random.Range(0, 13);
            }
            else if (Mode == "Hard")
            {
                GenRotator = false;
                ZoneNumber = Random.Range(0, Zone.Length);
            }
            else if (Mode == "Extreme")
            {
                GenRotator = true;
                ZoneNumber = Random.Range(0, Zone.Length);
            }
            else
            {
                Mode = "Default";
                  ZoneNumber = Random.Range(0, 8);
            }
            // Yields 0 or 1, so in Extreme half the zones face backward.
            RandID = Random.Range(0, 2);
            GenerateZone();
        }
    }

    public void GenerateZone()
    {

        if (RandID == 1 && GenRotator == true)
        {
            Instantiate(Zone[ZoneNumber], new Vector3(transform.position.x, transform.position.y, NewGenPosition), Quaternion.Euler(0f, 180f, 0f));
        }
        else
        {
            Instantiate(Zone[ZoneNumber], new Vector3(transform.position.x, transform.position.y, NewGenPosition), transform.rotation);
        }
        NewGenPosition = NewGenPosition + OriginalGenPosition;
    }
}
