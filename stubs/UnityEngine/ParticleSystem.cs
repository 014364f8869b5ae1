// Stand-in for UnityEngine.ParticleSystem: holds its main settings and draws nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private float _startSize, _startLifetime, _duration;

        public MainModule main => new MainModule(this);

        public void Play()
        {
        }

        /// <summary>
        /// Writes through to its system, as Unity's module does.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public float startSize { get => _system._startSize; set => _system._startSize = value; }
            public float startLifetime { get => _system._startLifetime; set => _system._startLifetime = value; }
            public float duration { get => _system._duration; set => _system._duration = value; }
        }
    }
}
