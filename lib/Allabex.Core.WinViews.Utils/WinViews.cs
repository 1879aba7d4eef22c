namespace Allabex.Core.WinViews.Utils
{
    using System.Drawing;

    /// <summary>
    /// Оформление окон приложения.
    /// </summary>
    public static class WinViews
    {
        /// <summary>
        /// Цвет фона.
        /// </summary>
        public static Color BackColor = SystemColors.Control;
    }
}
