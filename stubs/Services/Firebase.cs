// Stand-in for Firebase (Firebase, Firebase.Auth, Firebase.Analytics). Plain, headless: sign-in makes the user
// from the credential's token and answers with a completed Task; analytics events are logged.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public static class FirebaseApp
    {
        // Everything Firebase needs is part of the stand-in.
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;
    }
}

namespace Firebase.Auth
{
    public class Credential
    {
        internal string idToken, accessToken;
    }

    public static class GoogleAuthProvider
    {
        public static Credential GetCredential(string idToken, string accessToken) => new Credential { idToken = idToken, accessToken = accessToken };
    }

    public class FirebaseUser
    {
        public string UserId { get; internal set; }
        public string DisplayName { get; internal set; }
    }

    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();
        public FirebaseUser CurrentUser { get; private set; }

        // Reads the Play Games stand-in's id token "<player id>|<name>". The task is already complete, so a
        // ContinueWith on it runs at once on a pool thread, as in Unity.
        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            var token = credential.idToken ?? credential.accessToken;
            Debug.Log("[Firebase] sign in with credential: " + (token ?? "no token"));
            if (token == null) return Task.FromException<FirebaseUser>(new ArgumentException("credential holds no token"));
            var parts = token.Split('|');
            CurrentUser = new FirebaseUser { UserId = parts[0], DisplayName = parts.Length > 1 ? parts[1] : null };
            return Task.FromResult(CurrentUser);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Debug.Log("[Firebase] analytics event: " + name);
    }
}
