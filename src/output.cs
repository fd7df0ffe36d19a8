/*
 * Read-only, word-wrapped text pane that collects command output lines through Append and empties
 * through Clear.
 */
using Gdk;
using GLib;
using Gtk;
/// <summary>
/// Carries one line of a command's output to Output.Append.
/// </summary>
public class CommandDataEventArgs :  System.EventArgs{
	public string Data;
	public CommandDataEventArgs(string data) {
		Data = data;
	}
}
public class Output :  ScrolledWindow{
	public Output() {
		TextTagTable table = null;
		TextTag redText = null;
		TextView tv = null;
		HeightRequest = 20;
		SetPolicy(PolicyType.Automatic, PolicyType.Automatic);
		table = new TextTagTable();
		redText = new TextTag("Red");
		redText.Size = 25;
		table.Add(redText);
		Buffer = new TextBuffer(table);
		tv = new TextView(Buffer);
		tv.Editable = (false);
		tv.CursorVisible = (false);
		tv.WrapMode = WrapMode.WordChar;
		Add(tv);
		return;
	}
	public virtual void Append(object sender, CommandDataEventArgs e) {
		if (global::Cobra.Core.CobraCore._willCheckNil && e == null) {
			throw new global::System.ArgumentNullException("e");
		}
		// The insert is queued with Application.Invoke so it runs on the GTK main thread, which
		// lets the producer of the lines call Append from any thread; each line gets a trailing
		// newline.
		Gtk.Application.Invoke(delegate {
			Buffer.InsertAtCursor(e.Data + "\n");
		});
		return;
	}
	public virtual void Clear(object sender, object e) {
		Buffer.Clear();
		return;
	}
	public TextBuffer Buffer;
}
