// Stand-in for the engine's Social (sign-in and achievements): never signed in, so progress reports answer false.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback?.Invoke(localUser.authenticated);
        }

        public class LocalUser
        {
            public bool authenticated { get; }
            public Texture2D image { get; }
        }
    }
}
