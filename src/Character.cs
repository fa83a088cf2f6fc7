/*
 * Base for every turn-taking piece on the board: it keeps hit points, slows its rigidbody to rest,
 * deals and takes damage in collisions, and animates falls. A static list, filled in Awake and
 * emptied in OnDestroy, lets turn ordering, the all-stopped check and the player lookup work on
 * every live character. StartTurn and EndTurn pair with the turn manager, and EndTurn restarts the
 * same character's turn instead of passing it when a free shot was earned. Subclasses hook in
 * through init, UpdateSup, GetDamages and endFall.
 */
using System.Collections.Generic;
using UnityEngine;


public class Character : MonoBehaviour
{
    public static int ENNEMY_TEAM_NUMBER = 1;
    public static int PLAYER_TEAM_NUMBER = 0;

    // Stockage de toutes les instances des personnages //
    public static List<Character> CHARACTER_LIST = new List<Character>();

    public TextPoint mTextPoints;

    public int mOrder;

    public int mMaxHp = 5;

    public int mTeam = ENNEMY_TEAM_NUMBER;

    public int mDamages = 1;

    /// <summary>
    /// AddHitCount only updates the panel and grants a restart when this is above 0.
    /// </summary>
    int mMinHitToRestart = -1; //keep this at -1 if starting turn is based on another condition. 

    //Cur Hp
    private int mCurHp;


    // is it this Character turn
    public bool mIsMyTurn = false;



    // damage needed to deal damage to other player
    float mMinForceForDamage = 0f;

    public bool mCanRestart;

    /// <summary>
    /// Set by SetCanPlayNewTurnAfterThisOne and cleared by StartTurn; EndTurn reads it to choose
    /// between restarting this turn and notifying the turn manager.
    /// </summary>
    private bool mCanPlayNewTurn;

    public int mHealOnTuchFriend;
    public int mDamageAddedByTurnBonus;

    /// <summary>
    /// Shared by all characters, because a collision between two characters raises
    /// OnCollisionEnter2D on both; this keeps it to one hit sound per frame.
    /// </summary>
    private static int mLastFrameSoundHitPlayed = 0;


    public float mMagnitudeMinToStartDecrease = 2;
    public float mSpeedDecreseSpeed = 5;
    public float mTimeAfterStopBeforeEndTurn = 2;
    /// <summary>
    /// True once the body has been brought to rest; AllCharacterStopped reads it on every
    /// character.
    /// </summary>
    bool mIsStopped = true;
    public GameObject mHitEffect;
    public GameObject mDieEffect;

    public HealthBar mHealthBar;
    public GameObject mHealEffect;
    public GameObject mSelectRenderer;

    protected Rigidbody2D mRB;



    // Hit compteur, reset a 0 chaque tour //
    public int mHitCount = 0;

    // True si le joueur a plus de xx de vitesse, pour arrêter de le ralentir //
    bool mHasStartedDecreaseSpeed;

    [Header("Falls settings")]
    // It is Set to true when the Character  falls //
    protected bool mIsfalling = false;
    float mCurrentFallDuration; //Current Duration of the fall
    public float mFallDuration = 1.0f; // Durée de la chute 
    Vector3 mFallDest; // Position where is the effect of the fall happens  
    protected Vector3 mStartPos; // Collider position when he starts 
    protected Vector3 mStartScale; // Collider scale when he starts 



    public GameObject mDisplayHit;
    public GameObject mHitSoundNormal;
    public GameObject mHitSoundSmall;

    public GameObject mCoinSpawner;
    public int mCoinAmount = 5;

    // NOUVEAU NOUVEAU NOUVEAU //
    public CCircularLifeBar mCircLifeBar;

    // Use this for initialization
    void Start()
    {
        // A falling Player is put back at this position and scale in its endFall.
        mStartPos = transform.position;
        mStartScale = transform.localScale;
        init();
    }

    public virtual void init()
    {

    }

