/*
 * A power-up that, when its cooldown allows, spawns a copy of the mPowerForce prefab and
 * initializes its PowerForce with the using player.
 */
using UnityEngine;
[System.Serializable]
public class ExplosiveGauntlet : PowerUp
{
    public GameObject mPowerForce;
    public ExplosiveGauntlet()
    {
        mPrice = 300;
        name = "Explosive Gauntlet";
        mDamageAmount = 0;
    }

    public override bool usePower(Player player)
    {
        if (!base.usePower(player))
        {
            return false;
        }

        GameObject powerForce = MonoBehaviour.Instantiate(this.mPowerForce);

        powerForce.GetComponent<PowerForce>().Init(player);
        return true;
    }

    /// <summary>
    /// Because it takes a player, this overloads Weapon.getDamage() rather than replacing it.
    /// </summary>
    public int getDamage(Player player)
    {
        return player.GetDamages() * 2;
    }

}
