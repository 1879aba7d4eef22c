namespace Allabex.Core.WinViews.Utils
{
    /// <summary>
    /// Настройки панелей инструментов приложения.
    /// </summary>
    public static class ToolbarUtils
    {
        /// <summary>
        /// Использовать крупные изображения на панелях инструментов.
        /// </summary>
        public static bool UseLargeImagesOnToolbars;
    }
}
