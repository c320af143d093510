// Stands in for AvalonEdit: a read-only, scrollable monospace view of a document's text; it draws no syntax colours.
using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : TextBox
    {
        private TextDocument document;

        public TextEditor()
        {
            // Starts read-only here, unlike AvalonEdit's TextEditor, whose IsReadOnly is false by
            // default.
            this.IsReadOnly = true;
            this.FontFamily = new FontFamily("Consolas, Courier New");
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        public TextDocument Document
        {
            get => this.document;
            set
            {
                this.document = value;
                this.Text = value?.Text;
            }
        }

        public IHighlightingDefinition SyntaxHighlighting { get; set; }
    }
}

namespace ICSharpCode.AvalonEdit.Document
{
    public class TextDocument
    {
        public TextDocument(string text) => this.Text = text;

        public string Text { get; }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public interface IHighlightingDefinition
    {
    }

    public class HighlightingManager
    {
        public static HighlightingManager Instance { get; } = new HighlightingManager();

        // The stand-in holds no definitions.
        public IHighlightingDefinition GetDefinitionByExtension(string extension) => null;
    }
}
