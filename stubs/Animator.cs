// Stand-in for Unity (UnityEngine): Animator, keeping its parameters (there is no state machine).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        /// <summary>
        /// Stores any name; Unity ignores, with a warning, a parameter its controller lacks.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }
}
