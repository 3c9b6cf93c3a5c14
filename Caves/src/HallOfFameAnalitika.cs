/*
 * On a click, tracks a "Button tap" / "Prizes" analytics event with the player's level as text.
 */
using UnityEngine;

public class HallOfFameAnalitika : MonoBehaviour
{
    public void OnClick()
    {
        Caves.System.Analitika.track2("Button tap", "Prizes", User.I.Level.ToString());
    }
}
