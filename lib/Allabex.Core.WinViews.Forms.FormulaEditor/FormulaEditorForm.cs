/*
 * Provides a dialog for editing formula text: a text box on top, a list of function names filling
 * the rest, and OK/Cancel at the bottom. Double-clicking a name inserts "NAME()" at the caret and
 * leaves the caret between the parentheses. The caller sets Formula, shows the form and reads
 * Formula back. The buttons' DialogResult values close a modal form with OK or Cancel.
 */
namespace Allabex.Core.WinViews.Forms.FormulaEditor
{
    using System.Windows.Forms;

    /// <summary>
    /// Редактор формул.
    /// </summary>
    public class FormulaEditorForm : Form
    {
        private readonly TextBox _mFormula = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox _mFunctions = new ListBox { Dock = DockStyle.Fill };

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="functions">Список функций.</param>
        /// <param name="prop">Разделители формул.</param>
        public FormulaEditorForm(string[] functions, object categories, FormulaEditorPropertyStruct prop, object help)
        {
            // In a modal form, a button with a DialogResult closes the form with that result, so
            // no click handlers are needed.
            var ok = new Button { Text = "ОК", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            // Right-to-left flow puts the first control, Cancel, at the right edge, with OK to its
            // left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            _mFunctions.Items.AddRange(functions);
            _mFunctions.DoubleClick += delegate { InsertFunction(); };
            // Docking runs from the last control added to the first. The bottom buttons and top
            // text box are placed first, and the Fill list, added first, gets only the space left
            // between them.
            Controls.AddRange(new Control[] { _mFunctions, _mFormula, buttons });
            // Enter acts as OK and Esc as Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            Text = "Редактор формул";
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Формула.
        /// </summary>
        public string Formula
        {
            get { return _mFormula.Text; }
            set { _mFormula.Text = value; }
        }

        /// <summary>
        /// Вставить выбранную функцию со скобками в позицию курсора.
        /// </summary>
        private void InsertFunction()
        {
            if (_mFunctions.SelectedItem == null)
                return;
            // The caret position is computed before the insertion, one past the name. With the
            // caret at 2 and "SUM", the text "SUM()" fills positions 2–6 and the caret lands at 6,
            // just before ")". A selection is replaced, and its start is used.
            int caret = _mFormula.SelectionStart + _mFunctions.SelectedItem.ToString().Length + 1;
            _mFormula.SelectedText = _mFunctions.SelectedItem + "()";
            _mFormula.Select(caret, 0);
            // Focus returns to the text box so typing goes on inside the parentheses.
            _mFormula.Focus();
        }
    }

    /// <summary>
    /// Разделитель в формулах.
    /// </summary>
    public enum SeparateItem
    {
        None,
        Semicolon,
        Decimal
    }

    /// <summary>
    /// Разделители формул.
    /// </summary>
    public struct FormulaEditorPropertyStruct
    {
        public SeparateItem ArgSeparator;
        public SeparateItem NumberArgSeparator;
        public string EnumerationSeparator;
        public SeparateItem FuncSeparator;
    }
}
