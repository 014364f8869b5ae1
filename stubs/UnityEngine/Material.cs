// Stand-in for UnityEngine.Material: stores the shader values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public void SetFloat(string property, float value) => _floats[property] = value;

        public void SetInt(string property, int value) => _ints[property] = value;

        public float GetFloat(string property) => _floats[property];

        public int GetInt(string property) => _ints[property];
    }
}
