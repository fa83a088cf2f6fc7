using System.Collections.Generic;
using UnityEngine;

public class BaseEnemy : Ennemy
{
    /// <summary>
    /// Chosen once per turn in getTarget; StartTurn clears it so the nearest living hero is found
    /// again.
    /// </summary>
    private Player mTarget;
    public float mRotateSpeed = 10;
    public Vector3 mDestDir;
    public float mActingDuration = 2; // The enemy will play his move during mActingDuration seconds 
    public float mImpulse = 10;
    public float mImprecisionAngle = 15; // In degree the enemy will shoot around this precision 
    float mCurrentWait;
    bool mHaveShooted = false;
    float mCurTimeAfterStopBeforeEndTurn = 2.0f;

    public override void StartTurn()
    {
        base.StartTurn();
        mTarget = null;
        mHaveShooted = false;
        mCurTimeAfterStopBeforeEndTurn = mTimeAfterStopBeforeEndTurn;
    }

    public override void playturn()
    {
        // Waits for the level title intro to finish before aiming or counting the shot delay.
        if (LevelTitleIntro.INSTANCE != null && !LevelTitleIntro.INSTANCE.mFinished)
            return;
        // Check if it can play a move AND if it hasn't shot yet // 
        if (mHaveShooted == false)
        {
            // Find the target //
            if (mTarget == null)
                getTarget();
            // getTarget ends the turn when no hero is alive; nothing more is played.
            if (mTarget == null)
                return;
            // Turns the facing toward mDestDir in steps, so the shown prediction swings toward the
            // real shot direction.
            transform.right = Vector3.Lerp(transform.right, mDestDir, mRotateSpeed * Time.deltaTime);
            // Predict the movement // 
            MouseSelection.getInstance().tracePrediction(transform.position, transform.right);

            if (mCurrentWait >= mActingDuration)
            {
                Rigidbody2D rb = GetComponent<Rigidbody2D>();
                // The impulse goes along mDestDir, not transform.right, so it ignores how far the
                // rotation has got.
                rb.AddForce(mDestDir * mImpulse, ForceMode2D.Impulse);
                mHaveShooted = true;
                MouseSelection.getInstance().clearTrace();
            }
            else
                mCurrentWait += Time.deltaTime;
        }
        // When it has shot, wait until it hits a player to stop playing its move, then end it's turn //
        else
        {
            // The end-turn delay restarts whenever anything moves again, so the turn ends only
            // after everyone has been still for the full delay.
            if (AllCharacterStopped())
            {
                mCurTimeAfterStopBeforeEndTurn -= Time.deltaTime;
                if (mCurTimeAfterStopBeforeEndTurn <= 0.0f)
                {
                    EndTurn();
                }
            }
            else
            {
                mCurTimeAfterStopBeforeEndTurn = mTimeAfterStopBeforeEndTurn;
            }
        }
    }

    void getTarget()
    {
        List<Player> players = getPlayerList();
        float dist = -1.0f;
        Vector3 dir = Vector3.zero;
        Vector3 choosedDir = Vector3.zero;
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].isAlive())
            {
                dir = players[i].transform.position - transform.position;
                // dist starts at -1, so the first living hero always wins; squared distances avoid
                // square roots.
                if (dir.sqrMagnitude < dist || dist < 0.0f)
                {
                    choosedDir = dir;
                    dist = dir.sqrMagnitude;
                    mTarget = players[i];
                }
            }
        }
        // With no living hero the turn ends at once and no shot is fired.
        if (mTarget == null)
        {
            EndTurn();
            return;
        }

        // Imprecises the direction of the shot //
        mDestDir = Quaternion.Euler(0, 0, Random.Range(-mImprecisionAngle, mImprecisionAngle)) * (choosedDir);
        mDestDir = mDestDir.normalized;
        mCurrentWait = 0;
    }
}
