// Stand-in for NodeCanvas's ConditionTask: a condition node; its OnCheck runs when a test or the start asks (Check()).
namespace NodeCanvas.Framework
{
    public abstract class ConditionTask
    {
        protected virtual string info
        {
            get { return GetType().Name; }
        }

        protected abstract bool OnCheck();

        public bool Check()
        {
            return OnCheck();
        }

        public override string ToString()
        {
            return info;
        }
    }
}
