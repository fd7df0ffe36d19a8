/*
 * Checks start-up through Main, the status-bar buttons, the build combo, the title bar, both ways
 * to quit, the logger, the error and update dialogs and the painted background. The start-up test
 * runs Main itself and uses a GLib timeout to watch the top-level windows and end the loop. The
 * other tests build the window with Gui.Window. Dialogs are answered through Gui.Answer, and
 * console output is captured with Gui.Printed.
 */
using System.Linq;
using System.Threading;
using Gtk;
using Xunit;

/// <summary>Start-up, the status bar, the toolbar, the dialogs and the rest of the window.</summary>
public class WindowTests {

    [Fact]
    public void MainShowsTheSplashThenTheMainWindow() {
        Gui.Files();
        // With mainwindow.py missing, start-up fails to open it, so two boxes are expected and the
        // tab list keeps only tree.py.
        System.IO.File.Delete("C:/CODE/mainwindow.py");
        // Top-levels from earlier tests are set aside so that only windows made by Main count.
        var before = Gtk.Window.ListToplevels();
        CobraIDE ide = null;
        var splashed = false;
        // Once Main has dropped its splash, the window is built and its loop runs.
        GLib.Timeout.Add(20, () => {
            // Polls every 20 ms; splashed stays true once any splash is seen. The loop quits only
            // when the main window exists and no splash remains, and returning false stops the
            // timeout.
            var started = Gtk.Window.ListToplevels().Except(before).ToArray();
            splashed |= started.OfType<Splash>().Any();
            ide = started.OfType<CobraIDE>().SingleOrDefault();
            if (ide == null || started.OfType<Splash>().Any())
                return true;
            Application.Quit();
            return false;
        });
        // Main runs inside Answer, so its boxes are answered while its loop runs.
        var boxes = Gui.Answer(CobraIDE.Main);

        Assert.True(splashed);
        Assert.Equal(2, boxes.Count);
        Assert.All(boxes, b => Assert.StartsWith("File does not exist: C:/CODE/mainwindow.py", b));
        Assert.Equal("C:/CODE/tree.py", ((XTabLabel)ide.Xtab.TabList.Single()).File);
        Assert.False(ide.Decorated);
        Assert.Equal("Ink IDE", ide.Xbar.ProjectName.Text);
        Assert.Equal(2, ide.Xtool.Combo.Model.IterNChildren());
        Assert.True(ide.Explorer.Visible && ide.Edt.Visible && ide.Status.Visible && ide.Xtool.Xlcd.Visible);
        Assert.Equal(" Writable", ide.Status.Type.Text.TrimEnd());
        // TrimEnd drops any padding on the label.
        Assert.Equal(" 187: 27", ide.Status.Lineno.Text.TrimEnd());
        Assert.Equal(new[] { "C:/CODE/Ink" }, Config.Projects);
        Assert.Equal("Default", Config.ColorScheme);
        ide.Destroy();
    }

    [Fact]
    public void AboutShowsTheProgram() {
        var ide = Gui.Window();
        string[] seen = null;
        // The look callback reads the About fields before the dialog is answered.
        Gui.Answer(ide.Status.About.Click, d => {
            var about = (AboutDialog)d;
            seen = new[] { about.ProgramName, about.Version, about.Copyright, string.Join(",", about.Authors) };
        });
        Assert.Equal(new[] { "CobraIDE", "v0.55", "(c) sylarix", "sylarix,gtk2+,cobra,C#,mono" }, seen);
    }

    [Fact]
    public void OutputPaneTogglesAndTakesLinesFromAnyThread() {
        var ide = Gui.Window();
        Assert.False(ide.Output.Visible);
        ide.Status.Console.Click();
        Assert.True(ide.Output.Visible);

        var worker = new Thread(() => ide.Output.Append(null, new CommandDataEventArgs("built")));
        worker.Start();
        worker.Join();
        // Append from another thread leaves the buffer empty until the main loop runs. After a
        // flush, the line is there with its newline.
        Assert.Equal("", ide.Output.Buffer.Text);
        Gui.Flush();
        Assert.Equal("built\n", ide.Output.Buffer.Text);
        ide.Output.Clear(null, null);
        Assert.Equal("", ide.Output.Buffer.Text);

        ide.Status.Console.Click();
        Assert.False(ide.Output.Visible);
    }

    [Fact]
    public void FindTogglesTheFindBar() {
        var ide = Gui.Window();
        ide.Status.Find.Click();
        Assert.True(ide.Find.Visible);
        ide.Status.Find.Click();
        Assert.False(ide.Find.Visible);
    }

