/*
 * Hands out increasing render-order numbers (0, 1, 2, …) within a frame and resets to zero in each
 * LateUpdate; Next uses the instance registered in Awake.
 */
using UnityEngine;

public class RenderOrder : MonoBehaviour
{
    private int order;
    private static RenderOrder _renderOrder;

    public void Awake()
    {
        _renderOrder = this;
    }

    public void LateUpdate()
    {
        order = 0;
    }

    public static int Next()
    {
        return _renderOrder.order++;
    }
}
