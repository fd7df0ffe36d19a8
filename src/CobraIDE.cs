/*
 * Builds and runs a borderless fullscreen window from Gtk boxes and panes. Title, tool and tab
 * rows sit on top. Optional side bars frame an explorer beside an editor/output split and an
 * overview panel. Find and status rows sit below. Explorer events send a picked file to the tab
 * bar, whose ChangeFile event reloads the editor, and send any picked item to SetView to choose
 * the centre panel. Main must init Gtk and pump the splash's events before it constructs the
 * window.
 */
using System;
using System.Reflection;
using Cairo;
using Gtk;

public class CobraIDE : Window {
    public XBar Xbar;
    public XFileBar Xfile;
    
    public XTool Xtool;
    public XTab Xtab;
    public Explorer Explorer;

    public ScrolledWindow Sc;
    public Editor Edt;
    public OverView Overview;
    public Output Output;
    public FindBar Find;
    public LeftSideBar Left;
    public RightSideBar Right;
    public StatusBar Status;
    public VPaned Vpane;

    private string __version="v0.55";

    public CobraIDE() : base("CobraIDE") {

        // The window icon is the embedded resource find.png, read from icons.dll at a path
        // relative to the working directory.
        var assembly=Assembly.LoadFrom("icons.dll");
        Icon=new Gdk.Pixbuf(assembly, "find.png");
        SetDefaultSize(1024, 768);
        Fullscreen();
        AppPaintable=true;
        // Set before Config.Load so that any error dialog raised from here on is attached to this
        // window.
        Error.Parent=this;
        Config.Load();

        var vbox=new VBox(false, 0);
        var main=new HBox(false, 0);

        var height=0;
        var width=0;
        // The bar height is half the height GetSize reports at this point. A reported 768 gives
        // 384, and both XBar and XTool receive it.
        GetSize(out width, out height);
        var xbarheight=(uint)(height / 2.0);

        
        Xbar=new XBar(xbarheight);
        Xfile=new XFileBar();
        Xtool=new XTool(xbarheight);
        Xtab=new XTab();
        Explorer=new Explorer();


        var file1=new VBox();
        file1.WidthRequest=85;
        file1.HeightRequest=90;


        
        Sc=new ScrolledWindow();
        Sc.BorderWidth=5;
        Edt=new Editor();
        Sc.Add(Edt);
        
        file1.PackStart(Xfile, false, false, 0);
        file1.PackStart(Sc, true, true, 0);
        
        
        Overview=new OverView();
        Output=new Output();
        

        Find=new FindBar();
        Left=new LeftSideBar();
        Right=new RightSideBar();
        Status=new StatusBar();

        // Both pane children are packed with resize and shrink off, so neither can be dragged
        // below its size request.
        Vpane=new VPaned();
        Vpane.Pack1(file1, false, false);
        Vpane.Pack2(Output, false, false);
        var hbox=new HBox();
        hbox.PackStart(Vpane, true, true, 0);
        hbox.PackStart(Overview, true, true, 0);
        
        var paned=new HPaned();
        paned.Pack1(Explorer, false, false);
        paned.Pack2(hbox, false, false);


        // Packing order fixes the rows from top to bottom: title bar, tool bar, tab bar, the main
        // row, the find bar, then the status bar. Only the main row expands with the window.
        vbox.PackStart(Xbar, false, false, 0);
        vbox.PackStart(Xtool, false, false, 0);
        vbox.PackStart(Xtab, false, false, 0);
        
        main.PackStart(Left, false, false, 0);
        main.PackStart(paned, true, true, 0);
        main.PackStart(Right, false, false, 0);
        
        vbox.PackStart(main, true, true, 0);
        
        vbox.PackStart(Find, false, false, 0);
        vbox.PackStart(Status, false, false, 0);

        Xbar.Close.Clicked+=OnQuit;
        DeleteEvent+=OnQuit;

        Status.About.Clicked+=OnAbout;
        Status.Find.Clicked+=OnFind;
        Status.Console.Clicked+=OnConsole;

        Explorer.CurrentFileEvent+=Xtab.AddFile;
        Explorer.CurrentItemEvent+=SetView;
        Xtab.ChangeFile+=Edt.Reload;

        Add(vbox);
        Decorated=false;
        // ShowAll reveals every child, so panels that must start hidden are hidden after it;
        // hiding them earlier would be undone.
        ShowAll();

        Left.Hide();
        Right.Hide();
        Find.Hide();
        Status.Prog.Hide();
        Output.Hide();
        Overview.Hide();

        Xtab.AddTab("C:/CODE/tree.py");
        Xtab.AddTab("C:/CODE/mainwindow.py");
        Xtab.AddTab("C:/CODE/mainwindow.py");
    }

    public virtual void SetProject(object sender, object e) {
        if (Explorer.CurrentItem.Ftype==FileType.FILE) {

        }
        else if (Explorer.CurrentItem.Ftype==FileType.PROJECT) {
            
        }
    }

