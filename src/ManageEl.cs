/*
 * Runs the room's lamps and door as one state machine in Update, gated by mStopScript. While
 * processLighting is set, typeLighting picks a fade: 1 fades out and loads a scene, 2 fades in to
 * 0.4, and 3 fades out and stays dark. Otherwise the door either slides open and starts the player
 * moving, or slides back closed. The public coroutines and forceLightOn set the mode and clear the
 * gate, and each branch sets mStopScript again when it is done.
 */
using UnityEngine;
using System.Collections;

public class ManageEl : MonoBehaviour {
    private bool processLighting;
    private bool mStopScript;
    private int typeLighting;
    private float indensityLight;
    public Light mLight_1;
    public Light mLight_4;
    public Light mLight_3;
    public Light mLight_2;
    public Light mLight_5;
    public Light mLight_6;
    public Light mLight_7;

    public UnityEngine.UI.Text tvNumberHiden;
    public Transform mDoor;
    public ControlPlayer mControlPlayer ;

    Vector3 mPositionDoorOpen;
    Vector3 mOldPositionDoor;
    bool isOpenDoor = true;

    void Start()
    {
        Application.targetFrameRate = 30;

        isOpenDoor = true;
        mOldPositionDoor = mDoor.position;
        mPositionDoorOpen = mDoor.position - mDoor.right * 2;

        // Shows the stored NUMBER_HIDEN count, which reads 0 when the key is absent.
        tvNumberHiden.text = PlayerPrefs.GetInt ("NUMBER_HIDEN")+ "";

        // The scene begins with a 4-second fade-in (0 to 0.4 at 0.1 per second); after it,
        // processLighting is false but the gate stays open, so Update falls through to opening the
        // door.
        forceLightOn ();
    }

    void Update () 
    {
        if (mStopScript)
            return;

        if (processLighting)
        {
            if (typeLighting == 1)
            {
                if (indensityLight < 0)
                {
                    indensityLight = 0;
                    mStopScript = true;

                    // KEY_ADMOB counts down from 3 on each fade-out, and the fade-out that finds
                    // it at 0 loads the video scene and resets it, so on fresh prefs the order is
                    // El_1, El_1, El_1, video.
                    int loadCount = PlayerPrefs.GetInt("KEY_ADMOB", 3);

                    if (loadCount == 0)
                    {
                        PlayerPrefs.SetInt("KEY_ADMOB", 3);
                        UnityEngine.SceneManagement.SceneManager.LoadScene("video") ;
                    }
                    else
                    {
                        loadCount--;
                        PlayerPrefs.SetInt("KEY_ADMOB", loadCount);
                        UnityEngine.SceneManagement.SceneManager.LoadScene("El_1") ;
                    }


                    processLighting = false;
                }

                // Only the fade-out types touch lights 6 and 7; the type 2 fade-in leaves them
                // where a fade-out left them.
                mLight_6.intensity = indensityLight;
                mLight_7.intensity = indensityLight;

                changeIndensityTurnOn(indensityLight);

                indensityLight -= 0.1f * Time.deltaTime;
            }
            else if (typeLighting == 2)
            {
                if (indensityLight > 0.4f)
                {
                    indensityLight = 0.4f;
                    processLighting = false;
                }

                changeIndensityTurnOn(indensityLight);

                indensityLight += 0.1f * Time.deltaTime;
            }
            else if (typeLighting == 3)
            {
                if (indensityLight < 0)
                {
                    indensityLight = 0;
                    mStopScript = true;

                    processLighting = false;
                }

                mLight_6.intensity = indensityLight;
                mLight_7.intensity = indensityLight;

                changeIndensityTurnOn(indensityLight);

                indensityLight -= 0.1f * Time.deltaTime;
            }
        }

        else if (isOpenDoor)
        {
            // Slides the door two units along its negative right axis; because the lerp slows near
            // the end, it treats 0.5 units short as arrived and hands off to the player's first
            // move.
            mDoor.position = Vector3.Lerp(mDoor.position, mPositionDoorOpen, Time.deltaTime * 0.5f);

            if (Vector3.Distance(mDoor.position, mPositionDoorOpen) < 0.5f)
            {
                isOpenDoor = false;
                mStopScript = true;
                mControlPlayer.startMove();
            }
        }
        else
        {
            // Reached when startScript reopens the gate with the door already opened, so the door
            // closes quickly; Update also lands here after forceLightOnTime's fade-in.
            mDoor.position = Vector3.Lerp(mDoor.position, mOldPositionDoor, Time.deltaTime * 4);

            if (Vector3.Distance(mDoor.position, mOldPositionDoor) < 0.01f)
            {
                mStopScript = true;
            }
        }
    }

    public IEnumerator startScript()
    {
        yield return new WaitForSeconds(1);
        mStopScript = false;
    }

    public void forceLightOn()
    {
        indensityLight = 0;

        processLighting = true;
        typeLighting = 2;
    }

    public IEnumerator forceLightOff(float time)
    {
        yield return new WaitForSeconds(time);
        mStopScript = false;

        indensityLight = 0.4f;

        processLighting = true;
        typeLighting = 1;
    }

    public IEnumerator forceLightOffDontChangeScene(float time)
    {
        yield return new WaitForSeconds(time);
        mStopScript = false;

        indensityLight = 0.4f;

        processLighting = true;
        typeLighting = 3;
    }

    public IEnumerator forceLightOnTime()
    {
        yield return new WaitForSeconds(3);

        indensityLight = 0;
        mStopScript = false;

        processLighting = true;
        typeLighting = 2;
    }


    private void changeIndensityTurnOn(float value)
    {
        mLight_1.intensity = value;
        mLight_2.intensity = value;
        mLight_3.intensity = value;
        mLight_4.intensity = value;
        mLight_5.intensity = value;
    }
}
