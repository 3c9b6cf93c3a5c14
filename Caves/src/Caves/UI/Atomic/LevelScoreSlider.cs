/*
 * Sets a UISlider to the player's progress toward the current level's Exp threshold. It is filled
 * once on enable, and every frame when _inGame is set, adding the running score of the current
 * game.
 */
using Caves.LevelUp;
using Caves.src;
using UnityEngine;

namespace Caves.UI.Atomic
{
    public class LevelScoreSlider : MonoBehaviour
    {
        [SerializeField]
        private bool _inGame;
        private UISlider _slider;

        void Awake()
        {
            _slider = GetComponent<UISlider>();
        }

        void OnEnable()
        {
            _slider.value = GetValue();
        }

        void Update()
        {
            if (_inGame)
            {
                _slider.value = GetValue();
            }
        }

        private float GetValue()
        {
            if (LevelUps.I.Definition == null)
            {
                return 0;
            }
            var exp = LevelUps.I.Definition[User.I.Level].Exp;
            if (exp == -1)
            {
                return 0;
            }
            var score = User.I.Score;
            if (_inGame && Registry.I.player != null)
            {
                score += Registry.I.player.ScoreCounter.TotalScore;
            }
            // Score is capped at the threshold, so the value stays within 0 to 1: a stored 30 plus
            // a running 20 against Exp 200 gives 0.25, and a total of 250 gives 1.
            return (float)Mathf.Min(score, exp) / exp;
        }
    }
}
