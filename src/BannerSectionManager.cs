using UnityEngine;

public class BannerSectionManager : MonoBehaviour
{
    // Storing The Distance in it
    public string BannerSectionName;
    /// <summary>
    /// GetFloat returns 0 for a missing key, so an unset section shows the black banner.
    /// </summary>
    float GoldYes;
    // Storing the gameobject
    public GameObject BannerBlack;
    public GameObject BannerGold;
    // Start is called before the first frame update
    void Start()
    {
        //Storing Get Float
        GoldYes = PlayerPrefs.GetFloat(BannerSectionName);

        // Checking if the stored value is 5 to show the gold banner
        if(GoldYes == 5)
        {
            // Only an exact stored value of 5 counts as gold.
            BannerGold.SetActive(true);
            BannerBlack.SetActive(false);
        }
        else
        {
            BannerGold.SetActive(false);
            BannerBlack.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
