/*
 * A sprite for the local player or a bot. The constructor adds its trail ghosts, name label,
 * shield aura and power-up icons to the given layer, then registers a FlxControl entry under num
 * that drives its movement. destroy removes that entry. Each frame, update moves one trail ghost,
 * clamps x to the Registry borders, counts down power-up timers and lays out their icons, and
 * picks an animation. For the local player it also feeds the game timer to its ScoreCounter and
 * regenerates health. powerupStart and powerupEnd switch the speed and shield effects, and
 * makeDead and makeRevive toggle life state and log events into Registry.I.requestRecord.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using ServersideGameCode;
using System.Linq;
using ObscuredInt = CodeStage.AntiCheat.ObscuredTypes.ObscuredInt;
using Caves;
using Caves.Boost;
using Caves.LevelUp;
using Caves.Outfit;
using Caves.src;

public class Player : FlxSprite
{

    public int num;
    public int skin;
    public string name;

    public PlayerType Type { get; private set; }


    /// <summary>
    /// Both setters re-key the obscured value after each write. The CurrentHealth setter caps at
    /// TotalHealth, so with a total of 100 and a current of 90, adding 30 yields 100. Nothing
    /// limits the value from below.
    /// </summary>
    private ObscuredFloat _totalHealth;
    private ObscuredFloat _currentHealth;
    
    public float TotalHealth
    {
        get { return _totalHealth; }
        private set
        {
            _totalHealth = value;
            _totalHealth.RandomizeCryptoKey();
        }
    }

    public float CurrentHealth
    {
        get { return _currentHealth; }
        private set
        {
            _currentHealth = System.Math.Min(TotalHealth, value);
            _currentHealth.RandomizeCryptoKey();
        }
    }

    public bool FastRevive { get; set; }

    private readonly SpriteContainer ImgAuraShield = EmbedProvider.Instance().ImgAuraShield;
    
    /// <summary>
    /// Seconds left for each power-up, indexed by Powerup type 0..MAX-1. A value of 0 means
    /// inactive.
    /// </summary>
    public List<double> arrPowerupTimer = new List<double>();
    /// <summary>
    /// Icons in power-up type order. For the local player only, index Powerup.MAX holds the lava
    /// regeneration icon.
    /// </summary>
    private List<FlxSprite> powerImg = new List<FlxSprite>();
    private FlxGroup parentLayer;
    public FlxText displayName;
    public FlxSprite displayShield;
    private const int JUMP_HEIGHT = 200;
    private const int SPEED_ACCELERATION_NORMAL = 1000;
    private const int SPEED_DECELERATION_NORMAL = 1000;
    private const int SPEED_MAX_X_NORMAL = 90;
    private const int SPEED_MAX_Y_NORMAL = 200;

    private const int SPEED_ACCELERATION_POWERUP = 1500;
    private const int SPEED_DECELERATION_POWERUP = 1500;
    private const int SPEED_MAX_X_POWERUP = 120;
    private const int SPEED_MAX_Y_POWERUP = 200;

    /// <summary>
    /// 120 when the sprint boost is on, otherwise 90.
    /// </summary>
    private uint SpeedMaxX
    {
        get { return (uint)(_sprintBoost ? SPEED_MAX_X_POWERUP : SPEED_MAX_X_NORMAL); }
    }

    private const int SPEED_GRAVITY = 400;
    private const double ALPHA_PLAYER = 1;
    private const double ALPHA_BOT = 0.3;
    private const double ALPHA_BOT_DEAD = 0.2;
    private const double DISPLAYSHIELD_ALPHA_PLAYER = 1;
    private const double DISPLAYSHIELD_ALPHA_BOT = 0.1;
    private const double DISPLAYNAME_ALPHA_PLAYER = 1;
    private const double DISPLAYNAME_ALPHA_BOT = 0.3;
    private const double DISPLAYNAME_ALPHA_BOT_REPLAY = 0.50;
    private const double DISPLAYNAME_SHIFT_X = -45;
    private const double DISPLAYNAME_SHIFT_Y = -13;
    private const int OUTFIT_REGENERATION_Y = 255;
    /// <summary>
    /// With 4 ghosts and one moved every 2nd frame, each ghost is refreshed once per 8 frames.
    /// </summary>
    private const int TrailQuantity = 4;
    private const float TrailAlphaPlayer = 0.25f;
    private const float TrailAlphaBot = 0.07f;
    private const int TrailFrequency = 2;

    private FlxGroup _trailLayer;
    private int _trailPointer;
    private double displayShieldAlpha;
    private ScoreCounter _scoreCounter;
    /// <summary>
    /// The outfit ability value. 0 turns lava regeneration off.
    /// </summary>
    private int _lavaRegenLevel;
    private bool _lavaReginInProgress;
    private bool _sprintBoost;

    /// <summary>
    /// passedCurrentHealth sets both total and current health. numControl is the key into
    /// FlxControl.members. passedReplay is used only for bots.
    /// </summary>
    public Player(int x, int y, int passedSkin, string passedName, int passedCurrentHealth, FlxGroup passedLayer, int numControl, bool sprintBoost, PlayerType type = PlayerType.Player, string passedReplay = null) : base(x, y)
    {
        parentLayer = passedLayer;
        skin = passedSkin;
        name = passedName;
        TotalHealth = passedCurrentHealth;
        // TotalHealth must be set first, because the CurrentHealth setter caps at whatever total
        // is stored at that moment.
        CurrentHealth = passedCurrentHealth;
        _sprintBoost = sprintBoost;

        if (type == PlayerType.Player)
        {
            // Both bonuses reach ScoreCounter as fractions, so a value of 20 becomes 0.2. Only the
            // Player type gets a ScoreCounter; bots keep null.
            var coinScore = Caves.Boost.Boosts.I.IsActivated(ServersideGameCode.Boosts.BoostAbility.CoinScore) 
                                ? Caves.Boost.Boosts.I.Definition[(int)ServersideGameCode.Boosts.BoostAbility.CoinScore].Value 
                                : 0;
            _scoreCounter = new ServersideGameCode.ScoreCounter(Registry.I.scoreSettingsObject, LevelUps.I.Definition[User.I.Level].Bonus / 100.0f, coinScore / 100.0f);
        }

        num = numControl;

        Type = type;

        if (Type == PlayerType.Bot)
        {
            alpha = ALPHA_BOT;
            displayShieldAlpha = DISPLAYSHIELD_ALPHA_BOT;
        }
        else
        {
            alpha = ALPHA_PLAYER;
            displayShieldAlpha = DISPLAYSHIELD_ALPHA_PLAYER;
        }

        // During a replay, bots are drawn opaque and their shield at 0.8.
        if (Type == PlayerType.Bot && Registry.I.isShowingReplay)
        {
            alpha = ALPHA_PLAYER;
            displayShieldAlpha = (float)0.8;
        }

        _trailLayer = new FlxGroup();
        // Ghosts use the same 16x18 skin sheet and are shown only while the sprint boost or the
        // speed power-up is active.
        for (var i = 0; i < TrailQuantity; i++)
        {
            var trail = new FlxSprite(x, y);
            trail.loadGraphic(Skin.I.info[skin].img, false, true, 16, 18);
            trail.alpha = Type == PlayerType.Bot ? TrailAlphaBot : TrailAlphaPlayer;
            trail.visible = sprintBoost;
            _trailLayer.add(trail);
        }
        parentLayer.add(_trailLayer);

        displayName = new FlxText(x + DISPLAYNAME_SHIFT_X, y + DISPLAYNAME_SHIFT_Y, 100, 10, name, NewUIProvider.Instance().PlayerNameFormat);
        if (Type == PlayerType.Player)
        {
            displayName.SetLayer(10);
            displayName.color = 0x00FFFF00;
            displayName.alpha = DISPLAYNAME_ALPHA_PLAYER;
        }
        else
        {
            displayName.color = 0x00FFFFFF;

            // In a replay, the bot with num 1 gets a full-alpha name and the other bots get 0.5.
            if (num == 1 && (Registry.I.isShowingReplay))
                displayName.alpha = DISPLAYNAME_ALPHA_PLAYER;
            else if (Registry.I.isShowingReplay)
                displayName.alpha = DISPLAYNAME_ALPHA_BOT_REPLAY;
            else
                displayName.alpha = DISPLAYNAME_ALPHA_BOT;
        }
        parentLayer.add(displayName);
        
        displayShield = new FlxSprite(x, y, ImgAuraShield);
        displayShield.visible = false;
        parentLayer.add(displayShield);

        // Icons are added in type order, because update and the power-up methods index powerImg by
        // type.
        for (var i = 0; i < Powerup.MAX; i++)
        {
            arrPowerupTimer.Add(0.0);
            var powerupImage = AddPowerupImage(Powerup.I.info[i].img);
            if (Type == PlayerType.Bot && !Registry.I.isShowingReplay)
                powerupImage.alpha = 0.2f;
        }

        // Added last, so it lands at powerImg[Powerup.MAX].
        if (Type == PlayerType.Player)
        {
            AddPowerupImage(EmbedProvider.Instance().ImgOutfitLavaRegenAbility);
            _lavaRegenLevel = Caves.Outfit.Outfits.I.GetAbilityValue(ServersideGameCode.Outfits.OutfitAbility.LavaRegen);
        }

        loadGraphic(Skin.I.info[skin].img, true, true, 16, 18);

        // A 12x15 hitbox inside a 16x18 frame. Offset 2 centres it horizontally (16 - 12 = 4) and
        // offset 3 aligns it to the frame bottom (18 - 15 = 3).
        width = 12;
        height = 15;

        offset.x = 2;
        offset.y = 3;

        addAnimation("idle", new int[] { 0 }, 0);
        addAnimation("jump", new int[] { 3 }, 0);
        addAnimation("walk", new int[] { 0, 1, 1, 2, 3, 3 }, 20);
		
		// A single FlxControl plugin is added once and shared by every Player.
		if(FlxG.getPlugin(typeof(FlxControl)) == null)
            FlxG.addPlugin(new FlxControl());

        FlxControl.create(this, FlxControlHandler.MOVEMENT_ACCELERATES, FlxControlHandler.STOPPING_DECELERATES, num, true, false);
        FlxControl.members[num].setCursorControl(false, false, true, true);
        
        if (Type == PlayerType.Player)
            FlxControl.members[num].setJumpButton("UP", JUMP_HEIGHT, FlxObject.FLOOR, 250, JUMP_HEIGHT, String.Empty);

        if (Type == PlayerType.Bot)
            FlxControl.members[num].setJumpButton("UP", JUMP_HEIGHT, FlxObject.FLOOR, 250, SPEED_GRAVITY, String.Empty);

        // The max x speed comes from SpeedMaxX, so a sprint boost raises the cap from the start.
        FlxControl.members[num].setMovementSpeed(SPEED_ACCELERATION_NORMAL, 0, SpeedMaxX, SPEED_MAX_Y_NORMAL, SPEED_DECELERATION_NORMAL, 0);
		FlxControl.members[num].setGravity(0, SPEED_GRAVITY);

        if (Type == PlayerType.Player)
        {
            FlxControl.members[num].setPlayer();
			FlxControl.members[num].setSounds(Sounds.I.SndJump, Sounds.I.SndRun, Sounds.I.SndLanding);
        }

        if (Type == PlayerType.Bot)
            FlxControl.members[num].setBot(passedReplay);

        facing = FlxObject.RIGHT;
    }

    /// <summary>
    /// Creates a hidden icon at the player's position, appends it to powerImg and the layer, and
    /// returns it so the caller can change its alpha.
    /// </summary>
    private FlxSprite AddPowerupImage(SpriteContainer container)
    {
        var image = new FlxSprite(x, y, container);
        powerImg.Add(image);
        image.visible = false;
        parentLayer.add(image);
        return image;
    }

    /// <summary>
    /// Removes the FlxControl entry registered under num in the constructor before the base
    /// destroy.
    /// </summary>
    public override void destroy() {
        FlxControl.members.Remove(num);
		base.destroy();
	}
	
	public override void update() {

        #region Trail
        // Ghosts are reused round-robin through _trailPointer % TrailQuantity. scale.x mirrors a
        // ghost when the player moves left.
        if (Time.frameCount % TrailFrequency == 0)
        {
            var trail = _trailLayer.members[_trailPointer % TrailQuantity] as FlxSprite;
            trail.x = x - 2;
            trail.y = y - 4;
            trail.scale.x = (velocity.x >= 0) ? 1 : -1;

            _trailPointer++;
        }
        #endregion

        // Only living players are clamped, so a dead one can pass the borders.
        if (x > Registry.I.xBorderRight - 5 && !isDead)
            x = Registry.I.xBorderRight - 5;

        if (x < Registry.I.xBorderLeft + 15 && !isDead)
            x = Registry.I.xBorderLeft + 15;
        
        #region Control visible powerup timer
        // update player powerup indicators
        displayName.x = x + DISPLAYNAME_SHIFT_X;
        displayName.y = y + DISPLAYNAME_SHIFT_Y;

        displayShield.x = x - 11;
        displayShield.y = y - 9;

        // Countdown has two stages. Falling from above 1 to 1 or below starts a 1-second flicker;
        // falling to 0 or below from the 0..1 range calls powerupEnd. For example, 1.02 with 0.03
        // elapsed becomes 0.99 and flickers. A timer started at 1.0 or less never flickers.
        for(var i = 0; i < Powerup.MAX; i++) {

            if (arrPowerupTimer[i] > 1.0f) {
                arrPowerupTimer[i] -= FlxG.elapsed;

                if (arrPowerupTimer[i] <= 1.0f) {
                    powerImg[i].flicker(1.0f);
                }
            }
            else if (arrPowerupTimer[i] > 0) {
                arrPowerupTimer[i] -= FlxG.elapsed;
                if (arrPowerupTimer[i] <= 0) {
                    powerupEnd(i);
                            
                }
            }
        }

        // Counts the active icons, plus the lava icon when it shows, so the row can be centred.
        var count = 0;
        for (var i = 0; i < Powerup.MAX; i++) {
            if (arrPowerupTimer[i] > 0)
                count++;
        }

        _lavaReginInProgress = Type == PlayerType.Player && _lavaRegenLevel != 0 && y > OUTFIT_REGENERATION_Y;
        if (_lavaReginInProgress)
            count++;

        // Icons sit in 14-pixel slots centred over the hitbox. With count 2, x = 100 and width 12:
        // 100 - 14 + 6 - 1 = 91, so the icons go at 91 and 105.
        var xStart = (int)(x - count * 14 / 2 + width / 2 - 1);
        for (var i = 0; i < Powerup.MAX; i++) {
            if (arrPowerupTimer[i] > 0) {
                powerImg[i].x = xStart;
                powerImg[i].y = y - 27;
                xStart += 14;
            }
        }
        // The lava icon exists only for the local player and takes the next slot after the active
        // power-ups.
        if (Type == PlayerType.Player)
        {
            powerImg[Powerup.MAX].visible = _lavaReginInProgress;
            if (_lavaReginInProgress)
            {
                powerImg[Powerup.MAX].x = xStart;
                powerImg[Powerup.MAX].y = y - 27;
            }
        }
        #endregion

        // This is an equality test, so touching the floor and another side at once falls through
        // to the jump check.
        if (touching == FlxObject.FLOOR) {
			if(velocity.x != 0)
				play("walk");
			else
				play("idle");
		}
		else if(velocity.y < 0)
			play("jump");

        // Living local player only; bots have no ScoreCounter.
        if (Type == PlayerType.Player && !isDead)
        {
            _scoreCounter.GameTimer = PlayState.Instance.GameTimer;
            RegenerateHealth();
        }
	
		base.update();
	}

    /// <summary>
    /// Returns true once health reaches 0 or below (10 health and 12 damage gives -2 and true). It
    /// does not call makeDead; the caller decides.
    /// </summary>
    public bool MakeDamage(DamagerBase damager)
    {
        CurrentHealth = CurrentHealth - damager.Damage;
        return CurrentHealth <= 0.0f;
    }

    private void RegenerateHealth()
    {
        // The rate is multiplied by 1 + lava level when y > 255. With 0.02 s elapsed, a rate of 5
        // and level 2, the gain is 0.1 × 3 = 0.3, still capped at TotalHealth.
        var regenValue = (float)FlxG.elapsed * Caves.Outfit.Outfits.I.RegenerationPerSec;
        var lavaRegenValue = 1 + (_lavaReginInProgress ? _lavaRegenLevel : 0);
        CurrentHealth += lavaRegenValue * regenValue;
    }

    public void IncreaseTotalHealth(float count, bool increaseCurrentHealth = true)
    {
        // Raising the total first keeps the current-health increase from being capped by the old
        // total.
        TotalHealth += count;
        if (increaseCurrentHealth)
            CurrentHealth += count;
    }

    /// <summary>
    /// CurrentHealth is left as is, so it can stay above a lower new total until its next write.
    /// </summary>
    public void SetTotalHealth(int count)
    {
        TotalHealth = count;
    }

    public ScoreCounter ScoreCounter
    {
        get { return _scoreCounter; }
    }

    /// <summary>
    /// Refreshes GameTimer before scoring. Needs a Player-type instance, because only that type has
    /// a ScoreCounter.
    /// </summary>
    public int CountCoinScore(int coins)
    {
        _scoreCounter.GameTimer = PlayState.Instance.GameTimer;
        return _scoreCounter.CountCoinScore(coins);
    }

	/// <summary>
	/// A specifiedDuration of 0 means the duration comes from the upgrade level: duration ×
	/// action[level] / 100. At level 3 this is 4.0 × 160 / 100 = 6.4 s. Calling again overwrites a
	/// running timer.
	/// </summary>
	public void powerupStart(int type, double specifiedDuration = 0) {

        if (specifiedDuration == 0)
        {
            arrPowerupTimer[type] = Powerup.I.info[type].duration * Powerup.I.info[type].action[Powerup.I.state[type]] / 100;
        }
        else
        {
            arrPowerupTimer[type] = specifiedDuration;
        }
        powerImg[type].visible = true;

        if (type == Powerup.TYPE_SPEED)
        {
            FlxControl.members[num].setMovementSpeed(SPEED_ACCELERATION_POWERUP, 0, SPEED_MAX_X_POWERUP, SPEED_MAX_Y_POWERUP, SPEED_DECELERATION_POWERUP, 0);
            foreach (var trail in _trailLayer.members)
                trail.visible = true;
        }
        else if (type == Powerup.TYPE_SHIELD)
        {
            displayShield.alpha = 0;
            displayShield.visible = true;
            var args = new Dictionary<string, double> { { "alpha", displayShieldAlpha } };
            // Fades the aura in from 0 to this player's shield alpha over 0.1 s.
            Tweener.addTween(displayShield, args, 0.1f, 0, Ease.Linear, null);
        }

        // Logs the last power-up taken by the local player.
        if (Type == PlayerType.Player)
        {
            Registry.I.requestRecord.PowerupType = type;
            Registry.I.requestRecord.PowerupDuration = arrPowerupTimer[type];
            Registry.I.requestRecord.Poweruptaken = true;
        }
    }

    public void powerupEnd(int type) {

        powerImg[type].visible = false;

        if (type == Powerup.TYPE_SPEED)
        {
            // SpeedMaxX keeps the sprint-boost cap, so ending the speed power-up does not remove
            // the boost's speed, nor its trail.
            FlxControl.members[num].setMovementSpeed(SPEED_ACCELERATION_NORMAL, 0, SpeedMaxX, SPEED_MAX_Y_NORMAL, SPEED_DECELERATION_NORMAL, 0);
            foreach (var trail in _trailLayer.members)
                trail.visible = _sprintBoost;
        }
        else if (type == Powerup.TYPE_SHIELD)
        {
            // The fade-out reuses the 0.2 constant as its duration, then hides the aura.
            var args = new Dictionary<string, double> { { "alpha", 0 } };
            Tweener.addTween(displayShield, args, ALPHA_BOT_DEAD, 0, Ease.Linear, () => Util.setVisibleFalse(displayShield));
        }
    }

    /// <summary>
    /// The isDead guard makes repeated calls no-ops. Clearing active takes the sprite out of
    /// Flixel's update pass.
    /// </summary>
    public void makeDead()
    {
        if (!isDead)
        {
            isDead = true;
            active = false;

            if (Type == PlayerType.Player)
            {
                Registry.I.requestRecord.Death = true;
                displayName.alpha = 0;
            }

            if (Type == PlayerType.Bot && !Registry.I.isShowingReplay)
            {
                alpha = ALPHA_BOT_DEAD;
                displayName.alpha = 0;
            }
        }
    }

    /// <summary>
    /// On revive, the local player returns to full health, resets ScoreCounter, and gets a shield
    /// and a magnet for their level-based durations.
    /// </summary>
    public void makeRevive()
    {
        if (isDead)
        {
            isDead = false;
            active = true;

            if (Type == PlayerType.Player)
            {
                CurrentHealth = TotalHealth;
                _scoreCounter.Revive();
                Registry.I.requestRecord.DeathRevive = true;
                displayName.alpha = DISPLAYNAME_ALPHA_PLAYER;
                powerupStart(Powerup.TYPE_SHIELD);
                powerupStart(Powerup.TYPE_MAGNET);
            }

            if (Type == PlayerType.Bot && !Registry.I.isShowingReplay)
            {
                alpha = ALPHA_BOT;
                // ALPHA_BOT has the same value, 0.3, as DISPLAYNAME_ALPHA_BOT.
                displayName.alpha = ALPHA_BOT;
            }
        }
    }

    /// <summary>
    /// Sets an upward speed of 200 / 1.5 ≈ 133.3. Calls on the local player do nothing.
    /// </summary>
    public void makeBotDoubleJump()
    {
        if (Type == PlayerType.Bot)
        {
            velocity.y = -1 * JUMP_HEIGHT / 1.5f;
        }
    }
}
