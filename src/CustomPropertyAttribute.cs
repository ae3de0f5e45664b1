/*
 * Empty PropertyAttribute subclass that HideInNormalInspectorAttribute derives from.
 */
using UnityEngine;

public class CustomPropertyAttribute : PropertyAttribute {}