    public void Heal(int healAmount)
    {
        mCurHp += healAmount;
        if (mCurHp > mMaxHp)
        {
            mCurHp = mMaxHp;
        }
        GameObject effect = Object.Instantiate(mHealEffect);
        effect.GetComponent<DamageText>().Init(transform.position, "+" + healAmount);
        if (mHealthBar != null)
        {
            // The bar gets a fraction, e.g. 3 of 5 HP gives 0.6.
            mHealthBar.mTarget = (float)mCurHp / (float)mMaxHp;
        }
        if (mTextPoints != null)
        {
            mTextPoints.setHp(mCurHp);
        }
        if (mCircLifeBar != null)
        {
            mCircLifeBar.SetPercent(mCurHp, mMaxHp);
        }
    }

    public void AddDamageBonus(int damageBonus) {
        mDamageAddedByTurnBonus += damageBonus;
    }

    protected virtual void UpdateSup()
    {

    }

    // Update is called once per frame
    protected void Update()
    {
        // A falling character only runs the fall animation; slowing and UpdateSup are skipped that
        // frame.
        if (mIsfalling == true)
        {
            fall();
            return;
        }

        // Damping only starts below this speed, so a fast shot keeps its momentum until it slows
        // under mMagnitudeMinToStartDecrease on its own.
        if (mRB.velocity.magnitude < mMagnitudeMinToStartDecrease)
        {
            mHasStartedDecreaseSpeed = true;
        }
        else
        {
            mHasStartedDecreaseSpeed = false;
        }

        // Slow the Character while he can't play a turn //
        if (mHasStartedDecreaseSpeed && mIsStopped == false)
        {
            mRB.velocity = Vector2.Lerp(mRB.velocity, Vector2.zero, mSpeedDecreseSpeed * Time.deltaTime);
            // Once under 0.25 the body is snapped to rest, so the stop check can succeed instead
            // of the lerp creeping toward zero.
            if (mRB.velocity.magnitude <= 0.25f)
            {
                mRB.velocity = Vector2.zero;
                mIsStopped = true;
            }
        }
        // Any new velocity, e.g. from being knocked by another body, marks the character as moving
        // again.
        if (mIsStopped == true)
        {
            if (mRB.velocity.magnitude > 0)
            {
                mIsStopped = false;
            }
        }
        UpdateSup();
    }

    public void ResetHitCount() {
        mHitCount = 0;
        // Also clears the shared bonus panel, so BonusShotPannel.INSTANCE must exist.
        BonusShotPannel.INSTANCE.ResetStuff();
    }


    public virtual void StartTurn()
    {
        ResetHitCount();
        mDamageAddedByTurnBonus = 0;
        // A free shot earned in an earlier turn does not carry over.
        mCanPlayNewTurn = false;
        mIsMyTurn = true;
        mSelectRenderer.SetActive(true);
    }

    public virtual void EndTurn()
    {
        mDamageAddedByTurnBonus = 0;
        mIsMyTurn = false;

        if (this is Player)
        {
            ((Player)this).mHaveUsedPowerThisTurn = false;
        }
        // When a free shot was earned, the same character starts again instead of passing the
        // turn; StartTurn then clears the flag.
        if (mCanPlayNewTurn == false) 
        {
            TurnManager.INSTANCE.NotifyTurnFinished(this);
            mSelectRenderer.SetActive(false);
        }
        else
        {
            StartTurn();
        }
        // Runs after StartTurn on the restart path too, so the hit count and the panel end up
        // cleared either way.
        ResetHitCount();
    }
    /// <summary>
    /// Picks the character with the smallest mOrder greater than curChar's; if there is none, or
    /// curChar is null, it wraps to the smallest mOrder other than curChar. Example: orders 1, 3
    /// and 5 with current 3 give 5, and current 5 gives 1. Ties keep the earliest list index.
    /// Returns null when the list is empty or holds only curChar.
    /// </summary>
    static public Character GetNextCharacter(Character curChar)
    {
        int chosedValue = -1;
        if (curChar != null)
        {
            int valueToFind = -1;
            for (int i = 0; i < CHARACTER_LIST.Count; i++)
            {
                if (CHARACTER_LIST[i] != curChar && CHARACTER_LIST[i].mOrder > curChar.mOrder)
                {
                    if (chosedValue == -1 || valueToFind > CHARACTER_LIST[i].mOrder)
                    {
                        valueToFind = CHARACTER_LIST[i].mOrder;
                        chosedValue = i;
                    }
                }
            }
        }

        if (chosedValue >= 0)
        {
            return CHARACTER_LIST[chosedValue];
        }
        // sinon on cherche a partir du debut 
        int MinToFind = -1;
        for (int i = 0; i < CHARACTER_LIST.Count; i++)
        {
            if (CHARACTER_LIST[i] != curChar)
            {
                if (MinToFind == -1 || MinToFind > CHARACTER_LIST[i].mOrder)
                {
                    MinToFind = CHARACTER_LIST[i].mOrder;
                    chosedValue = i;
                }
            }
        }

        if (chosedValue >= 0)
        {
            return CHARACTER_LIST[chosedValue];
        }
        return null;
    }

