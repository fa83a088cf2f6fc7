/*
 * A weapon with a cooldown counted in turns: usePower succeeds only when mCurrentWait is zero or
 * below and then resets it to mCoolDown, and onBeginTurn counts it down.
 */
using UnityEngine;
[System.Serializable]
public class PowerUp : Weapon
{
    public int mCoolDown;
    public int mCurrentWait;
    public PowerUp()
    {
    }

    public virtual bool usePower(Player player)
    {
        if (mCurrentWait <= 0)
        {
            mCurrentWait = mCoolDown;
            return true;
        }
        return false;
    }

    public void onBeginTurn()
    {
        if (mCurrentWait > 0)
        {
            mCurrentWait--;
        }
    }

}
