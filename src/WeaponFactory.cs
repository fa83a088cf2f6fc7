/*
 * Builds items from enum identifiers. forgeWeapon creates a fresh Weapon with fixed stats, while
 * forgePowrUp returns a power-up configured on the scene's factory component, reached through a
 * static reference set in Awake.
 */
using UnityEngine;

public class WeaponFactory : MonoBehaviour
{
    static WeaponFactory sInstance;
    public enum WEAPONS
    {
        WOOD_STICK,
        RUSTY_SWORD,
        DOUBLE_BLADE,
        GOD_HAND
    }
    public enum POWER_UP
    {
        EXPLOSIVE_GAUNTLET
    }

    [Header("Power up definitions")]
    public ExplosiveGauntlet mExplosiveGauntlet;
    public WeaponFactory()
    {
    }

    public void Awake()
    {
        sInstance = this;
    }

    public static Weapon forgeWeapon(WEAPONS weapon)
    {
        // Stays null for any value that none of the branches below matches.
        Weapon res = null;

        if (weapon == WEAPONS.WOOD_STICK)
        {
            res = new Weapon();
            res.mDamageAmount = 1;
            res.mPrice = 10;
            res.name = "Wood Stick";
        }
        else if (weapon == WEAPONS.RUSTY_SWORD)
        {
            res = new Weapon();
            res.mDamageAmount = 3;
            res.mPrice = 30;
            res.name = "Rusty Sword";
        }
        else if (weapon == WEAPONS.DOUBLE_BLADE)
        {
            res = new Weapon();
            res.mDamageAmount = 5;
            res.mPrice = 90;
            res.name = "Double blade";
        }
        else if (weapon == WEAPONS.GOD_HAND)
        {
            res = new Weapon();
            res.mDamageAmount = 9;
            res.mPrice = 100;
            res.name = "God Hand";
        }

        return res;
    }

    public static PowerUp forgePowrUp(POWER_UP powerUp)
    {
        if (powerUp == POWER_UP.EXPLOSIVE_GAUNTLET)
        {
            // Returns the same Inspector-configured object on every call, so all callers share its
            // cooldown state. A factory's Awake must have run first.
            return sInstance.mExplosiveGauntlet;
        }

        return null;

    }


}
