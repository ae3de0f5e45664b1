/*
 * A static wrapper over Unity's SceneManager that raises NewSceneHasBeenLoaded for synchronous
 * loads. The event fires before SceneManager.LoadScene is called, so handlers run before the load
 * request is made. The async path passes straight through and raises no event.
 */
using System;
using UnityEngine.SceneManagement;

namespace Sakura.Core
{
    public static class SakuraSceneManager
    {
        public static event EventHandler<NewSceneWasLoadedEventArgs> NewSceneHasBeenLoaded;

        public static void OnNewSceneLoaded(string sceneName, LoadSceneMode loadSceneMode)
        {
            if (NewSceneHasBeenLoaded != null)
            {
                // The sender is null because the class is static; handlers receive only the scene
                // name and load mode.
                NewSceneHasBeenLoaded(null, new NewSceneWasLoadedEventArgs(sceneName, loadSceneMode));
            }
        }

        public static void LoadScene(string sceneName, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            // Subscribers are notified before the load request is issued, not after the new scene
            // is ready.
            OnNewSceneLoaded(sceneName, loadSceneMode);
            SceneManager.LoadScene(sceneName, loadSceneMode);            
        }

        public static UnityEngine.AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode loadSceneMode)
        {
            return SceneManager.LoadSceneAsync(sceneName, loadSceneMode);
        }

        public class NewSceneWasLoadedEventArgs : EventArgs
        {
            public readonly string sceneName;
            public readonly LoadSceneMode loadSceneMode;

            public NewSceneWasLoadedEventArgs(string sceneName, LoadSceneMode loadSceneMode)
            {
                this.sceneName = sceneName;
                this.loadSceneMode = loadSceneMode;
            }
        }
    }
}
