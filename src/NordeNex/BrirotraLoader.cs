using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace NordeNex
{
    /// <summary>
    /// BrirotraLoader handles asynchronously loading a new scene while playing
    /// a user specified loading screen animation. The user specified scene build
    /// index will asynchronously load in the background while the BrirotraLoader prefab
    /// displays a progress bar or loading screen animation over the entire Screen.
    /// </summary>
    public class BrirotraLoader : MonoBehaviour
    {
        [Header("Setup")]
        [Tooltip("The time it takes to fade in the loading screen on top of the current scene.")]
        public float fadeInDuration = 1f;

        [Tooltip("The time it takes to fade out the loading screen once the next scene is loaded.")]
        public float fadeOutDuration = 0.5f;

        [Tooltip("If enabled, the Audio will be faded out to 0, and then back in to its previous value once the next scene is loaded.")]
        public bool fadeAudio = false;

        [Header("Internal")]
        public CanvasGroup loadingScreenCanvasGroup;
        public Image fillImage;

        private bool inUse = false;
        private Image myImage;

        public Sprite[] logoSprites;
        private float spriteCounterFloat;
        private int spriteCounter;
        private int spriteCounterLimit=11;
        private int spriteCycles;

        private static float steps = 60f;
        private static float deltaTime = 1f / steps;
        private static float topOffFillImageDuration = 2f;

        private void Awake()
        {
            gameObject.name = "BrirotraLoader";
            
            myImage = transform.Find("LoadingScreenLogo").GetComponent<Image>();
            HideLoadingScreen();
        }

        /// <summary>
        /// Loads a scene, blocks input, and fades to the new scene. Matching DontDestroyOnLoad
        /// game objects will not be removed and will carry over into the new scene.  Non-Matching game
        /// objects will be cleaned up as usual, so if your new scene requires a specific game object 
        /// that is not specified in another scene, make sure to add it as a DontDestroyOnLoad game object.
        /// </summary>
        /// <param name="sceneName">Scene name of scene to load.</param>
        public void LoadSceneByName(string sceneName)
        {
            LoadSceneInternal(sceneName, null);
        }

        /// <summary>
        /// Loads a scene, blocks input, and fades to the new scene. Matching DontDestroyOnLoad
        /// game objects will not be removed and will carry over into the new scene.  Non-Matching game
        /// objects will be cleaned up as usual, so if your new scene requires a specific game object 
        /// that is not specified in another scene, make sure to add it as a DontDestroyOnLoad game object.
        /// </summary>
        /// <param name="sceneBuildIndex">Build index of scene to load.</param>
        public void LoadSceneByBuildIndex(int sceneBuildIndex)
        {
            LoadSceneInternal(null, sceneBuildIndex);
        }

        private void LoadSceneInternal(string sceneName, int? sceneBuildIndex)
        {
            if (!inUse)
            {
                inUse = true;
                gameObject.SetActive(true);
                HideLoadingScreen();
                StartCoroutine(LoadSceneCoroutine(sceneName, sceneBuildIndex));
            }
            else
            {
                Debug.LogWarning("BrirotraLoader is already in use. Preventing second LoadScene attempt.");
            }
        }

        private void HideLoadingScreen()
        {

            if (loadingScreenCanvasGroup != null)
            {
                loadingScreenCanvasGroup.alpha = 0;
                loadingScreenCanvasGroup.interactable = false;
                loadingScreenCanvasGroup.blocksRaycasts = false;
            }

            if (fillImage != null)
            {
                fillImage.fillAmount = 0f;
            }
        }

        private IEnumerator SpriteAnimatorRoutine()
        {
            while (spriteCycles<100)
            {
                if (spriteCounter < logoSprites.Length)
                {
                    myImage.sprite = logoSprites[spriteCounter];
                }

                spriteCounterFloat += 0.4f;
                spriteCounter = Mathf.RoundToInt(spriteCounterFloat);
                if (spriteCounter >= spriteCounterLimit)
                {
                    spriteCycles += 1;
                    spriteCounter = 0;
                    spriteCounterFloat = 0f;
                }
                yield return new WaitForSeconds(deltaTime);
            }
            yield return null;
        }

        private IEnumerator LoadSceneCoroutine(string sceneName, int? sceneBuildIndex)
        {
            //start coroutine to animate logo sprites
            StartCoroutine(SpriteAnimatorRoutine());
            yield return StartCoroutine(CanvasGroupFadeCoroutine(loadingScreenCanvasGroup, fadeInDuration, true));
            DontDestroyOnLoad(gameObject);

            AsyncOperation loadSceneOperation = null;
            string sceneLoadMessage = string.Empty;

            if (sceneBuildIndex.HasValue)
            {
                sceneLoadMessage = string.Format("Scene build index \"{0}\"", sceneBuildIndex);
                loadSceneOperation = SceneManager.LoadSceneAsync(sceneBuildIndex.Value);
            }
            else
            {
                sceneLoadMessage = string.Format("Scene name \"{0}\"", sceneName);
                loadSceneOperation = SceneManager.LoadSceneAsync(sceneName);
            }

            if (loadSceneOperation == null)
            {
                Debug.LogError(string.Format("BrirotraLoader: {0} does not exist in the build. Please verify it has been added in the File->BuildSettings menu.", sceneLoadMessage));
                HideLoadingScreen();
                inUse = false;
            }
            else
            {
                while (!loadSceneOperation.isDone)
                {
                 
                    yield return new WaitForSeconds(deltaTime);
                }
                Destroy(gameObject);
            }

        }

        private static IEnumerator CanvasGroupFadeCoroutine(CanvasGroup canvasGroup, float duration, bool fadeIn)
        {
            if (canvasGroup != null)
            {
                float targetAlpha = fadeIn ? 1 : 0;

                if (canvasGroup == null || Mathf.Approximately(canvasGroup.alpha, targetAlpha))
                {
                    yield return new WaitForSeconds(0f);
                }
                else
                {
                    // Prevent interactions to canvasGroup while fading.
                    canvasGroup.interactable = fadeIn;
                    canvasGroup.blocksRaycasts = fadeIn;

                    float totalSteps = duration * 30f;
                    float alphaDistance = Mathf.Abs(targetAlpha - canvasGroup.alpha);
                    float deltaAlpha = alphaDistance / totalSteps;

                    while (!Mathf.Approximately(canvasGroup.alpha, targetAlpha))
                    {
                        if (fadeIn)
                        {
                            canvasGroup.alpha = Mathf.Min(targetAlpha, canvasGroup.alpha + deltaAlpha);
                        }
                        else
                        {
                            canvasGroup.alpha = Mathf.Max(targetAlpha, canvasGroup.alpha - deltaAlpha);
                        }

                        if (!Mathf.Approximately(canvasGroup.alpha, targetAlpha))
                        {
                            yield return new WaitForSeconds(deltaTime);
                        }
                    }
                }
            }
        }
    }
}
