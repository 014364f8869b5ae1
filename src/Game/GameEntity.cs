using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Base of the entities that follow the Order/Chaos cycle. Setting the state raises StateChanged.
    /// </summary>
    public class GameEntity : MonoBehaviour
    {
        public enum State { Order, Chaos }

        public event EventHandler StateChanged;

        [SerializeField] private State _state;

        public State state
        {
            get => _state;
            set
            {
                _state = value;
                StateChanged?.Invoke(this, new StateEventArgs(value));
            }
        }

        protected virtual void Awake()
        {
            // A new entity joins the cycle in its current state.
            _state = StateManager.inst.state;
        }
    }
}
