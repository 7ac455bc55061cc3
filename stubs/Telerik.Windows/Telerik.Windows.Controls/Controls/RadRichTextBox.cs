// Stand-in for Telerik's WPF controls: the rich text box, built on WPF's RichTextBox; its
// Document gives the caret, positions and selection over the WPF document.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.RichTextBoxCommands;

namespace Telerik.Windows.Controls
{
    public class CommandExecutingEventArgs : EventArgs
    {
        public CommandExecutingEventArgs(ICommand command, object commandParameter)
        {
            Command = command;
            CommandParameter = commandParameter;
        }

        public ICommand Command { get; }

        public object CommandParameter { get; }

        public bool Cancel { get; set; }
    }

    public class PreviewEditorKeyEventArgs : EventArgs
    {
        public PreviewEditorKeyEventArgs(KeyEventArgs keyEventArgs)
        {
            KeyEventArgs = keyEventArgs;
        }

        public KeyEventArgs KeyEventArgs { get; }

        public Key Key => KeyEventArgs.Key;

        public bool Handled
        {
            get { return KeyEventArgs.Handled; }
            set { KeyEventArgs.Handled = value; }
        }
    }

    public class RadRichTextBox : RichTextBox
    {
        public RadRichTextBox()
        {
            Commands = new RichTextBoxCommandCollection(this);
            Document = new RadDocument(this);
        }

        public event EventHandler<CommandExecutingEventArgs> CommandExecuting;

        public event EventHandler<PreviewEditorKeyEventArgs> PreviewEditorKeyDown;

        /// <summary>
        /// The editor's commands, for binding buttons and pickers to.
        /// </summary>
        public RichTextBoxCommandCollection Commands { get; }

        public new RadDocument Document { get; }

        internal FlowDocument FlowDocument
        {
            get { return base.Document; }
            set { base.Document = value; }
        }

        /// <summary>
        /// Deletes the selection; with nothing selected, the character before (backspace) or after
        /// the caret.
        /// </summary>
        public void Delete(bool deletePrevious)
        {
            if (!Selection.IsEmpty)
            {
                Selection.Text = string.Empty;
                return;
            }

            EditingCommands.Backspace.Execute(null, this);
        }

        /// <summary>
        /// Runs a command unless a CommandExecuting handler cancels it.
        /// </summary>
        internal bool OnCommandExecuting(ICommand command, object parameter)
        {
            var args = new CommandExecutingEventArgs(command, parameter);
            CommandExecuting?.Invoke(this, args);
            return !args.Cancel;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            PreviewEditorKeyDown?.Invoke(this, new PreviewEditorKeyEventArgs(e));
            // Only Ctrl+S goes through CommandExecuting here, and WPF's RichTextBox runs every
            // other shortcut without raising it. Telerik's editor raises CommandExecuting for
            // commands started from the keyboard as well.
            if (!e.Handled && e.Key == Key.S && Keyboard.Modifiers == ModifierKeys.Control)
            {
                e.Handled = !OnCommandExecuting(Commands.SaveCommand, null);
            }

            if (!e.Handled)
            {
                base.OnPreviewKeyDown(e);
            }
        }
    }
}

