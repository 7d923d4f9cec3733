// Stand-in for Unity Standard Assets' CrossPlatformInputManager: reads the axes the host sets
// through the engine's Input, as the standalone input mode does.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
    }
}
