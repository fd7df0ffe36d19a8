/*
 * Drives the main window's explorer tree, README overview, editor and tab strip, and checks the
 * results against the files that Gui.Files lays out. Each test builds a fresh window with
 * Gui.Window, which rewrites the C: folder first, so a test may delete or edit files without
 * affecting the next. The helpers find a row by its item's path, expand to it, then select or
 * activate it. They flush pending GTK events so that handlers have run before the asserts.
 * Gui.Answer answers any dialog that a step opens and returns its label texts for checking.
 */
using System.Linq;
using Gtk;
using Xunit;

/// <summary>The explorer, the editor, the overview and the tabs.</summary>
public class ExplorerTests {

    /// <summary>
    /// The explorer's child must be the TreeView, or the cast throws.
    /// </summary>
    static TreeView Tree(CobraIDE ide) {
        return (TreeView)ide.Explorer.Child;
    }

    /// <summary>The row whose item has the path, anywhere in the tree.</summary>
    static TreePath Row(CobraIDE ide, string path) {
        // Foreach stops as soon as the callback returns true, so the first row with the path wins.
        // The path handed to the callback belongs to the walk, so it is copied before being kept.
        TreePath found = null;
        Tree(ide).Model.Foreach((model, row, iter) => {
            if (((ExplorerItem)model.GetValue(iter, 0)).Path == path)
                found = row.Copy();
            return found != null;
        });
        // A path with no row fails the test here, so callers never get null.
        Assert.NotNull(found);
        return found;
    }

    static void Select(CobraIDE ide, string path) {
        // Expands the ancestors first so the row is shown; Row is looked up again for each call.
        Tree(ide).ExpandToPath(Row(ide, path));
        Tree(ide).Selection.SelectPath(Row(ide, path));
        Gui.Flush();
    }

    static void Activate(CobraIDE ide, string path) {
        Select(ide, path);
        // ActivateRow raises row-activated as a double-click would, after Select has already run
        // the selection handlers.
        Tree(ide).ActivateRow(Row(ide, path), Tree(ide).Columns[0]);
        Gui.Flush();
    }

    /// <summary>
    /// Reads the items of the parent's direct children in model order.
    /// </summary>
    static ExplorerItem[] Children(TreeModel model, TreeIter parent) {
        return Enumerable.Range(0, model.IterNChildren(parent)).Select(i => {
            model.IterNthChild(out var child, parent, i);
            return (ExplorerItem)model.GetValue(child, 0);
        }).ToArray();
    }

    [Fact]
    public void TreeHoldsEachProjectWithItsFoldersThenFiles() {
        var ide = Gui.Window();
        var model = Tree(ide).Model;
        var column = Tree(ide).Columns[0];
        model.GetIter(out var project, Row(ide, "C:/CODE/Ink"));
        // Filling the cells from the project row makes the renderers hold the text and icon that
        // the column gives to that row.
        column.CellSetCellData(model, project, false, false);

        // With no iter, IterNChildren counts top-level rows; GTK counts depth from 1, so depth 1
        // is top level.
        Assert.Equal(2, model.IterNChildren());
        Assert.Equal(1, Row(ide, "C:/CODE/CobraIDE").Depth);
        Assert.Equal(1, Row(ide, "C:/CODE/Ink").Depth);
        Assert.Equal("Ink", ((CellRendererText)column.CellRenderers[1]).Text);
        Assert.Same(ide.Explorer.ProjectIcon, ((CellRendererPixbuf)column.CellRenderers[0]).Pixbuf);
        // Folders first, then files; v1.0 holds a dot and is skipped.
        var items = Children(model, project);
        Assert.Equal(4, items.Length);
        // Each group is filtered by type and then sorted, so any order inside a group passes. A
        // file among the first two rows drops out and fails the match.
        Assert.Equal(new[] { "C:/CODE/Ink/docs", "C:/CODE/Ink/lib" },
            items.Take(2).Where(i => i.Ftype == FileType.DIRECTORY).Select(i => i.Path).OrderBy(p => p, System.StringComparer.Ordinal));
        Assert.Equal(new[] { "C:/CODE/Ink/README.md", "C:/CODE/Ink/main.py" },
            items.Skip(2).Where(i => i.Ftype == FileType.FILE).Select(i => i.Path).OrderBy(p => p, System.StringComparer.Ordinal));
        // The lib subfolder is filled too, with its one file.
        model.GetIter(out var lib, Row(ide, "C:/CODE/Ink/lib"));
        Assert.Equal(new[] { "C:/CODE/Ink/lib/util.py" }, Children(model, lib).Select(i => i.Path));
    }

