/*
 * Sets up the game-over buttons for a given mode. It also draws attention to the revive button
 * with a looping punch-scale animation: wait 5 s, punch for 1 s, then repeat forever, since
 * SetLoops(-1) means infinite.
 */
using Caves;
using Caves.Logic;
using DG.Tweening;
using UnityEngine;

public class GameOverButtons : MonoBehaviour
{
    public enum Mode
    {
        Tutorial,
        LowLevel,
        Full
    }

    [SerializeField]
	private UILabel _reviveCostLabel;
    [SerializeField]
    private GameObject _reviveButton;
    [SerializeField]
    private GameObject _restartButton;

    private Sequence _sequence;

    public void Start()
    {
        _sequence = DOTween.Sequence();
        _sequence.AppendInterval(5f);
        _sequence.Append(_reviveButton.transform.DOPunchScale(new Vector3(0.15f, 0.15f, 0.15f), 1f, 1, 0.2f));
        _sequence.SetLoops(-1);
    }

    /// <summary>
    /// Tutorial shows neither button, LowLevel shows only restart, and Full shows both plus the
    /// revive price. Start must have created _sequence before Init is called with Full.
    /// </summary>
    public void Init(Mode mode)
    {
        NGUITools.SetActive(_restartButton.gameObject, mode == Mode.LowLevel || mode == Mode.Full);
        NGUITools.SetActive(_reviveButton.gameObject, mode == Mode.Full);
        if (mode == Mode.Full)
        {
            _reviveCostLabel.text = BuyManager.ReviveCost().ToString();
            _sequence.Restart();
        }
    }
}
