using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Pumps the message loop, closes message boxes and reads private parts of the controls under test.
/// </summary>
internal static class Ui
{
    /// <summary>Captions of the message boxes closed so far.</summary>
    public static readonly List<string> Closed = new List<string>();

    /// <summary>Pumps the message loop, closing message boxes, until the condition holds or 10 s pass.</summary>
    public static bool WaitFor(Func<bool> condition)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 10000)
        {
            CloseMessageBoxes();
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return condition();
    }

    /// <summary>Runs an action that may show a modal message box on this thread, closing it.</summary>
    public static void Run(Action action)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += delegate { CloseMessageBoxes(); };
        timer.Start();
        try { action(); }
        finally { timer.Dispose(); }
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    public static void Call(object owner, string name, params object[] args)
    {
        owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
    }

    public static IEnumerable<T> All<T>(Control root) where T : Control
    {
        return root.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(All<T>(c)));
    }

    private static void CloseMessageBoxes()
    {
        foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
        {
            Closed.Add(form.Text);
            form.Close();
        }
    }
}
