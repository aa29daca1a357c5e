/*
 * Runs a state machine where each state is a component on the same GameObject, created the first
 * time it is requested. Assigning CurrentState exits the old state before entering the new one.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class StateMachine : MonoBehaviour
    {
        protected State _currentState;
        public virtual State CurrentState
        {
            get { return _currentState; }
            set { Transition(value); }
        }
        protected bool _inTransition;
        public virtual T GetState<T>() where T : State
        {
            // The first existing component of type T is reused, so returning to a state keeps the
            // field values it held before.
            T target = GetComponent<T>();

            if (target == null)
                target = gameObject.AddComponent<T>();

            return target;
        }
        public virtual void ChangeState<T>() where T : State
        {
            CurrentState = GetState<T>();
            Debug.Log("StateMachine CurrentState"+CurrentState);
        }
        protected virtual void Transition(State value)
        {
            // Selecting the current state again does nothing, so its Exit and Enter do not rerun.
            if (_currentState == value)
                return;

            // The flag is true only while the old state's Exit and the new state's Enter run.
            _inTransition = true;

            if (_currentState != null)
                _currentState.Exit();

            _currentState = value;

            if (_currentState != null)
                _currentState.Enter();

            _inTransition = false;
        }
    }

}
