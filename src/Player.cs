/*
 * Player-controlled character: during its turn, and only while the game is playing, Space fires
 * its class power once per turn, and keys 3 and 4 use the first two inventory power-ups. Once
 * Shoot marks it launched, it ends the turn after every character has been still for
 * mTimeAfterStopBeforeEndTurn seconds. A fall costs a quarter of max HP and returns it to its
 * start, and its damage can come from an equipped weapon.
 */
using UnityEngine;

public class Player : Character
{

    public enum playerClass
    {
        dps,
        heal,
        tank
    };


    public bool mHasBeenShot = false;

    /// <summary>
    /// While true, GetDamages ignores the inventory weapon and uses mDamages.
    /// </summary>
    public bool DONTUSEWEAPON = true;
    public bool mCanBeShooted = true;

    public WeaponInventory mInventory;

    /// <summary>
    /// Countdown reset to mTimeAfterStopBeforeEndTurn whenever anything moves, so the wait restarts
    /// on each new motion.
    /// </summary>
    float mCurTimeAfterStopBeforeEndTurn = 2.0f;

    public GameObject mPowerToInstantiate;



    // Classe du personnnage //
    public playerClass mClass = playerClass.dps;
    public bool mHaveUsedPowerThisTurn = false;


    // Argent Variables //
    public float mAttractCoinRadius = 2; // Rayon de détection de la pièce par le shooteur //
    /// <summary>
    /// Coins within this distance of a player-team Player are caught.
    /// </summary>
    public float mAbsorbCoinRadius = 0.8f; // Rayon de détection de la pièce pour la récupérer //

    public override void init()
    {
    }

    protected override void UpdateSup()
    {
        // tant que je ne suis pas mon tour je n'update pas 

        if (mIsMyTurn == false || TurnManager.INSTANCE.mGameState != TurnManager.gameState.playing)
            return;

        switch(mClass)
        {
            case playerClass.dps:
                if (mHaveUsedPowerThisTurn == false && Input.GetKeyDown(KeyCode.Space))
                {
                    GameObject tmp = Object.Instantiate(mPowerToInstantiate);
                    tmp.GetComponent<PowerForce>().Init(this);
                    mHaveUsedPowerThisTurn = true;
                }
                break;
            case playerClass.tank:
                // The tank's power also stops it dead, and still works without a power prefab.
                if (mHaveUsedPowerThisTurn == false && Input.GetKeyDown(KeyCode.Space))
                {
                    if (mPowerToInstantiate != null)
                    {
                        GameObject tmp = Object.Instantiate(mPowerToInstantiate);
                        tmp.GetComponent<PowerForce>().Init(this);
                    }
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    mHaveUsedPowerThisTurn = true;
                }
                break;
            case playerClass.heal:
                if (mHaveUsedPowerThisTurn == false && Input.GetKeyDown(KeyCode.Space))
                {
                    GameObject tmp = Object.Instantiate(mPowerToInstantiate);
                    tmp.GetComponent<PowerForce>().Init(this);
                    mHaveUsedPowerThisTurn = true;
                }
                break;
        }


        // multi select tmp
        if (Input.GetKeyDown(KeyCode.Alpha3) && mInventory.getPowerUpAt(0) != null)
        {
            mInventory.getPowerUpAt(0).usePower(this);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4) && mInventory.getPowerUpAt(1) != null)
        {
            mInventory.getPowerUpAt(1).usePower(this);
        }

        // if mHasBeenShot : so we wait for character to be immobilised to end turn //
        if (mHasBeenShot)
        {
            // Any character still moving restarts the countdown; e.g. with 2 seconds, the turn
            // ends 2 seconds after the last body comes to rest.
            if (AllCharacterStopped())
            {
                mCurTimeAfterStopBeforeEndTurn -= Time.deltaTime;
                if (mCurTimeAfterStopBeforeEndTurn <= 0.0f)
                {
                    EndTurn();
                }
            }
            else
            {
                mCurTimeAfterStopBeforeEndTurn = mTimeAfterStopBeforeEndTurn;
            }
        }
    }
    public override void StartTurn()
    {
        Debug.Log("PLAYER START TURN : " + gameObject.name);
        mHasBeenShot = false;
        mCanBeShooted = true;
        mCurTimeAfterStopBeforeEndTurn = mTimeAfterStopBeforeEndTurn;
        // Power-ups get their begin-turn call before the base StartTurn marks this turn active.
        foreach (PowerUp powerUp in mInventory.mPowerUps)
        {
            if (powerUp != null)
            {
                powerUp.onBeginTurn();
            }
        }

        base.StartTurn();
    }

    public void Shoot()
    {
        mHasBeenShot = true;
        mCanBeShooted = false;
    }

    

    override public void endFall()
    {
        // Integer division: mMaxHp 5 costs 1 HP and mMaxHp 3 costs none. Unlike the base, the
        // player returns to its start position and scale instead of dying, unless the hit kills
        // it.
        Hit(mMaxHp / 4, transform.position);
        transform.position = mStartPos;
        transform.localScale = mStartScale;
        mIsfalling = false;
    }

    public override int GetDamages()
    {
        // Weapon damage replaces mDamages rather than adding to it; the turn bonus is added either
        // way.
        int damageDone = mDamages;
        if (DONTUSEWEAPON == false)
        {
            Weapon weapon = mInventory.getWeapon();
            if (weapon != null)
            {
                damageDone = weapon.mDamageAmount;
            }
        }
        return damageDone + mDamageAddedByTurnBonus;
    }

    public void setWeapon(Weapon weapon)
    {
        mInventory.mWeapon = weapon;
    }
}
