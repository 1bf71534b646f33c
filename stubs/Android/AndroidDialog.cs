// Stands in for the Android plug-in's two-button system dialog: no dialog is shown; it is logged
// and stays open (AndroidDialog.Open) until the host answers it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidDialog : MonoBehaviour
{
    private static readonly List<AndroidDialog> _open = new List<AndroidDialog>();

    public event Action<AndroidDialogResult> ActionComplete;

    public string Title { get; private set; }
    public string Message { get; private set; }
    public string Yes { get; private set; }
    public string No { get; private set; }

    /// <summary>
    /// Host's part: the dialogs waiting for an answer, oldest first.
    /// </summary>
    public static List<AndroidDialog> Open
    {
        get
        {
            _open.RemoveAll(d => d == null);
            return _open;
        }
    }

    public static AndroidDialog Create(string title, string message, string yes, string no)
    {
        var go = new GameObject("AndroidDialog");
        DontDestroyOnLoad(go);
        var dialog = go.AddComponent<AndroidDialog>();
        dialog.Title = title;
        dialog.Message = message;
        dialog.Yes = yes;
        dialog.No = no;
        _open.Add(dialog);
        Debug.Log("AndroidDialog: " + title + " / " + message + " [" + yes + "] [" + no + "]");
        return dialog;
    }

    /// <summary>
    /// Host's part: the user presses a button; the dialog closes.
    /// </summary>
    public void Answer(AndroidDialogResult result)
    {
        _open.Remove(this);
        Destroy(gameObject);
        Debug.Log("AndroidDialog answered " + result + ": " + Title);
        if (ActionComplete != null)
        {
            ActionComplete(result);
        }
    }
}
