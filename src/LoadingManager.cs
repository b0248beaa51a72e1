/*
 * Shows a loading screen while a scene loads asynchronously, updating a percentage label and
 * slider every frame until the load finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using TMPro;
public class LoadingManager : MonoBehaviour
{


    public TextMeshProUGUI LoadProgressText;
    public GameObject LoadingScreen;
    public Slider LoadSlider;
    public void LoadLevel(int SceneIndex)
    {
        StartCoroutine(LoadingAsync(SceneIndex));
    }
    IEnumerator LoadingAsync(int SceneIndex)
    {
        AsyncOperation LoadingOp = SceneManager.LoadSceneAsync(SceneIndex);
        LoadingScreen.SetActive(true);
        while (!LoadingOp.isDone)
        {
            // LoadSceneAsync progress stops at 0.9 until the scene activates, so dividing by 0.9
            // maps that to 100%; 0.45 shows 50%.
            float LoadProgress = Mathf.Clamp01(LoadingOp.progress / 0.9f);
            LoadProgressText.text = LoadProgress * 100f + "%";
            LoadSlider.value = LoadProgress;


            yield return null;
        }

    }
}
