/*
 * Matches child buttons to public methods of the listed MonoBehaviours by name, and sets button
 * labels from object names, through editor context-menu entries. For matching, the first two
 * characters of each method name are dropped, the word "Button" is removed from the object name,
 * and both are lowercased before comparing. Each match is only logged; no listener is added to the
 * button. Labels reuse the object name without "Button".
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;
using System;

public class AutoADDButtonEvent : MonoBehaviour
{

    public List<MonoBehaviour> monobehaviourList = new List<MonoBehaviour>();
    public List<Button> buttonLIst = new List<Button>();

    [ContextMenu("버튼 이벤트 세팅")]
    public void OnSetButtonEvent()
    {
        // An empty list is filled from every MonoBehaviour on this object, including this
        // component itself.
        if(monobehaviourList.Count == 0)
        {
            GetComponents(monobehaviourList);
        }

        // Passing true also collects buttons on inactive objects.
        Button[] buttons = GetComponentsInChildren<Button>(true);
        SetButtonEvent(buttons.ToList());
    }


    [ContextMenu("사용자 정의 버튼 이벤트 및 이름 세팅")]
    public void OnSetSomeButtonEvent()
    {
        SetButtonEvent(buttonLIst);
        SetButtonName(buttonLIst);
    }

    [ContextMenu("버튼 이름 세팅")]
    public void OnSetButtonName()
    {
        Button[] buttons = GetComponentsInChildren<Button>(true);

        SetButtonName(buttons.ToList());
    }


    /// <summary>
    /// MethodInfo -> UnityAction 변환 
    /// </summary>
    UnityAction ConvertMethodInfoToUnityAction(object _Tartget, string _MethodName)
    {
        //형 변환 UnityAction 
        var unityAction = (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), _Tartget, _MethodName);

        return unityAction;
    }


    void DebugMethodName(string _MethodName)
    {
    }

    void SetButtonEvent(List<Button> _ButtonList)
    {
        for (int i = 0; i < _ButtonList.Count; ++i)
        {
            Button button = _ButtonList[i];

            // This flag is reset for each button but not for each behaviour, so after one
            // behaviour matches, the "no function" message is skipped for the rest of that
            // button's behaviours.
            bool haveMethod = false;

            monobehaviourList.ForEach(delegate (MonoBehaviour _Monobehavior)
            {

                MethodInfo[] methodInfos = _Monobehavior.GetType().GetMethods();


                foreach (MethodInfo methodInfo in methodInfos)
                {
                    string methodName = methodInfo.Name;
                    // Example: method "OnStart" becomes "start" and object "StartButton" becomes
                    // "start", so the two match.
                    string changedMethodName = methodName.Remove(0, 2).ToLower();

                    string changedButtonName = button.gameObject.name.Replace("Button", string.Empty).ToLower();

                    if (changedMethodName == changedButtonName)
                    {

                        haveMethod = true;

                        Debug.Log(i + " , " + methodName + " , " +  button.gameObject.name + "\n");
                    }

                }

                if (!haveMethod)
                {
                    print(button.gameObject.name + " 함수 없음");


                }
            });

        }
    }
    
    
   void SetButtonName(List<Button> _ButtonList)
    {
        for (int i = 0; i < _ButtonList.Count; ++i)
        {
            // Only the first Text found under the button is set.
            Text buttonText = _ButtonList[i].GetComponentInChildren<Text>();

            //버튼 text도 이에 맞게 세팅
            buttonText.text = _ButtonList[i].gameObject.name.Replace("Button", string.Empty);
        }
    }

}
