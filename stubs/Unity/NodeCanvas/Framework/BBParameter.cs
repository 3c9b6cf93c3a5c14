// Stand-in for NodeCanvas's BBParameter<T>: a node's parameter holding the value a graph (here a test or the start) gave it; isNone until one is given.
namespace NodeCanvas.Framework
{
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
