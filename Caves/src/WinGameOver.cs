/*
 * Shows the end-of-round results. It fades in the time, coin and bonus scores one after another in
 * a single tween sequence, while the total label is punched and set to a running sum. It then
 * appends the level-up animation and finally fades in the buttons. OnShow does this only after
 * SetFresh and then clears the flag. StartScoreAnimating also commits progress: it either adds the
 * round's new score to the user's experience or levels the user up and grants gems, and it records
 * the accounted score.
 */
using System;
using System.Linq;
using Caves;
using Caves.LevelUp;
using Caves.Outfit;
using Caves.src;
using Caves.UI.Parts;
using DG.Tweening;
using Newtonsoft.Json.Utilities;
using ServersideGameCode;
using ServersideGameCode.Outfits;
using UnityEngine;
using Caves.Boost;
using ServersideGameCode.Boosts;

public class WinGameOver : WinTournamentBase
{
    [SerializeField]
    private UILabel _totalScore;

    [SerializeField]
    private UILabel _timeScore;

    [SerializeField]
    private UILabel _coinsScore;

    [SerializeField]
    private UILabel _coinsBonusBoostScore;

    [SerializeField]
    private UILabel _bonusScore;

    [SerializeField]
    private float _animTime;

    [SerializeField]
    private float _buttonsDelay;

    [SerializeField]
    private Ease _ease = Ease.InCubic;

    [SerializeField]
    private LevelUpGameOver _levelUp;

    [SerializeField]
    private GameOverButtons _buttons;

    private UIPanel _buttonsPanel;

    /// <summary>
    /// Shared state: OnShow builds the score steps, StartScoreAnimating appends the button fade to
    /// the same sequence, and OnHide completes it.
    /// </summary>
    private Sequence _animation;

    /// <summary>
    /// Set by SetFresh for a new result. OnShow does nothing unless it is true and clears it at
    /// once, so showing the window again without SetFresh neither replays the animation nor credits
    /// score twice.
    /// </summary>
    private bool _fresh;

    public override void Awake()
    {
        base.Awake();
        _buttonsPanel = _buttons.GetComponent<UIPanel>();
    }

    public void SetFresh()
    {
        _fresh = true;
    }

    public override void OnShow()
    {

        if (!_fresh)
        {
            return;
        }

        _fresh = false;
        base.OnHide();

        var scoreCounter = Registry.I.player.ScoreCounter;

        // The start state: total at zero, component scores fully transparent so they can fade in,
        // and all scales back to one so each punch starts from normal size.
        _totalScore.text = "0";
        _timeScore.alpha = _coinsScore.alpha = _bonusScore.alpha = 0;
        _totalScore.transform.localScale = _timeScore.transform.localScale = _coinsScore.transform.localScale = _bonusScore.transform.localScale = Vector3.one;

        _timeScore.text = scoreCounter.TimeScore.ToString();
        _coinsScore.text = scoreCounter.CoinCurrentScore.ToString();

        // The coin boost bonus label is shown only while the CoinScore boost is active, and it is
        // prefixed with a plus sign.
        if (Boosts.I.IsActivated(BoostAbility.CoinScore))
        {
            NGUITools.SetActive(_coinsBonusBoostScore.gameObject, true);
            _coinsBonusBoostScore.text = "+" + scoreCounter.CoinBoostBonusScore;
        } else
        {
            NGUITools.SetActive(_coinsBonusBoostScore.gameObject, false);

        }
      
        _bonusScore.text = scoreCounter.BonusScore.ToString();

        Vector3 PUNCH_SCALE_VECTOR = new Vector3(0.5f, 0.5f, 0.5f);
        // Each punch is inserted 95% of _animTime before the end of the fade just appended. For
        // example, with _animTime 0.4 the first fade runs from 0.3 to 0.7 seconds and its punch
        // starts at 0.32 and ends at 0.72.
        float punchDuration = _animTime * 0.95f;
        _animation = DOTween.Sequence();
        _animation.AppendInterval(0.3f);
        _animation.Append(DOTween.To(value => _timeScore.alpha = value, 0f, 1f, _animTime).SetEase(_ease));
        // The total text changes when the punch starts, so the number updates as the label starts
        // to pulse.
        _animation.Insert(_animation.Duration() - punchDuration,
                          _totalScore.transform.DOPunchScale(PUNCH_SCALE_VECTOR, _animTime, 1, 0.2f)
                                      .OnStart(() => _totalScore.text = scoreCounter.TimeScore.ToString()));

        _animation.AppendInterval(0.15f);
        _animation.Append(DOTween.To(value => _coinsScore.alpha = value, 0f, 1f, _animTime).SetEase(_ease));
        // The second step shows the running sum of time and coin scores.
        _animation.Insert(_animation.Duration() - punchDuration,
                          _totalScore.transform.DOPunchScale(PUNCH_SCALE_VECTOR, _animTime, 1, 0.2f)
                                      .OnStart(() => _totalScore.text = (scoreCounter.TimeScore + scoreCounter.CoinCurrentScore).ToString()));

        _animation.AppendInterval(0.15f);
        _animation.Append(DOTween.To(value => _bonusScore.alpha = value, 0f, 1f, _animTime).SetEase(_ease));
        // The last step shows TotalScore, which is the final figure the user sees.
        _animation.Insert(_animation.Duration() - punchDuration,
                          _totalScore.transform.DOPunchScale(PUNCH_SCALE_VECTOR, _animTime, 1, 0.2f)
                                      .OnStart(() => _totalScore.text = scoreCounter.TotalScore.ToString()));
        _animation.AppendInterval(0);


        _animation.AppendInterval(0);

        // Tutorial takes precedence. Otherwise a user at level 2 or below gets LowLevel, and any
        // higher level gets Full.
        var buttonsMode = GameOverButtons.Mode.Full;
        if (Registry.I.isTutorial)
        {
            buttonsMode = GameOverButtons.Mode.Tutorial;
        }
        else if (User.I.Level <= 2)
        {
            buttonsMode = GameOverButtons.Mode.LowLevel;
        }
        _buttons.Init(buttonsMode);

        // The buttons stay invisible until the fade that StartScoreAnimating appends at the end of
        // the sequence.
        _buttonsPanel.alpha = 0f;

        // Receives the length of the score reveal so the level-up animation starts after it. This
        // call must come after the score steps are built, because it appends further steps to
        // _animation.
        StartScoreAnimating(_animation.Duration());

        Leaderboard.addList(_grid.gameObject, LeaderboardState.GameOver);
        base.OnShow();
    }

