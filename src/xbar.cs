using Gtk;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// Example
/// <code>
/// // Create a new XBar.
/// var xbar = new XBar(width - 60);
///
/// // Add the XBar to the parent container.
/// container.PackStart(xbar, false, false, 0);
/// </code>
/// </summary>
public class XBar : HBox {

    /// <summary>
    /// Public so the window can wire the icon, title label and window buttons directly.
    /// </summary>
    public Gtk.Image ProjectIcon;
    public Gtk.Label ProjectName;
    public Gtk.Button Min;
    public Gtk.Button Max;
    public Gtk.Button Close;
    /// <summary>
    /// Both names start as "None" so SetFile can build a title before any project is set.
    /// </summary>
    public string PName = "None";
    public string FName = "None";

    /// <summary>
    /// Constructs a horizontal GUI element (called *XBar*) to be put at the
    /// very top between title and rest of the program.
    /// </summary>
    /// <param name="centre">The amount of pixels for the central expanding treatment.</param>
    public XBar(uint centre) {
        // Icons are embedded resources of icons.dll, loaded from the working directory; the
        // constructor throws if the file is absent.
        Assembly asm = Assembly.LoadFrom("icons.dll");

        ProjectIcon = new Gtk.Image(asm, "prj.png");
        ProjectName = new Gtk.Label();
        ProjectName.Text = "<b>Ink IDE</b>";
        ProjectName.UseMarkup = true;

        Min = new Gtk.Button();
        Min.Image = new Gtk.Image(asm, "min.png");
        Min.Relief = Gtk.ReliefStyle.None;
        Min.CanFocus = false;

        Max = new Gtk.Button();
        Max.Image = new Gtk.Image(asm, "max.png");
        Max.Relief = Gtk.ReliefStyle.None;
        Max.CanFocus = false;

        Close = new Gtk.Button();
        Close.Image = new Gtk.Image(asm, "close2.png");
        Close.CanFocus = false;

        // Pack order fixes the on-screen order: Close, Min, Max, then the title group.
        PackStart(Close, false, false, 0);
        PackStart(Min, false, false, 0);
        Close.Relief = Gtk.ReliefStyle.None;
        PackStart(Max, false, false, 0);

        Gtk.HBox hb = new Gtk.HBox();

        hb.PackStart(ProjectIcon, false, false, 0);
        hb.PackStart(ProjectName, false, false, 5);

        // The padding gives the title group a centre-sized margin on each side of it, which pushes
        // the title away from the buttons.
        PackStart(hb, false, false, centre);
    }

    /// <summary>
    /// The project name alone replaces the title, dropping any file name shown before. A null path
    /// leaves the label unchanged.
    /// </summary>
    public virtual void SetTitle(string path) {
        StringBuilder sb = new StringBuilder();
        PName = System.IO.Path.GetFileName(path);
        if (PName != null) {
            sb.Append(PName);
            ProjectName.Text = sb.ToString();
        }
    }

    /// <summary>
    /// Shows "project - file", e.g. "Demo - main.cobra". A null path leaves the label unchanged but
    /// still sets FName to null.
    /// </summary>
    public virtual void SetFile(string path) {
        StringBuilder sb = new StringBuilder();
        FName = System.IO.Path.GetFileName(path);
        if (FName != null && PName != null) {
            sb.Append(PName);
            sb.Append(" - ");
            sb.Append(FName);
            ProjectName.Text = sb.ToString();
        }
    }
}
