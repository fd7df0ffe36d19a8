/*
 * Builds a horizontal bar showing one label, set to the File string. It also loads project, folder
 * and file icons from icons.dll as pixbufs but does not pack them.
 */
using Gdk;
using Gtk;
using System.Reflection;

public class XFileBar : HBox {

    public Pixbuf ProjectIcon;
    public Pixbuf DirIcon;
    public Pixbuf FileIcon;
    public Gtk.Label Label;
    public string File;

    public XFileBar() {

        Homogeneous = false;
        Spacing = 5;
        HeightRequest = 10;
        Assembly asm = Assembly.LoadFrom("icons.dll");

        ProjectIcon = new Pixbuf(asm, "prj.png");
        DirIcon = new Pixbuf(asm, "folder.png");
        FileIcon = new Pixbuf(asm, "file.png");
        File = "This";
        Label = new Gtk.Label(File);
        Add(Label);
    }
}
