/*
 * In-game HUD that adds a remaining double-jump counter to the base score and boost display. The
 * counter appears only when the current outfit grants double jumps, and a coroutine refreshes it
 * every frame until OnHide stops it.
 */
using System.Collections;
using Caves.Outfit;
using Caves.src;
using ServersideGameCode.Outfits;

public class WinPlay : WinPlayBase
{
    public UIWidget DoubleJump;
    public UILabel DoubleJumpText;

    public override void OnShow()
    {
        base.OnShow();

        var outfitHasDoubleJump = Outfits.I.GetAbilityValue(OutfitAbility.DoubleJump) != 0;
        NGUITools.SetActive(DoubleJump.gameObject, outfitHasDoubleJump);

        if (outfitHasDoubleJump)
        {
            StartCoroutine(UpdateDoubleJumps());
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        StopAllCoroutines();
    }

    private IEnumerator UpdateDoubleJumps()
    {
        while (true)
        {
            DoubleJumpText.text = DoubleJumpsValue();
            yield return 0;
        }
    }

    private string DoubleJumpsValue()
    {
        // With 2 granted and 1 used this gives "1"; at 2 or more used it shows 0 inside an NGUI
        // colour tag rather than a negative count.
        var availableJumps = Outfits.I.GetAbilityValue(OutfitAbility.DoubleJump) - Registry.I.counterDoubleJump;
        if (availableJumps > 0)
        {
            return availableJumps.ToString();
        }
        else
        {
            return "[FF2626]0";
        }
    }
}
