/*
 * Keeps a title panel and its texts visible for mDelayBeforeFade seconds, then fades their alpha
 * toward zero. Once the panel is nearly transparent, it sets mFinished and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTitleIntro : MonoBehaviour
{
    public static LevelTitleIntro INSTANCE;

    public float mDelayBeforeFade = 2.0f;
    float mCurrentWait;

    public float mFadeOutSpeed = 10.0f;

    public Image mPanel;
    public Text[] mTexts;

    public bool mFinished;

    private void Awake()
    {
        INSTANCE = this;
    }

    // Update is called once per frame
    void Update()
    {
        mCurrentWait = Mathf.Min(mCurrentWait + Time.deltaTime, mDelayBeforeFade);

        if (mCurrentWait < mDelayBeforeFade)
        {
            return;
        }

        foreach (Text text in mTexts)
        {
            Color col = text.color;
            // Lerp with factor mFadeOutSpeed*deltaTime gives an exponential fade: at speed 10 and
            // 0.016 s per frame, each frame keeps 84% of the alpha, and a factor above 1 clamps to
            // an instant fade.
            col.a = Mathf.Lerp(col.a, 0.0f, mFadeOutSpeed * Time.deltaTime);
            text.color = col; 
        }

        Color colPan = mPanel.color;
        colPan.a = Mathf.Lerp(colPan.a, 0.0f, mFadeOutSpeed * Time.deltaTime);
        mPanel.color = colPan;

        // End of fade
        if (colPan.a <= 0.01f)
        {
            mFinished = true;
            gameObject.SetActive(false);
        }
    }
}
