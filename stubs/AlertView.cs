// Plain stand-in for the native alert dialog plug-in: prints the dialog; the host presses one of
// its buttons with Press, which runs that button's delegate.
using System;
using UnityEngine;

public class AlertViewOptions
{
    public string cancelButtonTitle;
    public string okButtonTitle;
    public Action cancelButtonDelegate;
    public Action okButtonDelegate;
}

public static class AlertViewController
{
    static AlertViewOptions shown;

    public static void Show(string title, string message, AlertViewOptions options)
    {
        shown = options;
        Debug.Log("[dialog] " + title + ": " + message + " [" + options.cancelButtonTitle + "] [" + options.okButtonTitle + "]");
    }

    /// <summary>The host's press of the shown dialog's OK or cancel button.</summary>
    public static void Press(bool ok)
    {
        var options = shown ?? throw new InvalidOperationException("no dialog is shown");
        shown = null;
        (ok ? options.okButtonDelegate : options.cancelButtonDelegate)?.Invoke();
    }
}
