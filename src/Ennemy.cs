/*
 * Enemy base that, once its turn starts, waits mDeltatBeforeStartPlay seconds, then calls playturn
 * every frame until the turn ends.
 */
using UnityEngine;

public abstract class Ennemy : Character
{
    public float mDeltatBeforeStartPlay = 1; // wait it's turn to play //
    float mCurrentDelay;

    public override void StartTurn()
    {
        base.StartTurn();
        mCurrentDelay = 0;
    }

    protected override void UpdateSup()
    {
        if (mIsMyTurn == false)
            return;

        // attend delta time
        if(mCurrentDelay < mDeltatBeforeStartPlay)
        {
            mCurrentDelay += Time.deltaTime;
            return;
        }

        // Subclasses must end the turn themselves from playturn.
        playturn();
    }

    public abstract void playturn();
}
