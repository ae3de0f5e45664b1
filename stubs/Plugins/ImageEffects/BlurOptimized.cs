// Stand-in for Unity's Standard Assets image effects: the optimized blur of the main menu camera.
// Nothing is rendered; only its enabled state is kept.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class PostEffectsBase : MonoBehaviour
    {
    }

    public class BlurOptimized : PostEffectsBase
    {
    }
}
