/*
 * EventArgs subtype for a cleared level; it carries no data.
 */
using System;
using Sakura;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class OnLevelClearedEventArgs : EventArgs
{

}
