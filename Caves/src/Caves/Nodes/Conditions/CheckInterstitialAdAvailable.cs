/*
 * NodeCanvas condition that gates an interstitial advert behind three checks in order: a Chinese
 * system language, at least three counted game overs, and a ready Vungle advert. The counter is
 * reset only when all three pass.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Caves.Nodes.Conditions
{
    [Category("Caves")]
    public class CheckInterstitialAdAvailable : ConditionTask
    {
        protected override string info { get { return "Is Interstitial Ad Available"; } }
        private const int AdGameOversCountLimit = 3;

        protected override bool OnCheck()
        {
            bool isLangValid = Application.systemLanguage == SystemLanguage.Chinese ||
                               Application.systemLanguage == SystemLanguage.ChineseSimplified ||
                               Application.systemLanguage == SystemLanguage.ChineseTraditional;
            if (!isLangValid)
                return false;

            // Example: a count of 2 returns false before Vungle is queried.
            bool isCountOk = Save.I.AdGameOversCount >= AdGameOversCountLimit;
            
            if (!isCountOk)
                return false;

            bool available = Vungle.isAdvertAvailable();
            if (available)
                Save.I.AdGameOversCount = 0;
            return available;
        }
    }
}
