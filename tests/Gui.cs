using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Gtk;
using Xunit;

// GTK is single-threaded: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts GTK once, in the test output folder that holds icons.dll, lays out the files that the
/// window opens at start, and answers the dialogs that the program opens.
/// </summary>
static class Gui {

    static Gui() {
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        Application.Init();
    }

    /// <summary>
    /// Lays out the startup files and the project in the settings, C:/CODE/Ink, then builds the
    /// main window as Main does and gives it with the texts of the boxes it showed.
    /// </summary>
    public static CobraIDE Window(out List<string> boxes) {
        Files();
        CobraIDE ide = null;
        boxes = Answer(() => ide = new CobraIDE());
        Flush();
        return ide;
    }

    public static CobraIDE Window() {
        return Window(out _);
    }

    public static void Files() {
        if (Directory.Exists("C:"))
            Directory.Delete("C:", true);
        Write("C:/CODE/tree.py", "tree");
        Write("C:/CODE/mainwindow.py", "main window");
        Write("C:/CODE/Ink/README.md", "# Ink");
        Write("C:/CODE/Ink/main.py", "print(1)");
        Write("C:/CODE/Ink/lib/util.py", "x = 1");
        Write("C:/CODE/Ink/v1.0/old.py", "");
        Directory.CreateDirectory("C:/CODE/Ink/docs");
    }

    public static void Write(string path, string text) {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        System.IO.File.WriteAllText(path, text);
    }

    /// <summary>
    /// Runs action and answers each dialog that it opens, after look has seen it; gives the text of
    /// each dialog's labels.
    /// </summary>
    public static List<string> Answer(System.Action action, Action<Dialog> look = null) {
        var texts = new List<string>();
        var answered = new HashSet<Dialog>();
        var timer = GLib.Timeout.Add(20, () => {
            foreach (var d in Gtk.Window.ListToplevels().OfType<Dialog>().Where(d => d.Visible && answered.Add(d))) {
                texts.Add(string.Join(" ", Labels(d)));
                look?.Invoke(d);
                d.Respond(ResponseType.Ok);
            }
            return true;
        });
        try {
            action();
        } finally {
            GLib.Source.Remove(timer);
        }
        return texts;
    }

    static IEnumerable<string> Labels(Widget widget) {
        if (widget is Label label)
            return label.Text == "" ? new string[0] : new[] { label.Text };
        return widget is Container box ? box.Children.SelectMany(Labels) : Enumerable.Empty<string>();
    }

    public static void Flush() {
        while (Application.EventsPending())
            Application.RunIteration();
    }

    /// <summary>Gives the widget a GDK event of the type on its window, or on another, as the pointer would.</summary>
    public static void Send(Widget widget, Gdk.EventType type, int button = 1, Gdk.NotifyType detail = Gdk.NotifyType.Ancestor, Gdk.Window window = null) {
        var evnt = Gdk.EventHelper.New(type);
        Marshal.WriteIntPtr(evnt.Handle, 8, (window ?? widget.GdkWindow).Handle);
        // Offsets in the 64-bit GdkEventButton and GdkEventCrossing.
        if (type == Gdk.EventType.ButtonPress)
            Marshal.WriteInt32(evnt.Handle, 52, button);
        else
            Marshal.WriteInt32(evnt.Handle, 76, (int)detail);
        widget.ProcessEvent(evnt);
        Flush();
    }

    /// <summary>Gives what action writes to the console.</summary>
    public static string Printed(System.Action action) {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try {
            action();
        } finally {
            Console.SetOut(old);
        }
        return text.ToString();
    }
}
