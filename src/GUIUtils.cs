using UnityEngine;

/// <summary>
/// Shows messages on the scene's text; the second argument of showMessage is how fast the message
/// fades away per second, and 0 keeps it up until another replaces it.
/// </summary>
public class GUIUtils : MonoBehaviour {
    public UnityEngine.UI.Text mText;

    private static GUIUtils mInstance;
    private float mSpeedFade;

    void Awake()
    {
        mInstance = this;
    }

    public static void showMessage(string message, float speedFade)
    {
        mInstance.mText.text = message;
        Color c = mInstance.mText.color;
        c.a = 1;
        mInstance.mText.color = c;
        mInstance.mSpeedFade = speedFade;
    }

    void Update()
    {
        if (mSpeedFade > 0)
        {
            Color c = mText.color;
            c.a -= mSpeedFade * Time.deltaTime;
            mText.color = c;

            if (c.a <= 0)
            {
                mSpeedFade = 0;
                mText.text = "";
            }
        }
    }
}
