/*
 * Scene singleton for two consumables. Key 1 drinks a health potion and key 2 an antipoison for
 * the current character, each with its own cooldown of mDelayBetweenUse seconds. The slot sprites
 * are hidden once an item runs out.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public static Inventory INSTANCE;

    [Header("Health potion")]
    public HealthPotion mHealtption;
    public SpriteRenderer mHealthPotionSprite;
    float mHpLastTimeUsed;

    [Header("Antipoison potion")]
    public Antipoison mAntipoison;
    public SpriteRenderer mAntipoisonSprite;
    float mApLastTimeUsed;

    [Header("Consommable setting")]
    public float mDelayBetweenUse = 1;

	private void Awake()
	{
		INSTANCE = this;
	}

	// Use this for initialization
	void Start ()
    {
        updateUi();
    }

    private void Update()
    {
        // Stays null when the current character isn't a Player, and Consome then receives that
        // null.
        Player player = null;
        if (TurnManager.INSTANCE.mPlayingChar is Player)
        {
            player = TurnManager.INSTANCE.mPlayingChar as Player;
        }

        // The cooldown is strict and counts from 0: with a delay of 1, nothing is usable during
        // the first second, and after a use at 10.0 the next is allowed only past 11.0.
        if (Input.GetKeyDown(KeyCode.Alpha1) && mHpLastTimeUsed + mDelayBetweenUse < Time.time)
        {
            if (mHealtption.Consome(player))
            {
                Debug.Log("Use potion");
                mHpLastTimeUsed = Time.time;
                updateUi();
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha2) && mApLastTimeUsed + mDelayBetweenUse < Time.time)
        {
            if (mAntipoison.Consome(player))
            {
                Debug.Log("Use anti poison");
                mApLastTimeUsed = Time.time;
                updateUi();
            }
        }
    }

    void updateUi()
    {
        if (mHealthPotionSprite != null)
        {
            mHealthPotionSprite.enabled = (mHealtption.mAmount > 0) ? true : false;
        }
        if (mAntipoisonSprite != null)
        {
            mAntipoisonSprite.enabled = (mAntipoison.mAmount > 0) ? true : false;
        }
    }
}
