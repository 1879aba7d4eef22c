/*
 * Shows the wait cursor from construction until Dispose, then restores the cursor that was current
 * before; it is suited to a using block.
 */
namespace Allabex.Revizor.Misc
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Курсор ожидания на время жизни объекта.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the old cursor is saved before it
        /// is replaced.
        /// </summary>
        private readonly Cursor _mCursor = Cursor.Current;

        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _mCursor;
        }
    }
}
