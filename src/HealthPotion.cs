/*
 * Consumable that spends one unit and, if that succeeds and mRegenAmount is positive, heals the
 * player.
 */
using UnityEngine;

    public class HealthPotion : Consomable {

        public int mRegenAmount;

    public override bool Consome(Player player)
    {
        bool TryConsome = base.Consome(player);
        if (TryConsome && mRegenAmount > 0)
        {
            player.Heal(mRegenAmount);
            return true;
        }
        return TryConsome;
    }
}
