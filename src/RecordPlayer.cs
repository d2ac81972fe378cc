using UnityEngine;

public class RecordPlayer : MonoBehaviour {
    public AudioSource mAudio;
    public AudioClip mSoundRecord;
    public ShakeCrib mShakeCrib;

    /// <summary>
    /// Plays the record and starts the wait for the mom to appear.
    /// </summary>
    public void playMusic()
    {
        mAudio.clip = mSoundRecord;
        mAudio.Play();
        StartCoroutine(mShakeCrib.momReadyAppear());
    }
}
