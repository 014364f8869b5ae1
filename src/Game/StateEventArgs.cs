/*
 * Carries the new Order or Chaos state in GameEntity's StateChanged event.
 */
using System;

namespace Game
{
    public class StateEventArgs : EventArgs
    {
        public GameEntity.State state;

        public StateEventArgs(GameEntity.State state)
        {
            this.state = state;
        }
    }
}
