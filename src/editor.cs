/*
 * Edits one file at a time: OnShow and Reload point _file at a path and Load reads that file into
 * the document, putting the old path back if the read fails, while Save writes the document to
 * _file. Options are taken from Config when the editor is built. The first update that leaves the
 * document dirty raises DirtyEvent, after which SetDirty unhooks itself.
 */
using Mono.TextEditor.Highlighting;
using System.IO;
public class Editor :  global::Mono.TextEditor.TextEditor{
	public Editor() {
		SyntaxMode mode = null;
		Document.MimeType = ("text/x-cobra");
		mode = SyntaxModeService.GetSyntaxMode("text/x-c++src");
		Document.SyntaxMode = mode;
		SetOptions();
		Document.DocumentUpdated += SetDirty;
		return;
	}
	public virtual string File {
		get {
			return _file;
		}
		set {
			_file = value;
		}
	}
	/// <summary>
	/// Indentation and tab width are fixed at 4; the rest comes from Config, which is read only
	/// here, so later Config changes need another call.
	/// </summary>
	public virtual void SetOptions() {
		Options.ColorScheme = (Config.ColorScheme);
		Options.EnableSyntaxHighlighting = (true);
		Options.HighlightMatchingBracket = (true);
		Options.AutoIndent = (true);
		Options.AllowTabsAfterNonTabs = (false);
		Options.IndentationSize = 4;
		Options.RulerColumn = (0);
		Options.TabSize = (4);
		Options.ShowEolMarkers = (Config.ShowEolMarkers);
		Options.ShowFoldMargin = (Config.ShowFoldMargin);
		Options.ShowIconMargin = (Config.ShowIconMargin);
		Options.ShowInvalidLines = (Config.ShowInvalidLines);
		Options.ShowLineNumberMargin = (Config.ShowLineNumberMargin);
		Options.ShowRuler = (Config.ShowRuler);
		Options.ShowSpaces = (Config.ShowSpaces);
		Options.ShowTabs = (Config.ShowTabs);
		Options.TabsToSpaces = (Config.TabsToSpaces);
		Options.HighlightCaretLine = (Config.HighlightCaretLine);
		Options.RemoveTrailingWhitespaces = (Config.RemoveTrailingWhitespaces);
		return;
	}
	public virtual void OnShow(string file) {
		if (global::Cobra.Core.CobraCore._willCheckNil && file == null) {
			throw new global::System.ArgumentNullException("file");
		}
		// For example, if b.cobra cannot be read while a.cobra is shown, _file goes back to
		// a.cobra.
		string previous = _file;
		_file = file;
		if (!Load()) {
			_file = previous;
		}
		return;
	}
	public virtual void Reload(object sender, ChangeFileEventArgs e) {
		if (global::Cobra.Core.CobraCore._willCheckNil && e == null) {
			throw new global::System.ArgumentNullException("e");
		}
		OnShow(e.File);
		return;
	}
	/// <summary>
	/// If the read fails, the previous document text stays and false is returned, so the callers
	/// keep _file on the file that the text came from.
	/// </summary>
	public virtual bool Load() {
		string text = null;
		bool success = true;
		try {
			text = System.IO.File.ReadAllText(_file);
		} catch (System.Exception ioe) when (ioe is IOException || ioe is System.UnauthorizedAccessException) {
			success = false;
			new Error("I/O Error: " + ioe.Message);
		} finally {
			if (success) {
				Document.Text = (text);
			}
		}
		return success;
	}
	public virtual void Save() {
		try {
			System.IO.File.WriteAllText(_file, Document.Text);
		} catch (System.Exception ioe) when (ioe is IOException || ioe is System.UnauthorizedAccessException) {
			new Error("I/O Error: " + ioe.Message);
		}
		return;
	}
	/// <summary>
	/// Unhooking on the first dirty update means DirtyEvent fires at most once per editor unless
	/// SetDirty is subscribed again.
	/// </summary>
	public virtual void SetDirty(object sender, object e) {
		if (Document.IsDirty) {
			Document.DocumentUpdated -= SetDirty;
			System.EventHandler dirtyEvent = DirtyEvent;
			if (dirtyEvent != null) {
				dirtyEvent(this, new System.EventArgs());
			}
		}
		return;
	}
	protected string _file;
	public event System.EventHandler DirtyEvent;
}
