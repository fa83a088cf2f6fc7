// The game's scenes, built from the real classes in src/ with their public fields set as a scene file
// would set them: 0 the title, 1 and 2 a level. Art is a blank placeholder. Where a script's default
// of 0 would stop its job (a duration, a speed, a spawn force), the scene gives a value.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Indices 1 and 2 both map to Level, so the two level scenes get the same layout.
/// </summary>
public static class Scenes
{
    // The level's templates that every character's fields name.
    static GameObject sHitText, sHealText, sDieEffect, sHitDisplay, sLoudHit, sSmallHit, sCoinSpawner;

    public static void Register()
    {
        SceneManager.builders[0] = Title;
        SceneManager.builders[1] = Level;
        SceneManager.builders[2] = Level;
    }

    static void Title()
    {
        // The Blinker added to this label names the label itself as its only text. It gets an
        // empty Image array rather than a null one, and a delay of 0.5 in place of the default 0.
        Text press = Label("Press space", "Press space", 0, -2, null);
        Blinker blinker = press.gameObject.AddComponent<Blinker>();
        blinker.mTextToBlink = new Text[] { press };
        blinker.mImageToBLink = new Image[0];
        blinker.mBlinkDelay = 0.5f;
        // Starts inactive. The only shown code that refers to it is the SpaceToEnableItem added to
        // the title object below, which gets it as mTarget.
        GameObject loading = Label("Loading", "Loading", 0, -4, null).gameObject;
        loading.SetActive(false);

        GameObject title = Make("Title", 0, 0, null);
        title.AddComponent<LaunchGameOnKeyStroke>();
        title.AddComponent<EscapeToQuit>();
        title.AddComponent<LogoScenario>();
        title.AddComponent<SpaceToEnableItem>().mTarget = loading;
    }

    static void Level()
    {
        // At z -10 the camera sits in front of the z 0 plane where the level is built, with the
        // background at z 10 further behind.
        GameObject cam = Make("Main Camera", 0, 0, null);
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = 7;
        CameraShake shake = cam.AddComponent<CameraShake>();
        shake.shakeDuration = 0.3f;
        shake.BigshakeDuration = 0.5f;
        shake.SmallshakeDuration = 0.2f;
        ZoomEffect zoom = cam.AddComponent<ZoomEffect>();
        zoom.mDestSize = 5;
        zoom.mEffectDuration = 0.5f;

        EffectManager effects = Make("Effects", 0, 0, null).AddComponent<EffectManager>();
        // Slow effect and point effect come from Template, so they are unparented, flagged
        // isTemplate and never in play themselves. The point effect's lifetime of 0.5 is set on
        // the template.
        effects.mSlowEffect = Template("Slow effect").AddComponent<SlowEffect>();
        effects.mSlowEffect.mEffectDuration = 0.5f;
        // This is the same ZoomEffect component that sits on the camera, not a second one, so the
        // effect manager and the camera share one zoom.
        effects.mZoomEffect = zoom;
        effects.mPointEffect = Template("Point effect");
        effects.mPointEffect.AddComponent<SpriteRenderer>();
        effects.mPointEffect.AddComponent<DestroyAfterTime>().mLifeTimeRemaining = 0.5f;

        TurnManager turns = Make("Turns", 0, 0, null).AddComponent<TurnManager>();
        // Panel leaves both panels inactive, with their text labels hidden along with them.
        turns.mPannelWin = Panel("Win panel", "You win! Space: next level");
        turns.mPannelFail = Panel("Lose panel", "You lose! Space: retry");

        LevelTitleIntro intro = Make("Level title", 0, 0, null).AddComponent<LevelTitleIntro>();
        intro.mPanel = intro.gameObject.AddComponent<Image>();
        // The heading reads the active scene's build index, so scene 2 shows "Level 2". This is
        // the only place where the scenes built by Level differ.
        intro.mTexts = new Text[] { Label("Level title text", "Level " + SceneManager.GetActiveScene().buildIndex, 0, 0, intro.transform) };

        // The panel sits at (-6, 7). Make treats x and y as offsets from the parent, so Ball 3 at
        // local (2, 0) in the container at local (0, 0) ends up at world (-4, 7).
        BonusShotPannel bonus = Make("Bonus shots", -6, 7, null).AddComponent<BonusShotPannel>();
        bonus.mBallContainer = Make("Balls", 0, 0, bonus.transform);
        // Both arrays have length 3 to match the loop below. The checkmarks hang directly off the
        // panel, not off the ball container, at the same offsets as the balls.
        bonus.mBallDisp = new Image[3];
        bonus.mCheckmark = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            bonus.mBallDisp[i] = Make("Ball " + (i + 1), i, 0, bonus.mBallContainer.transform).AddComponent<Image>();
            bonus.mCheckmark[i] = Make("Checkmark " + (i + 1), i, 0, bonus.transform).AddComponent<Image>();
        }
        bonus.mFreeShotText = Label("Free shot", "Free shot", 4, 0, bonus.transform);
        bonus.mKilledText = Label("Killed", "Killed", 4, -0.5f, bonus.transform);

