/*
 * Keeps a stack of UI canvases built from prefabs at UI/ paths named after the component type they
 * carry. Add loads a prefab, places its cameras and its position in front of the current top, and
 * pushes it. Remove pops the top and calls any OnCloseUI on it. Remove<T> drops the newest canvas
 * of a type, and Get<T> returns the oldest. Escape pops screens while more than one is open;
 * otherwise it drives the base GameUI's pause, restart or quit prompt.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIManager : MonoSingleton<UIManager>
{
    private List<Canvas> canvasList = new List<Canvas>();

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The last canvas is never popped; Remove also refuses to go below one.
            if (canvasList.Count > 1)
            {
                Remove();
            }
            else
            {
                var gameUI = Get<GameUI>();

                if(gameUI.pausedPopup.activeSelf)
                {
                    gameUI.OnRestart();
                }
                else if(!gameUI.gameStartPopup.activeSelf)
                {
                    gameUI.OnPause();
                }
                else
                {
                    string message = MamaString.Get(2);
                    Add<OkCancelUI>().Set(message, GameUtils_Common.EndGame);
                }
            }
        }
    }

    public T Add<T>() where T : Component
    {
        return Add<T>(string.Empty);
    }

    public T Add<T>(string _FolderName) where T : Component
    {
        // The path is the type name, optionally under a folder: Add<ShopUI>("Shop") loads
        // UI/Shop/ShopUI.
        string canvasName = typeof(T).ToString();
        string path = string.Empty;
        if (string.IsNullOrEmpty(_FolderName) == false)
        {
            path = "UI/" + _FolderName + "/" + canvasName;
        }
        else
        {
            path = "UI/" + canvasName;
        }

        GameObject gameObj = GameUtils_Resource.Load(path);
        var childCanvas = GameUtils_Common.AddChild<Canvas>(null, gameObj);

        if (canvasList.Count > 0)
        {
            var cameraList = childCanvas.GetComponentsInChildren<Camera>();
            // If the top canvas camera has depth 1, the new canvas's cameras get depths 5, 7, 9
            // and so on.
            float depth = canvasList[canvasList.Count - 1].worldCamera.depth + 2;
            for (int i = 0; i < cameraList.Length; i++)
            {
                depth += 1;
                depth += 1;
                cameraList[i].depth = depth;
            }

            // Each new canvas sits 10 units further along z than the one below it.
            childCanvas.transform.localPosition = canvasList[canvasList.Count - 1].transform.localPosition + new Vector3(0, 0, 10);
        }
        else
        {
            childCanvas.worldCamera.depth = 1;
        }

        childCanvas.transform.SetAsLastSibling();

        canvasList.Add(childCanvas);

        return childCanvas.GetComponent<T>();
    }

    public void Remove<T>()
    {
        // Names are compared without the (Clone) suffix Unity adds to instantiated objects, so a
        // prefab's object name must equal its type name.
        var remove = canvasList.FindLast(o => o.gameObject.name.Replace("(Clone)", string.Empty) == typeof(T).ToString());
        if (remove == null)
        {
            return;
        }

        canvasList.Remove(remove);
        Destroy(remove.gameObject);
    }

    public void Remove()
    {
        if (canvasList.Count <= 1)
        {
            return;
        }

        var remove = canvasList.FindLast(o => o.gameObject != null);
        canvasList.Remove(remove);

        var behaviourList = remove.GetComponents<MonoBehaviour>();

        bool check = false;
        for (int i = 0; i < behaviourList.Length; i++)
        {
            // GetMethod with only a name finds public methods only.
            var method = behaviourList[i].GetType().GetMethod("OnCloseUI");

            if (method != null)
            {
                check = true;
                method.Invoke(behaviourList[i], null);
            }
        }

        if (!check)
        {
            Debug.Log(GameUtils_Common.GetLog(remove.gameObject.name, "OnCloseUI 함수 없음"));
        }

        // A ChallengeIngameUI canvas gets its OnCloseUI call but is pushed back on top instead of
        // being destroyed.
        if (remove.GetComponent<ChallengeIngameUI>() != null)
        {
            canvasList.Add(remove);
        }
        else
        {
            Destroy(remove.gameObject);
        }
    }

    public T Get<T>() where T : Component
    {
        // Find takes the earliest match, while Remove<T> takes the latest, so with duplicates the
        // two act on different canvases.
        var find = canvasList.Find(o => o.gameObject.name.Replace("(Clone)", string.Empty) == typeof(T).ToString());

        if (find != null)
        {
            return find.GetComponent<T>();
        }

        return default(T);
    }

    public GameObject Get()
    {
        var find = canvasList[canvasList.Count - 1];
        return find.gameObject;
    }

    public GameObject GetExceptOk()
    {
        var find = canvasList[canvasList.Count - 1];
        // With only one canvas open, this index is out of range.
        if (find.gameObject.name.StartsWith("OKUI"))
        {
            find = canvasList[canvasList.Count - 2];
        }

        return find.gameObject;
    }
}
