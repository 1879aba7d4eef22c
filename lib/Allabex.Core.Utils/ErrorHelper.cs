namespace Allabex.Core.Utils
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// Вывод и протоколирование ошибок.
    /// </summary>
    public static class ErrorHelper
    {
        /// <summary>
        /// Записать ошибку в протокол и показать её.
        /// </summary>
        public static void ShowAndLogError(string message, Exception e)
        {
            Trace.TraceError(message + Environment.NewLine + e);
            MessageBox.Show(message + Environment.NewLine + e.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
