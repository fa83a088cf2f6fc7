/*
 * Area effect owned by a character. Init moves it onto the owner and, in self-only mode, heals the
 * owner by mDamages and ignores every trigger. Otherwise each character entering the trigger is
 * handled at most once per instance: enemies take mDamages unless mHeal is set, allies are healed
 * when it is, and any handled character can be pushed from the center. Init must run before any
 * trigger, since mOwner is read there.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerForce : MonoBehaviour
{
    public Character mOwner;
    public bool mRepulse;
    public float mRepulseForce = 10;

    public int mDamages;
    public bool mHeal;

    public bool mApplyEffectToSelfOnly;
    public List<Character> mCharactersHit = new List<Character>();

    public void Init(Character owner)
    {
        mOwner = owner;
        transform.position = mOwner.transform.position;

        if (mApplyEffectToSelfOnly)
        {
            owner.Heal(mDamages);
        }
    }
    

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (mApplyEffectToSelfOnly)
        {
            return;
        }

        Character character = collision.gameObject.GetComponent<Character>();
        if (character == null || character == mOwner || (character.mTeam == mOwner.mTeam && !mHeal))
        {
            return;
        }

        if (!mCharactersHit.Contains(character))
        {
            mCharactersHit.Add(character);
            // In heal mode an enemy passes the check above and is listed and can be pushed, but is
            // neither damaged nor healed.
            if (character.mTeam != mOwner.mTeam && !mHeal)
            {
                character.Hit(mDamages, character.transform.position);
            }
            else if (character.mTeam == mOwner.mTeam && mHeal)
            {
                character.Heal(mDamages);
            }

            if (mRepulse)
            {
                character.GetComponent<Rigidbody2D>().AddForce((character.transform.position - transform.position).normalized * mRepulseForce,
                    ForceMode2D.Impulse);
            }
        }
    }
}
