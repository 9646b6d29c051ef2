/*
 * Wraps Resources.Load: the path is relative to a Resources folder and has no extension, and a
 * missing asset is logged and returned as null.
 */
using UnityEngine;

public class GameUtils_Resource  {
    public static GameObject Load(string _Path)
    {
        GameObject resource = Load<GameObject>(_Path);
        return resource;
    }

    // 윈도우 Res 핸들링
    public static T Load<T>(string _Path) where T : Object
    {
        T resource = Resources.Load<T>(_Path);

        if (resource == null)
        {
            Debug.Log(GameUtils_Common.GetLog(_Path, " 오브젝트 없음"));
        }

        return resource;
    }
}
