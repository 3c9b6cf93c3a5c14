/*
 * Drives the locally controlled player. Keyboard input feeds the shared jump and movement logic,
 * and each live frame also updates health regeneration, score timing and a replay recording.
 * Health lives in anti-cheat obscured floats whose key is re-randomized on every write, with
 * current health capped at total. Jumps, landings, deaths, revives and powerups raise flags on the
 * recorder's RequestRecord ahead of the RecordFrame call at the end of Update. Damage, revive and
 * border clamping are called from outside, and MakeDamage only reports whether health has run out.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using ServersideGameCode;
using Caves.ApplicationManager;
using Caves.Boost;
using Caves.Game.Base;
using Caves.Outfit;
using Caves.src;
using System;
using System.Linq;
using Caves.Game.Replays;
using ServersideGameCode.Boosts;
using ServersideGameCode.Outfits;

namespace Caves.Game.Players
{
	public class ActivePlayerController : BasePlayerController<ActivePlayerView>
	{
		#region ===== Damage =====

		private ObscuredFloat _totalHealth;
		private ObscuredFloat _currentHealth;

		private bool _fastRevive;
		private readonly int _lavaRegenLevel;
		private bool _lavaRegenInProgress;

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
				// Clamps only from above, so current health can go negative after damage.
				// Regeneration past the total is cut: total 100, current 95 plus 10 gives 100.
				_currentHealth = Math.Min(TotalHealth, value);
				_currentHealth.RandomizeCryptoKey();
			}
		}

		#endregion

		private readonly ReplayRecorder _recorder;

		private readonly ScoreCounter _scoreCounter;
		public ScoreCounter ScoreCounter { get { return _scoreCounter; } }


		public ReplayRecorder Recorder
		{
			get { return _recorder; }
		}

		private const int OutfitRegenerationY = 255;

		public ActivePlayerController(int x, int y, int skin, string name, int passedCurrentHealth, FlxGroup passedLayer, bool sprintBoost, int doubleJumps) : base(sprintBoost, name, doubleJumps)
		{
			_recorder = new ReplayRecorder();

			_view = new ActivePlayerView(x, y, skin, name, passedLayer, sprintBoost);
			// Total is set before current because the current-health setter clamps to TotalHealth,
			// which would still be zero.
			TotalHealth = passedCurrentHealth;
			CurrentHealth = passedCurrentHealth;

			// Integer division: a spawn x of 100 lowers IdealDistance by 20 to 120, while an x
			// below 40 raises it.
			IdealDistance -= (x - 40) / 3;

			int coinScoreBoost = Boosts.I.IsActivated(BoostAbility.CoinScore) ? AM.I.GameSettings.BoostSettings.Boosts[2].Value : 0;
			// Level bonus and coin boost are converted from percent to fractions before building
			// the counter.
			_scoreCounter = new ScoreCounter(
				AM.I.GameSettings.ScoreSettings,
				AM.I.GameSettings.LevelUpSettings.Levels[User.I.Level].Bonus / 100f,
				coinScoreBoost / 100f,
				1);

			// PostInit needs _view assigned, so it runs after the view is created; its icons come
			// first, then the lava regeneration icon.
			PostInit();

			_view.AddPowerup(AM.I.ResourceManager.Embed.ImgOutfitLavaRegenAbility);
			_lavaRegenLevel = Outfits.I.GetAbilityValue(OutfitAbility.LavaRegen);
		}

		public int DomkratCount { get; private set; }

		public override void Update()
		{
			base.Update();

			if (!_view.isDead && _view.acceleration.x != 0 && IsTouchingSurface)
			{
				AM.I.SoundManager.PlayRun();
			}
			else
			{
				AM.I.SoundManager.StopRun();
			}
			// While dead the rest is skipped, so no regeneration, input or replay frames happen.
			if (_view.isDead)
				return;

			// Lava regeneration applies only with the outfit ability and while the view's y is
			// past OutfitRegenerationY.
			_lavaRegenInProgress = _lavaRegenLevel != 0 && View.y > OutfitRegenerationY;
			View.SetPowerup(4, _lavaRegenInProgress);

			_scoreCounter.GameTimer = PlayState.Instance.GameTimer;
			RegenerateHealth();
			RunJump();
			UpdateSpeeds();
			_recorder.RecordFrame();
		}

		protected override void MakeJump()
		{
			base.MakeJump();
			AM.I.SoundManager.Play(AM.I.SoundManager.SndJump);

			Registry.I.missionJumps++;
			Mission.I.check(Mission.MISSION_JUMPS_ONEGAME1, Registry.I.missionJumps);
			Mission.I.check(Mission.MISSION_JUMPS_ONEGAME2, Registry.I.missionJumps);
            Mission.I.check(Mission.MISSION_JUMPS_ONEGAME3, Registry.I.missionJumps);
			_recorder.RequestRecord.Coordinates = true;
		}

		protected override void MakeDoubleJump()
		{
			base.MakeDoubleJump();
			AM.I.SoundManager.Play(AM.I.SoundManager.SndJump);

			_recorder.RequestRecord.Coordinates = true;
			_recorder.RequestRecord.DoubleJump = true;
		}

		protected override void MakeLand()
		{
			base.MakeLand();

			_recorder.RequestRecord.Coordinates = true;
			AM.I.SoundManager.Play(AM.I.SoundManager.SndLanding);
		}

		protected override void MakeDomkrat()
		{
			base.MakeDomkrat();

			++DomkratCount;
			AM.I.SoundManager.Play(AM.I.SoundManager.Whoop);
		}

		public void CheckScreenBorders(int borderLeft, int borderRight)
		{
			if (_view.isDead)
				return;

			// Keeps x within [borderLeft + 15, borderRight - 5]; if that range is empty, the left
			// bound wins because it is applied last.
			if (_view.x > borderRight - 5)
				_view.x = borderRight - 5;

			if (_view.x < borderLeft + 15)
				_view.x = borderLeft + 15;
		}

		public override void PowerupStart(int type, double specifiedDuration = 0)
		{
			base.PowerupStart(type, specifiedDuration);

			_recorder.RequestRecord.PowerupType = type;
			_recorder.RequestRecord.PowerupDuration = ArrPowerupTimer[type];
			_recorder.RequestRecord.Poweruptaken = true;
		}

		public bool TryToFastRevive()
		{
			int outfitValue = Outfits.I.GetAbilityValue(OutfitAbility.LavaRevive);
			// Allowed once per controller. MakeDead runs first because MakeRevive does nothing
			// unless the view is dead.
			if (!_fastRevive && outfitValue != 0)
			{
				MakeDead();
				MakeRevive();
				PlaceToSavePoint();

				_fastRevive = true;
				SetTotalHealth(outfitValue);

				AnimationUtils.I.showText(Localization.Get("LAVA_REVIVE"),
					AnimationUtils.LabelType.Usual, 0.8f, 1.5f, 0xF7F0A2, 0.8);
				return true;
			}
			return false;
		}

		public void PlaceToSavePoint()
		{
			FlxPoint point = PlayState.Instance.LevelManager.GetSavepoint();

			View.x = point.x;
			View.y = point.y;
			Recorder.RequestRecord.Coordinates = true;
		}

		public override void MakeDead()
		{
			if (!_view.isDead)
			{
				_recorder.RequestRecord.Death = true;
				// The death frame is recorded here because Update stops recording once the view is
				// dead.
				_recorder.RecordFrame();
				_view.SetDead();
			}
		}

		public override void MakeRevive()
		{
			if (_view.isDead)
			{
				_recorder.RequestRecord.DeathRevive = true;

				// A zero duration makes PowerupStart take the settings-based duration for magnet
				// and shield.
				PowerupStart(Powerup.TYPE_MAGNET, 0);
				PowerupStart(Powerup.TYPE_SHIELD, 0);

				CurrentHealth = TotalHealth;

				_scoreCounter.Revive();
				_view.SetRevive();
			}
		}

		public override bool IsPressed(string key)
		{
			return FlxG.keys.pressed(key);
		}

		public override bool IsJustPressed(string key)
		{
			return FlxG.keys.justPressed(key);
		}

		public override bool IsJustReleased(string key)
		{
			return FlxG.keys.justReleased(key);
		}

		public bool MakeDamage(DamagerBase damager)
		{
			return MakeDamage(damager.Damage);
		}

		public bool MakeDamage(float damage)
		{
			CurrentHealth -= damage;
			return CurrentHealth <= 0;
		}

		private void RegenerateHealth()
		{
			float elapsed = (float)FlxG.elapsed;
			float regeneration = elapsed * Outfits.I.RegenerationPerSec;

			// Example: 0.02 s at 5 per second regenerates 0.1; with lava regeneration level 2
			// active the multiplier is 3, giving 0.3.
			int multiplier = 1 + (!_lavaRegenInProgress ? 0 : _lavaRegenLevel);
			CurrentHealth += multiplier * regeneration;
		}

		public void IncreaseTotalHealth(float count, bool increaseCurrentHealth)
		{
			TotalHealth += count;

			// Total is raised first so the clamp in CurrentHealth lets the added amount through.
			if (increaseCurrentHealth)
				CurrentHealth += count;
		}

		public void SetTotalHealth(int count)
		{
			TotalHealth = count;
		}

		public int CountCoinScore(int coins)
		{
			// The timer is refreshed here too, since Update stops refreshing it while the player
			// is dead.
			_scoreCounter.GameTimer = PlayState.Instance.GameTimer;
			return _scoreCounter.CountCoinScore(coins);
		}
	}
}
