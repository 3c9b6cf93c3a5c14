/// <summary>
/// The power-up shop: one row per power-up, whose buy button raises "OnPowerupBuyRequested" with
/// the power-up id.
/// </summary>
public class WinUpgrades : WinTournamentBase
{
    public override void OnShow()
    {
        Powerup.I.addList(_grid.gameObject);
        base.OnShow();
    }
}
