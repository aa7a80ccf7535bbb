/*
 * Waits LoadingTime seconds after Start, then loads the scene whose build index is
 * NextSceneNumber.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class startSceneScript : MonoBehaviour
{
    public int NextSceneNumber;
    public float LoadingTime;
	void Start ()
    {
        StartCoroutine(showNextScene());
    }
   IEnumerator showNextScene()
    {
        // WaitForSeconds counts scaled time, so a time scale of zero stalls the load.
        yield return new WaitForSeconds(LoadingTime);
        SceneManager.LoadScene(NextSceneNumber);
    }
    void Update ()
    {
		
	}
}
