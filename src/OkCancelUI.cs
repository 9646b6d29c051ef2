/*
 * A yes/no dialog. Every Set overload fills in "Yes" and "No" labels and null callbacks where they
 * are omitted, then forwards to the five-argument version. Each button runs its callback, if one
 * is set, and then removes the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OkCancelUI : MonoBehaviour
{
    public Text explainText;
    public Text buttonText;
    public Text noButtonText;

    /// <summary>
    /// Stored by Set and replaced on each call; a null callback means the button only closes the
    /// dialog.
    /// </summary>
    private UnityAction okCB;
    private UnityAction noCB;

    public void Set(string _Explain)
    {
        Set(_Explain, "Yes", "No", null, null);
    }

    public void Set(string _Explain, UnityAction _CB)
    {
        Set(_Explain, "Yes", "No", _CB, null);
    }

    public void Set(string _Explain, UnityAction _CB, UnityAction _NoCB)
    {
        Set(_Explain, "Yes", "No", _CB, _NoCB);
    }

    public void Set(string _Explain, string _Button, string _Button2)
    {
        Set(_Explain, _Button, _Button2, null, null);
    }

    public void Set(string _Explain, string _Button, string _Button2, UnityAction _CB)
    {
        Set(_Explain, _Button, _Button2, _CB, null);
    }

    public void Set(string _Explain, string _Button, string _Button2, UnityAction _CB, UnityAction _NoCB)
    {
        explainText.text = _Explain;
        buttonText.text = _Button;

        // noButtonText may be unassigned, and then the second label is ignored.
        if (noButtonText != null)
            noButtonText.text = _Button2;

        okCB = _CB;
        noCB = _NoCB;
    }

    public void OnOk()
    {
        if (okCB != null)
            okCB();

        OnCloseUI();
    }

    public void OnNo()
    {
        if (noCB != null)
            noCB();

        OnCloseUI();
    }

    /// <summary>
    /// Virtual so that a subclass removes itself from UIManager under its own type.
    /// </summary>
    public virtual void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Remove<OkCancelUI>();
    }
}
