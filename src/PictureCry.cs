/*
 * Grows a blood streak on a picture while the camera's view ray hits it, then hands off to
 * TurnOffLight. canLook starts the test. Each frame, a raycast from Camera.main of up to 100 units
 * against mLayerMask decides whether the time counts.
 */
using UnityEngine;

public class PictureCry : MonoBehaviour {
    public Transform mBlood;
    public Transform mPicture;
    public Transform mSkull;
    float mAlpha = 0;
    private Vector3 vScale = new Vector3(1f, 4f, 1f);
    private float mSpeed = 0.5f;
    private float mSpeedAlpha = 0.1f;
    private Material mMaSkull;
    private bool mStartCry;
    private bool isLookAtPicture;
    private float mTimeLooking;
    private float mTotalTimeLooking;
    private TurnOffLight mScriptTurnOffLight;

    public LayerMask mLayerMask;

	void Start () {
        GUIUtils.showMessage("Watch out!\nSomething comming...!", 0.2f);
        mScriptTurnOffLight = GetComponent<TurnOffLight>();
        mMaSkull = mSkull.GetComponent<Renderer>().material;
        mTimeLooking = 0;
        isLookAtPicture = false;
	}

    public void canLook()
    {
        mTotalTimeLooking = 0;
        isLookAtPicture = true;
    }

    public void startCry()
    {
        mStartCry = true;
    }

    void Update()
    {
        if (isLookAtPicture)
        {
            RaycastHit hit;

            if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 100, mLayerMask.value))
            {

                // Scale moves toward (1, 4, 1) at 0.5 units per second, and only while the ray
                // hits.
                mBlood.localScale = Vector3.MoveTowards(mBlood.localScale, vScale, mSpeed * Time.deltaTime);
                mAlpha += mSpeedAlpha * Time.deltaTime;

                // The timer gains half of real time, so the ray must hit for a total of over 6
                // seconds, not necessarily in one stretch, before startFlash runs once.
                mTotalTimeLooking += 0.5f * Time.deltaTime;
                if (mTotalTimeLooking> 3)
                {
                    isLookAtPicture = false;
                    mScriptTurnOffLight.startFlash();
                }
            }
            else
            {
                mTimeLooking = Time.time;
            }

            return;
        }
    }
}
