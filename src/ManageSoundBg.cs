/*
 * Keeps its object across scene loads until doDestroyManageSound destroys it immediately.
 */
using UnityEngine;

public class ManageSoundBg : MonoBehaviour {

	void Start () 
    {
        DontDestroyOnLoad(gameObject);
	}

    public void doDestroyManageSound()
    {
        DestroyImmediate(gameObject);
    }
}
