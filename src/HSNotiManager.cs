/*
 * A name-based event hub that keeps a list of HSNotification receivers. Notify turns a NotifyType
 * into a method name by dropping its first three characters and adding "On": NT_StartDrag becomes
 * OnStartDrag. It then calls that method on every registered receiver. It registers itself on
 * Awake and removes itself on OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HSNotiManager : MonoSingleton<HSNotiManager>
{
    private List<HSNotification> notificationList = new List<HSNotification>();

    private void Awake()
    {
        AddNotification(this);

        AwakeBody();
    }

    private void OnDestroy()
    {
        RemoveNotification(this);

        OnDestroyBody();
    }

    #region 기존 코드

    // 이름 그대로 Notification을 상속받아야지만 가능
    public void AddNotification(HSNotification _Noti)
    {
        // 추가하고자 하는 노티가 이미 있으면 추가하지 않음
        if (notificationList.Contains(_Noti))
        {
            // Duplicates are skipped, so each receiver is called at most once per notification.
            return;
        }

        notificationList.Add(_Noti);
    }

    // 더 이상 Notification을 받지 않을 녀석은 Notification을 제거하여 자신의 메서드를 호출하지 않도록함
    public void RemoveNotification(HSNotification _Noti)
    {
        // 노티가 없으면 지우지 않음
        if (notificationList.Contains(_Noti) == false)
        {
            return;
        }

        notificationList.Remove(_Noti);
    }

    public void Notify(NotifyType _NotifyType)
    {
        switch (_NotifyType)
        {
            case NotifyType.NT_StartDrag:
                // NT_StartDrag also counts a played game before it reaches the receivers.
                MonoSingleton<MissionManager>.instance.AddMissionValue(MissionType.MT_PlayGameCount, 1);
                break;
        }

        // Notification Manager를 통해 리스트에 있는 Notification 클래스의 OnXXX로 함수 호출
        for (int i = 0; i < notificationList.Count; i++)
        {
            string funcName = _NotifyType.ToString().Remove(0, 3);

            funcName = string.Format($"On{funcName}");

            // MonoBehaviour.Invoke schedules the method by name with zero delay instead of calling
            // it directly. No arguments are passed.
            notificationList[i].Invoke(funcName, 0);
        }
    }

    public void Notify<T>(NotifyType _NotifyType, params object[] _Params)
    {
        for (int i = 0; i < notificationList.Count; i++)
        {
            string funcName = _NotifyType.ToString().Remove(0, 3);
            funcName = string.Format($"On{funcName}");

            // Finds non-public instance methods with the derived name and calls each one right
            // away with _Params.
            var methods = notificationList[i].GetType().GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            for (int j = 0; j < methods.Length; j++)
            {
                if (methods[j].Name == funcName)
                {
                    methods[j].Invoke(notificationList[i], _Params);
                }
            }
        }
    }

    public void Notify<T1, T2>(NotifyType _NotifyType, object _Param1, object _Param2)
    {
        object[] param = new object[2] { _Param1, _Param2 };

        for (int i = 0; i < notificationList.Count; i++)
        {
            string funcName = _NotifyType.ToString().Remove(0, 3);
            funcName = string.Format($"On{funcName}");

            // SendMessage passes the two values as one object[] argument to every component on the
            // receiver's GameObject. DontRequireReceiver keeps it silent when none handles the
            // name.
            notificationList[i].gameObject.SendMessage(funcName, param, options: SendMessageOptions.DontRequireReceiver);
        }
    }

    #endregion
}
