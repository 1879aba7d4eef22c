namespace Allabex.Core.WinViews.Forms.FormulaEditor
{
    using System;
    using System.Linq;
    using OfficeOpenXml;

    /// <summary>
    /// Функции формул.
    /// </summary>
    public static class FormulaUtils
    {
        /// <summary>
        /// Имена функций, которые вычисляет движок формул шаблона, по алфавиту.
        /// </summary>
        public static string[] GetCoreFunctions()
        {
            using (var package = new ExcelPackage())
            {
                return package.Workbook.FormulaParserManager.GetImplementedFunctionNames()
                    .Select(name => name.ToUpperInvariant()).OrderBy(name => name, StringComparer.Ordinal).ToArray();
            }
        }
    }
}
