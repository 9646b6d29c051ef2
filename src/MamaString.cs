/*
 * Finds the table message with the given index and fills its format placeholders from the
 * arguments.
 */
using UnityEngine;
using UnityEngine.UI;

public class MamaString
{
    public static string Get(int _Index, params object[] _Params)
    {
        var tString = MonoSingleton<DataTableManager>.instance.MamaString.Find(o => o.index == _Index).msg;
        tString = string.Format(tString, _Params);

        return tString;
    }
}

public static class MamaStringType
{
    public const int ALL_FISH = 100;
}

public static class STUIndex
{
    public const int UI_Main_Push = 101;
}
