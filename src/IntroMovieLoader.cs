/*
 * Loads the Intro Movie scene asynchronously from the scenes asset bundle and tracks it through
 * SceneManager. startLoad runs a coroutine that sets isLoading, waits on the load and then calls
 * the optional callback. When activation is held back, activateScene releases the scene later.
 * unload, isLoaded and isValid act on the scene by sceneName.
 */
using System.Collections;
using Controllers;
using AssetBundles;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using IoC;

public class IntroMovieLoader : LoggableBehaviour {

    public const string sceneName = "Intro Movie";

    public bool isLoading { get; private set; }
    private Coroutine loadCoroutine;
    private AssetBundleLoadOperation operation;

    protected override void Awake() {
        base.Awake();

        IoC.IoCContainer.RegisterInstance(this);

        this.Loggable = false;
    }

    private IEnumerator internalLoad(bool allowSceneActivation, Action onLoadedCallback) {
        Log("Intro Movie start load, allowSceneActivation:" + allowSceneActivation);
        isLoading = true;
        operation = AssetBundleManager.LoadLevelAsync("scenes", sceneName, true);
        operation.AllowSceneActivation = allowSceneActivation;
        // Unity's async scene loads pause at 0.9 progress while activation is disallowed and never
        // reach done, so that branch waits only for 0.9; the other waits for full completion.
        if (!allowSceneActivation) {
            while (operation.Progress < 0.9f) {
                yield return null;
            }
        }
        else {
            while (!operation.IsDone()) {
                yield return null;
            }
        }
        isLoading = false;
        Log("Intro Movie loaded");
        if (onLoadedCallback != null) {
            onLoadedCallback();
        }
    }

    public void startLoad(bool allowSceneActivation, Action onLoadedCallback) {
        loadCoroutine = StartCoroutine(internalLoad(allowSceneActivation, onLoadedCallback));
    }

    /// <summary>
    /// Works only after startLoad has created operation; it lets the held-back scene finish
    /// activating.
    /// </summary>
    public void activateScene() {
        operation.AllowSceneActivation = true;
    }

	public void unload() {
        SceneManager.UnloadScene(sceneName);
    }

    public bool isLoaded() {
        return SceneManager.GetSceneByName(sceneName).isLoaded;
    }

    public bool isValid() {
        return SceneManager.GetSceneByName(sceneName).IsValid();
    }

}
