// Stand-in for NodeCanvas's FSMState: a state node whose OnEnter/OnUpdate/OnExit run when a test or the start drives it (Enter(fsm), Update(), Exit()); Finish() marks it finished where a graph would take its finish transition.
using System.Reflection;
using NodeCanvas.Framework;

namespace NodeCanvas.StateMachines
{
    public abstract class FSMState
    {
        private FSM _fsm;
        private bool _isFinished;

        // BBParameter fields left null are given none-valued parameters, as a graph's data would.
        protected FSMState()
        {
            foreach (var field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(BBParameter<>) && field.GetValue(this) == null)
                {
                    field.SetValue(this, global::System.Activator.CreateInstance(field.FieldType));
                }
            }
        }

        public FSM FSM
        {
            get { return _fsm; }
        }

        public bool IsFinished
        {
            get { return _isFinished; }
        }

        public void Enter(FSM fsm)
        {
            _fsm = fsm;
            _isFinished = false;
            OnEnter();
        }

        public void Update()
        {
            OnUpdate();
        }

        public void Exit()
        {
            OnExit();
        }

        protected void Finish()
        {
            _isFinished = true;
        }

        protected virtual void OnEnter()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        protected virtual void OnExit()
        {
        }
    }
}
