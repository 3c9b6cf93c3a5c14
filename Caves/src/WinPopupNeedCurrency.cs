/*
 * A popup base that stores a currency amount and writes it into the text for the label's
 * localization key, replacing ###.
 */
using UnityEngine;

public class WinPopupNeedCurrency : WinPopupNoButtons
{
    protected int _currencyCount;

    public virtual void SetCurrencyCount(int currencyCount)
    {
        _currencyCount = currencyCount;
        UILocalize component = PopupText.GetComponent<UILocalize>();
        // Without a UILocalize on the label, only the stored count changes and the text is left as
        // it is.
        if (component != null)
        {
            component.enabled = false;
            PopupText.text = Localization.Get(component.key).Replace("###", currencyCount.ToString());
        }
    }
}
