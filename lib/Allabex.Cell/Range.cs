/*
 * Wraps a cell range of a workbook owned by a CellForm, showing the range's top-left cell as
 * formula-style text and the whole range as an R1C1 address. Content follows one convention: a
 * string starting with "=" is a formula without that sign, and anything else is a value.
 * GetContent produces that form and SetContent reads it back. Setting Formula writes the converted
 * text to the wrapped range and then calls the owner's Changed.
 */
namespace Allabex.Cell
{
    using System;
    using System.Globalization;
    using OfficeOpenXml;

    /// <summary>Диапазон ячеек книги.</summary>
    public class Range
    {
        private readonly ExcelRange _mRange;

        private readonly CellForm _mOwner;

        internal Range(ExcelRange range, CellForm owner)
        {
            _mRange = range;
            _mOwner = owner;
        }

        /// <summary>Формула первой ячейки ("=" и формула, иначе значение текстом).</summary>
        public string Formula
        {
            get
            {
                // Only the top-left cell is read, even for a multi-cell range. An empty cell gives
                // "", and numbers are formatted in the current culture.
                return Convert.ToString(GetContent(_mRange.Worksheet.Cells[_mRange.Start.Row, _mRange.Start.Column]));
            }

            set
            {
                double number;
                object content = value;
                // Null or "" clears the range. Text without "=" that parses under the current
                // culture is stored as a number: "1,5" under a comma-decimal culture becomes 1.5.
                // "1 000" fails, because NumberStyles.Float allows no group separators, so it is
                // stored as text.
                if (string.IsNullOrEmpty(value))
                    content = null;
                else if (!value.StartsWith("=") && double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                    content = number;
                SetContent(_mRange, content);
                _mOwner.Changed();
            }
        }

        /// <summary>Адрес диапазона в стиле R1C1.</summary>
        public string Address
        {
            get
            {
                string start = "R" + _mRange.Start.Row + "C" + _mRange.Start.Column;
                // Cell B3 gives "R3C2", and B3:D5 gives "R3C2:R5C4".
                return _mRange.Rows == 1 && _mRange.Columns == 1 ? start : start + ":R" + _mRange.End.Row + "C" + _mRange.End.Column;
            }
        }

        /// <summary>Содержимое ячейки: "=" и формула либо значение.</summary>
        internal static object GetContent(ExcelRange cell)
        {
            // The library keeps a formula without its leading "=", so "=" is added back:
            // SUM(A1:A2) comes out as "=SUM(A1:A2)".
            return cell.Formula.Length > 0 ? "=" + cell.Formula : cell.Value;
        }

        /// <summary>Записать содержимое, полученное GetContent.</summary>
        internal static void SetContent(ExcelRange range, object content)
        {
            // Any string that starts with "=" is written as a formula, so such text can never be
            // stored as a plain value.
            string text = content as string;
            if (text != null && text.StartsWith("="))
                range.Formula = text.Substring(1);
            else
                range.Value = content;
        }
    }
}
