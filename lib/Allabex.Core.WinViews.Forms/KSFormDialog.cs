/*
 * Provides a base dialog: a toolbars manager docked in the form, a fill panel for content and a
 * bottom button panel. KSButtonPanel finds its dialog through FindForm and casts it to
 * KSFormDialog, so it works only on such a form. OK calls Apply and then closes with OK; Apply
 * calls Apply and stays open; Cancel closes with Cancel. All three buttons start hidden, and
 * derived forms show them through the write-only visibility properties. Apply does nothing unless
 * a derived dialog overrides it.
 */
namespace Allabex.Core.WinViews.Forms
{
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinToolbars;

    /// <summary>
    /// Базовый диалог: панель инструментов, область элементов и кнопки.
    /// </summary>
    public class KSFormDialog : Form
    {
        protected Panel pnlControls;
        protected KSButtonPanel pnlBottom;
        protected UltraToolbarsManager toolbarsManager;

        public KSFormDialog()
        {
            pnlControls = new Panel { Dock = DockStyle.Fill };
            pnlBottom = new KSButtonPanel();
            // Toolbars are docked inside this form.
            toolbarsManager = new UltraToolbarsManager { DockWithinContainer = this };
            // The Fill panel is added first so it is docked last and takes the area left above the
            // button panel.
            Controls.Add(pnlControls);
            Controls.Add(pnlBottom);
        }

        /// <summary>
        /// Менеджер панелей инструментов.
        /// </summary>
        public UltraToolbarsManager ToolbarsManager { get { return toolbarsManager; } }

        /// <summary>
        /// Область элементов.
        /// </summary>
        public Panel ControlsPanel { get { return pnlControls; } }

        /// <summary>
        /// Применить изменения (кнопки ОК и Применить).
        /// </summary>
        public virtual void Apply()
        {
        }
    }

    /// <summary>
    /// Панель кнопок диалога.
    /// </summary>
    public class KSButtonPanel : FlowLayoutPanel
    {
        private readonly Button _mOK = new Button { Text = "ОК", Visible = false };
        private readonly Button _mCancel = new Button { Text = "Отмена", Visible = false };
        private readonly Button _mApply = new Button { Text = "Применить", Visible = false };

        public KSButtonPanel()
        {
            Dock = DockStyle.Bottom;
            FlowDirection = FlowDirection.RightToLeft;
            // Right-to-left flow puts Apply at the right edge, so the buttons read OK, Cancel,
            // Apply from left to right.
            Controls.AddRange(new Control[] { _mApply, _mCancel, _mOK });
            // Apply runs before closing; if it throws, CloseDialog is not reached and the dialog
            // stays open.
            _mOK.Click += delegate { Dialog.Apply(); CloseDialog(DialogResult.OK); };
            _mCancel.Click += delegate { CloseDialog(DialogResult.Cancel); };
            _mApply.Click += delegate { Dialog.Apply(); };
        }

        public bool OKButtonVisible { set { _mOK.Visible = value; } }

        public bool CancelButtonVisible { set { _mCancel.Visible = value; } }

        public bool ApplyButtonVisible { set { _mApply.Visible = value; } }

        /// <summary>
        /// The cast fails when the panel sits on any other kind of form.
        /// </summary>
        private KSFormDialog Dialog { get { return (KSFormDialog)FindForm(); } }

        private void CloseDialog(DialogResult result)
        {
            // Close also covers a dialog shown without ShowDialog, where setting DialogResult
            // alone does not close it.
            Dialog.DialogResult = result;
            Dialog.Close();
        }
    }
}
