/*
 * Serializable enum of object kinds; None comes first, so it is the zero and default value.
 */
using System;

namespace Dalvinix.InspectorNavigator
{
    [Serializable]
    public enum ObjectType
    {
        None,
        Asset,
        Instance,
        Folder,
        Scene,
        ProjectSettings,
        TextAssets,
        InspectorBreadcrumbs,
        AssetStoreAssetInspector
    }
}
