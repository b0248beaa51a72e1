using UnityEngine;

public class LoadingTips : MonoBehaviour
{
    public GameObject[] Tips;
    int TipActiveNumber;
    //Show Random tip on loading screen
    private void Awake()
    {
        // Integer Random.Range excludes the top, so any tip index can come up; an empty Tips array
        // would throw.
        TipActiveNumber = Random.Range(0, Tips.Length);
        Tips[TipActiveNumber].SetActive(true);
    }
}