        MouseSelection mouse = Make("Mouse selection", 0, 0, null).AddComponent<MouseSelection>();
        mouse.mShotRendrer = Make("Shot line", 0, 0, mouse.transform).AddComponent<LineRenderer>();
        mouse.mPredictionRendrer = Make("Prediction line", 0, 0, mouse.transform).AddComponent<LineRenderer>();
        // The weapon sprite is a root object rather than a child of the selection object, and it
        // starts hidden.
        mouse.mWeaponTransform = Sprite("Weapon", 0, 0, null).transform;
        mouse.mWeaponTransform.gameObject.SetActive(false);

        Text gold = Label("Gold", "$0", 6, 7, null);
        BlinkColor blink = gold.gameObject.AddComponent<BlinkColor>();
        blink.mBlinkSpeed = 4;
        // The blink colour runs from white to (1, 0.8, 0), with alpha 1 at both ends, so only the
        // colour changes.
        blink.mColor = Fade(new Color(1, 1, 1), new Color(1, 0.8f, 0), 1, 1);
        blink.mDisableAfterFirstPass = true;
        gold.gameObject.AddComponent<CoinUI>();

        Inventory inventory = Make("Inventory", 8, -7, null).AddComponent<Inventory>();
        // Each item's component sits on its own sprite, with a count label half a unit below it.
        // The health potion is at local x 0 and the antipoison at x -1, under an inventory at (8,
        // -7), so the antipoison ends up at world (7, -7).
        inventory.mHealthPotionSprite = Sprite("Health potion", 0, 0, inventory.transform);
        inventory.mHealtption = inventory.mHealthPotionSprite.gameObject.AddComponent<HealthPotion>();
        inventory.mHealtption.mAmount = 1;
        inventory.mHealtption.mRegenAmount = 2;
        inventory.mHealtption.mUiText = Label("Health potion count", "", 0, -0.5f, inventory.transform);
        inventory.mAntipoisonSprite = Sprite("Antipoison", -1, 0, inventory.transform);
        inventory.mAntipoison = inventory.mAntipoisonSprite.gameObject.AddComponent<Antipoison>();
        inventory.mAntipoison.mAmount = 1;
        inventory.mAntipoison.mUiText = Label("Antipoison count", "", -1, -0.5f, inventory.transform);

        // The gauntlet is created with new and added to no object. It reaches the scene only
        // through the WeaponFactory's mExplosiveGauntlet field.
        ExplosiveGauntlet gauntlet = new ExplosiveGauntlet();
        gauntlet.mCoolDown = 2;
        gauntlet.mPowerForce = Power("Gauntlet force", 2, true, false);
        Make("Weapon factory", 0, 0, null).AddComponent<WeaponFactory>().mExplosiveGauntlet = gauntlet;

