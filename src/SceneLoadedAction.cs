using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Sakura;

/// <summary>
/// To be used along <see cref="CollapsableList{SceneLoadedAction}">CollapsableList</see>
/// </summary>
public class SceneLoadedAction : Sakura.CollapsableListItem
{
    /// <summary>
    /// "Every action I can take when a scene is loaded."
    /// </summary>
    public enum EActionToTake
    {
        /// <summary>
        /// Disable is pinned to 0, so a freshly serialized entry with no value chosen defaults to
        /// disabling; reordering the members would change what stored assets mean.
        /// </summary>
        Disable = 0,
        Enable,
        Ignore
    }

    /// <summary>
    /// Name of the scene.
    /// <para>WARNING: Renaming scenes might cause this field to reset.</para>
    /// </summary>
    [SceneName(false)]
    [Tooltip("Name of the scene.\n\nWARNING: Renaming scenes might cause this field to reset.")]
    public string sceneName;

    /// <summary>
    /// Action that will be taken if the loaded scene's name and LoadSceneMode match.
    /// </summary>
    [Tooltip("Action that will be taken if the loaded scene's name and LoadSceneMode match.")]
    public EActionToTake actionToTake;

    /// <summary>
    /// Answers the question: How was the scene loaded?
    /// </summary>
    [Tooltip("Answers the question: How was the scene loaded?")]
    public LoadSceneMode loadSceneMode;
}
