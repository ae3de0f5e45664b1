using UnityEngine;

/// <summary>
/// Keeps its GameObject, with everything parented under it, across scene loads.
/// </summary>
public class ScenePersistentGameObject : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