    [Fact]
    public void ChoosingABuildConfigurationPrintsIt() {
        var ide = Gui.Window();
        // Choosing entry 1 prints its name; Active = -1 (nothing chosen) prints nothing.
        Assert.Equal("Release\n", Gui.Printed(() => ide.Xtool.Combo.Active = 1).Replace("\r", ""));
        Assert.Equal("", Gui.Printed(() => ide.Xtool.Combo.Active = -1));
    }

    [Fact]
    public void CloseButtonAndClosingTheWindowQuit() {
        var ide = Gui.Window();
        // Each close path is started by a timeout inside a running loop. A 5-second guard marks
        // the run as stuck and quits if the close path never ends the loop, and the guard is
        // removed so it cannot fire in a later test.
        foreach (var close in new System.Action[] { ide.Xbar.Close.Click, () => Gui.Send(ide, Gdk.EventType.Delete) }) {
            var stuck = false;
            GLib.Timeout.Add(10, () => { close(); return false; });
            var guard = GLib.Timeout.Add(5000, () => { stuck = true; Application.Quit(); return false; });
            Application.Run();
            Assert.False(stuck);
            GLib.Source.Remove(guard);
        }
    }

    [Fact]
    public void LoggerWritesThroughTheConfiguredAppender() {
        var printed = Gui.Printed(() => {
            Logger.Debug("one");
            Logger.Info("two");
            Logger.Warn("three");
            Logger.Error("four");
            Logger.Fatal("five");
        });
        // Each of the five calls must give one line that holds the level, the calling class and
        // method, and ends in "- message".
        var lines = printed.Trim().Split('\n');
        Assert.Equal(5, lines.Length);
        Assert.Contains("DEBUG WindowTests", lines[0]);
        Assert.Contains("LoggerWritesThroughTheConfiguredAppender", lines[0]);
        Assert.EndsWith("- one", lines[0].TrimEnd());
        Assert.Contains("FATAL WindowTests", lines[4]);
        Assert.EndsWith("- five", lines[4].TrimEnd());
    }

    [Fact]
    public void ErrorBoxIsParentedToTheMainWindow() {
        var ide = Gui.Window();
        Window parent = null;
        var boxes = Gui.Answer(() => {
            Error.Show("disk full");
            new Error("no network");
        }, d => parent = d.TransientFor);
        // Both forms show a box, and its text includes the "OK" button label; each is parented to
        // the main window.
        Assert.Equal(new[] { "disk full OK", "no network OK" }, boxes);
        Assert.Same(ide, parent);
    }

    [Fact]
    public void UpdateDialogAndGradient() {
        var ide = Gui.Window();
        Assert.Contains("Update v0.53: Features", Assert.Single(Gui.Answer(() => ide.OnUpdate(null, null))));

        // Paints with no event, then reads one pixel back. The first three bytes are red, green
        // and blue, and they must be near yellow, with the bytes shown on failure.
        ide.OnExpose(ide, null);
        // The gradient runs black, yellow, black from (5, 5) to (80, 360); (800, 25) lies half way.
        var pixels = Gdk.Pixbuf.FromDrawable(ide.GdkWindow, ide.Colormap, 800, 25, 0, 0, 1, 1).Pixels;
        var rgb = new byte[3];
        System.Runtime.InteropServices.Marshal.Copy(pixels, rgb, 0, 3);
        Assert.True(rgb[0] > 240 && rgb[1] > 240 && rgb[2] < 20, string.Join(",", rgb));
    }

    [Fact]
    public void SmallPublicCalls() {
        var ide = Gui.Window();
        ide.Status.SetType("Read only");
        ide.Status.SetLineNo("3: 4");
        Assert.Equal(" Read only", ide.Status.Type.Text.TrimEnd());
        Assert.Equal(" 3: 4", ide.Status.Lineno.Text.TrimEnd());

        var tab = (XTabLabel)ide.Xtab.TabList[0];
        tab.SetText("renamed");
        tab.SetText(null);
        // SetText(null) leaves the previous text in place.
        Assert.Equal("renamed", tab.Label.Text);

        ide.Xbar.SetTitle("C:/CODE/Demo");
        // SetTitle keeps the last path part; SetFile adds " - " and the file name.
        Assert.Equal("Demo", ide.Xbar.ProjectName.Text);
        ide.Xbar.SetFile("C:/CODE/Demo/main.cobra");
        Assert.Equal("Demo - main.cobra", ide.Xbar.ProjectName.Text);

        // The pulse keeps ticking.
        Thread.Sleep(150);
        Gui.Flush();
        // Remove returns true only while the source exists, so the timer is still alive; removing
        // it also stops the pulse.
        Assert.True(GLib.Source.Remove(ide.Status.Prog.Timer));
    }
}
