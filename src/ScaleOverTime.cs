/*
 * Plays mScaleCurve over mEffectTime seconds on the x and y scale, then disables itself; with
 * mResetOnEnable, re-enabling restarts from the curve's start.
 */
using UnityEngine;

public class ScaleOverTime : MonoBehaviour
{
    public AnimationCurve mScaleCurve;

    public float mEffectTime = 0.5f;
    float mCurEffectTime;
    
    public bool mResetOnEnable;

    private void OnEnable()
    {
        if (mResetOnEnable)
        {
            mCurEffectTime = 0;
            enabled = true;
        }
    }

    void Update ()
    {
        mCurEffectTime += Time.deltaTime;
        if (mCurEffectTime > mEffectTime)
        {
            // Clamping makes the last frame sample the curve exactly at 1.
            mCurEffectTime = mEffectTime;
            enabled = false;
        }
        float t = mScaleCurve.Evaluate(mCurEffectTime / mEffectTime);
        transform.localScale = new Vector2(t, t);
    }
}
