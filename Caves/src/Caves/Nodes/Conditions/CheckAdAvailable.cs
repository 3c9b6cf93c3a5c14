/*
 * NodeCanvas condition that passes only while Vungle reports an advert ready to play; it takes no
 * parameters and has no side effects.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Caves.Nodes.Conditions
{
    [Category("Caves")]
    public class CheckAdAvailable : ConditionTask
    {
        protected override string info { get { return "Is Ad Available"; } }

        protected override bool OnCheck()
        {
            return Vungle.isAdvertAvailable();
        }
    }
}
