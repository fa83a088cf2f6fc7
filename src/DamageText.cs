/*
 * Floating damage number: Init sets its text and places it at the hit point. Update then drifts it
 * by mMoveSpeed scaled by mSpeedCurve, colors it from mDissapearCurve, and destroys it when its
 * countdown runs out.
 */
using UnityEngine;

public class DamageText : MonoBehaviour {

    Transform mTrans;
    public float mTimeToDissapear;
    float mCurTimeToDissapear;
    public Vector2 mMoveSpeed;
    public Gradient mDissapearCurve;
    public AnimationCurve mSpeedCurve;
    TextMesh mTM;

    // Use this for initialization
    void Awake ()
    {
        mTM = GetComponent<TextMesh>();
        mTrans = GetComponent<Transform>();

        mCurTimeToDissapear = mTimeToDissapear;
    }
	
    public void Init(Vector2 hitPos, string value)
    {
        transform.position = new Vector3(hitPos.x, hitPos.y, -2);
        mTM.text = value;
    }

    // Update is called once per frame
    void Update ()
    {
        mCurTimeToDissapear -= Time.deltaTime;

        if (mCurTimeToDissapear <= 0.0f)
        {
            Destroy(gameObject);
        }
        else
        {
            // Progress runs from 0 to 1 as the countdown falls; with mTimeToDissapear 1 and 0.25 s
            // left, both curves are sampled at 0.75.
            float ratio = 1.0f - (mCurTimeToDissapear / mTimeToDissapear);
            Vector2 pos = mTrans.position;
            pos += mMoveSpeed * Time.deltaTime * mSpeedCurve.Evaluate(ratio);
            mTrans.position = new Vector3(pos.x, pos.y, -6);
            mTM.color = mDissapearCurve.Evaluate(ratio);
        }
    }
}
