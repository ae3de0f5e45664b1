/*
 * Loads sceneToLoad as soon as this object wakes, but in the editor only when inEditor is set.
 */
using Sakura;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToScene : MonoBehaviour
{
    [SceneName(true)]
    public string sceneToLoad;
    [Tooltip("If enabled, the script will load sceneToLoad even on Unity Editor")]
    public bool inEditor;

    void Awake()
    {
        bool shouldLoad = inEditor || !Application.isEditor;
        if (shouldLoad)
        {
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
