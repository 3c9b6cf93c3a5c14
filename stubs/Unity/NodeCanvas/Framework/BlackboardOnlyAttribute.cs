// Stand-in for NodeCanvas's [BlackboardOnly]: marks a parameter the graph editor links to blackboard variables only; a marker, nothing to do without an editor.
using System;

namespace NodeCanvas.Framework
{
    [AttributeUsage(AttributeTargets.Field)]
    public class BlackboardOnlyAttribute : Attribute
    {
    }
}