    /// <summary>
    /// Returns true on an empty list; a single moving character makes it false.
    /// </summary>
    static public bool AllCharacterStopped()
    {
        foreach (Character character in CHARACTER_LIST)
        {
            if (character.mIsStopped == false)
            {
                return false;
            }
        }
        return true;
    }

    public virtual int GetDamages()
    {
        // A bonus from AddDamageBonus lasts until StartTurn or EndTurn resets it.
        return mDamages + mDamageAddedByTurnBonus;
    }

    public void AddHitCount()
    {
        mHitCount++;
        if (mCanRestart && mMinHitToRestart > 0) {
            BonusShotPannel.INSTANCE.SetCurrentShotCount(mHitCount);
        }
        if (mCanRestart && mMinHitToRestart > 0 && mHitCount >= mMinHitToRestart)
        {
            SetCanPlayNewTurnAfterThisOne();
        }
    }



    // Joue le son dans le lieu de la collision //
    private void OnCollisionEnter2D(Collision2D collision) {
        bool DammageDone = false;
        // Only collisions with another character play a sound, deal damage or heal here.
        Character OtherCharacter = collision.gameObject.GetComponent<Character>();

        if (OtherCharacter != null && mLastFrameSoundHitPlayed != Time.frameCount) {
            mLastFrameSoundHitPlayed = Time.frameCount;
            // A relative speed above 10 picks the normal sound, else the small one.
            if (collision.relativeVelocity.magnitude > 10 && mHitSoundNormal != null){
                Object.Instantiate(mHitSoundNormal);
            }
            else if(mHitSoundSmall != null){
                Object.Instantiate(mHitSoundSmall);
            }
        }

        // inflict DAMAGES if not my turn and needed velocity
        if (!mIsMyTurn
            && OtherCharacter != null
            )
        {
            // check on velocity and team AND turn
            if (collision.relativeVelocity.magnitude >= mMinForceForDamage 
                && TurnManager.INSTANCE.mPlayingChar.mTeam != mTeam//Vérifier si le joueur actuel tape l'ennemi pour activer le bonus de dégat//
                )
            {
                // Damage lands on the character that is not playing, when it is not on the playing
                // character's team, and uses OtherCharacter's damage even if OtherCharacter is not
                // the one playing; e.g. two enemies knocked together during a player's turn both
                // take damage.
                DammageDone = true;
                Vector2 pos = transform.position;
                if (collision.contacts.Length > 0)
                {
                    pos = collision.contacts[0].point;
                }
                // Inform the enemy that we hit him //
                if( OtherCharacter.mIsMyTurn){
                    OtherCharacter.AddHitCount();
                }
                Hit(OtherCharacter.GetDamages(), pos);
            }
        }

        // if character touch this, and he has healOnTouch so get damage free
        if (DammageDone == false
            && OtherCharacter != null
            && OtherCharacter.mHealOnTuchFriend > 0
            && OtherCharacter.mTeam == mTeam)
        {
            // Touching a same-team character whose mHealOnTuchFriend is above 0 heals this one by
            // that amount, but only if this collision dealt no damage.
            Heal(OtherCharacter.mHealOnTuchFriend);
        }
    }

