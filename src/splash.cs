/*
 * A small undecorated splash window that is centred, kept above other windows and left off the
 * taskbar and pager, showing the find.png icon. It shows itself on construction, and the caller
 * destroys it.
 */
using System.Reflection;
using Gdk;
using Gtk;

public class Splash : Gtk.Window {

    public Splash() : base(string.Empty) {
        DefaultSize=new Size(300, 200);
        WindowPosition=WindowPosition.Center;
        Decorated=false;
        HasFocus=false;
        HasFrame=false;
        KeepAbove=true;
        Modal=false;
        SkipPagerHint=true;
        SkipTaskbarHint=true;
        TypeHint=WindowTypeHint.Splashscreen;
        var assembly=Assembly.LoadFrom("icons.dll");
        Add(new Gtk.Image(assembly, "find.png"));
        ShowAll();
    }
}
