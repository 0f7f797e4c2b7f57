using UnityEngine;
using UnityEngine.SceneManagement;

using ORKFramework;

/// <summary>
/// Current version must be used as a substitute for everywhere that a Unity.SceneManagement.SceneManager.LoadScene() would appear in an ORK_Scene.
/// This will allow ORK games to work properly with the ORK_Loader prefab.
/// </summary>
public static class LoadWrapper {
    public static void LoadScene(string sceneName, LoadSceneMode mode){

        if(sceneName == "Battle Scene"){ //scenes that need to be loaded with SceneManager because the ORK loader saves the game for some reason
            SceneManager.LoadScene(sceneName, mode);
            
        }else if(sceneName == "MazeScene1"){
            SceneManager.LoadScene(sceneName, mode);
            
        } else if(sceneName.Contains("LD44")){
            SceneManager.LoadScene(sceneName, mode);

        } else if (sceneName == "Airship_Scene"){
            SceneManager.LoadScene(sceneName, mode);
            
        } else if (sceneName == "Afterlife"){
            SceneManager.LoadScene(sceneName, mode);
        
        }else if (GameObject.Find("BrirotraLoader")){ //if loader object exists then use it to load scene

            NordeNex.BrirotraLoader ORK_Loader = GameObject.Find("BrirotraLoader").GetComponent<NordeNex.BrirotraLoader>();
            ORK_Loader.LoadSceneByName(sceneName);

        } else { //if not, just use regular scene loader
                
            SceneManager.LoadScene(sceneName, mode);

        }

    }
}
