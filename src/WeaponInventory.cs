/*
 * Holds a character's weapon and two power-up slots, and refreshes the weapon sprite on the linked
 * renderer whenever the weapon or a slot is set.
 */
using UnityEngine;

[System.Serializable]
public class WeaponInventory
{
    public Weapon mWeapon;
    public SpriteRenderer mWeaponRenderer;

    public PowerUp[] mPowerUps = new PowerUp[2];
    //0 : Right hand
    //1 : Left hand

    public WeaponInventory()
    {
    }

    public Weapon getWeapon()
    {
        return mWeapon;
    }

    public void setWeapon(Weapon weapon)
    {
        mWeapon = weapon;
        updateUi();
    }
    public void updateUi()
    {
        if(mWeapon == null)
        {
            if (mWeaponRenderer != null)
            {
                mWeaponRenderer.sprite = null;
            }
            return;
        }

        // A weapon without a sprite leaves the previous sprite displayed; only a null weapon
        // clears it.
        if(mWeaponRenderer!=null && mWeapon.mSprite != null)
        {
            mWeaponRenderer.sprite = mWeapon.mSprite;
        }
        
    }

    public void setPowerUpAt(PowerUp pwerUp, int index)
    {
        // Indices outside 0 and 1 are ignored and nothing changes.
        if(index < 0 || index >= mPowerUps.Length)
        {
            return;
        }
        
        mPowerUps[index] = pwerUp;
        updateUi();
    }

    public PowerUp getPowerUpAt(int index)
    {
        return mPowerUps[index];
    }

}
