// Stand-in for the image effect UnityStandardAssets.ImageEffects.BlurOptimized: a behaviour whose
// enabled flag is the effect (turning it on or off is printed).
namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour { }
}
