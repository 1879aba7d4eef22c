namespace Allabex.Core.WinViews.ToolBars
{
    using Infragistics.Win.UltraWinToolbars;

    /// <summary>
    /// Работа с панелями инструментов.
    /// </summary>
    public static class ToolBarHelper
    {
        /// <summary>
        /// Добавить команду в менеджер и на панель.
        /// </summary>
        public static ButtonTool AddTool(UltraToolbarsManager manager, UltraToolbar toolbar, string key, string caption)
        {
            var tool = new ButtonTool(key);
            tool.SharedProps.Caption = caption;
            manager.Tools.Add(tool);
            toolbar.Tools.Add(tool);
            return tool;
        }
    }
}
