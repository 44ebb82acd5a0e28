// Stand-in for the standard assets' colour correction image effect: nothing is drawn, it is only
// enabled or not.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : MonoBehaviour
    {
    }
}
