/*
 * Shop screen. Start forges three weapons and one power-up, builds the menu text and opens the
 * shop. While it is open, keys 1 to 5 buy a health potion, one of the weapons or the power-up,
 * paying through MoneyStatic.Consome and giving the item to the scene Inventory or to the first
 * listed player's inventory. Every attempt, paid or refused, shows a message and locks buying for
 * mShowDuration seconds. Menu numbers are built to match those keys.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Set nowhere, so it stays null.
    /// </summary>
    static ShopManager INSTANCE;

    public RectTransform mShopCanvas;
    public Text mShopMenuTextView;
    string mShopMenu;
    bool mActive;

    public Text mConfirmText;
    [Header("Buy Confirmation")]
    public float mShowDuration = 1.0f;
    bool mCanBuy;
    float mCurrentShowDuration;
    public int HealtPotionCOst = 4;

    public Weapon[] mWeapons;
    public PowerUp[] mPOwerUps;

    // Use this for initialization
    void Start ()
    {
        // Replaces any arrays set in the Inspector; they must be filled before showShop, because
        // the menu text reads them.
        mWeapons = new Weapon[3];
        mWeapons[0] = WeaponFactory.forgeWeapon(WeaponFactory.WEAPONS.RUSTY_SWORD);
        mWeapons[1] = WeaponFactory.forgeWeapon(WeaponFactory.WEAPONS.DOUBLE_BLADE);
        mWeapons[2] = WeaponFactory.forgeWeapon(WeaponFactory.WEAPONS.GOD_HAND);

        mPOwerUps = new PowerUp[1];
        mPOwerUps[0] = WeaponFactory.forgePowrUp(WeaponFactory.POWER_UP.EXPLOSIVE_GAUNTLET);

        showShop();
    }

    void Update()
    {
        if (!mActive)
        {
            return;
        }

        if (mCanBuy)
        {
            // Read on every frame that buying is open, so at least one Player must be listed even
            // when no key is pressed.
            List<Player>    players = Character.getPlayerList();
            Player          player = players[0];
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                // Consome deducts nothing on failure: with a cost of 4 and 3 gold, the refusal is
                // shown and the gold stays.
                if (!MoneyStatic.Consome(HealtPotionCOst))
                {
                    cannotBuy("Health Potion");
                    return;
                }
                // The potion goes to the scene Inventory, not to the player's own mInventory.
                Inventory.INSTANCE.mHealtption.add(1);
                confirmBuy("Health Potion");
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                if (!MoneyStatic.Consome(mWeapons[0].mPrice))
                {
                    cannotBuy(mWeapons[0].name);
                    return;
                }
                player.mInventory.setWeapon(mWeapons[0]);
                confirmBuy(mWeapons[0].name);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                if (!MoneyStatic.Consome(mWeapons[1].mPrice))
                {
                    cannotBuy(mWeapons[1].name);
                    return;
                }
                player.mInventory.setWeapon(mWeapons[1]);
                confirmBuy(mWeapons[1].name);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                if (!MoneyStatic.Consome(mWeapons[2].mPrice))
                {
                    cannotBuy(mWeapons[2].name);
                    return;
                }
                player.mInventory.setWeapon(mWeapons[2]);
                confirmBuy(mWeapons[2].name);
            }

            else if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                if (!MoneyStatic.Consome(mPOwerUps[0].mPrice))
                {
                    cannotBuy(mPOwerUps[0].name);
                    return;
                }
                // The power-up always goes into slot 0.
                player.mInventory.setPowerUpAt(mPOwerUps[0], 0);
                confirmBuy(mPOwerUps[0].name);
            }
        }
        else
        {
            // Lockout after any attempt: once mShowDuration seconds pass, the message hides and
            // keys work again; presses in the meantime are dropped.
            mCurrentShowDuration += Time.deltaTime;
            if (mCurrentShowDuration >= mShowDuration)
            {
                mConfirmText.enabled = false;
                mCanBuy = true;
            }
        }
    }
    
    void confirmBuy(string objectName)
    {
        // Success and refusal both restart the timer here, which starts the lockout.
        mCanBuy = false;
        mConfirmText.text = "You buy " + objectName;
        mConfirmText.enabled = true;
        mCurrentShowDuration = 0;
    }

    void cannotBuy(string objectName)
    {
        mCanBuy = false;
        mConfirmText.text = "Not enough gold to buy " + objectName;
        mConfirmText.enabled = true;
        mCurrentShowDuration = 0;
    }

    void showShop()
    {
        mShopCanvas.gameObject.SetActive(true);
        generateMenu();
        // The chained assignment opens both the shop and buying.
        mActive = mCanBuy = true;
        mConfirmText.enabled = false;
    }

    void hideShop()
    {
        mShopCanvas.gameObject.SetActive(false);
        mActive = false;
    }

    void generateMenu()
    {
        // Width that getNameAndPrice pads each weapon and power-up line to.
        int totalStringLength = 49;
        mShopMenu = string.Empty;
        mShopMenu += "------ POTIONS --------------------------------------";
        mShopMenu += "\n1 - Health potion -------------------------------- " + HealtPotionCOst + " PO";

        mShopMenu += "\n\n------ WEAPONS -------------------------------------";
        for (int i = 0; i < mWeapons.Length; i++)
        {
            // Weapon i is listed as i+2, matching keys 2 to 4 for the three weapons.
            mShopMenu += "\n" + (i+2) + " - " + (mWeapons[i].getNameAndPrice(totalStringLength));
        }

        mShopMenu += "\n\n------ POWER UPS -----------------------------------";
        // Power-ups start after the weapons, at 5 with three weapons, which is the key Update
        // checks.
        int startPowerUp = mWeapons.Length + 2;
        for (int i = 0; i < mPOwerUps.Length; i++)
        {
            // Power-ups whose name starts with "Explo" are padded to one more.
            if (mPOwerUps[i].name.StartsWith("Explo"))
            {
                mShopMenu += "\n" + (i + startPowerUp) + " - " + (mPOwerUps[i].getNameAndPrice(totalStringLength + 1));
            }
            else
            {
                mShopMenu += "\n" + (i + startPowerUp) + " - " + (mPOwerUps[i].getNameAndPrice(totalStringLength));
            }
        }

        // The text view is optional; the menu is built even without it.
        if (mShopMenuTextView != null)
        {
            mShopMenuTextView.text = mShopMenu;
        }
    }
}
