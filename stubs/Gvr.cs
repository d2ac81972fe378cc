// Stand-in for the headset SDK's GvrHead: while enabled it turns its object to where the player's
// head looks (deviceRotation, set by the start); disabled, the view holds.
using UnityEngine;

public class GvrHead : MonoBehaviour
{
    public static Quaternion deviceRotation = Quaternion.identity;

    private void Update()
    {
        transform.rotation = deviceRotation;
    }
}
