/*
 * Builds a tab strip for open files. XTab adds one XTabLabel per existing file, through AddTab or
 * through AddFile as a handler for CurrentFileEventArgs. Each tab shows the bold file name and a
 * close icon that appears only while the pointer is over it. Pressing a tab raises ChangeFile with
 * its path; pressing the close icon destroys the tab and drops it from TabList.
 */
using Gtk;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

public class CurrentFileEventArgs : EventArgs {

    public string File;

    public CurrentFileEventArgs(string path) {
        File = path;
    }
}

public delegate void ChangeFileEventHandler(object sender, ChangeFileEventArgs e);

public class AddFileEventArgs : EventArgs {

    public string File;

    public AddFileEventArgs(string path) {
        File = path;
    }
}

public class ChangeFileEventArgs : EventArgs {

    public string File;

    public ChangeFileEventArgs(string path) {
        File = path;
    }
}

public class XTabClose : EventBox {

    public XTabClose() {
        Assembly asm = Assembly.LoadFrom("icons.dll");
        Gtk.Image image = new Gtk.Image(asm, "close.png");
        // With no window of its own and AboveChild set, the box takes the button presses over its
        // image, which XTab hooks to close the tab.
        VisibleWindow = false;
        Visible = true;
        AboveChild = true;
        HasFocus = true;
        CanFocus = true;
        CanDefault = true;
        IsFocus = true;
        Show();
        Add(image);
    }
}

public class XTabLabel : EventBox {

    public string File;
    public Gtk.Label Label;
    public XTabClose Btn;
    public Gtk.HBox Hbox;

    public XTabLabel(string file) {

        HasFocus = true;
        CanFocus = true;
        CanDefault = true;
        IsFocus = true;
        HeightRequest = 30;

        File = file;
        string fName = System.IO.Path.GetFileName(File);

        Label = new Gtk.Label();
        // The name is escaped because the label parses markup; a name holding & or < would
        // otherwise break the bold text.
        Label.Text = "<b>" + GLib.Markup.EscapeText(fName) + "</b>";
        Label.UseMarkup = true;

        Btn = new XTabClose();

        Hbox = new Gtk.HBox(false, 0);
        Hbox.Spacing = 10;
        Hbox.PackStart(Label, true, true, 0);
        Hbox.PackStart(Btn, false, false, 0);
        Add(Hbox);

        EnterNotifyEvent += new EnterNotifyEventHandler(Enter);
        LeaveNotifyEvent += new LeaveNotifyEventHandler(Leave);

        // ShowAll makes every child visible, so the close icon is hidden right after and only
        // shown by Enter.
        ShowAll();
        Btn.Hide();
    }

    /// <summary>
    /// Hovering turns the label text red and shows the close icon; Leave turns it black and hides
    /// the icon.
    /// </summary>
    public virtual void Enter(object sender, object e) {
        Gdk.Color color = new Gdk.Color(255, 0, 0);
        Label.ModifyFg(Gtk.StateType.Normal, color);
        Btn.Show();
    }

    public virtual void Leave(object sender, object e) {
        // Moving onto the close icon is not leaving the tab; hiding the icon there would make the
        // pointer enter and leave again without end.
        if (((LeaveNotifyEventArgs)e).Event.Detail == Gdk.NotifyType.Inferior)
            return;
        Gdk.Color color = new Gdk.Color(0, 0, 0);
        Label.ModifyFg(Gtk.StateType.Normal, color);
        Btn.Hide();
    }

    public virtual void SetText(string text) {
        if (text != null)
            Label.Text = text;
    }
}

public class XTab : HBox {

    public event ChangeFileEventHandler ChangeFile;

    public List<object> TabList = new List<object>();

    public XTab() {
        Spacing = 10;
        HeightRequest = 30;

        RcStyle style = new RcStyle();
        style.Xthickness = 0;
        style.Ythickness = 0;
        ModifyStyle(style);
    }

    public virtual void AddFile(object sender, CurrentFileEventArgs e) {
        AddTab(e.File);
    }

    public virtual void AddTab(string path) {
        // A null path is ignored, and a path that is not an existing file goes to Error instead of
        // a tab. The same path added twice gets two tabs, as TabList is not checked.
        if (path != null) {
            if (System.IO.File.Exists(path)) {
                XTabLabel tab = new XTabLabel(path);
                tab.ButtonPressEvent += new ButtonPressEventHandler(ChangeTab);
                tab.Btn.ButtonPressEvent += new ButtonPressEventHandler(CloseTab);
                PackStart(tab, false, false, 0);
                TabList.Add(tab);
            } else {
                new Error("File does not exist: " + path + "                ");
            }
        }
    }

    public virtual void ChangeTab(object sender, object e) {
        XTabLabel label = (XTabLabel)sender;
        // Copying the event to a local before the null check keeps a handler removed in between
        // from being invoked as null.
        ChangeFileEventHandler handler = ChangeFile;
        if (handler != null)
            handler(this, new ChangeFileEventArgs(label.File));
    }

    /// <summary>
    /// The sender is the close icon; its parent is the HBox inside the tab, whose parent is the tab.
    /// </summary>
    public virtual void CloseTab(object sender, object e) {
        // If no tab in TabList matches, this new label is what gets destroyed and Remove finds
        // nothing, so the strip stays as it was.
        XTabLabel label = new XTabLabel("this");
        foreach (object i in TabList) {
            if (object.ReferenceEquals(i, ((Widget)sender).Parent.Parent))
                label = (XTabLabel)i;
        }
        label.Destroy();
        TabList.Remove(label);
    }
}
