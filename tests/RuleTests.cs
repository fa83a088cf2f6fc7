/*
 * Checks game rules on scene 1 through the Play helpers, plus a few objects built without a scene.
 * Each scene test starts with Play.Load, so money, time scale and the random seed begin the same,
 * and the asserted HP, stock and label values follow from that level's starting characters.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the game rests on, on the example's level.
/// </summary>
public class RuleTests
{
    [Fact]
    public void NextCharacterIsTheLowestOrderAboveElseWrapsToTheLowest()
    {
        Play.Load(1);
        // The first character comes back when none is current; after the hit and a wait, the next
        // above Warrior is Healer, and Tank, with none above it, wraps to Warrior.
        Assert.Equal("Warrior", Character.GetNextCharacter(null).name);
        Play.Get("Enemy 1").Hit(9, Vector2.zero);
        Play.Run("wait 0");
        Assert.Equal("Healer", Character.GetNextCharacter(Play.Get("Warrior")).name);
        Assert.Equal("Warrior", Character.GetNextCharacter(Play.Get("Tank")).name);
    }

    [Fact]
    public void WinLossNeedsASingleTeamLeft()
    {
        Play.Load(1);
        Play.Run("wait 0");
        // Both teams still have members, so no result is declared and neither panel opens.
        Assert.False(TurnManager.INSTANCE.CheckWinLoss());
        Assert.False(TurnManager.INSTANCE.mPannelWin.activeSelf);
        Assert.False(TurnManager.INSTANCE.mPannelFail.activeSelf);
    }

    [Fact]
    public void ConsomableNeedsStockAndAPlayerAndOnlyGrows()
    {
        Play.Load(1);
        Player warrior = (Player)Play.Get("Warrior");
        Antipoison antipoison = Inventory.INSTANCE.mAntipoison;
        // A null target is refused, and one use succeeds before the next fails, so the level
        // starts with a single antipoison.
        Assert.False(antipoison.Consome(null));
        Assert.True(antipoison.Consome(warrior));
        Assert.False(antipoison.Consome(warrior));
        // Zero and negative additions leave the stock at 0; adding 3 also refreshes the label.
        antipoison.add(0);
        antipoison.add(-2);
        Assert.Equal(0, antipoison.mAmount);
        antipoison.add(3);
        Assert.Equal("3", antipoison.mUiText.text);
    }

    [Fact]
    public void MoneyShortOfGoldIsKept()
    {
        Play.Load(1);
        MoneyStatic.AddMoney(5);
        // Asking 6 from 5 fails and keeps the balance; spending exactly 5 succeeds and the coin
        // label shows $0.
        Assert.False(MoneyStatic.Consome(6));
        Assert.Equal(5, MoneyStatic.MONEY);
        Assert.True(MoneyStatic.Consome(5));
        Assert.Equal("$0", CoinUI.INSTANCE.GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void PowerUpWaitsItsCooldownAndNeverBelowZero()
    {
        // With a cooldown of 1, a use starts the wait and blocks a second use; two turn starts
        // bring it to 0, not -1, allowing another use.
        PowerUp powerUp = new PowerUp();
        powerUp.mCoolDown = 1;
        Assert.True(powerUp.usePower(null));
        Assert.False(powerUp.usePower(null));
        powerUp.onBeginTurn();
        powerUp.onBeginTurn();
        Assert.Equal(0, powerUp.mCurrentWait);
        Assert.True(powerUp.usePower(null));
    }

    [Fact]
    public void NameAndPricePadsWithDashesOnlyWhenThereIsRoom()
    {
        Weapon weapon = WeaponFactory.forgeWeapon(WeaponFactory.WEAPONS.WOOD_STICK);
        // At width 20 four dashes sit between name and price; at width 5 there is no room, so only
        // spaces remain.
        Assert.Equal("Wood Stick ---- 10 PO", weapon.getNameAndPrice(20));
        Assert.Equal("Wood Stick  10 PO", weapon.getNameAndPrice(5));
    }

    [Fact]
    public void ShotCountLightsOnlySlotsThatExist()
    {
        Play.Load(1);
        Play.Run("wait 0");
        BonusShotPannel panel = BonusShotPannel.INSTANCE;
        // Counts 0 and 4 both leave every ball grey; 1 turns the first green and shows its
        // checkmark but not the second's.
        panel.SetCurrentShotCount(0);
        panel.SetCurrentShotCount(4);
        Assert.All(panel.mBallDisp, ball => Assert.Equal(Color.grey, ball.color));
        panel.SetCurrentShotCount(1);
        Assert.Equal(Color.green, panel.mBallDisp[0].color);
        Assert.True(panel.mCheckmark[0].gameObject.activeSelf);
        Assert.False(panel.mCheckmark[1].gameObject.activeSelf);
    }

    [Fact]
    public void DamagesTakeTheWeaponInPlaceOfTheBaseOnlyWhenAllowedPlusTheBonus()
    {
        Play.Load(1);
        Player warrior = (Player)Play.Get("Warrior");
        Player healer = (Player)Play.Get("Healer");
        // Warrior deals 2 by default; with God Hand and a bonus of 1 it reaches 10, the weapon's 9
        // plus 1, while Healer keeps 1.
        Assert.Equal(2, warrior.GetDamages());
        warrior.setWeapon(WeaponFactory.forgeWeapon(WeaponFactory.WEAPONS.GOD_HAND));
        healer.setWeapon(WeaponFactory.forgeWeapon(WeaponFactory.WEAPONS.GOD_HAND));
        warrior.AddDamageBonus(1);
        Assert.Equal(10, warrior.GetDamages());
        Assert.Equal(1, healer.GetDamages());
    }

    [Fact]
    public void PowerForceSparesAlliesUnlessHealingTouchesEachOnceAndCanHealOnlyItsOwner()
    {
        Play.Load(1);
        Play.Run("wait 0");
        Character warrior = Play.Get("Warrior");
        Play.Get("Healer").Hit(2, Vector2.zero);
        Play.Get("Healer").transform.position = new Vector3(-5, -1.5f, 0);
        Play.Get("Enemy 1").transform.position = new Vector3(-3.5f, -3, 0);
        Object.Instantiate(warrior.GetComponent<Player>().mPowerToInstantiate).GetComponent<PowerForce>().Init(warrior);
        Play.Run("wait 0");
        // Healer stays at 4 while Enemy 1 drops to 2, so the warrior's power spares allies in
        // range.
        Assert.Equal(4, Play.Hp("Healer"));
        Assert.Equal(2, Play.Hp("Enemy 1"));
        // Leaving and re-entering the area does not hit the enemy a second time.
        Play.Get("Enemy 1").transform.position = new Vector3(3, -3, 0);
        Play.Run("wait 0");
        Play.Get("Enemy 1").transform.position = new Vector3(-3.5f, -3, 0);
        Play.Run("wait 0");
        Assert.Equal(2, Play.Hp("Enemy 1"));

        PowerForce heal = Object.Instantiate(Play.Get("Healer").GetComponent<Player>().mPowerToInstantiate).GetComponent<PowerForce>();
        // Limited to its owner, the healing power brings the warrior to 5 and leaves Healer and
        // Enemy 1 at 4 and 2.
        heal.mApplyEffectToSelfOnly = true;
        warrior.Hit(3, Vector2.zero);
        heal.Init(warrior);
        Play.Run("wait 0");
        Assert.Equal(5, Play.Hp("Warrior"));
        Assert.Equal(4, Play.Hp("Healer"));
        Assert.Equal(2, Play.Hp("Enemy 1"));
    }

    [Fact]
    public void HealIsCappedAtMaxHpButShowsTheAmountAsked()
    {
        Play.Load(1);
        // Tank's label stops at 8, its maximum, yet the floating text still reads +5.
        Play.Get("Tank").Heal(5);
        Play.Run("wait 0");
        Assert.Equal(8, Play.Hp("Tank"));
        Assert.Contains(Play.Drawn("Heal text(Clone)"), text => text.GetComponent<TextMesh>().text == "+5");
    }
}
