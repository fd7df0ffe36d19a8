/*
 * Pairs a small text editor with a Properties label to show and edit the README.md of a folder.
 * OnShow points _file at that file and loads it, or empties the editor when there is none. Every
 * later document update that leaves the document dirty calls Save, so edits are written to disk as
 * they are typed.
 */
using System.IO;
using Gtk;
using Mono.TextEditor;
public class OverView :  HBox{
	public OverView() {
		VBox vb = null;
		ScrolledWindow scroll = null;
		VBox host = null;
		// _file starts as "None" so it is never null, as the closing assertion requires.
		_file = "None";
		WidthRequest = 85;
		HeightRequest = 90;
		BorderWidth = 5;
		vb = new VBox();
		scroll = new ScrolledWindow();
		scroll.SetPolicy(PolicyType.Automatic, PolicyType.Automatic);
		Edt = new global::Mono.TextEditor.TextEditor();
		scroll.Add(Edt);
		vb.Add(scroll);
		host = new VBox();
		host.Add(new Label("Properties"));
		Edt.Document.DocumentUpdated += SetDirty;
		PackStart(vb, true, true, 0);
		PackStart(host, false, false, 0);
		if (global::Cobra.Core.CobraCore._willCheckNil) {
			if (global::Cobra.Core.CobraCore._willCheckAssert && _file == null) {
				throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\overview.cobra", 31, "OverView", "cue.init", this), new object[]{0, "_file is not nil", (_file != null), "_file", _file}, this, null);
			}
			if (global::Cobra.Core.CobraCore._willCheckAssert && Edt == null) {
				throw new global::Cobra.Core.AssertException(new global::Cobra.Core.SourceSite("C:\\CODE\\cobraIDE\\overview.cobra", 31, "OverView", "cue.init", this), new object[]{0, ".edt is not nil", (Edt != null), ".edt", Edt, 1, -1}, this, null);
			}
		}
		return;
	}
	public virtual void OnShow(string file) {
		if (global::Cobra.Core.CobraCore._willCheckNil && file == null) {
			throw new global::System.ArgumentNullException("file");
		}
		string previous = _file;
		// For example, the folder docs gives docs/README.md, with the platform's separator.
		_file = System.IO.Path.Combine(file, "README.md");
		// With no README the editor is emptied, so the next edit creates that file with only what
		// was typed.
		if (System.IO.File.Exists(_file)) {
			if (!Load()) {
				_file = previous;
			}
		} else {
			Edt.Document.Text = ("");
		}
		Show();
		return;
	}
	public virtual bool Load() {
		string text = null;
		bool success = true;
		// On a read failure the document text is left as it was and false is returned.
		try {
			text = System.IO.File.ReadAllText(_file);
		} catch (System.Exception ioe) when (ioe is IOException || ioe is System.UnauthorizedAccessException) {
			success = false;
			new Error("I/O Error: " + ioe.Message);
		} finally {
			if (success) {
				Edt.Document.Text = (text);
			}
		}
		return success;
	}
	/// <summary>
	/// Write errors are reported and swallowed, so a failed save leaves no trace in the return
	/// value.
	/// </summary>
	public virtual void Save() {
		try {
			System.IO.File.WriteAllText(_file, Edt.Document.Text);
		} catch (System.Exception ioe) when (ioe is IOException || ioe is System.UnauthorizedAccessException) {
			new Error("I/O Error: " + ioe.Message);
		}
		return;
	}
	/// <summary>
	/// Called on every document update; each dirty update rewrites the whole file at _file.
	/// </summary>
	public virtual void SetDirty(object sender, object e) {
		if (Edt.Document.IsDirty) {
			Save();
		}
		return;
	}
	/// <summary>
	/// README path of the shown folder, or "None" before any folder is shown.
	/// </summary>
	protected string _file;
	public global::Mono.TextEditor.TextEditor Edt;
}
