/*
 * Loads the scene named in mNameScene only once the returned iterator is run, as by
 * StartCoroutine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ChooseFloor : MonoBehaviour {
    public string mNameScene;

    public IEnumerator loadScene()
    {
        SceneManager.LoadScene(mNameScene);
        yield break;
    }
}
