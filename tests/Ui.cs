using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms keeps its windows on the thread that made them, so the tests run one at a time
// and each runs its body on the one UI thread below.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Ui
{
    static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

    static Ui()
    {
        Thread t = new Thread(() => { foreach (Action a in Work.GetConsumingEnumerable()) a(); });
        t.IsBackground = true;
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
    }

    public static void Run(Action body)
    {
        Exception error = null;
        using (ManualResetEventSlim done = new ManualResetEventSlim())
        {
            Work.Add(() =>
            {
                try { body(); Application.DoEvents(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            done.Wait();
        }
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
    }

    /// <summary>Raises a mouse event on a control as a user's mouse would.</summary>
    public static void Mouse(Control c, string onEvent, int x, int y, MouseButtons button = MouseButtons.Left)
    {
        typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(c, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
    }

    /// <summary>Runs an action from a timer once the caller's modal loop is pumping.</summary>
    public static void Soon(Action action)
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 200;
        timer.Tick += (s, e) => { timer.Stop(); timer.Dispose(); action(); };
        timer.Start();
    }
}
