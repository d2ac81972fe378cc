/*
 * Spins the crib toy about its x axis and, once a fade is started, slows the spin and the audio
 * together.
 */
using UnityEngine;

public class RotateCribToy : MonoBehaviour {
    public float mSpeed = 10;
    private float mSpeedFadeOut;
    private bool mFadeOutSound;

    public AudioSource mAudio;
    private float mVolumSoundCrib = 1;

	void Start () {
        mVolumSoundCrib = mAudio.volume;
	}

    public void startFadeOutSound()
    {
        mFadeOutSound = true;
        mSpeedFadeOut = 0.01f;
    }

    public void startFadeOutSoundSlow()
    {
        mFadeOutSound = true;
        mSpeedFadeOut = 0.01f;
    }

    void Update()
    {
        transform.Rotate(mSpeed * Time.deltaTime, 0, 0);
        
        if (mFadeOutSound)
        {
            mSpeed = Mathf.MoveTowards(mSpeed, 0, Time.deltaTime * mSpeedFadeOut);
            // Both values move at 0.01 per second; aiming at -0.1 lets the volume cross below zero
            // to end the fade, so from volume 1 this takes about 100 s.
            mVolumSoundCrib =  Mathf.MoveTowards(mVolumSoundCrib, -0.1f, Time.deltaTime * mSpeedFadeOut);

            if (mVolumSoundCrib < 0)
            {
                mSpeed = 0;
                mFadeOutSound = false;
            }

            mAudio.volume = mVolumSoundCrib;
        }
    }
    
}
