/*
 * Loads scenes named by the Scenes enum from a singleton that survives scene loads. SwitchToScene
 * starts a coroutine that loads the scene asynchronously. Each frame until the load is done, the
 * coroutine raises the static OnLoadProgressChange event with the operation's progress.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FenveFen
{
    public class SceneLoader : MonoBehaviour
    {
        public delegate void ProgressCallback(float progress);
        public static event ProgressCallback OnLoadProgressChange;

        private static SceneLoader instance;
        public static SceneLoader Instance
        {
            get { return instance; }
        }

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // Only the duplicate component is removed, not its game object, so Instance keeps
                // pointing at the first loader.
                DestroyImmediate(this);
            }
        }

        public Scenes GetCurrentScene()
        {
            // A scene whose name matches no Scenes value makes Enum.Parse throw.
            return (Scenes)Enum.Parse(typeof(Scenes), SceneManager.GetActiveScene().name);
        }

        public void SwitchToScene(Scenes scene)
        {
            StartCoroutine(LoadScene(scene.ToString()));
        }

        IEnumerator LoadScene(string name)
        {
            AsyncOperation op = SceneManager.LoadSceneAsync(name);
            while (!op.isDone)
            {
                // The check comes before each raise because the event is null when nobody listens.
                // The loop exits as soon as isDone is true, so listeners get the progress of the
                // frame before that and no final call.
                if (OnLoadProgressChange != null)
                {
                    OnLoadProgressChange(op.progress);
                }
                yield return null;
            }
        }
    }
}
