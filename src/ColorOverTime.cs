/*
 * Plays a gradient once over mEffectTime seconds on whichever of a sprite, text or image sits on
 * the same object, then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorOverTime : MonoBehaviour
{

    public Gradient mColorGrad;
    SpriteRenderer mSpRend;
    Text mTxt;
    Image mImg;

    public float mEffectTime = 0.5f;
    float mCurEffectTime = 0.0f;

    // Use this for initialization
    void Awake()
    {
        mSpRend = GetComponent<SpriteRenderer>();
        mTxt = GetComponent<Text>();
        mImg = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        mCurEffectTime += Time.deltaTime;
        if (mCurEffectTime > mEffectTime)
        {
            mCurEffectTime = mEffectTime;
            // The clamp keeps the last frame at the gradient's end color; since the timer is never
            // reset here, re-enabling only reapplies that end color.
            enabled = false;
        }

        Color tmp = mColorGrad.Evaluate(mCurEffectTime / mEffectTime);
        if (mSpRend != null)
        {
            mSpRend.color = tmp;
        }
        if (mTxt != null)
        {
            mTxt.color = tmp;
        }
        if (mImg != null)
        {
            mImg.color = tmp;
        }
    }
}
