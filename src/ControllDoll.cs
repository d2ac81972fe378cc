/*
 * Drives the doll's scripted animations and sounds as two coroutines, started by ShakeCrib and
 * ControlPlayer.
 */
using UnityEngine;
using System.Collections;

public class ControllDoll : MonoBehaviour {
    public Transform mDoll;
    public Animator mAnimator;
    public AnimationClip mAnimClip;
    public AnimationClip mAnimClipLaught;
    public AnimationClip mAnimClipMoveBody;

    public AudioClip mSoundHeaderRotate;   
    public AudioClip mSoundLaught;
    public AudioClip mSoundBody;

    public AudioSource mAudio;
    public ManageEl mManageEl;

	void Start () 
    {   
    }
	
	public IEnumerator startRotateHead()
    {
        yield return new WaitForSeconds(6);

        mAnimator.Play("head_rotate");
        mAudio.clip = mSoundHeaderRotate;
        mAudio.Play();

        // Calling Play again restarts the clip, so the rotate sound is heard twice and the second
        // play is cut off after 0.3 s.
        yield return new WaitForSeconds(0.5f);
        mAudio.Play();

        yield return new WaitForSeconds(0.3f);
        mAudio.Stop();
    }

    public IEnumerator startLaught()
    {
        mAnimator.CrossFade("idle", 0.1f);

        yield return new WaitForSeconds(Random.Range(3f, 5f));
        mAudio.clip = mSoundLaught;
        mAudio.Play();

        yield return new WaitForSeconds(mSoundLaught.length);
        mAnimator.CrossFade("move_body", 0.1f);
        mAudio.clip = mSoundBody;
        mAudio.Play();

        // Waits the length of mAnimClipMoveBody, so that field has to match the move_body state's
        // clip for the timing to line up.
        yield return new WaitForSeconds(mAnimClipMoveBody.length);
        mAnimator.CrossFade("idle", 0.1f);
        GUIUtils.showMessage("YOU DIE....", 0);

        yield return new WaitForSeconds(2);
        mAudio.clip = mSoundLaught;
        mAudio.Play();

        // Ends in ManageEl's fade-out, which loads a scene.
        StartCoroutine(mManageEl.forceLightOff(0));
    }

	void Update () {
	}
}
