// Stand-in for the Mono.TextEditor widget, which no registry serves here: a plain Gtk text view with
// only the members that the program calls. No highlighting, margins or ruler are drawn.
using System;
using Gtk;

namespace Mono.TextEditor {

    /// <summary>Shows and edits its Document's text; it scrolls inside a ScrolledWindow.</summary>
    public class TextEditor : TextView {

        public TextEditor() {
            Document = new Document(Buffer);
            Options = new TextEditorOptions();
        }

        public Document Document { get; }
        public TextEditorOptions Options { get; }
    }

    public class Document {

        readonly TextBuffer buffer;
        bool setting;

        public Document(TextBuffer buffer) {
            this.buffer = buffer;
            buffer.Changed += (sender, e) => {
                IsDirty = !setting;
                DocumentUpdated?.Invoke(this, EventArgs.Empty);
            };
        }

        public string MimeType { get; set; }
        public Highlighting.SyntaxMode SyntaxMode { get; set; }

        /// <summary>True after an edit; setting Text makes it false again.</summary>
        public bool IsDirty { get; private set; }

        /// <summary>Raised on every change, also while Text is being set.</summary>
        public event EventHandler DocumentUpdated;

        public string Text {
            get { return buffer.Text; }
            set {
                setting = true;
                try {
                    buffer.Text = value;
                } finally {
                    setting = false;
                }
                IsDirty = false;
            }
        }
    }

    /// <summary>Holds the editor's options; this stand-in draws none of them.</summary>
    public class TextEditorOptions {

        public string ColorScheme { get; set; }
        public bool EnableSyntaxHighlighting { get; set; }
        public bool HighlightMatchingBracket { get; set; }
        public bool AutoIndent { get; set; }
        public bool AllowTabsAfterNonTabs { get; set; }
        public int IndentationSize { get; set; }
        public int RulerColumn { get; set; }
        public int TabSize { get; set; }
        public bool ShowEolMarkers { get; set; }
        public bool ShowFoldMargin { get; set; }
        public bool ShowIconMargin { get; set; }
        public bool ShowInvalidLines { get; set; }
        public bool ShowLineNumberMargin { get; set; }
        public bool ShowRuler { get; set; }
        public bool ShowSpaces { get; set; }
        public bool ShowTabs { get; set; }
        public bool TabsToSpaces { get; set; }
        public bool HighlightCaretLine { get; set; }
        public bool RemoveTrailingWhitespaces { get; set; }
    }
}

namespace Mono.TextEditor.Highlighting {

    /// <summary>The colouring rules for one mime type; this stand-in colours nothing.</summary>
    public class SyntaxMode {

        public SyntaxMode(string mimeType) {
            MimeType = mimeType;
        }

        public string MimeType { get; }
    }

    public static class SyntaxModeService {

        public static SyntaxMode GetSyntaxMode(string mimeType) {
            return new SyntaxMode(mimeType);
        }
    }
}
