/*
 * On a 2D collision, heals any Character by mHealAmount, whatever its team or turn.
 */
using UnityEngine;

public class HealWall : MonoBehaviour
{
    public int mHealAmount = 1;

    void OnCollisionEnter2D(Collision2D collision)
    {
        Character character = collision.gameObject.GetComponent<Character>();
        if (character != null)
        {
            character.Heal(mHealAmount);
        }
    }
}
