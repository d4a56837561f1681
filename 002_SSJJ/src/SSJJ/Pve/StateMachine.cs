namespace SSJJ.Pve
{
    /// <summary>
    /// Runs one BaseState at a time for its owner: SMUpdate executes the current state each frame,
    /// ChangeState exits the current state and enters the new one.
    /// </summary>
    public class StateMachine<T>
    {
        private T owner;
        private BaseState<T> currentState;

        public StateMachine(T owner)
        {
            this.owner = owner;
        }

        public BaseState<T> CurrentState
        {
            get { return currentState; }
        }

        /// <summary>
        /// Sets the first state and enters it; the previous state, if any, is not exited.
        /// </summary>
        public void SetCurrentState(BaseState<T> state)
        {
            currentState = state;
            if (currentState != null)
            {
                currentState.Target = owner;
                currentState.Enter(owner);
            }
        }

        public void ChangeState(BaseState<T> state)
        {
            if (currentState != null)
                currentState.Exit(owner);
            SetCurrentState(state);
        }

        public void SMUpdate()
        {
            if (currentState != null)
                currentState.Execute(owner);
        }
    }
}
