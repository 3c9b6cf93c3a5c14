// Stand-in for NGUI's UIRoot: the top of the interface, holding the virtual screen height it scales to.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
