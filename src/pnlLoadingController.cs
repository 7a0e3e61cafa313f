using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Shows a progress panel while a scene loads asynchronously.
/// </summary>
public class pnlLoadingController : MonoBehaviour {
    public Slider TheLoadingSlider;
    // Unity method that is called by an active GameObject on the first frame after the GameObject becomes active.
    void Start() {

    }

    // Unity method is called once per frame, after other MonoBehaviours have processed their Update methods.
    void Update() {

    }



    public void LoadingNewScene(string SceneName) {
        // The GameObject must be active before StartCoroutine, since an inactive object cannot
        // start coroutines.
        this.gameObject.SetActive(true);
        StartCoroutine(LoadLevelAsync(SceneName));
    }

    IEnumerator LoadLevelAsync(string levelName) {
        // Start an asynchronous operation to load the scene.
        AsyncOperation LoadOperation = SceneManager.LoadSceneAsync(levelName);

        // While the asynchronous operation to load the new scene is not yet complete,
        // continue waiting until it's done.
        while (!LoadOperation.isDone) {

            // Unity's progress stops at 0.9 until activation, so it is scaled up. 0.45 shows as
            // 0.5, and 0.9 or more shows as full.
            TheLoadingSlider.value = Mathf.Clamp01(LoadOperation.progress / .9f);


            yield return null;
        }
        // Dissable The loading panle
        gameObject.SetActive(false);
    }
}
