using Caves.ApplicationManager;
using UnityEngine;

/// <summary>
/// Scene object the touch pads find: it hands their presses to the FlxGame that GameManager runs.
/// Ids are Unity key codes: 276 left, 275 right, 273 jump.
/// </summary>
public class Main : MonoBehaviour
{
    public void handleTouchButtonPressDown(int id)
    {
        AM.I.GameManager.HandleTouchButtonPressDown(id);
    }

    public void handleTouchButtonPressUp(int id)
    {
        AM.I.GameManager.HandleTouchButtonPressUp(id);
    }
}
