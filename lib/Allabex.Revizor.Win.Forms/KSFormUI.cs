/*
 * Builds a form's toolbar from a RevizorDataController and routes clicks back to the form.
 * SetToolBar adds one button per controller command, keyed "FormCode.code", to a new toolbar and
 * subscribes ToolClick. SetContextMenu reuses the manager's first toolbar as the menu of the
 * controls panel, so it needs SetToolBar to have run. ToolClick strips the form code from the key
 * and calls the matching IChartForm method on the form.
 */
namespace Allabex.Revizor.Win.Forms
{
    using System.Collections.Generic;
    using Allabex.Core.WinViews.Forms;
    using Allabex.Core.WinViews.ToolBars;
    using Allabex.Revizor.DomainControllers;
    using Allabex.Revizor.Win.UI;
    using Infragistics.Win.UltraWinToolbars;

    /// <summary>
    /// Панель инструментов и контекстное меню формы по командам контроллера.
    /// </summary>
    public class KSFormUI
    {
        private readonly KSFormDialog _mForm;
        private readonly RevizorDataController _mController;

        public KSFormUI(KSFormDialog form, RevizorDataController controller)
        {
            _mForm = form;
            _mController = controller;
        }

        /// <summary>
        /// Поставить команды контроллера на панель инструментов формы.
        /// </summary>
        public void SetToolBar()
        {
            var manager = _mForm.ToolbarsManager;
            var toolbar = new UltraToolbar();
            // Each entry becomes a ButtonTool whose key is built by GetKey, for example
            // "RevizorDataController.BUTTON_GANTT", with the entry's text as caption.
            foreach (KeyValuePair<string, string> command in _mController.ToolBar)
                ToolBarHelper.AddTool(manager, toolbar, _mController.GetKey(command.Key), command.Value);
            manager.Toolbars.Add(toolbar);
            manager.ToolClick += ToolClick;
        }

        /// <summary>
        /// Те же команды - контекстным меню области элементов.
        /// </summary>
        public void SetContextMenu()
        {
            // Toolbars[0] is the toolbar SetToolBar added when the manager had none before.
            _mForm.ToolbarsManager.SetContextMenu(_mForm.ControlsPanel, _mForm.ToolbarsManager.Toolbars[0]);
        }

        private void ToolClick(object sender, ToolClickEventArgs e)
        {
            // The cast runs on every click, so the form must implement IChartForm even for Exit.
            var chartForm = (IChartForm)_mForm;
            // The part after the last dot is used: "RevizorDataController.BUTTON_ZOOMIN" gives
            // "BUTTON_ZOOMIN". Separator codes match no case and do nothing.
            string code = _mController.GetLeafCode(e.Tool.Key);
            switch (code)
            {
                case RevizorDataController.BUTTON_GANTT:
                case RevizorDataController.BUTTON_SCHEDULE:
                    // Both chart buttons pass their own code, so the form chooses the chart from
                    // it.
                    chartForm.ShowChart(code);
                    break;
                case RevizorDataController.BUTTON_ZOOMIN:
                    chartForm.ZoomIn();
                    break;
                case RevizorDataController.BUTTON_ZOOMOUT:
                    chartForm.ZoomOut();
                    break;
                case RevizorDataController.BUTTON_ZOOMTOFIT:
                    chartForm.ZoomToFit();
                    break;
                case RevizorDataController.BUTTON_EXIT:
                    _mForm.Close();
                    break;
            }
        }
    }
}
