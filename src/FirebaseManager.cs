/*
 * Signs in to Firebase Auth with a Google credential and sends analytics events. Connect only logs
 * the sign-in outcome; it checks for cancellation, then failure, before reading the user. Log
 * sends the given text as an event name and skips it when Firebase dependencies are not available.
 */
using System.Threading.Tasks;
using Firebase.Analytics;
using UnityEngine;
using System;

using Firebase.Auth;


public class FirebaseManager : MonoSingleton<FirebaseManager>
{
    static Action<Task<FirebaseUser> > otherCon;

    public void Connect(string _ID , string _AccessToken)
    {
        Debug.Log(GameUtils_Common.GetLog("파이어 베이스 연결 시도"));
        FirebaseAuth auth = FirebaseAuth.DefaultInstance;


        Credential credential = GoogleAuthProvider.GetCredential(_ID, _AccessToken);

        // The continuation may run off Unity's main thread, so code added here should not touch
        // Unity objects.
        auth.SignInWithCredentialAsync(credential).ContinueWith(signTask =>
        {

            if (signTask.IsCanceled)
            {
                Debug.Log(Utils_Base.DebugMessage("파이어 베이스 연결 취소 " ));

                return;
            }
            if (signTask.IsFaulted)
            {
                Debug.Log(Utils_Base.DebugMessage("파이어 베이스 연결 실패"));


                return;
            }

            FirebaseUser newUser = signTask.Result;
            Debug.Log(Utils_Base.DebugMessage("파이어 베이스 연결 성공" , newUser.DisplayName, newUser.UserId));


        });

    }


    public void Log(string _Log)
    {

        //파이어베이스 이벤트 보내기
        Debug.Log(Utils_Base.DebugMessage("파이어 베이스 이벤트 " , Firebase.FirebaseApp.CheckDependencies()));
        if (Firebase.FirebaseApp.CheckDependencies() == Firebase.DependencyStatus.Available)
        {
            FirebaseAnalytics.LogEvent(_Log);
        }


    }

}
