// Stand-in for UnityEngine.Coroutine: resumes next frame after null, or when scaled time has
// passed a WaitForSeconds.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        private readonly IEnumerator _routine;
        private int _resumeFrame;
        private float _resumeTime;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            _routine = routine;
        }

        internal bool Ready => Host.frame >= _resumeFrame && Time.scaledTime >= _resumeTime;

        internal void Step()
        {
            if (!_routine.MoveNext())
            {
                done = true;
                return;
            }
            _resumeFrame = Host.frame + 1;
            _resumeTime = Time.scaledTime + (_routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }
    }
}