        ShopManager shop = Make("Shop", 0, 0, null).AddComponent<ShopManager>();
        // The canvas is a bare GameObject, not made through Make. Its RectTransform is added while
        // only the default Transform exists, so it takes that Transform's place. The menu and
        // confirm labels are then offset from x 12.
        GameObject canvas = new GameObject("Shop canvas");
        shop.mShopCanvas = canvas.AddComponent<RectTransform>();
        shop.mShopCanvas.position = new Vector3(12, 0, 0);
        shop.mShopMenuTextView = Label("Shop menu", "", 0, 0, shop.mShopCanvas);
        shop.mConfirmText = Label("Shop confirm", "", 0, -4, shop.mShopCanvas);

        GameObject background = Make("Background", 0, 0, null);
        background.transform.position = new Vector3(0, 0, 10);
        // mTileMat is the material of the MeshRenderer on the same object, scrolled with speed
        // (0.05, 0.02).
        TileMaterial tile = background.AddComponent<TileMaterial>();
        tile.mTileMat = background.AddComponent<MeshRenderer>().material;
        tile.mSpeed = new Vector2(0.05f, 0.02f);

        // The walls are centred on x ±9 and y ±6: the side walls are 1 by 13 and the top and
        // bottom walls 19 by 1. Left carries DamageBoostWall, bottom HealWall and top DamageWall,
        // while the right wall has only its collider.
        Wall("Left wall", -9, 0, 1, 13).AddComponent<DamageBoostWall>();
        Wall("Right wall", 9, 0, 1, 13);
        Wall("Bottom wall", 0, -6, 19, 1).AddComponent<HealWall>();
        Wall("Top wall", 0, 6, 19, 1).AddComponent<DamageWall>();
        GameObject pit = Sprite("Pit", 6, -3, null).gameObject;
        // As a trigger, the radius-1 circle at (6, -3) reports contacts without blocking bodies.
        CircleCollider2D hole = pit.AddComponent<CircleCollider2D>();
        hole.radius = 1;
        hole.isTrigger = true;
        pit.AddComponent<WholeZone>();

