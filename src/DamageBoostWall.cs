/*
 * On a 2D collision, gives a Character one damage bonus, but only while its mIsMyTurn flag is set.
 */
using UnityEngine;

public class DamageBoostWall : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        Character character = collision.gameObject.GetComponent<Character>();
        if (character != null && character.mIsMyTurn)
        {
            character.AddDamageBonus(1);
        }
    }
}
