// Stand-in for Unity's social API (UnityEngine.Social and UnityEngine.SocialPlatforms): the active platform
// (set by PlayGamesPlatform.Activate) and the interfaces the scripts read through it. Plain, headless.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }

    public interface ISocialPlatform { ILocalUser localUser { get; } }
}

namespace UnityEngine
{
    public static class Social
    {
        // Until a platform is activated, the engine's own platform: a local user who is not signed in.
        public static ISocialPlatform Active { get; set; } = new Local();
        internal static void Reset() => Active = new Local();
        public static ILocalUser localUser => Active.localUser;

        class Local : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public string userName => "";
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
        }
    }
}
