/*
 * Loads the scene named in SceneName in the background on start, fills loadingBar with its
 * progress and lets the scene activate once the bar is full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour {

    public Image loadingBar;
    public string SceneName;
    private int loadingNumber;
    // Use this for initialization
    void Start () {
        StartCoroutine(LoadScene());
	}
	
    IEnumerator LoadScene() {
        yield return null;
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(SceneName);
        

        asyncOperation.allowSceneActivation = false;
        while (!asyncOperation.isDone) {
            loadingNumber = System.Convert.ToInt32(asyncOperation.progress * 100);
            // Progress stops at 0.9 while activation is held back, so adding 0.1 brings the fill
            // to about 1 and lets the check below release the scene.
            loadingBar.fillAmount = asyncOperation.progress + 0.1f;
            if (loadingBar.fillAmount >= 1)
            {
                asyncOperation.allowSceneActivation = true;
            }
            yield return null;
        }
    }
    void Update () {
	}
}