    /// <summary>
    /// Complete jumps the sequence to its end state before the reference is dropped, so nothing is
    /// left half-faded.
    /// </summary>
    public override void OnHide()
    {
        if (_animation != null)
        {
            _animation.Complete();
            _animation = null;
        }
    }

    /// <summary>
    /// Works out how much experience the round adds, drives the level-up widget and updates the
    /// user's level, experience and gems. It then appends the button fade after the widget's
    /// returned delay plus _buttonsDelay.
    /// </summary>
    private void StartScoreAnimating(float delay)
    {
        var finalScore = Registry.I.player.ScoreCounter.TotalScore;
        // Indexed by the current level. Its Exp is the experience needed to finish that level.
        var oldLevelExpReward = LevelUps.I.Definition[User.I.Level];

        // Only the part of the total not yet credited counts. For example, a total of 500 with 200
        // already accounted gives 300.
        var newScore = finalScore - Registry.I.accountedScore;

        //Coins we add in this game, absolute value
        var absoluteCoins = PlayState.Instance.GameCoins - Registry.I.accountedCoins;

        float delayForButtons = 0;
        // A level up needs a positive Exp threshold and enough new score to cover what remains.
        // For example, with Exp 1000, Score 800 and newScore 250, 250 is at least 200, so the user
        // levels up. The extra 50 is not carried over, because Score is then set to 0.
        if (oldLevelExpReward.Exp > 0 && newScore >= oldLevelExpReward.Exp - User.I.Score)
        {
            var newLevel = User.I.Level + 1;
            var newLevelExpReward = LevelUps.I.Definition[newLevel];
            // IndexOf gives -1 when no skin unlocks at the new level, and null is passed in that
            // case.
            var skinId = Skin.I.Definition.IndexOf(i => i.RequiredLevel == newLevel);
            delayForButtons = _levelUp.Init(delay, User.I.Score, oldLevelExpReward.Exp,
                                oldLevelExpReward.Exp - User.I.Score, User.I.Level,
                                newLevel, newLevelExpReward, skinId == -1 ? null : Skin.I.info[skinId],
                                Outfits.I.Definition.FirstOrDefault(i => i.RequiredLevel == newLevel)
            );

            // The user is updated only after Init, so Init sees the level and score from before
            // the level up.
            User.I.Level = newLevel;
            User.I.Score = 0;

            User.I.addDiamonds(newLevelExpReward.Reward, Caves.System.GemsAdd.LevelUp);

            Caves.System.Analitika.trackGameOver(absoluteCoins, true);
        }
        else
        {
            // Without a level up, the whole newScore is shown as gained experience, and -1 marks
            // that there is no new level.
            delayForButtons = _levelUp.Init(delay, User.I.Score, oldLevelExpReward.Exp, newScore, User.I.Level, -1, null);
            User.I.Score += newScore;

            Caves.System.Analitika.trackGameOver(absoluteCoins, false);
        }

        // Recording the credited total makes a later call count only the score gained since this
        // one.
        Registry.I.accountedScore = finalScore;

        // The buttons fade in after the level-up animation's reported duration plus the configured
        // extra delay.
        _animation.AppendInterval(delayForButtons + _buttonsDelay);
        _animation.Append(DOTween.To(value => _buttonsPanel.alpha = value, 0f, 1f, _animTime));
    }
}
