// Stands in for the Android plug-in's one-button system message: no message is shown; it is
// logged and stays open (AndroidMessage.Open) until the host answers it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidMessage : MonoBehaviour
{
    private static readonly List<AndroidMessage> _open = new List<AndroidMessage>();

    public event Action<AndroidDialogResult> ActionComplete;

    public string Title { get; private set; }
    public string Message { get; private set; }

    /// <summary>
    /// Host's part: the messages waiting for an answer, oldest first.
    /// </summary>
    public static List<AndroidMessage> Open
    {
        get
        {
            _open.RemoveAll(m => m == null);
            return _open;
        }
    }

    public static AndroidMessage Create(string title, string message, string ok)
    {
        var go = new GameObject("AndroidMessage");
        DontDestroyOnLoad(go);
        var popup = go.AddComponent<AndroidMessage>();
        popup.Title = title;
        popup.Message = message;
        _open.Add(popup);
        Debug.Log("AndroidMessage: " + title + " / " + message + " [" + ok + "]");
        return popup;
    }

    /// <summary>
    /// Host's part: the user closes the message.
    /// </summary>
    public void Answer(AndroidDialogResult result)
    {
        _open.Remove(this);
        Destroy(gameObject);
        Debug.Log("AndroidMessage answered " + result + ": " + Title);
        if (ActionComplete != null)
        {
            ActionComplete(result);
        }
    }
}