    [Fact]
    public void ProjectShowsItsReadmeAndSavesEachEdit() {
        var ide = Gui.Window();
        Select(ide, "C:/CODE/Ink");

        // Selecting a project swaps the editor pane for the overview and loads its README.
        Assert.True(ide.Overview.Visible);
        Assert.False(ide.Vpane.Visible);
        Assert.Equal("# Ink", ide.Overview.Edt.Document.Text);
        Assert.Equal("Ink", ide.Xbar.ProjectName.Text);
        ide.Overview.Edt.Buffer.InsertAtCursor("!");
        // The file reads "# Ink!" without any save call, so each edit is written at once.
        Assert.Equal("# Ink!", System.IO.File.ReadAllText("C:/CODE/Ink/README.md"));
    }

    [Fact]
    public void ProjectWithoutReadmeShowsNoTextAndAFailedWriteIsShown() {
        var ide = Gui.Window();
        Select(ide, "C:/CODE/Ink");
        // C:/CODE/CobraIDE does not exist: no README to read, and none can be written.
        Select(ide, "C:/CODE/CobraIDE");
        // Ink was selected first, so the empty text shows that the old README was cleared.
        Assert.Equal("", ide.Overview.Edt.Document.Text);

        var boxes = Gui.Answer(() => ide.Overview.Edt.Buffer.InsertAtCursor("!"));
        Assert.StartsWith("I/O Error: ", Assert.Single(boxes));
        // Ink's README is unchanged, so the failed write went to the selected project only.
        Assert.Equal("# Ink", System.IO.File.ReadAllText("C:/CODE/Ink/README.md"));
    }

    [Fact]
    public void FileOpensInTheEditorWithTheSettingsOptions() {
        var ide = Gui.Window();
        Select(ide, "C:/CODE/Ink");
        Select(ide, "C:/CODE/Ink/main.py");

        Assert.True(ide.Vpane.Visible);
        Assert.False(ide.Overview.Visible);
        Assert.Equal("print(1)", ide.Edt.Document.Text);
        Assert.Equal("Ink - main.py", ide.Xbar.ProjectName.Text);
        // These expect the test settings to have TabsToSpaces on and ShowRuler off, copied into
        // the editor options.
        Assert.True(ide.Edt.Options.TabsToSpaces);
        Assert.False(ide.Edt.Options.ShowRuler);
    }

    [Fact]
    public void FailedReadKeepsTheTextAndIsShown() {
        var ide = Gui.Window();
        Select(ide, "C:/CODE/Ink/main.py");
        System.IO.File.Delete("C:/CODE/Ink/lib/util.py");

        var boxes = Gui.Answer(() => Select(ide, "C:/CODE/Ink/lib/util.py"));
        Assert.StartsWith("I/O Error: ", Assert.Single(boxes));
        // The failed read leaves main.py's text in the editor.
        Assert.Equal("print(1)", ide.Edt.Document.Text);
        // The text is saved back to the file that it came from.
        ide.Edt.Save();
        // util.py is still absent, so the save did not follow the failed selection.
        Assert.False(System.IO.File.Exists("C:/CODE/Ink/lib/util.py"));
    }

