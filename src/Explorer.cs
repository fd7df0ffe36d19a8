/*
 * Shows projects as a scrollable tree of ExplorerItem rows and reports which row the user picks.
 * The constructor loads the icons, builds the single-column TreeStore and view, wires the
 * handlers, then adds a fixed project followed by each path in Config.Projects. For each project,
 * AddProject creates the top row and GetTree fills in folders and files beneath it. RenderIcon and
 * RenderName work out each row's icon and name at draw time. A selection change stores the row's
 * item in CurrentItem and raises CurrentItemEvent, and a row activation then reads CurrentItem to
 * raise CurrentFileEvent for files.
 */
using System.Collections.Generic;
using System.IO;
using Gdk;
using Gtk;

public delegate void CurrentFileEventHandler(object sender, CurrentFileEventArgs e);
public delegate void CurrentItemEventHandler(object sender, CurrentItemEventArgs e);
/// <summary>
/// A folder row; it passes the path to the base constructor and then marks Ftype as DIRECTORY,
/// which RenderIcon maps to DirIcon.
/// </summary>
public class Dir :  ExplorerItem{
	public Dir(string apath) : base(apath) {
		if (global::Cobra.Core.CobraCore._willCheckNil && apath == null) {
			throw new global::System.ArgumentNullException("apath");
		}
		Ftype = FileType.DIRECTORY;
		return;
	}
}
public class File :  ExplorerItem{
	public File(string apath) : base(apath) {
		if (global::Cobra.Core.CobraCore._willCheckNil && apath == null) {
			throw new global::System.ArgumentNullException("apath");
		}
		Ftype = FileType.FILE;
		return;
	}
}
/// <summary>
/// Carries the newly selected item to CurrentItemEvent subscribers; the constructor rejects a null
/// item when nil checking is on.
/// </summary>
public class CurrentItemEventArgs :  System.EventArgs{
	public ExplorerItem Item;
	public CurrentItemEventArgs(ExplorerItem item) {
		if (global::Cobra.Core.CobraCore._willCheckNil && item == null) {
			throw new System.ArgumentNullException("item");
		}
		Item = item;
		if (global::Cobra.Core.CobraCore._willCheckNil && global::Cobra.Core.CobraCore._willCheckAssert && Item == null) {
			throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\explorer.cobra", 47, "CurrentItemEventArgs", "cue.init", this), new object[]{0, ".item is not nil", (Item != null), ".item", Item, 1, -1}, this, null);
		}
		return;
	}
}
public class Explorer :  ScrolledWindow{
	public Explorer() {
		WidthRequest = 15;
		SetPolicy(PolicyType.Automatic, PolicyType.Automatic);
		// A placeholder item so CurrentItem is never null before the first selection, as the
		// closing assertions require.
		CurrentItem = new ExplorerItem("C:");
		// Icons are read as named resources from the icons.dll assembly; if that assembly cannot
		// be loaded, LoadFrom throws and the constructor fails.
		System.Reflection.Assembly resources = System.Reflection.Assembly.LoadFrom("icons.dll");
		ProjectIcon = new Pixbuf(resources, "prj.png");
		DirIcon = new Pixbuf(resources, "folder.png");
		FileIcon = new Pixbuf(resources, "file.png");
		// The store has one column holding the ExplorerItem itself; the render and selection
		// handlers all read it with GetValue(iter, 0), so that column index must stay 0.
		_root = new TreeStore(typeof(ExplorerItem));
		_tv = new TreeView(_root);
		_tv.EnableSearch = (true);
		_tv.HeadersClickable = (true);
		_tv.HeadersVisible = (true);
		_tv.SearchEntry = (new Entry("enter search text"));
		_tv.Selection.Changed += OnSelectionChanged;
		_tv.RowActivated += DoubleClicked;
		_tv.AddEvents((int)EventMask.ButtonPressMask);
		_tv.ButtonPressEvent += RightClicked;
		// InitColumn appends to _tv, so it has to run after the view is created.
		InitColumn();
		Add(_tv);
		// This fixed project is added before any configured project, so it is the first top-level
		// row.
		AddProject(@"C:/CODE/CobraIDE");
		InitProjects();
		// These postconditions are checked only when both nil and assert checking are on: the
		// fields set above must be non-null.
		if (global::Cobra.Core.CobraCore._willCheckNil) {
			if (global::Cobra.Core.CobraCore._willCheckAssert && _root == null) {
				throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\explorer.cobra", 84, "Explorer", "cue.init", this), new object[]{0, "_root is not nil", (_root != null), "_root", _root}, this, null);
			}
			if (global::Cobra.Core.CobraCore._willCheckAssert && _tv == null) {
				throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\explorer.cobra", 84, "Explorer", "cue.init", this), new object[]{0, "_tv is not nil", (_tv != null), "_tv", _tv}, this, null);
			}
			if (global::Cobra.Core.CobraCore._willCheckAssert && _prjList == null) {
				throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\explorer.cobra", 84, "Explorer", "cue.init", this), new object[]{0, "_prjList is not nil", (_prjList != null), "_prjList", _prjList}, this, null);
			}
			if (global::Cobra.Core.CobraCore._willCheckAssert && ProjectIcon == null) {
				throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\explorer.cobra", 84, "Explorer", "cue.init", this), new object[]{0, ".projectIcon is not nil", (ProjectIcon != null), ".projectIcon", ProjectIcon, 1, -1}, this, null);
			}
			if (global::Cobra.Core.CobraCore._willCheckAssert && DirIcon == null) {
				throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\explorer.cobra", 84, "Explorer", "cue.init", this), new object[]{0, ".dirIcon is not nil", (DirIcon != null), ".dirIcon", DirIcon, 1, -1}, this, null);
			}
			if (global::Cobra.Core.CobraCore._willCheckAssert && FileIcon == null) {
				throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\explorer.cobra", 84, "Explorer", "cue.init", this), new object[]{0, ".fileIcon is not nil", (FileIcon != null), ".fileIcon", FileIcon, 1, -1}, this, null);
			}
			if (global::Cobra.Core.CobraCore._willCheckAssert && CurrentItem == null) {
				throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\explorer.cobra", 84, "Explorer", "cue.init", this), new object[]{0, ".currentItem is not nil", (CurrentItem != null), ".currentItem", CurrentItem, 1, -1}, this, null);
			}
		}
		return;
	}
	/// <summary>
	/// Builds the one visible column: the icon renderer is packed without expanding and the name
	/// renderer takes the spare width. Neither renderer reads a model column directly; the cell
	/// data functions fill both from the row's ExplorerItem each time a row is drawn.
	/// </summary>
	public virtual void InitColumn() {
		TreeViewColumn col = null;
		CellRendererPixbuf iconRenderer = null;
		CellRendererText filenameRenderer = null;
		col = new TreeViewColumn();
		col.Title = ("Explorer");
		col.Sizing = TreeViewColumnSizing.Autosize;
		col.Expand = (true);
		col.Resizable = (true);
		iconRenderer = new CellRendererPixbuf();
		filenameRenderer = new CellRendererText();
		col.PackStart(iconRenderer, false);
		col.PackStart(filenameRenderer, true);
		col.SetCellDataFunc(iconRenderer, RenderIcon);
		col.SetCellDataFunc(filenameRenderer, RenderName);
		_tv.AppendColumn(col);
		return;
	}
	public virtual void InitProjects() {
		// An empty configuration adds nothing, leaving only the fixed project from the
		// constructor.
		if (Config.Projects.Count != 0) {
			foreach (string project in Config.Projects) {
				CreateProject(project);
			}
		}
		return;
	}
	public virtual void CreateProject(string prj) {
		if (global::Cobra.Core.CobraCore._willCheckNil && prj == null) {
			throw new global::System.ArgumentNullException("prj");
		}
		AddProject(prj);
		return;
	}
	/// <summary>
	/// Chooses the icon from the row's Ftype: PROJECT gives ProjectIcon, DIRECTORY gives DirIcon,
	/// and any other value, including FILE, gives FileIcon.
	/// </summary>
	public virtual void RenderIcon(TreeViewColumn column, CellRenderer cell, TreeModel model, TreeIter iter) {
		ExplorerItem item = null;
		CellRendererPixbuf renderer = null;
		if (global::Cobra.Core.CobraCore._willCheckNil && column == null) {
			throw new global::System.ArgumentNullException("column");
		}
		if (global::Cobra.Core.CobraCore._willCheckNil && cell == null) {
			throw new global::System.ArgumentNullException("cell");
		}
		if (global::Cobra.Core.CobraCore._willCheckNil && model == null) {
			throw new global::System.ArgumentNullException("model");
		}
		// CheckNonNil throws if the row holds no item, so every row appended to _root must carry
		// one.
		item = (ExplorerItem)global::Cobra.Core.CobraImp.CheckNonNil<object>(this, "model.getValue(iter, 0)", model.GetValue(iter, 0), "C:\\CODE\\cobraIDE\\explorer.cobra", 143, "Explorer", "renderIcon", this);
		renderer = (CellRendererPixbuf)global::Cobra.Core.CobraImp.CheckNonNil<CellRenderer>(this, "cell", cell, "C:\\CODE\\cobraIDE\\explorer.cobra", 144, "Explorer", "renderIcon", this);
		if (item.Ftype.Equals(FileType.PROJECT)) {
			renderer.Pixbuf = ProjectIcon;
		} else {
			if (item.Ftype.Equals(FileType.DIRECTORY)) {
				renderer.Pixbuf = DirIcon;
			} else {
				renderer.Pixbuf = FileIcon;
			}
		}
		return;
	}
	public virtual void RenderName(TreeViewColumn column, CellRenderer cell, TreeModel model, TreeIter iter) {
		ExplorerItem item = null;
		CellRendererText renderer = null;
		if (global::Cobra.Core.CobraCore._willCheckNil && column == null) {
			throw new global::System.ArgumentNullException("column");
		}
		if (global::Cobra.Core.CobraCore._willCheckNil && cell == null) {
			throw new global::System.ArgumentNullException("cell");
		}
		if (global::Cobra.Core.CobraCore._willCheckNil && model == null) {
			throw new global::System.ArgumentNullException("model");
		}
		item = (ExplorerItem)global::Cobra.Core.CobraImp.CheckNonNil<object>(this, "model.getValue(iter, 0)", model.GetValue(iter, 0), "C:\\CODE\\cobraIDE\\explorer.cobra", 154, "Explorer", "renderName", this);
		renderer = (CellRendererText)global::Cobra.Core.CobraImp.CheckNonNil<CellRenderer>(this, "cell", cell, "C:\\CODE\\cobraIDE\\explorer.cobra", 155, "Explorer", "renderName", this);
		// Only the last path segment is shown; for example, a row with path C:/work/main.cobra
		// shows main.cobra.
		renderer.Text = (System.IO.Path.GetFileName(item.Path));
		return;
	}
	/// <summary>
	/// Records the path in _prjList, appends a top-level Project row and, only if the path is an
	/// existing directory, fills its subtree. A missing path still gets an empty row, and adding
	/// the same path twice gives two rows.
	/// </summary>
	public virtual void AddProject(string prjpath) {
		TreeIter child;
		if (global::Cobra.Core.CobraCore._willCheckNil && prjpath == null) {
			throw new global::System.ArgumentNullException("prjpath");
		}
		_prjList.Add(prjpath);
		child = _root.AppendValues(new Project(prjpath));
		if (Directory.Exists(prjpath)) {
			GetTree(child, prjpath);
		}
		return;
	}
	/// <summary>
	/// Recursively appends subfolders first, then files, under parent. Folders whose name contains a
	/// dot are skipped with their whole subtree. Unreadable folders throw from Directory calls.
	/// </summary>
	public virtual void GetTree(TreeIter parent, string path) {
		string[] dirs = null;
		TreeIter child = default(TreeIter);
		string[] files = null;
		if (global::Cobra.Core.CobraCore._willCheckNil && path == null) {
			throw new global::System.ArgumentNullException("path");
		}
		dirs = Directory.GetDirectories(path);
		foreach (string dir in dirs) {
			// For example, folders named src and lib are listed, while .git or v1.2 are left out.
			if ((System.IO.Path.GetFileName(dir).Contains(".") == false)) {
				// The new row's iterator becomes the parent for the recursive call, so nesting in
				// the tree follows nesting on disk.
				child = _root.AppendValues(parent, new Dir(dir));
				GetTree(child, dir);
			}
		}
		// Files are read only after every subfolder has been walked, which puts each folder's
		// files below its subfolders.
		files = Directory.GetFiles(path);
		foreach (string file in files) {
			_root.AppendValues(parent, new File(file));
		}
		return;
	}
	/// <summary>
	/// Looks the path up in Config.Projects rather than _prjList, so a project added through
	/// AddProject alone is not found unless it is also in the configuration.
	/// </summary>
	public virtual bool Contains(string project) {
		if (global::Cobra.Core.CobraCore._willCheckNil && project == null) {
			throw new global::System.ArgumentNullException("project");
		}
		return Config.Projects.Contains(project);
	}
	public virtual void RemoveProject(object item) {
		return;
	}
	/// <summary>
	/// The sender is the view's TreeSelection. GetSelected returns false when no row is selected;
	/// then CurrentItem keeps its old value and no event is raised.
	/// </summary>
	public virtual void OnSelectionChanged(object sender, object e) {
		TreeIter iter;
		TreeModel model = null;
		TreeSelection sel = null;
		object val = null;
		sel = (TreeSelection)global::Cobra.Core.CobraImp.CheckNonNil<object>(this, "sender", sender, "C:\\CODE\\cobraIDE\\explorer.cobra", 189, "Explorer", "onSelectionChanged", this);
		if (sel.GetSelected(out model, out iter)) {
			val = model.GetValue(iter, 0);
			CurrentItem = (ExplorerItem)global::Cobra.Core.CobraImp.CheckNonNil<object>(this, "val", val, "C:\\CODE\\cobraIDE\\explorer.cobra", 192, "Explorer", "onSelectionChanged", this);
			CurrentItemEventHandler currentItemEvent = CurrentItemEvent;
			if (currentItemEvent != null) {
				currentItemEvent(this, new CurrentItemEventArgs(CurrentItem));
			}
		}
		return;
	}
	/// <summary>
	/// Uses CurrentItem rather than e.Path, relying on the selection handler having already stored
	/// the activated row. Only FILE items raise CurrentFileEvent, so activating a folder or project
	/// does nothing here.
	/// </summary>
	public virtual void DoubleClicked(object sender, RowActivatedArgs e) {
		if (global::Cobra.Core.CobraCore._willCheckNil && e == null) {
			throw new global::System.ArgumentNullException("e");
		}
		if (CurrentItem.Ftype.Equals(FileType.FILE)) {
			CurrentFileEventHandler currentFileEvent = CurrentFileEvent;
			if (currentFileEvent != null) {
				currentFileEvent(this, new CurrentFileEventArgs(CurrentItem.Path));
			}
		}
		return;
	}
	// Connected before the TreeView's own handler, which stops every button press it takes.
	[GLib.ConnectBefore]
	public virtual void RightClicked(object sender, ButtonPressEventArgs e) {
		// Button 3 is the secondary, usually right, mouse button in GDK numbering.
		const uint RIGHT_CLICK = 3;
		if (global::Cobra.Core.CobraCore._willCheckNil && e == null) {
			throw new global::System.ArgumentNullException("e");
		}
		global::Cobra.Core.CobraImp.PrintLine(global::Cobra.Core.CobraImp._printStringMaker.MakeString("buttonPress"));
		// The handler never sets RetVal, so after it returns the press still reaches the
		// TreeView's own handler and selection works as usual.
		if ((e.Event.Button == RIGHT_CLICK)) {
			global::Cobra.Core.CobraImp.PrintLine(global::Cobra.Core.CobraImp._printStringMaker.MakeString("right click"));
			ContextMenu();
		}
		return;
	}
	/// <summary>
	/// Builds a new menu on each call; ShowAll is needed before Popup, since appended items start
	/// hidden.
	/// </summary>
	public virtual void ContextMenu() {
		Menu menu = null;
		MenuItem item = null;
		menu = new Menu();
		item = new MenuItem("test");
		menu.Append(item);
		menu.ShowAll();
		menu.Popup();
		return;
	}
	public virtual void CloseProject(object item) {
		return;
	}
	public virtual void OpenProject(object item) {
		return;
	}
	public virtual void DeleteFile(object item) {
		return;
	}
	public virtual void Drop(object item) {
		return;
	}
	public event CurrentFileEventHandler CurrentFileEvent;
	public event CurrentItemEventHandler CurrentItemEvent;
	protected List<object> _prjList = new List<object>();
	protected TreeStore _root;
	protected TreeView _tv;
	public Pixbuf ProjectIcon;
	public Pixbuf DirIcon;
	public Pixbuf FileIcon;
	/// <summary>
	/// Item of the most recently selected row, or the placeholder from the constructor until a row
	/// is selected.
	/// </summary>
	public ExplorerItem CurrentItem;
}
