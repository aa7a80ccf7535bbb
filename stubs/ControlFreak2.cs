// Stand-in for the touch-control rig (ControlFreak2): GetAxis answers the value that the host set
// for that axis, 0 otherwise.
using System.Collections.Generic;

namespace ControlFreak2
{
    public static class CF2Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
    }
}
