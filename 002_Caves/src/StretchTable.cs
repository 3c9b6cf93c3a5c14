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
        // Integer division counts only full rows. For example, 7 children in 2 columns, row 50 and
        // shift 10 give 3*50+10=160. The authored height is the floor.
        var newHeight = _table.transform.childCount/_table.columns*_rowHeight + _shift;
        _widget.height = newHeight > _startHeight ? newHeight : _startHeight;
    }
}