        // These must be built before the heroes and enemies below, because Character copies the
        // static fields into each character as it makes it. Built later, the characters would hold
        // null or the objects from a previous Level build.
        sHitText = DamageText("Hit text", new Color(1, 0.2f, 0.2f));
        sHealText = DamageText("Heal text", new Color(0.2f, 1, 0.2f));
        // Sprite makes an ordinary object, so isTemplate is set right after to keep the die effect
        // out of play.
        sDieEffect = Sprite("Die effect", 0, 0, null).gameObject;
        sDieEffect.isTemplate = true;
        sDieEffect.AddComponent<CScale>();
        sHitDisplay = Sprite("Hit display", 0, 0, null).gameObject;
        sHitDisplay.isTemplate = true;
        // The colour stays red while alpha falls from 0.8 to 0 and scale grows from 0.5 to 1.5.
        // Halfway through, for example, alpha is 0.4 and scale 1.0. The object goes after 0.5
        // seconds.
        sHitDisplay.AddComponent<ColorOverTime>().mColorGrad = Fade(new Color(1, 0, 0), new Color(1, 0, 0), 0.8f, 0);
        sHitDisplay.AddComponent<ScaleOverTime>().mScaleCurve = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(1, 1.5f));
        sHitDisplay.AddComponent<DestroyAfterTime>().mLifeTimeRemaining = 0.5f;
        sLoudHit = Sound("Loud hit sound");
        sSmallHit = Sound("Small hit sound");
        GameObject coin = Sprite("Coin", 0, 0, null).gameObject;
        coin.isTemplate = true;
        // The coin template gets drag 2, CRandomRot and Coin. It is reachable only through the
        // spawner's mCoinPrefab, and the spawner template itself is removed after 1 second.
        coin.AddComponent<Rigidbody2D>().drag = 2;
        coin.AddComponent<CRandomRot>();
        coin.AddComponent<Coin>();
        sCoinSpawner = Template("Coin spawner");
        CoinSpawner spawner = sCoinSpawner.AddComponent<CoinSpawner>();
        spawner.mCoinPrefab = coin;
        spawner.mSpawnForce = new Vector2(-5, 5);
        sCoinSpawner.AddComponent<DestroyAfterTime>().mLifeTimeRemaining = 1;

        // mOrder alternates sides: Warrior 0, Enemy 1 1, Healer 2, Enemy 2 3, Tank 4. Heroes stand
        // at x -5 and enemies at x 3.
        Player warrior = Hero("Warrior", -5, -3, 0, 6, 2, Player.playerClass.dps, Power("Warrior power", 2, true, false));
        warrior.DONTUSEWEAPON = false;
        // The healer's power has damages 2, no repulse and heal set. The tank's power has damages
        // 0 with repulse.
        Player healer = Hero("Healer", -5, 0, 2, 6, 1, Player.playerClass.heal, Power("Healer power", 2, false, true));
        healer.mHealOnTuchFriend = 1;
        Hero("Tank", -5, 3, 4, 8, 1, Player.playerClass.tank, Power("Tank power", 0, true, false));
        // Enemies get 4 HP and 150 coins each.
        Character("Enemy 1", 3, -3, 1, 4, true).mCoinAmount = 150;
        Character("Enemy 2", 3, 3, 3, 4, true).mCoinAmount = 150;
    }

    static Player Hero(string name, float x, float y, int order, int maxHp, int damages, Player.playerClass playerClass, GameObject power)
    {
        // Character is called with enemy false, so it adds a Player and the cast always holds.
        // Each hero also gets its own WeaponInventory instance and a ShootScript.
        Player hero = (Player)Character(name, x, y, order, maxHp, false);
        // global:: is needed because inside Scenes the bare name Character means the method of
        // that name, not the class.
        hero.mTeam = global::Character.PLAYER_TEAM_NUMBER;
        hero.mDamages = damages;
        hero.mClass = playerClass;
        hero.mPowerToInstantiate = power;
        hero.mInventory = new WeaponInventory();
        hero.gameObject.AddComponent<ShootScript>();
        return hero;
    }

    /// <summary>
    /// A character with its body, select marker, HP label, health bars and the shared templates.
    /// </summary>
    static Character Character(string name, float x, float y, int order, int maxHp, bool enemy)
    {
        // The body is a sprite with a 0.5-radius circle collider and drag 1.5. BaseEnemy or Player
        // is chosen by enemy, and either is stored as Character.
        GameObject body = Sprite(name, x, y, null).gameObject;
        body.AddComponent<CircleCollider2D>().radius = 0.5f;
        body.AddComponent<Rigidbody2D>().drag = 1.5f;
        Character character = enemy ? body.AddComponent<BaseEnemy>() : body.AddComponent<Player>();
        character.mOrder = order;
        character.mMaxHp = maxHp;
        // The selection marker is a child sprite that starts hidden.
        character.mSelectRenderer = Sprite(name + " selected", 0, 0, body.transform).gameObject;
        character.mSelectRenderer.SetActive(false);
        // The HP label gets a TextMesh and a TextPoint whose mTarget is the body's own transform.
        GameObject label = Make(name + " HP", 0, 0, body.transform);
        label.AddComponent<TextMesh>();
        character.mTextPoints = label.AddComponent<TextPoint>();
        character.mTextPoints.mTarget = body.transform;
        // The health bar hangs 0.7 below the body's centre, with mCurrent 1 and mLerpSpeed 10. Its
        // bar is a child sprite.
        character.mHealthBar = Make(name + " health bar", 0, -0.7f, body.transform).AddComponent<HealthBar>();
        character.mHealthBar.mCurrent = 1;
        character.mHealthBar.mLerpSpeed = 10;
        character.mHealthBar.mBar = Sprite(name + " health", 0, 0, character.mHealthBar.transform).transform;
        GameObject circle = Make(name + " life circle", 0, 0, body.transform);
        circle.AddComponent<MeshRenderer>();
        character.mCircLifeBar = circle.AddComponent<CCircularLifeBar>();
        // These are the shared static templates, so every character refers to the same objects
        // rather than to its own copies.
        character.mHitEffect = sHitText;
        character.mHealEffect = sHealText;
        character.mDieEffect = sDieEffect;
        character.mDisplayHit = sHitDisplay;
        character.mHitSoundNormal = sLoudHit;
        character.mHitSoundSmall = sSmallHit;
        character.mCoinSpawner = sCoinSpawner;
        return character;
    }

    static GameObject Power(string name, int damages, bool repulse, bool heal)
    {
        // The power is a template sprite with a radius-2 trigger circle. The damages, repulse and
        // heal arguments go straight into PowerForce, and CDestroyAfterTime gets no value set
        // here.
        GameObject power = Sprite(name, 0, 0, null).gameObject;
        power.isTemplate = true;
        CircleCollider2D area = power.AddComponent<CircleCollider2D>();
        area.radius = 2;
        area.isTrigger = true;
        PowerForce force = power.AddComponent<PowerForce>();
        force.mDamages = damages;
        force.mRepulse = repulse;
        force.mHeal = heal;
        power.AddComponent<CDestroyAfterTime>();
        return power;
    }

    static GameObject DamageText(string name, Color color)
    {
        // The text is tinted with color, and the fade gradient keeps that colour while alpha runs
        // from 1 to 0. The speed curve drops from 1 to 0.2 over its span, with mMoveSpeed (0, 1)
        // pointing straight up.
        GameObject effect = Template(name);
        effect.AddComponent<TextMesh>().color = color;
        DamageText text = effect.AddComponent<DamageText>();
        text.mTimeToDissapear = 1;
        text.mMoveSpeed = new Vector2(0, 1);
        text.mDissapearCurve = Fade(color, color, 1, 0);
        text.mSpeedCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.2f));
        return effect;
    }

    static GameObject Sound(string name)
    {
        GameObject sound = Template(name);
        sound.AddComponent<AudioSource>();
        // HitSound gets two blank clips. The sound object is removed after 1 second.
        sound.AddComponent<HitSound>().mHitClip = new AudioClip[] { new AudioClip(), new AudioClip() };
        sound.AddComponent<DestroyAfterTime>().mLifeTimeRemaining = 1;
        return sound;
    }

    static GameObject Panel(string name, string text)
    {
        // The label is created while the panel is still active. SetActive(false) on the panel then
        // hides the label too, although the label itself stays active.
        GameObject panel = Make(name, 0, 0, null);
        panel.AddComponent<Image>();
        Label(name + " text", text, 0, 0, panel.transform);
        panel.SetActive(false);
        return panel;
    }

    static GameObject Wall(string name, float x, float y, float width, float height)
    {
        GameObject wall = Sprite(name, x, y, null).gameObject;
        // The box has the given width and height and is centred on (x, y), the wall's position.
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return wall;
    }

    static Gradient Fade(Color from, Color to, float alphaFrom, float alphaTo)
    {
        // Colour and alpha each get two keys, at 0 and 1. For example, Fade(red, red, 0.8, 0)
        // keeps red and reaches alpha 0.4 at time 0.5.
        Gradient gradient = new Gradient();
        gradient.colorKeys = new GradientColorKey[] { new GradientColorKey(from, 0), new GradientColorKey(to, 1) };
        gradient.alphaKeys = new GradientAlphaKey[] { new GradientAlphaKey(alphaFrom, 0), new GradientAlphaKey(alphaTo, 1) };
        return gradient;
    }

    static Text Label(string name, string text, float x, float y, Transform parent)
    {
        Text label = Make(name, x, y, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static SpriteRenderer Sprite(string name, float x, float y, Transform parent)
    {
        SpriteRenderer sprite = Make(name, x, y, parent).AddComponent<SpriteRenderer>();
        // Each renderer gets a new blank Sprite rather than none.
        sprite.sprite = new Sprite();
        return sprite;
    }

    static GameObject Template(string name)
    {
        // Without a parent and with isTemplate set, the object is never in play itself.
        GameObject template = new GameObject(name);
        template.isTemplate = true;
        return template;
    }

    static GameObject Make(string name, float x, float y, Transform parent)
    {
        // SetParent runs first and keeps the world position, then localPosition is set, so x and y
        // are always relative to the parent, or world coordinates when parent is null. For
        // example, Make("Balls", 0, 0, bonus.transform) lands at world (-6, 7).
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }
}