    [Fact]
    public void DoubleClickOpensATabAndAMissingFileOpensNone() {
        var ide = Gui.Window();
        Activate(ide, "C:/CODE/Ink/main.py");

        var tab = (XTabLabel)ide.Xtab.TabList.Last();
        // Three tabs exist after start-up; the new one comes last.
        Assert.Equal(4, ide.Xtab.TabList.Count);
        Assert.Equal("C:/CODE/Ink/main.py", tab.File);
        Assert.Equal("<b>main.py</b>", tab.Label.LabelProp);
        Assert.Contains(tab, ide.Xtab.Children);

        System.IO.File.Delete("C:/CODE/Ink/README.md");
        var boxes = Gui.Answer(() => Activate(ide, "C:/CODE/Ink/README.md"));
        // Selecting the row fails to read it; opening it gives no tab.
        Assert.Contains("File does not exist: C:/CODE/Ink/README.md", boxes.Last());
        // The count stays at 4.
        Assert.Equal(4, ide.Xtab.TabList.Count);
    }

    [Fact]
    public void PressOnATabReloadsItsFile() {
        var ide = Gui.Window();
        Gui.Send((XTabLabel)ide.Xtab.TabList[1], Gdk.EventType.ButtonPress);
        // Pressing tab 1 and then tab 0 shows that the editor follows the latest press.
        Assert.Equal("main window", ide.Edt.Document.Text);
        Gui.Send((XTabLabel)ide.Xtab.TabList[0], Gdk.EventType.ButtonPress);
        Assert.Equal("tree", ide.Edt.Document.Text);
    }

    [Fact]
    public void CloseIconShowsOnHoverAndRemovesItsTab() {
        var ide = Gui.Window();
        var tabs = ide.Xtab.TabList.Cast<XTabLabel>().ToArray();
        Gui.Send(tabs[1], Gdk.EventType.EnterNotify);
        Assert.True(tabs[1].Btn.Visible);
        // 65535 is the full red channel of a 16-bit GDK colour.
        Assert.Equal(65535, tabs[1].Label.Style.Foreground(StateType.Normal).Red);
        // Moving onto the icon keeps it; leaving the tab hides it.
        Gui.Send(tabs[1], Gdk.EventType.LeaveNotify, detail: Gdk.NotifyType.Inferior);
        Assert.True(tabs[1].Btn.Visible);
        Gui.Send(tabs[1], Gdk.EventType.LeaveNotify);
        Assert.False(tabs[1].Btn.Visible);

        // A press on the close button removes the tab from both TabList and the container.
        Gui.Send(tabs[1].Btn, Gdk.EventType.ButtonPress);
        Assert.Equal(new[] { tabs[0], tabs[2] }, ide.Xtab.TabList);
        Assert.Equal(new Widget[] { tabs[0], tabs[2] }, ide.Xtab.Children);
    }

    [Fact]
    public void FirstEditRaisesDirtyOnceAndSaveWritesTheFile() {
        var ide = Gui.Window();
        Select(ide, "C:/CODE/Ink/main.py");
        var dirty = 0;
        ide.Edt.DirtyEvent += (sender, e) => dirty++;

        ide.Edt.Buffer.InsertAtCursor("# ");
        ide.Edt.Buffer.InsertAtCursor("more ");
        ide.Edt.Save();
        // Two inserts raise DirtyEvent once; the saved text shows both inserts landed at the end.
        Assert.Equal(1, dirty);
        Assert.Equal("print(1)# more ", System.IO.File.ReadAllText("C:/CODE/Ink/main.py"));
    }

    [Fact]
    public void RightClickPopsTheContextMenu() {
        var ide = Gui.Window();
        // On the rows' own window, whose presses the TreeView takes for itself.
        var printed = Gui.Printed(() => Gui.Send(Tree(ide), Gdk.EventType.ButtonPress, button: 3, window: Tree(ide).BinWindow));
        // Carriage returns are removed so that the line endings compare the same on every
        // platform.
        Assert.Equal("buttonPress\nright click\n", printed.Replace("\r", ""));
        var menu = Gtk.Window.ListToplevels().Select(w => w.Child).OfType<Menu>().Single(m => m.Visible);
        Assert.Equal("test", ((Label)((MenuItem)menu.Children.Single()).Child).Text);
        // Pops the menu down so it does not stay visible among the top-levels.
        menu.Popdown();
        // A left press on the tree's own window prints only the first line.
        Assert.Equal("buttonPress\n", Gui.Printed(() => Gui.Send(Tree(ide), Gdk.EventType.ButtonPress)).Replace("\r", ""));
    }
}
