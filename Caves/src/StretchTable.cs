using UnityEngine;

public class StretchTable : MonoBehaviour
{
    private UIWidget _widget;
    private UITable _table;

    private int _startHeight;

    [SerializeField]
    private int _shift;
    [SerializeField]
    private int _rowHeight;

    void Start()
    {
        _widget = GetComponent<UIWidget>();
        _startHeight = _widget.height;
        _table = GetComponentInChildren<UITable>();
        _table.onReposition += OnReposition;
    }

    void OnReposition()
    {
        // A partly filled last row counts as a row. For example, 7 children in 2 columns, row 50 and
        // shift 10 give 4*50+10=210. The authored height is the floor.
        var newHeight = (_table.transform.childCount + _table.columns - 1)/_table.columns*_rowHeight + _shift;
        _widget.height = newHeight > _startHeight ? newHeight : _startHeight;
    }
}
