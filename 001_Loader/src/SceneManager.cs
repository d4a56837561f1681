/*
 * Coroutines that switch scenes only after AssetManager.LoadSceneBundles has finished for the
 * target, running on the MonoBehaviour passed in. Each then loads the scene normally, additively
 * or asynchronously and moves CurrentScene into OldScene before recording the new name. Async
 * variants keep their operation in the shared static async field, which each later async call
 * overwrites. The LoadingToScene methods record the target with LoadingManager and enter a loading
 * scene instead.
 */
using System.Collections;
using System.Collections.Generic;
using Loader.Model;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace Loader
{
    public class SceneManager
    {
        public static string OldScene;
        public static AsyncOperation async;
		public static string CurrentScene;
        // called when async with scene bundle loaded.
        public delegate IEnumerator UnityActionIEnumerator();

        public static IEnumerator GotoScene(string name, MonoBehaviour script) {
            Debug.Log("SceneManager go to scene : " + name);

			var OldScene = Application.loadedLevelName;

            // The yield holds the scene load until the bundle coroutine has completed.
            yield return script.StartCoroutine(AssetManager.LoadSceneBundles(name, script));

            // LoadLevel replaces every loaded scene; OldScene takes the previous CurrentScene, so
            // it stays null until a scene has been entered through these methods.
            Application.LoadLevel(name);
            SceneManager.OldScene = SceneManager.CurrentScene;
            SceneManager.CurrentScene = name;
			
            Debug.Log("SceneManager go to scene : " + name + " success");
        }

        public static IEnumerator GotoSceneAdditive(string name, MonoBehaviour script)
        {
            Debug.Log("SceneManager go to scene additive: " + name);
            yield return script.StartCoroutine(AssetManager.LoadSceneBundles(name, script));

            // Additive mode keeps the already loaded scenes alongside the new one.
            UnityEngine.SceneManagement.SceneManager.LoadScene(name, LoadSceneMode.Additive);
			SceneManager.OldScene = SceneManager.CurrentScene;
            SceneManager.CurrentScene = name;

            Debug.Log("SceneManager go to scene additive : " + name + " success");
        }

        public static IEnumerator GotoSceneAsync(string name, MonoBehaviour script)
        {
            Debug.Log("SceneManager go to scene async : " + name);
			var OldScene = Application.loadedLevelName;

            yield return script.StartCoroutine(AssetManager.LoadSceneBundles(name, script));
            // Names change before loading starts, so CurrentScene reports the target while it is
            // still loading.
            SceneManager.OldScene = SceneManager.CurrentScene;
            SceneManager.CurrentScene = name;

            Debug.Log("SceneManager go to scene async : " + name +" finish load scene bundles ");
            async = Application.LoadLevelAsync(name);
            // With activation held back Unity stops at 0.9 progress, so the yield below waits
            // until something sets async.allowSceneActivation to true.
            async.allowSceneActivation = false;

            Debug.Log("SceneManager go to scene async : " + name + " finish load scene bundles 2");
            yield return async;
        }

        public static IEnumerator GotoSceneAdditiveAsync(string name, MonoBehaviour script, UnityActionIEnumerator action)
        {
			var OldScene = Application.loadedLevelName;
            yield return script.StartCoroutine(AssetManager.LoadSceneBundles(name, script));

            SceneManager.OldScene = SceneManager.CurrentScene;
            SceneManager.CurrentScene = name;
            async = Application.LoadLevelAdditiveAsync(name);

            // Waits for progress to equal exactly 1, then starts action as its own coroutine
            // without waiting for it.
            yield return new WaitUntil(()=> { return async.progress == 1; });

            script.StartCoroutine(action());
        }

        public static IEnumerator GotoSceneAdditiveAsync(string name, MonoBehaviour script, UnityActionIEnumerator action,UnityAction<int,float> progressAction)
        {
			var OldScene = Application.loadedLevelName;
            yield return script.StartCoroutine(AssetManager.LoadSceneBundles(name, script));

            SceneManager.OldScene = SceneManager.CurrentScene;
            SceneManager.CurrentScene = name;
            async = Application.LoadLevelAdditiveAsync(name);

            const int progressMaxNum = 100;
            int currentProgress = 0;
            int half = 0;

            bool is10 = false;
            bool is100 = false;

            // Phase one paces a 0 to 90 count at one step per frame with progressAction(n, 0.2f)
            // while the load is below 0.9. If progress reads exactly 0.9 mid-count, it reports
            // (90, 10) once and idles a frame per skipped step, e.g. 50 frames from step 40. It is
            // skipped when progress already starts at 0.9 or more.
            while (async.progress < 0.9f)
            {
                half = (int)(0.9f * progressMaxNum);
                while (currentProgress < half)
                {
                    currentProgress++;

                    if (async.progress == 0.9f && !is10)
                    {
                        is10 = true;
                        int p = currentProgress;
                        currentProgress = half;
                        progressAction(half, 10);
                        for (int i = p; i < half; i++)
                        {
                            yield return new WaitForEndOfFrame();

                        }
                    }
                    else if (is10)
                    {
                    }
                    else
                    {
                        progressAction(currentProgress, 0.2f);
                        yield return new WaitForEndOfFrame();
                    }
                }
                yield return new WaitForEndOfFrame();
            }

            // Phase two runs until the load reports 1 and the count reaches 100, with (100, 1) as
            // the jump; the jump fires only if progress hits 1 before stepping reaches 100.
            while (async.progress != 1f || currentProgress < progressMaxNum)
            {
                half = progressMaxNum;
                while (currentProgress < half)
                {
                    if (async.progress == 1f && !is100)
                    {
                        is100 = true;
                        int p = currentProgress;
                        currentProgress = half;
                        progressAction(half, 1);
                        for (int i = p; i < half; i++)
                        {
                            yield return new WaitForEndOfFrame();

                        }
                    }
                    else if (is100)
                    {

                    }
                    else
                    {
                        currentProgress++;
                        progressAction(currentProgress, 0.2f);
                        yield return new WaitForEndOfFrame();
                    }
                }
                yield return new WaitForEndOfFrame();
            }

            // Unlike the other overload, action runs nested here, so a caller yielding on this
            // coroutine also waits for action.
            yield return action();
        }

		public static IEnumerator LoadingToScene(string sceneName,List<string> bundles, MonoBehaviour script, string loadingSceneName="Loading") {
            // Does nothing when LoadingManager.SceneName already equals sceneName; the additive
            // variant has no such check.
            if (LoadingManager.SceneName != sceneName) {
                LoadingManager.Set(sceneName, bundles);

                Debug.Log("loading to scene : " + sceneName);
				// Only the loading scene is entered; the target is just recorded with
				// LoadingManager.Set.
				yield return script.StartCoroutine(GotoScene(loadingSceneName, script));
            }
		}

        public static IEnumerator LoadingToSceneAdditive(string sceneName, List<string> bundles, MonoBehaviour script, string loadingSceneName = "Loading")
        {
            LoadingManager.Set(sceneName, bundles);

            Debug.Log("loading to scene : " + sceneName);
            yield return script.StartCoroutine(GotoSceneAdditive(loadingSceneName, script));
        }
    }
}
