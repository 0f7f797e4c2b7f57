/*
 * Loading-screen helper: CallMe loads the scene named in the static sceneToLoad asynchronously and
 * mirrors the load progress on a filled UI image. Awake publishes the instance through myInstance
 * so that other code can call it; sceneToLoad must be set before CallMe.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class MasonLoadSceneScript : MonoBehaviour {
    public static string sceneToLoad;
    public static MasonLoadSceneScript myInstance;
    [SerializeField]
    private Image progressBar;
    private void Awake()
    {
        // The instance that wakes last is the one kept.
        myInstance = this;     
    }

   private IEnumerator LoadAsyncOperation(string mySceneToLoad) {
       AsyncOperation gameLevel = SceneManager.LoadSceneAsync(mySceneToLoad);
 
       // Progress runs from 0 to 1, matching Image.fillAmount, and the bar is updated once per
       // frame until the load finishes.
       while (gameLevel.progress < 1) {         
		progressBar.fillAmount = gameLevel.progress;
          	yield return new WaitForEndOfFrame();
           
       }
 
       yield return new WaitForEndOfFrame();
   }
    
	public void CallMe () {
	StartCoroutine (LoadAsyncOperation(sceneToLoad));
	}
}