    /// <summary>
    /// Both centre panels are hidden first, so at most one stays visible. A project fills the
    /// overview and sets the title. A file shows the editor column and loads the path. Music,
    /// image, XML and JSON items only set the bar's file name and leave the centre empty.
    /// </summary>
    public virtual void SetView(object sender, CurrentItemEventArgs e) {
        Vpane.Hide();
        Overview.Hide();
        if (e.Item.Ftype.Equals(FileType.PROJECT)) {
            Overview.OnShow(e.Item.Path);
            Xbar.SetTitle(e.Item.Path);
        }
        else if (e.Item.Ftype.Equals(FileType.FILE)) {
            Vpane.Show();
            Edt.Show();
            Edt.OnShow(e.Item.Path);
            Xbar.SetFile(e.Item.Path);
        }
        else if (e.Item.Ftype.Equals(FileType.MUSIC)) {
            Xbar.SetFile(e.Item.Path);
        }
        else if (e.Item.Ftype.Equals(FileType.IMAGE)) {
            Xbar.SetFile(e.Item.Path);
        }
        else if (e.Item.Ftype.Equals(FileType.XML)) {
            Xbar.SetFile(e.Item.Path);
        }
        else if (e.Item.Ftype.Equals(FileType.JSON)) {
            Xbar.SetFile(e.Item.Path);
        }
    }

    /// <summary>
    /// Output starts hidden, so the first click shows it.
    /// </summary>
    public virtual void OnConsole(object sender, object e) {
        Output.Visible=!Output.Visible;
    }

    public virtual void OnFind(object sender, object e) {
        Find.Visible=!Find.Visible;
    }

    /// <summary>
    /// Run blocks until the dialog closes, then Destroy frees it; each click builds a new dialog.
    /// </summary>
    public virtual void OnAbout(object sender, object e) {
        var d=new AboutDialog();
        d.ProgramName="CobraIDE";
        d.Version=__version;
        d.Comments="This is an IDE";
        d.Authors=new string[] { "sylarix", "gtk2+", "cobra", "C#", "mono" };
        d.Copyright="(c) sylarix";
        d.Website="http://www.google.com/";
        d.Run();
        d.Destroy();
    }

    public virtual void OnUpdate(object sender, object e) {
        var dialog=new Dialog();
        dialog.Title="Update";
        dialog.AddButton(Stock.Cancel, 1);
        dialog.SetDefaultSize(480, 100);
        var vbox=dialog.VBox;
        var message_panel=new HBox(false, 4);
        vbox.PackStart(message_panel, true, true, 0);
        var icon=new Image(Stock.DialogInfo, IconSize.Dialog);
        message_panel.PackStart(icon, false, false, 0);

        var message=new Label("Update v0.53: Features");
        message_panel.PackStart(message, false, false, 0);
        dialog.ShowAll();
        dialog.Run();
        dialog.Destroy();
    }

    /// <summary>
    /// Paints a black-yellow-black gradient on the sender's GdkWindow over a rectangle the size of
    /// this window. The gradient runs from (5,5) to (80,360), so everything below 360 pixels takes
    /// the last stop's black.
    /// </summary>
    public virtual void OnExpose(object sender, object e) {
        var cr=Gdk.CairoHelper.Create((Gdk.Drawable)Cobra.Core.CobraImp.GetPropertyValue(sender, "GdkWindow"));
        var width=Allocation.Width;
        var height=Allocation.Height;

        var linear=new LinearGradient(5.0, 5.0, 80.0, 360.0);
        linear.AddColorStop(0.1, new Cairo.Color(0.0, 0.0, 0.0, 1.0));
        linear.AddColorStop(0.5, new Cairo.Color(1.0, 1.0, 0.0, 1.0));
        linear.AddColorStop(0.9, new Cairo.Color(0.0, 0.0, 0.0, 1.0));
        cr.Rectangle(0, 0, width, height);
        cr.Pattern=linear;
        cr.Fill();
        linear.Destroy();

        cr.Target.Dispose();
        cr.Dispose();
    }

    public virtual void OnQuit(object sender, object e) {
        Application.Quit();
    }

    public virtual void SetFullScreen() {
    }

    /// <summary>
    /// Cobra's tests run before Gtk starts. Pending events are pumped so the splash paints before
    /// the window is built, and the splash is destroyed once the window exists. Any exception
    /// prints debugging tips and is rethrown.
    /// </summary>
    [STAThread]
    public static void Main() {
        try {
            Cobra.Core.CobraCore.RunAllTests();
            Application.Init();
            var splash=new Splash();

            while (Application.EventsPending()) {
                Application.RunIteration();
            }

            var App=new CobraIDE();
            splash.Destroy();

            Application.Run();
        } catch {
            Cobra.Core.CobraCore.PrintDebuggingTips();
            throw;
        }
    }
}
