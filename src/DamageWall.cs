/*
 * On a 2D collision, hits any Character for mDamages at the first contact point, or at the zero
 * vector when the collision reports no contacts.
 */
using UnityEngine;

public class DamageWall : MonoBehaviour
{
    public int mDamages = 1;

    void OnCollisionEnter2D(Collision2D collision)
    {
        Character character = collision.gameObject.GetComponent<Character>();
        if (character != null)
        {
            if (collision.contacts.Length > 0)
            {
                character.Hit(mDamages, collision.contacts[0].point);
            }
            else
            {
                character.Hit(mDamages, new Vector2());
            }
        }
    }
}
