using System;
using System.Collections.Generic;

namespace Levels
{
    [Serializable]
    public class Wave
    {
        public List<Pack> packs = new List<Pack>();
        /// <summary>
        /// When set, the next wave comes after the wave delay alone.
        /// </summary>
        public bool spawnIfNotClear;
    }
}