    void Awake()
    {
        // Registering in Awake puts the character in the shared list as soon as it exists.
        CHARACTER_LIST.Add(this);

        mCurHp = mMaxHp;
        mRB = GetComponent<Rigidbody2D>();

        if (mHealthBar != null)
        {
            mHealthBar.mTarget = (float)mCurHp / (float)mMaxHp;
        }
        if (mTextPoints != null)
        {
            mTextPoints.setHp(mCurHp);
        }
    }

    // Fonctions Start buggent car des fois instanciées avant le start en question
    void OnDestroy()
    {
        CHARACTER_LIST.Remove(this);
    }


    // Functions //
    public void SetCanPlayNewTurnAfterThisOne()
    {
        mCanPlayNewTurn = true;
        // Shows the free-shot text on the shared panel.
        BonusShotPannel.INSTANCE.SetFreeShotAvailable(mCanPlayNewTurn);
    }

    public void Hit(int damage, Vector2 _pos)
    {
        // A character already at 0 HP is waiting for its destroy; it is not hit or killed again.
        if (!isAlive())
            return;
        CameraShake.INSTANCE.SmallShake();
        // No clamp before the check: 2 HP hit for 5 goes to -3 and is then set to 0 before Die.
        mCurHp -= damage;
        // add effect
        GameObject effect = Object.Instantiate(mHitEffect);
        effect.GetComponent<DamageText>().Init(_pos, "-" + damage.ToString());

        if (mCurHp <= 0)
        {
            mCurHp = 0;
            // Die destroys the object, but the bar and text updates below still run in this call,
            // since Unity destroys it later in the frame.
            Die();
        }
        else
        {
            // DisplayHit under //
            if (mDisplayHit != null)
                Object.Instantiate(mDisplayHit,transform);
        }
        if (mHealthBar != null)
        {
            mHealthBar.mTarget = (float)mCurHp / (float)mMaxHp;
        }
        if (mTextPoints != null) {
            mTextPoints.setHp(mCurHp);
        }

        if (mCircLifeBar != null)
        {
            mCircLifeBar.SetPercent(mCurHp, mMaxHp);
        }
    }
    public void Die()
    {
        mCurHp = 0;
        // Spawn coin particules if is a monster //
        if (mCoinSpawner != null && mCoinAmount > 0)
        {
            // The spawner reads the coin amount and the position from this character in Init.
            GameObject spawner = Object.Instantiate(mCoinSpawner);
            spawner.GetComponent<CoinSpawner>().Init(this);
        }

        Object.Instantiate(mDieEffect, transform.position, Quaternion.identity);
        // The turn manager is notified before the object is destroyed.
        TurnManager.INSTANCE.NotifyDead(this);
        Object.Destroy(gameObject);
    }

    static public List<Player> getPlayerList()
    {
        // A new list is built on each call, so callers may change it without touching
        // CHARACTER_LIST.
        List<Player> players = new List<Player>();
        for (int i = 0; i < CHARACTER_LIST.Count; i++)
        {
            if (CHARACTER_LIST[i] is Player)
            {
                players.Add(CHARACTER_LIST[i] as Player);
            }
        }
        return players;
    }

    public bool isAlive()
    {
        return mCurHp > 0;
    }

    public void fall()
    {
        // Position lerps from its current point toward mFallDest with a growing factor, so it
        // closes in fast, while scale goes from mStartScale to 0.1; e.g. with mFallDuration 1,
        // after half a second the scale is halfway.
        mCurrentFallDuration += Time.deltaTime;

        transform.position = Vector3.Lerp(transform.position, mFallDest, mCurrentFallDuration / mFallDuration);
        transform.localScale = Vector3.Lerp(mStartScale, new Vector3(0.1f, 0.1f, 0.1f), mCurrentFallDuration / mFallDuration);

        if (mCurrentFallDuration >= mFallDuration)
        {
            endFall();
        }
    }
    public void Setfalling(Vector3 fallDest)
    {
        mIsfalling = true;
        mCurrentFallDuration = 0;
        // Zeroing velocity halts physics motion while Update plays the fall.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        mFallDest = fallDest;
    }
    public bool isFalling()
    {
        return mIsfalling;
    }

    public virtual void endFall()
    {
        // Base characters die at the end of a fall; Player overrides this and returns to its
        // start.
        Die();
        mIsfalling = false;
    }
}
