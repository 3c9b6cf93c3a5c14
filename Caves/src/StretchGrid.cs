/*
 * Grows the widget to fit its child UIGrid after each reposition, never below the height it had at
 * Start.
 */
using UnityEngine;

public class StretchGrid : MonoBehaviour
{
    private UIWidget _widget;
    private UIGrid _grid;

    private int _startHeight;

    [SerializeField]
    private int _shift;

    void Start()
    {
        _widget = GetComponent<UIWidget>();
        _startHeight = _widget.height;
        _grid = GetComponentInChildren<UIGrid>();
        _grid.onReposition += OnReposition;
    }

    void OnReposition()
    {
        // 5 children with cellHeight 40 and _shift 10 give 210; a start height of 300 keeps the
        // widget at 300.
        var newHeight = (int)(_grid.transform.childCount * _grid.cellHeight) + _shift;
        _widget.height = newHeight > _startHeight ? newHeight : _startHeight;
    }
}
