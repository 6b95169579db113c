/*
 * Test helpers: one UI thread that runs each test's forms (the program's own start stops at the
 * licence gate here, so the tests create its forms directly), message pumping, a script that answers the
 * dialogs a form opens as a person would, private member access, and a fresh data folder.
 */
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QSOMemoryBook.Tests;

internal static class Ui
{
    private static readonly System.Collections.Concurrent.BlockingCollection<Action> Work = new();

    /// <summary>
    /// One STA thread runs every test's forms in turn, as the program's one UI thread would; under
    /// Mono, timers were seen to stop firing on a UI thread started after another one had ended.
    /// </summary>
    static Ui()
    {
        var thread = new Thread(() =>
        {
            foreach (var work in Work.GetConsumingEnumerable()) work();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    /// <summary>Runs body on the UI thread and rethrows its failure.</summary>
    public static void Run(Action body, int seconds = 30)
    {
        Exception? failure = null;
        using var finished = new ManualResetEventSlim();
        Work.Add(() =>
        {
            try { body(); }
            catch (Exception e) { failure = e; }
            finally { finished.Set(); }
        });
        if (!finished.Wait(TimeSpan.FromSeconds(seconds)))
            throw new TimeoutException("The UI thread did not finish.");
        if (failure != null)
            ExceptionDispatchInfo.Capture(failure).Throw();
    }

    public static void PumpUntil(Func<bool> done, int milliseconds = 10000)
    {
        var deadline = DateTime.UtcNow.AddMilliseconds(milliseconds);
        while (!done())
        {
            if (DateTime.UtcNow > deadline)
                throw new TimeoutException("The form did not reach the expected state.");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static T Get<T>(object owner, string name) =>
        (T)Member(owner.GetType(), name).GetValue(owner)!;

    public static object? Call(object owner, string name, params object[] args) =>
        owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)!
            .Invoke(owner, args);

    /// <summary>A control on a form by its text, looking through every container.</summary>
    public static T Find<T>(Control parent, string text) where T : Control =>
        All(parent).OfType<T>().First(c => c.Text == text);

    public static IEnumerable<Control> All(Control parent) =>
        parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

    /// <summary>Clicks from the message loop, so a modal dialog the click opens is answered by the timer.</summary>
    public static void Click(Button button) => button.BeginInvoke(new Action(button.PerformClick));

    /// <summary>Points HOME and the local application data folder at a new empty folder.</summary>
    public static string FreshDataFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "qmb-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("HOME", folder);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(folder, "data"));
        return folder;
    }

    /// <summary>A small real image file for the photo pickers.</summary>
    public static string MakeImage(string folder, string name)
    {
        var path = Path.Combine(folder, name);
        using var bitmap = new Bitmap(8, 6);
        bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        return path;
    }

    private static FieldInfo Member(Type? type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (field != null) return field;
        }
        throw new MissingFieldException(name);
    }
}

/// <summary>
/// While a test runs, each 50 ms tick offers every open form to the script once it
/// is visible; the script returns true when it has dealt with the form for good. Message boxes are
/// answered here: their text is kept in Notices and the button named Answer is pressed; a file
/// dialog is given PickFile.
/// </summary>
internal sealed class Dialogs : IDisposable
{
    private readonly System.Windows.Forms.Timer _timer = new() { Interval = 50 };
    private readonly HashSet<Form> _done = new();

    public List<string> Notices { get; } = new();

    public string Answer { get; set; } = "OK";

    public string? PickFile { get; set; }

    /// <summary>No message box is open, so the form under it takes clicks again.</summary>
    public static bool Idle =>
        !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm");

    public Dialogs(Func<Form, bool>? script = null)
    {
        _timer.Tick += (_, _) =>
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible || _done.Contains(form)) continue;
                if (Handle(form) || (script?.Invoke(form) ?? false)) _done.Add(form);
            }
        };
        _timer.Start();
    }

    private bool Handle(Form form)
    {
        switch (form.GetType().Name)
        {
            case "MessageBoxForm":
                Notices.Add(Ui.Get<string>(form, "msgbox_text"));
                Ui.Click(Ui.Find<Button>(form, Answer));
                return true;
            case "DialogForm" when PickFile != null:
                Ui.All(form).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = PickFile;
                Ui.Click(Ui.Find<Button>(form, "Open"));
                return true;
            default:
                return false;
        }
    }

    public void Dispose() => _timer.Dispose();
}
