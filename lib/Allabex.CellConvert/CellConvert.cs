/*
 * Checks a workbook template and turns it into a line-based script. TemplateCheck recalculates
 * every formula cell of every sheet and records an error line for each one that throws or
 * evaluates to an Excel error value. ConvertToString runs that check first and continues only
 * while ErrorsCount is zero. It then writes the name, a "[sheet]" header per sheet and one
 * "address<tab>content" line per non-empty cell. ErrorsCount and Errors keep growing across calls
 * until Reset, so after a failed check every later conversion returns "" until Reset is called.
 * Progress text goes out through LoopBackMethod.
 */
namespace Allabex.CellConvert
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using OfficeOpenXml;
    using OfficeOpenXml.FormulaParsing;

    /// <summary>
    /// Проверка шаблона и преобразование его в скрипт.
    /// </summary>
    public class CellConvert
    {
        /// <summary>
        /// Сообщение о ходе работы: "шаг\tподробность".
        /// </summary>
        public delegate void DlgLoopBackMethod(string message);

        /// <summary>
        /// Сообщения о ходе работы.
        /// </summary>
        public event DlgLoopBackMethod LoopBackMethod;

        /// <summary>
        /// Количество ошибок.
        /// </summary>
        public int ErrorsCount;

        /// <summary>
        /// Ошибки, по одной в строке: "лист\tячейка R1C1\tсообщение".
        /// </summary>
        public string Errors;

        /// <summary>
        /// With circular references allowed, a circular formula is calculated rather than raising
        /// an exception that would be recorded as an error.
        /// </summary>
        private readonly ExcelCalculationOption _mCalculationOption = new ExcelCalculationOption { AllowCirculareReferences = true };

        /// <summary>
        /// Сбросить ошибки.
        /// </summary>
        public void Reset()
        {
            ErrorsCount = 0;
            Errors = null;
        }

        /// <summary>
        /// Пересчитать книгу и записать ошибку для каждой формулы с ошибочным значением.
        /// </summary>
        public void TemplateCheck(object workbook)
        {
            foreach (ExcelWorksheet sheet in ((ExcelPackage)workbook).Workbook.Worksheets)
            {
                PrintMessage("Проверка шаблона\t" + sheet.Name);
                ForEachCell(sheet, delegate(ExcelRange cell, string address)
                {
                    // Constant cells are not checked; only formulas are recalculated.
                    if (cell.Formula == "")
                        return;
                    string error;
                    try
                    {
                        cell.Calculate(_mCalculationOption);
                        // An error result such as #DIV/0! arrives as an ExcelErrorValue, and its
                        // text becomes the message.
                        error = cell.Value is ExcelErrorValue ? cell.Value.ToString() : null;
                    }
                    catch (Exception e)
                    {
                        // A formula that throws during calculation is recorded like an error
                        // value, and the loop goes on with the next cell.
                        error = e.Message;
                    }
                    if (error != null)
                        AddError(sheet.Name, address, "Ошибка в формуле =" + cell.Formula + ": " + error);
                });
            }
        }

        /// <summary>
        /// Преобразовать открытую книгу в скрипт; при ошибках - пустая строка.
        /// </summary>
        public string ConvertToString(object workbook, string name)
        {
            TemplateCheck(workbook);
            // The count includes errors left from earlier calls that were not Reset.
            if (ErrorsCount > 0)
                return "";
            var script = new StringBuilder();
            script.AppendLine(name);
            foreach (ExcelWorksheet sheet in ((ExcelPackage)workbook).Workbook.Worksheets)
            {
                PrintMessage("Преобразование шаблона\t" + sheet.Name);
                script.AppendLine("[" + sheet.Name + "]");
                ForEachCell(sheet, delegate(ExcelRange cell, string address)
                {
                    // A formula is written in R1C1 form, so a sum of A2:B2 in C2 gives
                    // "R2C3\t=SUM(RC[-2]:RC[-1])". Values are written in invariant culture (1.5
                    // becomes "1.5" in any locale), and empty-text cells are skipped.
                    if (cell.Formula != "")
                        script.AppendLine(address + "\t=" + cell.FormulaR1C1);
                    else if (cell.Value != null && cell.Value.ToString() != "")
                        script.AppendLine(address + "\t" + Convert.ToString(cell.Value, CultureInfo.InvariantCulture));
                });
            }
            return script.ToString();
        }

        /// <summary>
        /// Преобразовать шаблон из файла .xlsx в скрипт.
        /// </summary>
        public string ConvertToString(string fileName)
        {
            using (var package = new ExcelPackage(new FileInfo(fileName)))
            {
                // The script's first line is the file name without folder or extension:
                // "Plan.xlsx" gives "Plan".
                return ConvertToString(package, Path.GetFileNameWithoutExtension(fileName));
            }
        }

        private static void ForEachCell(ExcelWorksheet sheet, Action<ExcelRange, string> action)
        {
            // An empty sheet has no Dimension, so none of its cells are visited, though
            // ConvertToString still writes its header.
            if (sheet.Dimension == null)
                return;
            // Every cell of the used rectangle is visited row by row, blanks included. The lock is
            // taken per cell, so the other thread can read between cells.
            for (int row = sheet.Dimension.Start.Row; row <= sheet.Dimension.End.Row; row++)
                for (int column = sheet.Dimension.Start.Column; column <= sheet.Dimension.End.Column; column++)
                    lock (sheet.Workbook) // таблица CellForm читает книгу в потоке окна
                        action(sheet.Cells[row, column], "R" + row + "C" + column);
        }

        private void AddError(string sheet, string address, string message)
        {
            ErrorsCount++;
            // Messages are joined with "\n", and the first one has no leading separator.
            Errors = (Errors == null ? "" : Errors + "\n") + sheet + "\t" + address + "\t" + message;
        }

        private void PrintMessage(string message)
        {
            // With no subscriber, progress messages are dropped.
            if (LoopBackMethod != null)
                LoopBackMethod(message);
        }
    }
}
