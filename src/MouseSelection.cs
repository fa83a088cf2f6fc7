/*
 * Aim-and-shoot input for the player's turn. Clicking a ShootScript puts it in mShootScript. While
 * the left button is held, trace stretches a clamped shot vector from that shooter toward the
 * mouse, puts the weapon at its tip and draws the shot line, and tracePrediction draws the launch
 * direction opposite to it. Releasing clears the lines and starts a short firing animation, after
 * which the shooter gets the impulse, mShootScript is cleared and the weapon slides away. Update
 * does nothing unless the playing character is on the player team.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 	MouseSelection	:	MonoBehaviour	{

	public	ShootScript						mShootScript;
	public	LineRenderer					mShotRendrer;
	public	LineRenderer					mPredictionRendrer;

    static  MouseSelection                  sInstance;

    int										mMaxCastDist = 5;

    Vector3									mShootVector;
    float									mCurRatio;

    bool                                    mIsFireing;
    float                                   mCurFireingTime;
    float                                   mFireingTime = 0.1f;
    float                                   mSpeedDissapearWeapon = 1.0f;
    Vector3[]                               mPosArray;

    public  Transform                       mWeaponTransform;
    Coroutine                               mDissapearWeaponCR;

    public static MouseSelection getInstance() { return (sInstance); }

    void    Awake()
    {
        sInstance = this;
    }

    void Start ()
    {
        // Collapses both lines to the origin so nothing shows before the first aim.
        mPredictionRendrer.SetPositions(new Vector3[3]);
        mShotRendrer.SetPositions(new Vector3[2]);
    }

    IEnumerator CRDissapearWeapon()
    {
        // After a 0.2 s pause, the weapon moves a fixed mSpeedDissapearWeapon each frame along its
        // negative right axis, away from the shooter along the aim, for 5 s of game time, and is
        // then hidden.
        yield return new WaitForSeconds(0.2f);
        float _TimeDissapear = 5.0f;
        while (_TimeDissapear > 0)
        {
            _TimeDissapear -= Time.deltaTime;
            mWeaponTransform.position -= mWeaponTransform.right * mSpeedDissapearWeapon;
            yield return new WaitForEndOfFrame();
        }

        mWeaponTransform.gameObject.SetActive(false);
    }

    public void StartShootAnim()
    {
        mCurFireingTime = mFireingTime;
        mIsFireing = true;
    }

    // Update is called once per frame
    void Update ()
    {
        if (TurnManager.INSTANCE.mPlayingChar == null ||
            TurnManager.INSTANCE.mPlayingChar.mTeam != Character.PLAYER_TEAM_NUMBER)
        {
            return;
        }

        if (mIsFireing)
        {
            mCurFireingTime -= Time.deltaTime;
            if (mCurFireingTime < 0)
                mCurFireingTime = 0;
            if (mPosArray != null && mPosArray.Length == 2)
            {
                // The fraction runs from 1 to 0, so the weapon moves from the aim tip back to the
                // shooter.
                mWeaponTransform.position = Vector2.Lerp(mPosArray[0], mPosArray[1], mCurFireingTime/ mFireingTime);
            }
            if (mCurFireingTime <= 0.0f)
            {
                mDissapearWeaponCR = StartCoroutine(CRDissapearWeapon());
                mIsFireing = false;
                if (mShootScript != null)
                {
                    // The launch points opposite the drag with strength 20·(2·ratio + 0.25): 5 at
                    // the minimum pull, 25 at half, 45 at full. Clearing mShootScript means the
                    // next shot needs a fresh click.
                    mShootScript.shoot(-mShootVector.normalized * 20 * (2.0f * mCurRatio + 0.25f));
                }
                mShootScript = null;
            }
            // Input is ignored until the firing animation ends.
            return;
        }

        if (mShootScript != null && Input.GetMouseButton(0))
        {
            if (!mWeaponTransform.gameObject.activeSelf)
            {
                mWeaponTransform.gameObject.SetActive(true);
            }
            
            // Grabbing again cancels a pending slide-away, so the weapon stays at the aim tip.
            if (mDissapearWeaponCR != null)
            {
                StopCoroutine(mDissapearWeaponCR);
                mDissapearWeaponCR = null;
            }
            Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            trace(mouse);
            tracePrediction(-mShootVector.normalized);
        }
        // Release starts the firing timer even with no shooter selected; the shot itself is then
        // skipped.
        if (Input.GetMouseButtonUp(0))
        {
            clearTrace();
            StartShootAnim();
        }
    }

    public  void trace(Vector3 position)
    {
        Vector3[] targetArray = new Vector3[2];

        targetArray[0] = mShootScript.transform.position;
        position.z = mShootScript.transform.position.z;
        targetArray[1] = position;
        mShootVector = targetArray[1] - targetArray[0];

        // With mMinForce 1 and mMaxForce 5, a mouse 8 units away clamps to 5 (ratio 1) and one 3
        // units away gives ratio 0.5; a mouse on the shooter leaves a zero vector, since its
        // normalized form is zero.
        if (mShootVector.magnitude > mShootScript.mMaxForce)
        {
            mShootVector = mShootVector.normalized * mShootScript.mMaxForce;
        }
        if (mShootVector.magnitude < mShootScript.mMinForce)
        {
            mShootVector = mShootVector.normalized * mShootScript.mMinForce;
        }

        mCurRatio = (mShootVector.magnitude - mShootScript.mMinForce) / 
                    (mShootScript.mMaxForce - mShootScript.mMinForce);


        targetArray[1] = targetArray[0] + mShootVector;
        mWeaponTransform.position = targetArray[1];
        // The weapon's right axis points back at the shooter; mPosArray keeps both ends for the
        // firing animation.
        mWeaponTransform.right = -mShootVector;
        mShotRendrer.SetPositions(targetArray);
        mPosArray = targetArray;
    }

    public  void clearTrace()
    {
        Vector3[] array = new Vector3[2];
        mShotRendrer.SetPositions(array);
        array = new Vector3[3];
        mPredictionRendrer.SetPositions(array);
    }

    public void tracePrediction(Vector3 start, Vector3 dir)
    {
        Vector3[] array = new Vector3[3];
        array[0] = start;
        // No raycast here, and dir isn't normalized, so the line's length is mMaxCastDist times
        // dir's magnitude.
        array[1] = start + (dir * mMaxCastDist);
        array[2] = array[1];
        mPredictionRendrer.SetPositions(array);
    }

    public void tracePrediction(Vector3 dir)
    {
        if (mShootScript == null)
        {
            return;
        }

        Vector3[]       array = new Vector3[3];
        int             layerToLook = 0;
        // Only colliders on the Default layer stop the prediction line.
        layerToLook |= 1 << LayerMask.NameToLayer("Default");

        RaycastHit2D hit = Physics2D.Raycast(mShootScript.transform.position, dir, mMaxCastDist, layerToLook);

        // The line stops at the first hit or runs the full mMaxCastDist; the third point repeats
        // the second.
        if (hit.collider != null)
        {
            array[0] = mShootScript.transform.position;
            array[1] = hit.point;
            array[2] = array[1];
        }
        else
        {
            array[0] = mShootScript.transform.position;
            array[1] = array[0] + dir.normalized * mMaxCastDist;
            array[2] = array[1];
        }
        mPredictionRendrer.SetPositions(array);
    }
}
