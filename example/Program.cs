using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity's player: builds and starts the scene, then follows commands, one a
/// line, until the input ends or the game quits (see README.md).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Launch();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        Host.EndScene();
    }

    /// <summary>Builds the scene, wakes it and runs its first frame.</summary>
    public static void Launch()
    {
        Scene.Build();
        Host.StartScene();
        Host.Frame();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: break;
                case "wait": Host.Wait(Number(words[1])); break;
                case "tap": Host.Tap(Number(words[1]), Number(words[2])); break;
                case "press": Press(words[1], words[2], string.Join(" ", words.Skip(3))); break;
                case "alert": AlertViewController.Press(words[1] == "ok" || (words[1] == "cancel" ? false : throw new FormatException("alert ok or alert cancel"))); break;
                case "key": Host.Key(words[1]); break;
                case "pause": Host.Pause(true); break;
                case "resume": Host.Pause(false); break;
                case "show": Show(); break;
                default: throw new FormatException("unknown command " + words[0]);
            }
        }
        catch (IndexOutOfRangeException)
        {
            Console.WriteLine("can't: " + words[0] + " needs more words");
        }
        catch (Exception e)
        {
            Console.WriteLine("can't: " + (e is TargetInvocationException t ? t.InnerException : e).Message);
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>What a UI button does: calls a public method of a component on the object.</summary>
    static void Press(string objectName, string methodName, string arg)
    {
        MethodInfo Find(Type type) => type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            ?? type.GetProperty(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)?.GetGetMethod();

        var go = GameObject.Find(objectName);
        // A plain class of the game's, such as IOSNativeDelegate, is called by its static methods.
        var type = go ? null : typeof(PlayerStats).Assembly.GetType(objectName) ?? throw new ArgumentException("no object " + objectName);
        var target = go ? go.GetComponents<MonoBehaviour>().FirstOrDefault(c => Find(c.GetType()) != null) : null;
        var method = (target ? Find(target.GetType()) : type == null ? null : Find(type))
            ?? throw new ArgumentException("no method " + methodName + " on " + objectName);
        var parameters = method.GetParameters();
        var result = method.Invoke(method.IsStatic ? null : target, parameters.Length == 0 ? null : new[] { Arg(parameters[0].ParameterType, arg) });
        if (method.ReturnType != typeof(void)) Console.WriteLine(result);
    }

    static object Arg(Type type, string text)
    {
        if (type == typeof(string)) return text;
        if (type == typeof(GameObject) || type == typeof(Transform))
        {
            var go = GameObject.Find(text) ?? throw new ArgumentException("no object " + text);
            return type == typeof(GameObject) ? go : go.transform;
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The screen: each active object, where it is and what it shows.</summary>
    static void Show()
    {
        var camera = Camera.main;
        Console.WriteLine(FormattableString.Invariant($"camera size {camera.orthographicSize}, screen {Screen.width}x{Screen.height}"));
        foreach (var go in Host.Scene())
        {
            var t = go.transform;
            var s = camera.WorldToScreenPoint(t.position);
            var line = FormattableString.Invariant($"{go.name} at {t.position} screen ({s.x:F0}, {s.y:F0}) scale {t.localScale}");
            if (t.localEulerAngles.x != 0 || t.localEulerAngles.y != 0 || t.localEulerAngles.z != 0) line += " angles " + t.localEulerAngles;
            if (go.GetComponent<Text>() is Text text) line += " text \"" + text.text + "\"";
            if (go.GetComponent<Image>() is Image image) line += FormattableString.Invariant($" fill {image.fillAmount:F2}");
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer r && r.sprite) line += " sprite " + r.sprite.name;
            Console.WriteLine(line);
        }
    }
}
