/*
 * Consumable whose use only decrements its stock through the base class.
 */
using UnityEngine;

public class Antipoison : Consomable {

    public override bool Consome(Player player)
    {
        return base.Consome(player);
    }
}
