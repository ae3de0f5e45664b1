/*
 * Marker attribute with no members of its own; it inherits PropertyAttribute through
 * CustomPropertyAttribute.
 */
using UnityEngine;

public class HideInNormalInspectorAttribute : CustomPropertyAttribute {}