namespace Telerik.Windows.Documents
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// The document of a RadRichTextBox.
    /// </summary>
    public class RadDocument
    {
        private readonly RadRichTextBox owner;

        internal RadDocument(RadRichTextBox owner)
        {
            this.owner = owner;
            Selection = new DocumentSelection(owner);
        }

        public DocumentPosition CaretPosition
        {
            get { return new DocumentPosition(this, owner.CaretPosition); }
        }

        public DocumentSelection Selection { get; }

        internal FlowDocument FlowDocument => owner.FlowDocument;

        internal void FlowDocumentReplace(FlowDocument document)
        {
            owner.FlowDocument = document;
        }

        internal System.Collections.Generic.IEnumerable<string> Paragraphs()
        {
            foreach (Block block in owner.FlowDocument.Blocks)
            {
                yield return new TextRange(block.ContentStart, block.ContentEnd).Text;
            }
        }
    }

    /// <summary>
    /// A position in a document.
    /// </summary>
    public class DocumentPosition
    {
        public DocumentPosition(RadDocument document)
        {
            Document = document;
            Pointer = document.FlowDocument.ContentStart;
        }

        internal DocumentPosition(RadDocument document, TextPointer pointer)
        {
            Document = document;
            Pointer = pointer;
        }

        public RadDocument Document { get; }

        internal TextPointer Pointer { get; private set; }

        public void MoveToPosition(DocumentPosition position)
        {
            Pointer = position.Pointer;
        }

        /// <summary>
        /// Moves back over spaces, then to the start of the word before them.
        /// </summary>
        public bool MoveToPreviousWordStart()
        {
            TextPointer start = Pointer;
            bool skippingSpace = true;
            while (true)
            {
                string before = Pointer.GetTextInRun(LogicalDirection.Backward);
                TextPointer previous = Pointer.GetPositionAtOffset(-1, LogicalDirection.Backward) ?? Pointer.GetNextContextPosition(LogicalDirection.Backward);
                if (previous == null || previous.CompareTo(Pointer) >= 0)
                {
                    break;
                }

                if (before.Length > 0)
                {
                    bool isSpace = char.IsWhiteSpace(before[before.Length - 1]);
                    if (!skippingSpace && isSpace)
                    {
                        break;
                    }

                    skippingSpace &= isSpace;
                }
                else if (!skippingSpace)
                {
                    break;
                }

                Pointer = previous;
            }

            return Pointer.CompareTo(start) != 0;
        }
    }

    public class DocumentSelection
    {
        private readonly RadRichTextBox owner;
        private TextPointer start;

        internal DocumentSelection(RadRichTextBox owner)
        {
            this.owner = owner;
        }

        public void SetSelectionStart(DocumentPosition position)
        {
            start = position.Pointer;
            owner.Selection.Select(start, start);
        }

        public void AddSelectionEnd(DocumentPosition position)
        {
            owner.Selection.Select(start ?? position.Pointer, position.Pointer);
        }
    }
}

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// A command of the rich text box; it asks the box's CommandExecuting handlers before running.
    /// </summary>
    public abstract class RichTextBoxCommandBase : ICommand
    {
        protected RichTextBoxCommandBase(RadRichTextBox editor)
        {
            Editor = editor;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        protected RadRichTextBox Editor { get; }

        public bool CanExecute(object parameter)
        {
            return Editor != null;
        }

        public void Execute(object parameter)
        {
            if (Editor.OnCommandExecuting(this, parameter))
            {
                ExecuteOverride(parameter);
            }
        }

        protected abstract void ExecuteOverride(object parameter);
    }

    /// <summary>
    /// Save; the editor itself stores nothing, so a CommandExecuting handler does the saving.
    /// </summary>
    public class SaveCommand : RichTextBoxCommandBase
    {
        public SaveCommand(RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
        }
    }

    /// <summary>
    /// Sets a property of the selected text to the parameter.
    /// </summary>
    public class ChangeSelectionPropertyCommand : RichTextBoxCommandBase
    {
        private readonly DependencyProperty property;

        public ChangeSelectionPropertyCommand(RadRichTextBox editor, DependencyProperty property)
            : base(editor)
        {
            this.property = property;
        }

        protected override void ExecuteOverride(object parameter)
        {
            object value = parameter;
            if (parameter is System.Windows.Media.Color color)
            {
                value = new System.Windows.Media.SolidColorBrush(color);
            }
            else if (parameter is string name && property == TextElement.FontFamilyProperty)
            {
                value = new System.Windows.Media.FontFamily(name);
            }

            Editor.Selection.ApplyPropertyValue(property, value);
        }
    }

    public class RichTextBoxCommandCollection
    {
        public RichTextBoxCommandCollection(RadRichTextBox editor)
        {
            SaveCommand = new SaveCommand(editor);
            ChangeFontFamilyCommand = new ChangeSelectionPropertyCommand(editor, TextElement.FontFamilyProperty);
            ChangeFontForeColorCommand = new ChangeSelectionPropertyCommand(editor, TextElement.ForegroundProperty);
            ChangeFontHighlightColorCommand = new ChangeSelectionPropertyCommand(editor, TextElement.BackgroundProperty);
        }

        public SaveCommand SaveCommand { get; }

        public ICommand ChangeFontFamilyCommand { get; }

        public ICommand ChangeFontForeColorCommand { get; }

        public ICommand ChangeFontHighlightColorCommand { get; }
    }
}
