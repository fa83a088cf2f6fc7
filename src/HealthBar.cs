/*
 * Eases the bar's x scale from mCurrent toward mTarget each frame, snapping once within 0.05 so
 * the values become equal and updates stop.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public Transform mBar;
    public float mTarget;
    public float mCurrent;
    public float mLerpSpeed;

	// Update is called once per frame
	void Update ()
	{
		if (mTarget != mCurrent)
		{
			mCurrent = Mathf.Lerp(mCurrent, mTarget, mLerpSpeed * Time.deltaTime);
			if (Mathf.Abs(mCurrent - mTarget) < 0.05f)
			{
				mCurrent = mTarget;
			}
			mBar.localScale = new Vector2(mCurrent, 1);
		}
	}
}
