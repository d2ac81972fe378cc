/*
 * Drives the scene's five lights through timed sequences: a flash that spawns and then hides a
 * ghost, a death fade, and a wait fade. Update runs as a state machine on mCount, and mStartFlash
 * selects the flash steps. startFlash, offLight and nextScene choose the sequence, and offLight
 * stops a running flash. The flash and death fade end by loading a scene chosen by a counter kept
 * in PlayerPrefs; the wait fade ends by starting ChooseFloor's loadScene coroutine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TurnOffLight : MonoBehaviour {
	public Light mLight_1;
	public Light mLight_4;

	public Light mLight_3;

	public Light mLight_2;

	public Light mLight_5;

	/// <summary>
	/// Step counter: 0 to 7 during the flash, 99 for the death fade, 100 for the wait fade, and
	/// -101 once a fade ends, which no branch matches.
	/// </summary>
	private int mCount;

	private float mRealTime;

	private bool mStartFlash;

	public GameObject mTempGhost;

	public Transform positionGhost;

	private GameObject mGhost;

	public ChooseFloor mChooseFloor;

	public ManageSoundBg mMSoundBg;

	/// <summary>
	/// Brightness step of the flash; Start replaces it with mLight_1's intensity, and each flash
	/// toggle negates it.
	/// </summary>
	private float mCurrentIndensity = 0.2f;
	/// <summary>
	/// Fade intensity, lowered by 0.1 per second, so from 0.2 a fade lasts about two seconds.
	/// </summary>
	private float lightoff = 0.2f;

	private void Start() {
		mCurrentIndensity = mLight_1.intensity;
		Invoke ("showMessage", 0.5f);
	}

	public void startFlash() {
		mStartFlash = true;
		mCount = 0;
	}

	public void showMessage() {
		GUIUtils.showMessage ("Find out the hidden\nnumber to stay alive...", 0.2f);
	}

	private void createGhost() {
		mGhost = Instantiate (mTempGhost, positionGhost.position, positionGhost.rotation) as GameObject;
		mGhost.transform.position = mGhost.transform.position + mGhost.transform.forward * 0.0001f;
	}

	private void Update() {
		if (mStartFlash) {
			// Five toggles at least 0.1 s apart: each light adds the negated step to its own
			// value, so a light starting at 1 goes 0, 1, 0, 1, 0.
			if (mCount < 5) {
				if (Time.time - mRealTime > 0.1f) {
					mCount++;
					mRealTime = Time.time;
					mCurrentIndensity = -mCurrentIndensity;
					changeIndensity (mCurrentIndensity);
				}
			} else if (mCount == 5) {
				// Holds the lights dark for two seconds before the ghost appears.
				changeIndensityTurnOn (0f);

				if (Time.time - mRealTime > 2f) {
					createGhost ();
					mRealTime = Time.time;
					mCount++;
				}
			} else if (mCount == 6) {
				// Red lights at 0.2 for half a second, then the mesh on the ghost's first child is
				// hidden.
				changeIndensityRed (0.2f);

				if (Time.time - mRealTime > 0.5f) {
					if (mGhost != null) {
						mGhost.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;
					}

					mRealTime = Time.time;
					mCount++;
				}
			} else if (mCount == 7) {
				changeIndensityTurnOn (0f);
				changeIndensityWhite ();

				if (Time.time - mRealTime > 6f) {
					mRealTime = Time.time;
					mMSoundBg.doDestroyManageSound ();
					// With the default of 3 the counter goes 2, 1, 0 over three loads of El_1; on
					// the fourth load it resets to 3 and the video scene loads.
					int loadCount = PlayerPrefs.GetInt ("KEY_ADMOB", 3);
					if (loadCount == 0) {
						PlayerPrefs.SetInt ("KEY_ADMOB", 3);
						SceneManager.LoadScene ("video");
					} else {
						loadCount--;
						PlayerPrefs.SetInt ("KEY_ADMOB", loadCount);
						SceneManager.LoadScene ("El_1");
					}
				}
				GUIUtils.showMessage ("TO BE CONTINUED....", 0f);
			}
		}else if (mCount == 99) {
			if (lightoff < 0f) {
				mMSoundBg.doDestroyManageSound ();
				lightoff = 0;
				// Setting -101 keeps this branch from running again; the lines below still run
				// once this frame.
				mCount = -101;
				int loadCount = PlayerPrefs.GetInt ("KEY_ADMOB", 3);
				if (loadCount == 0) {
					PlayerPrefs.SetInt ("KEY_ADMOB", 3);
					SceneManager.LoadScene ("video");
				} else {
					loadCount--;
					PlayerPrefs.SetInt ("KEY_ADMOB", loadCount);
					SceneManager.LoadScene ("El_1");
				}
			}
			GUIUtils.showMessage ("YOU DIE....", 0f);
			changeIndensityTurnOn (lightoff);
			lightoff -= 0.1f * Time.deltaTime;
		} else if (mCount == 100) {
			if (lightoff < 0f) {
				lightoff = 0f;
				mCount = -101;
				StartCoroutine (mChooseFloor.loadScene ());
			}
			GUIUtils.showMessage ("Please wait....", 0.2f);
			changeIndensityTurnOn (lightoff);
			lightoff -= 0.1f * Time.deltaTime;
		}
	}

	public void nextScene() {
		// Has no effect while the flash runs: mCount belongs to the flash until it reloads.
		if (mStartFlash)
			return;
		mCount = 100;
	}

	public void offLight() {
		lightoff = 0.2f;
		// Clearing mStartFlash here lets the death fade take over even while a flash is running.
		mStartFlash = false;
		mCount = 99;
	}

	private void changeIndensity(float value) {
		mLight_1.intensity += value;
		mLight_2.intensity += value;
		mLight_3.intensity += value;
		mLight_4.intensity += value;
		mLight_5.intensity += value;
	}

	private void changeIndensityTurnOn(float value) {
		mLight_1.intensity = value;
		mLight_2.intensity = value;
		mLight_3.intensity = value; 
		mLight_4.intensity = value; 
		mLight_5.intensity = value; 
	}

	private void changeIndensityRed(float value) {
		mLight_1.intensity = value;
		mLight_2.intensity = value;
		mLight_3.intensity = value; 
		mLight_4.intensity = value; 
		mLight_5.intensity = value; 
		Color mRed = new Color (133f/255f, 0f, 0f, 1);
		mLight_1.color = mRed;
		mLight_2.color = mRed;
		mLight_3.color = mRed; 
		mLight_4.color = mRed; 
		mLight_5.color = mRed;
	}

	private void changeIndensityWhite() {
		mLight_1.color = Color.white;
		mLight_2.color = Color.white;
		mLight_3.color = Color.white; 
		mLight_4.color = Color.white; 
		mLight_5.color = Color.white;
	}
}
