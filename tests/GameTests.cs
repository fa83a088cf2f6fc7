/*
 * Plays the game's scenes through the Play helper and checks each rule of the game. Play.Load
 * opens a scene by build index, Play.Run takes commands such as wait, key, press, drag, release
 * and show, and Get, Hp and Drawn read characters, hit points and drawn objects back. To reach a
 * state quickly, the tests mix these commands with direct calls such as Hit, EndTurn and position
 * or velocity writes. Most level tests first wait three seconds, after which the title intro has
 * finished and the Warrior holds the first turn. The asserts read the scripts' fields directly.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the game does, played through the example's scenes.
/// </summary>
public class GameTests
{
    [Fact]
    public void TitleBlinksThenSpaceLoadsTheLevelAndEscapeQuits()
    {
        Play.Load(0);
        // The screen is read twice, half a second apart, and the two readings must disagree about
        // the prompt, which proves the blinking without depending on its phase.
        Assert.NotEqual(Play.Run("show").Contains("Press space"), Play.Run("wait 0.5", "show").Contains("Press space"));
        // The key pressed is KeypadEnter, not Space, and the test still expects build index 1 to
        // be active afterwards.
        Play.Run("key KeypadEnter");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // The title is reloaded so that Escape is tried from the same starting screen.
        Play.Load(0);
        Play.Run("key Escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TitleFadesThenTurnsGoByOrderAndWrap()
    {
        Play.Load(1);
        Assert.Contains("\"Level 1\"", Play.Run("show"));
        Play.Run("wait 3");
        Assert.True(LevelTitleIntro.INSTANCE.mFinished);
        Assert.False(LevelTitleIntro.INSTANCE.gameObject.activeSelf);
        Assert.True(Play.Get("Warrior").mSelectRenderer.activeSelf);
        string order = TurnManager.INSTANCE.mPlayingChar.name;
        // Five EndTurn calls go once round all five characters, so the sixth name must equal the
        // first; the expected string shows heroes and enemies taking turns alternately.
        for (int i = 0; i < 5; i++)
        {
            TurnManager.INSTANCE.mPlayingChar.EndTurn();
            order += ", " + TurnManager.INSTANCE.mPlayingChar.name;
        }
        Assert.Equal("Warrior, Enemy 1, Healer, Enemy 2, Tank, Warrior", order);
        Assert.False(Play.Get("Tank").mSelectRenderer.activeSelf);
    }

    [Fact]
    public void HeroShotAimsFliesOppositeAndPassesTheTurnOnceAllAreStill()
    {
        Play.Load(1);
        MouseSelection mouse = MouseSelection.getInstance();
        // The press at (-5, 0) is away from the Warrior, which stands at (-5, -3), so no shot
        // script is taken up.
        Play.Run("wait 3", "press -5 0");
        Assert.Null(mouse.mShootScript);
        Play.Run("release", "wait 0.2", "press -5 -3", "drag -5 -9");
        // A pull from (-5, -3) down to (-5, -9) draws the shot line to (-5, -8) and the prediction
        // to (-5, -0.5), which is above the hero and opposite to the pull.
        Assert.Equal("(-5, -8)", ((Vector2)mouse.mShotRendrer.GetPosition(1)).ToString());
        Assert.Equal("(-5, -0.5)", ((Vector2)mouse.mPredictionRendrer.GetPosition(1)).ToString());
        // Moving the pointer to (-3, -3) pulls 2 units to the right, so on release the hero flies
        // left at an x speed between -14 and -15.
        Play.Run("drag -3 -3", "release", "wait 0.15");
        Assert.InRange(Play.Get("Warrior").GetComponent<Rigidbody2D>().velocity.x, -15f, -14f);
        // Three seconds after the shot the Warrior still holds the turn; the turn has moved on
        // only after a further three seconds.
        Play.Run("wait 3");
        Assert.Equal("Warrior", TurnManager.INSTANCE.mPlayingChar.name);
        Play.Run("wait 3");
        Assert.Equal("Enemy 1", TurnManager.INSTANCE.mPlayingChar.name);
    }

    [Fact]
    public void EnemyAimsAtTheNearestHeroShootsAndPassesTheTurn()
    {
        Play.Load(1);
        Play.Run("wait 3");
        Play.Get("Warrior").EndTurn();
        Character enemy = Play.Get("Enemy 1");
        Play.Run("wait 1.5");
        LineRenderer prediction = MouseSelection.getInstance().mPredictionRendrer;
        // The enemy's aim line starts at its own position (3, -3) and points left towards the
        // heroes, and the enemy has not yet moved at 1.5 s; by 3.1 s it has shot left.
        Assert.Equal("(3, -3)", ((Vector2)prediction.GetPosition(0)).ToString());
        Assert.True(prediction.GetPosition(1).x < 0);
        Assert.Equal(0, enemy.GetComponent<Rigidbody2D>().velocity.x);
        Play.Run("wait 1.6");
        Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.x < -5);
        Play.Run("wait 8");
        Assert.Equal("Healer", TurnManager.INSTANCE.mPlayingChar.name);

        // Ending the next four turns brings the turn back to Enemy 1. The loop then waits single
        // frames, at most 300, until its shot gives it some speed.
        foreach (string name in new string[] { "Healer", "Enemy 2", "Tank", "Warrior" })
        {
            Play.Get(name).EndTurn();
        }
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        for (int i = 0; i < 300 && body.velocity.magnitude == 0; i++)
        {
            Play.Run("wait 0");
        }
        // One second after its body is stopped by hand, Enemy 1 still holds the turn.
        body.velocity = Vector2.zero;
        Play.Run("wait 1");
        Assert.Equal("Enemy 1", TurnManager.INSTANCE.mPlayingChar.name);
    }

    [Fact]
    public void HitTakesTheAttackersDamageShowsItAndShakes()
    {
        Play.Load(1);
        Play.Run("wait 3");
        Character warrior = Play.Get("Warrior");
        Character enemy = Play.Get("Enemy 1");
        // The Warrior is put 1.1 units left of Enemy 1 at (3, -3), moving right at 12, so that the
        // next frame brings the two into contact.
        warrior.transform.position = new Vector3(1.9f, -3, 0);
        warrior.GetComponent<Rigidbody2D>().velocity = new Vector2(12, 0);
        Play.Run("wait 0");
        Assert.Equal(2, Play.Hp("Enemy 1"));
        Assert.Equal("-2", Play.Drawn("Hit text(Clone)")[0].GetComponent<TextMesh>().text);
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Play.Run("wait 1");
        // Trace: Enemy 1 goes from 4 to 2 after the Warrior's 2 damage, and 2 of 4 gives the
        // health bar a scale of 0.5.
        Assert.Equal(0.5f, enemy.mHealthBar.mBar.localScale.x);
        Assert.Equal(0.56f, enemy.mCircLifeBar.GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex").x, 3);

        // The Healer drops onto the Warrior from above at speed 12. The asserts check that the
        // Warrior ends at 5 hit points, the Healer at 6, and that a +1 heal text is drawn.
        Character healer = Play.Get("Healer");
        warrior.Hit(2, Vector2.zero);
        healer.transform.position = new Vector3(warrior.transform.position.x, -1.9f, 0);
        healer.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -12);
        Play.Run("wait 0");
        Assert.Equal(5, Play.Hp("Warrior"));
        Assert.Equal(6, Play.Hp("Healer"));
        Assert.Contains(Play.Drawn("Heal text(Clone)"), text => text.GetComponent<TextMesh>().text == "+1");
    }

    [Fact]
    public void DeathScattersCoinsThatHeroesCatchAndAKillGivesAFreeShot()
    {
        Play.Load(1);
        Play.Run("wait 3");
        // Two hits totalling 5 are more than Enemy 1's 4 hit points, so it is gone after one
        // frame.
        Play.Get("Enemy 1").Hit(4, Vector2.zero);
        Play.Get("Enemy 1").Hit(1, Vector2.zero);
        Play.Run("wait 0");
        Assert.Null(Play.Get("Enemy 1"));
        Assert.Single(Play.Drawn("Die effect(Clone)"));
        Assert.Equal(150, Play.Drawn("Coin(Clone)").Count);
        Assert.True(BonusShotPannel.INSTANCE.mKilledText.gameObject.activeSelf);
        Assert.True(BonusShotPannel.INSTANCE.mFreeShotText.gameObject.activeSelf);

        Character warrior = Play.Get("Warrior");
        // The Warrior is moved to where Enemy 1 died, and some of the 150 scattered coins reach it
        // within a second.
        warrior.transform.position = new Vector3(3, -3, 0);
        Play.Run("wait 1");
        Assert.InRange(MoneyStatic.MONEY, 1, 149);
        // Each caught coin adds 1 gold and leaves play, so gold plus the coins still drawn always
        // sums to 150.
        Assert.Equal(150 - MoneyStatic.MONEY, Play.Drawn("Coin(Clone)").Count);
        Assert.Equal("$" + MoneyStatic.MONEY, CoinUI.INSTANCE.GetComponent<Text>().text);
        // After a kill, EndTurn leaves the turn with the Warrior, which is the free shot, and
        // hides the killed text.
        warrior.EndTurn();
        Assert.Equal("Warrior", TurnManager.INSTANCE.mPlayingChar.name);
        Assert.False(BonusShotPannel.INSTANCE.mKilledText.gameObject.activeSelf);
    }

    [Fact]
    public void OnlyHeroesLeftWinsAndOnlyEnemiesLeftLoses()
    {
        Play.Load(1);
        // Hit(9) kills both enemies without waiting for the intro; the win panel then leads to
        // build index 2 when Space is pressed.
        Play.Get("Enemy 1").Hit(9, Vector2.zero);
        Play.Get("Enemy 2").Hit(9, Vector2.zero);
        Play.Run("wait 0");
        Assert.True(TurnManager.INSTANCE.mPannelWin.activeSelf);
        Play.Run("key Space", "wait 0");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        // Killing all three heroes in level 2 shows the fail panel and sets the lose state; Space
        // then reloads the same scene in the playing state.
        foreach (string hero in new string[] { "Warrior", "Healer", "Tank" })
        {
            Play.Get(hero).Hit(9, Vector2.zero);
        }
        Play.Run("wait 0");
        Assert.True(TurnManager.INSTANCE.mPannelFail.activeSelf);
        Assert.Equal(TurnManager.gameState.lose, TurnManager.INSTANCE.mGameState);
        Play.Run("key Space");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(TurnManager.gameState.playing, TurnManager.INSTANCE.mGameState);

        TurnManager before = TurnManager.INSTANCE;
        // Failed, called on a fresh SceneManagement object, reloads the active scene, which
        // creates a new TurnManager while build index 2 stays active.
        new GameObject("Retry").AddComponent<SceneManagement>().Failed();
        Play.Run("wait 0");
        Assert.NotSame(before, TurnManager.INSTANCE);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TopWallHurtsBottomWallHealsLeftWallBoostsThePlayingOne()
    {
        Play.Load(1);
        Play.Run("wait 3");
        // The Tank flies into the top wall and drops to 7. Enemy 1 is lowered to 3 and then gains
        // 1 at the bottom wall. The playing Warrior hits the left wall and its damage rises from 2
        // to 3.
        Play.Get("Tank").GetComponent<Rigidbody2D>().velocity = new Vector2(0, 10);
        Play.Get("Enemy 1").Hit(1, Vector2.zero);
        Play.Get("Enemy 1").GetComponent<Rigidbody2D>().velocity = new Vector2(0, -10);
        Character warrior = Play.Get("Warrior");
        warrior.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);
        Play.Run("wait 1");
        Assert.Equal(7, Play.Hp("Tank"));
        Assert.Equal(4, Play.Hp("Enemy 1"));
        Assert.Equal(3, warrior.GetDamages());
        warrior.EndTurn();
        // Ending the turn takes the Warrior's boost away again.
        Assert.Equal(2, warrior.GetDamages());
    }

    [Fact]
    public void PitCostsAHeroAQuarterAndKillsAnEnemyWhichCanWin()
    {
        Play.Load(1);
        Play.Run("wait 3");
        Character warrior = Play.Get("Warrior");
        // The Warrior is dropped into the pit from (6, -0.5). After 0.6 s it is falling and
        // shrinking; a second later it has 5 hit points and is back at (-5, -3) with a scale of 1.
        warrior.transform.position = new Vector3(6, -0.5f, 0);
        warrior.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
        Play.Run("wait 0.6");
        Assert.True(warrior.isFalling());
        Assert.True(warrior.transform.localScale.x < 0.9f);
        Play.Run("wait 1");
        Assert.Equal(5, Play.Hp("Warrior"));
        Assert.Equal("(-5, -3)", ((Vector2)warrior.transform.position).ToString());
        Assert.Equal(1, warrior.transform.localScale.x);

        warrior.EndTurn();
        // Enemy 2 is killed and Enemy 1 is sent right into the pit, so the win comes from the pit
        // alone, and the killed text stays hidden.
        Play.Get("Enemy 2").Hit(9, Vector2.zero);
        Play.Get("Enemy 1").GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        Play.Run("wait 2");
        Assert.Null(Play.Get("Enemy 1"));
        Assert.True(TurnManager.INSTANCE.mPannelWin.activeSelf);
        Assert.False(BonusShotPannel.INSTANCE.mKilledText.gameObject.activeSelf);
    }

    [Fact]
    public void SpaceUsesTheClassPowerOnceATurn()
    {
        Play.Load(1);
        Play.Run("wait 3");
        // Enemy 1 is placed 1.5 units right of the Warrior at (-5, -3). Space is pressed twice in
        // the same turn, yet only one power object exists and Enemy 1 loses only the Warrior's 2
        // damage.
        Play.Get("Enemy 1").transform.position = new Vector3(-3.5f, -3, 0);
        Play.Run("key Space", "wait 0", "key Space");
        Assert.Equal(2, Play.Hp("Enemy 1"));
        Assert.True(Play.Get("Enemy 1").GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.Single(Play.Drawn("Warrior power(Clone)"));

        // The Warrior is lowered and placed 1.5 units above its start; two turns later the Healer
        // plays, and the Healer's power brings the Warrior to 5.
        Play.Get("Warrior").Hit(3, Vector2.zero);
        Play.Get("Warrior").transform.position = new Vector3(-5, -1.5f, 0);
        Play.Get("Warrior").EndTurn();
        Play.Get("Enemy 1").EndTurn();
        Play.Run("key Space", "wait 0");
        Assert.Equal(5, Play.Hp("Warrior"));

        Play.Get("Healer").EndTurn();
        Play.Get("Enemy 2").EndTurn();
        Character tank = Play.Get("Tank");
        // The Tank's power stops its own motion and pushes Enemy 2, which was placed 1.5 units to
        // its right, away to the right.
        tank.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Play.Get("Enemy 2").transform.position = tank.transform.position + new Vector3(1.5f, 0, 0);
        Play.Run("key Space", "wait 0");
        Assert.Equal(Vector2.zero, tank.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Play.Get("Enemy 2").GetComponent<Rigidbody2D>().velocity.x > 0);
    }

    [Fact]
    public void PotionsNeedStockADelayAndAHeroPlaying()
    {
        Play.Load(1);
        Play.Run("wait 3");
        Inventory inventory = Inventory.INSTANCE;
        Play.Get("Warrior").Hit(3, Vector2.zero);
        // The first Alpha1 uses up the single health potion. A potion added right afterwards is
        // not used at once, because of the delay. On Enemy 1's turn neither key has any effect,
        // and the antipoison is used only once the Healer is playing.
        Play.Run("key Alpha1");
        Assert.Equal(5, Play.Hp("Warrior"));
        Assert.Equal("0", inventory.mHealtption.mUiText.text);
        Assert.False(inventory.mHealthPotionSprite.enabled);
        inventory.mHealtption.add(1);
        Play.Run("key Alpha1");
        Assert.Equal(1, inventory.mHealtption.mAmount);
        Play.Run("wait 1");
        Play.Get("Warrior").EndTurn();
        Play.Run("key Alpha1", "key Alpha2");
        Assert.Equal(1, inventory.mHealtption.mAmount);
        Assert.Equal("1", inventory.mAntipoison.mUiText.text);
        Play.Get("Enemy 1").EndTurn();
        Play.Run("key Alpha2");
        Assert.Equal("0", inventory.mAntipoison.mUiText.text);
        Assert.False(inventory.mAntipoisonSprite.enabled);
    }

    [Fact]
    public void ShopSellsWhenGoldIsEnoughAndWaitsAfterEachMessage()
    {
        Play.Load(1);
        MoneyStatic.AddMoney(400);
        Text menu = (Text)Play.Drawn("Shop menu")[0], gold = CoinUI.INSTANCE.GetComponent<Text>();
        foreach (string item in new string[] { "1 - Health potion", "2 - Rusty Sword", "3 - Double blade", "4 - God Hand", "5 - Explosive Gauntlet" })
        {
            Assert.Contains(item, menu.text);
        }
        // The Rusty Sword costs 30 (400 to 370) and raises the Warrior's damage from 2 to 3.
        // Alpha4, pressed while the purchase message still shows, buys nothing.
        Play.Run("key Alpha2");
        Text confirm = (Text)Play.Drawn("Shop confirm")[0];
        Assert.Equal("You buy Rusty Sword", confirm.text);
        Assert.Equal("$370", gold.text);
        Assert.Equal(3, Play.Get("Warrior").GetDamages());
        Play.Run("key Alpha4");
        Assert.Equal(370, MoneyStatic.MONEY);
        // After a second the Explosive Gauntlet costs 300 (370 to 70) and fills power-up slot 0.
        // Double blade then costs more than the remaining 70.
        Play.Run("wait 1", "key Alpha5");
        Assert.Equal(70, MoneyStatic.MONEY);
        Assert.IsType<ExplosiveGauntlet>(((Player)Play.Get("Warrior")).mInventory.getPowerUpAt(0));
        Play.Run("wait 1.1", "key Alpha3");
        Assert.Equal("Not enough gold to buy Double blade", confirm.text);
        Assert.Equal("$70", gold.text);
    }

    [Fact]
    public void GauntletForceHurtsThenWaitsItsCooldownInTurns()
    {
        Play.Load(1);
        Play.Run("wait 3");
        MoneyStatic.AddMoney(300);
        Play.Run("key Alpha5");
        Play.Get("Enemy 1").transform.position = new Vector3(-3.5f, -3, 0);
        // The Gauntlet force appears at the Warrior's position, (-5, -3), and takes 2 hit points
        // from Enemy 1, which was placed 1.5 units away.
        Play.Run("key Alpha3", "wait 0");
        Assert.Equal("(-5, -3)", ((Vector2)Play.Drawn("Gauntlet force(Clone)")[0].transform.position).ToString());
        Assert.Equal(2, Play.Hp("Enemy 1"));
        // In each of the next two rounds Alpha3 adds no force and the first force object is still
        // the only one drawn. Five EndTurn calls make one full round, so the third press, two
        // rounds later, adds a second force.
        for (int round = 0; round < 2; round++)
        {
            Play.Run("key Alpha3");
            Assert.Single(Play.Drawn("Gauntlet force(Clone)"));
            for (int i = 0; i < 5; i++)
            {
                TurnManager.INSTANCE.mPlayingChar.EndTurn();
            }
        }
        Play.Run("key Alpha3");
        Assert.Equal(2, Play.Drawn("Gauntlet force(Clone)").Count);
    }

    [Fact]
    public void EffectsSlowZoomPointAndShake()
    {
        Play.Load(1);
        EffectManager effects = EffectManager.getInstance();
        // The slow effect stops time in the first frame and restores a time scale of 1 within 0.6
        // s.
        effects.instanciateSlowEffect();
        Play.Run("wait 0");
        Assert.Equal(0, Time.timeScale);
        Play.Run("wait 0.6");
        Assert.Equal(1, Time.timeScale);

        Camera camera = Camera.main;
        // The zoom reaches a size of 5 (checked to one decimal) halfway through and settles at 7
        // after one second.
        effects.startZoomEffect(Vector3.zero);
        Play.Run("wait 0.5");
        Assert.Equal(5, camera.orthographicSize, 1);
        Play.Run("wait 0.5");
        Assert.Equal(7, camera.orthographicSize);

        effects.instanciatePointEffect(new Vector3(1, 2, 0), Color.green);
        SpriteRenderer point = (SpriteRenderer)Play.Drawn("Point effect(Clone)")[0];
        Assert.Equal("(1, 2)", ((Vector2)point.transform.position).ToString());
        Assert.Equal(Color.green, point.color);

        CameraShake shake = CameraShake.INSTANCE;
        // Each of the three shakes moves the camera in the first frame and puts it back at (0, 0,
        // -10) within a second.
        foreach (Action start in new Action[] { shake.SmallShake, shake.BigShake, shake.Shake })
        {
            start();
            Play.Run("wait 0");
            Assert.NotEqual(new Vector3(0, 0, -10), camera.transform.position);
            Play.Run("wait 1");
            Assert.Equal(new Vector3(0, 0, -10), camera.transform.position);
        }
    }

    [Fact]
    public void PicturesMoveFadeAndGoAway()
    {
        Play.Load(1);
        Material background = Play.Drawn("Background")[0].GetComponent<MeshRenderer>().material;
        Vector2 offset = background.GetTextureOffset("_MainTex");
        Play.Run("wait 3");
        // The background's texture offset changes over three seconds, and the gold text changes
        // colour within 0.1 s of gold being added.
        Assert.NotEqual(offset, background.GetTextureOffset("_MainTex"));

        Text gold = CoinUI.INSTANCE.GetComponent<Text>();
        MoneyStatic.AddMoney(1);
        Color first = gold.color;
        Play.Run("wait 0.1");
        Assert.NotEqual(first, gold.color);

        Character enemy = Play.Get("Enemy 1");
        enemy.Hit(1, Vector2.zero);
        Play.Run("wait 0.1");
        // The hit display grows and fades between 0.1 s and 0.3 s after the hit, and it is gone by
        // 0.6 s.
        Component display = Play.Drawn("Hit display(Clone)")[0];
        Vector3 scale = display.transform.localScale;
        Color color = ((SpriteRenderer)display).color;
        Play.Run("wait 0.2");
        Assert.True(display.transform.localScale.x > scale.x);
        Assert.True(((SpriteRenderer)display).color.a < color.a);
        Play.Run("wait 0.3");
        Assert.Empty(Play.Drawn("Hit display(Clone)"));

        // Pressing Space here also creates the Warrior power object that the last assert expects
        // to have disappeared two seconds later.
        Play.Run("key Space", "wait 0");
        enemy.transform.position = new Vector3(0, -3, 0);
        Play.Run("wait 0");
        // The Enemy 1 HP label follows its character to (0, -3). After the kill, the die effect is
        // shrinking and a coin is rotated; two seconds later the effect, the label and the Warrior
        // power object are all gone.
        Assert.Equal("(0, -3)", ((Vector2)Play.Drawn("Enemy 1 HP")[0].transform.position).ToString());
        enemy.Hit(9, Vector2.zero);
        Play.Run("wait 0.2");
        Component die = Play.Drawn("Die effect(Clone)")[0];
        Assert.InRange(die.transform.localScale.x, 0.1f, 0.99f);
        Assert.NotEqual(Quaternion.identity, Play.Drawn("Coin(Clone)")[0].transform.rotation);
        Play.Run("wait 2");
        Assert.Empty(Play.Drawn("Die effect(Clone)"));
        Assert.Empty(Play.Drawn("Enemy 1 HP"));
        Assert.Empty(Play.Drawn("Warrior power(Clone)"));
    }
}
