// Stand-in for NodeCanvas's BBParameter<T>: a node's parameter holding the value a graph (here a test or the start) gave it; isNone until one is given.
namespace NodeCanvas.Framework
{
    /// <summary>
    /// Driver: <c>new BBParameter&lt;T&gt;(value)</c> or setting <c>value</c> gives the parameter a value; a
    /// parameter made with <c>new BBParameter&lt;T&gt;()</c> is none (as one left on "None" in a graph).
    /// </summary>
    public class BBParameter<T>
    {
        private T _value;
        private bool _isNone = true;

        public BBParameter()
        {
        }

        public BBParameter(T value)
        {
            this.value = value;
        }

        public T value
        {
            get { return _value; }
            set
            {
                _value = value;
                _isNone = false;
            }
        }

        public bool isNone
        {
            get { return _isNone; }
        }
    }
}
