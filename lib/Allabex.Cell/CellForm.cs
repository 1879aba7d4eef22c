/*
 * Shows and edits an EPPlus workbook in a virtual-mode `DataGridView`: the grid reads each cell
 * through `GridCellValueNeeded`, and pushes typed text into `WriteCell`, which records an undo
 * entry. The public API takes R1C1 text addresses; `Parse` turns them into `ExcelRange` objects,
 * and `Wrap` hands them out as `Range` objects bound to this control. Every change runs through
 * `Changed` or `RefreshView`, which recalculate the workbook and grow the grid. That work is
 * skipped while `BeginSheetUpdate` calls are still open. The package, current sheet, undo list
 * with its cursor, and backups are shared state, and `SetBook` resets all of them.
 */
namespace Allabex.Cell
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using OfficeOpenXml;

    /// <summary>Контрол просмотра и правки книги.</summary>
    public class CellForm : UserControl
    {
        /// <summary>Редактор формулы ячейки.</summary>
        public delegate string DlgFormulaEditor(Range range);

        /// <summary>Смена имени файла.</summary>
        public delegate void DlgChangeFileNameEvent(string newFileName);

        /// <summary>Смена листа.</summary>
        public delegate void DlgSheetTabChanged(string sheetName);

        /// <summary>Запуск проверки шаблона.</summary>
        public delegate void DlgTemplateCheckEvent(object workbook);

        /// <summary>Загрузка файла.</summary>
        public delegate void DlgLoadFileEvent(string fileName);

        /// <summary>Закрытие файла.</summary>
        public delegate void DlgCloseFileEvent();

        // Правка ячейки: при отмене и повторе содержимое меняется местами с ячейкой.
        private class Edit
        {
            public ExcelRange Cell;
            public object Content;
        }

        /// <summary>
        /// Grid indices are never negative, so this point matches no cell and means that no cell is
        /// being edited.
        /// </summary>
        private static readonly Point _mNoCell = new Point(-1, -1);

        /// <summary>
        /// Row and column numbers must start from 1 and have no leading zero. A second corner after
        /// a colon is optional, and case is ignored. For example, `r2c3:R4C1` gives the groups 2,
        /// 3, 4 and 1.
        /// </summary>
        private static readonly Regex _mAddressRegex = new Regex(@"^R([1-9]\d*)C([1-9]\d*)(?::R([1-9]\d*)C([1-9]\d*))?$", RegexOptions.IgnoreCase);

        private readonly ToolStrip _mToolBar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
        private readonly ToolStrip _mTabs = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System, Dock = DockStyle.Bottom };
        private readonly StatusStrip _mStatus = new StatusStrip();
        private readonly ToolStripStatusLabel _mAddressLabel = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel _mFormulaLabel = new ToolStripStatusLabel();
        /// <summary>
        /// In virtual mode the grid stores no values: each painted cell is fetched from the sheet,
        /// so invalidating the grid is enough to show changes.
        /// </summary>
        private readonly DataGridView _mGrid = new DataGridView { Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersWidth = 60, AllowDrop = true };
        private readonly ToolStripButton _mUndoButton;
        private readonly ToolStripButton _mRedoButton;
        private readonly ToolStripButton _mCheckButton;
        private readonly List<Edit> _mEdits = new List<Edit>();
        /// <summary>
        /// Keys are sheet name plus address, so each range holds one snapshot; backing up the same
        /// range again overwrites it.
        /// </summary>
        private readonly Dictionary<string, object[]> _mBackups = new Dictionary<string, object[]>();
        private ExcelPackage _mPackage;
        private ExcelWorksheet _mSheet;
        private string _mFileName = "";
        private bool _mShowStatusBar = true;
        private bool _mUseLargeImages;
        /// <summary>
        /// This is a nesting depth: `RefreshView` does nothing while it is above zero.
        /// </summary>
        private int _mUpdateLevel;

        // Число выполненных правок в _mEdits; правки за ним можно повторить.
        private int _mEditCount;

        // Ячейка таблицы в режиме правки: её редактор получает формулу, а не значение.
        private Point _mEditingCell = _mNoCell;

        /// <summary>Конструктор.</summary>
        public CellForm()
        {
            AddButton("Открыть", delegate { ExecuteFileCommand(FileCommandType.Open); });
            AddButton("Сохранить", delegate { ExecuteFileCommand(FileCommandType.Save); });
            AddButton("Сохранить как", delegate { ExecuteFileCommand(FileCommandType.SaveAs); });
            AddButton("Закрыть", delegate { ExecuteFileCommand(FileCommandType.CloseBook); });
            _mToolBar.Items.Add(new ToolStripSeparator());
            _mUndoButton = AddButton("Отменить", delegate { UndoRedo(true); });
            _mRedoButton = AddButton("Вернуть", delegate { UndoRedo(false); });
            AddButton("Формула", delegate { EditFormula(); });
            // The current package, possibly null, is handed to the handler. `EnableTemplateCheck`
            // keeps the button disabled while no book is open.
            _mCheckButton = AddButton("Проверить", delegate { if (TemplateCheckClick != null) TemplateCheckClick(_mPackage); });
            // The button stays hidden until the host sets `TemplateCheck`.
            _mCheckButton.Available = false;
            _mStatus.Items.AddRange(new ToolStripItem[] { _mAddressLabel, _mFormulaLabel });
            _mGrid.CellValueNeeded += GridCellValueNeeded;
            // Grid indices are 0-based and sheet cells 1-based, hence the +1. Typed text goes
            // through `WriteCell`, so grid edits can be undone. A null value converts to an empty
            // string.
            _mGrid.CellValuePushed += delegate(object s, DataGridViewCellValueEventArgs e) { WriteCell(_mSheet.Cells[e.RowIndex + 1, e.ColumnIndex + 1], Convert.ToString(e.Value)); };
            // Remembering the edited cell makes `GridCellValueNeeded` give the editor the formula
            // text instead of the computed value; the next handler clears it.
            _mGrid.CellBeginEdit += delegate { _mEditingCell = _mGrid.CurrentCellAddress; };
            _mGrid.CellEndEdit += delegate { _mEditingCell = _mNoCell; };
            _mGrid.CurrentCellChanged += delegate { UpdateStatus(); };
            _mGrid.DragEnter += delegate(object s, DragEventArgs e) { OnDragEnter(e); };
            _mGrid.DragDrop += delegate(object s, DragEventArgs e) { OnDragDrop(e); };
            Controls.Add(_mGrid);
            Controls.Add(_mTabs);
            Controls.Add(_mStatus);
            Controls.Add(_mToolBar);
            // Starting with no book leaves the grid without columns, removes all tabs, disables
            // undo and redo, and disables the check button.
            SetBook(null);
        }

        /// <summary>Вызов редактора формул.</summary>
        public event DlgFormulaEditor FormulaEditor;

        /// <summary>Смена имени файла.</summary>
        public event DlgChangeFileNameEvent ChangeFileNameEvent;

        /// <summary>Смена листа.</summary>
        public event DlgSheetTabChanged SheetTabChanged;

        /// <summary>Нажата кнопка проверки шаблона.</summary>
        public event DlgTemplateCheckEvent TemplateCheckClick;

        /// <summary>Загружен файл.</summary>
        public event DlgLoadFileEvent LoadFileEvent;

        /// <summary>Закрыт файл.</summary>
        public event DlgCloseFileEvent CloseFileEvent;

        /// <summary>Книга (ExcelPackage) или null.</summary>
        public ExcelPackage Workbook { get { return _mPackage; } }

        /// <summary>Таблица, показывающая книгу.</summary>
        public DataGridView WorkbookView { get { return _mGrid; } }

        /// <summary>Нет открытой книги.</summary>
        public bool ThereIsNoWorkbook { get { return _mPackage == null; } }

        /// <summary>Книга изменена.</summary>
        public bool IsModified { get; private set; }

        /// <summary>Каталог для открытия и сохранения файлов.</summary>
        public string DefaultFilePath { get; set; }

        /// <summary>Включает технологические графы.</summary>
        public bool IncludeFields { get; set; }

        /// <summary>Прерывание сохранения.</summary>
        public bool SaveBreak { get; set; }

        /// <summary>Сохранять данные на сервер.</summary>
        public bool SaveDataToServer { get; set; }

        /// <summary>Показывать сохранение отчётов на сервер.</summary>
        public bool ShowSaveReportsToServer { get; set; }

        /// <summary>Имя файла книги.</summary>
        public string FileName
        {
            get
            {
                return _mFileName;
            }

            set
            {
                // The event fires only on a real change; assigning the same name again notifies no
                // one.
                if (_mFileName == value)
                    return;
                _mFileName = value;
                if (ChangeFileNameEvent != null)
                    ChangeFileNameEvent(value);
            }
        }

        /// <summary>Показывать строку состояния.</summary>
        public bool ShowStatusBar { get { return _mShowStatusBar; } set { _mShowStatusBar = _mStatus.Visible = value; } }

        /// <summary>Показывать кнопку проверки шаблона.</summary>
        public bool TemplateCheck { get { return _mCheckButton.Available; } set { _mCheckButton.Available = value; } }

        /// <summary>Цвет панелей.</summary>
        public Color ColorStyle { get { return _mToolBar.BackColor; } set { _mToolBar.BackColor = _mTabs.BackColor = _mStatus.BackColor = value; } }

        /// <summary>Крупная панель инструментов.</summary>
        public bool UseLargeImagesOnToolbars
        {
            get
            {
                return _mUseLargeImages;
            }

            set
            {
                // TemplateTest задаёт свойство при каждой перерисовке, шрифт меняется только при смене.
                if (_mUseLargeImages == value)
                    return;
                _mUseLargeImages = value;
                // The large size is computed from the current font, so the equality guard also
                // stops repeated true values from compounding; for example, 8pt becomes 12pt once.
                // Null restores the inherited font.
                _mToolBar.Font = value ? new Font(_mToolBar.Font.FontFamily, _mToolBar.Font.Size * 1.5f) : null;
            }
        }

        /// <summary>Показать книгу (ExcelPackage).</summary>
        public void OpenWorkbook(object workbook)
        {
            SetBook((ExcelPackage)workbook);
            // A package not bound to a file has a null `File`, which leaves the name empty.
            FileName = _mPackage.File == null ? "" : _mPackage.File.FullName;
        }

        /// <summary>Открыть книгу из файла.</summary>
        public void OpenWorkbookFromFile(string fileName)
        {
            // The current book is replaced without a save prompt; the `Open` command calls
            // `CloseBook` first to get one.
            SetBook(new ExcelPackage(new FileInfo(fileName)));
            FileName = fileName;
            if (LoadFileEvent != null)
                LoadFileEvent(fileName);
        }

        /// <summary>Выполнить команду над файлом.</summary>
        public bool ExecuteFileCommand(FileCommandType command)
        {
            return ExecuteFileCommand(command, null);
        }

        /// <summary>Выполнить команду над файлом с именем файла.</summary>
        public bool ExecuteFileCommand(FileCommandType command, string fileName)
        {
            if (command == FileCommandType.CloseBook)
                return CloseBook();
            if (command == FileCommandType.Open)
            {
                if (string.IsNullOrEmpty(fileName))
                    fileName = AskFileName(new OpenFileDialog());
                // The name is asked for first, then the current book is closed, which may prompt
                // to save. Cancelling at either step returns false and keeps the current book.
                if (fileName == null || !CloseBook())
                    return false;
                OpenWorkbookFromFile(fileName);
                return true;
            }
            // `Save` and `SaveAs` need an open book.
            if (_mPackage == null)
                return false;
            if (string.IsNullOrEmpty(fileName))
                fileName = command == FileCommandType.Save && !string.IsNullOrEmpty(_mFileName) ? _mFileName : AskFileName(new SaveFileDialog());
            if (fileName == null)
                return false;
            // This commits any pending cell editor through `CellValuePushed` so that the typed
            // value reaches the saved file.
            _mGrid.EndEdit();
            _mPackage.SaveAs(new FileInfo(fileName));
            FileName = fileName;
            IsModified = false;
            return true;
        }

        /// <summary>Включить или отключить кнопку проверки шаблона.</summary>
        public void EnableTemplateCheck(bool enable)
        {
            // Without an open book the button stays disabled whatever `enable` says.
            _mCheckButton.Enabled = enable && _mPackage != null;
        }

        /// <summary>Получить диапазон по адресу R1C1 (пустой - выделение).</summary>
        public Range GetCell(string address)
        {
            // `Parse` gives null when no book is open or the address does not match, and `Wrap`
            // then returns null.
            return Wrap(Parse(address));
        }

        /// <summary>Перейти к ячейке листа и выделить её.</summary>
        public Range GetCell(string sheet, string address)
        {
            // Joining with `!` makes `Parse` look up the named sheet; selecting switches the tab
            // when the sheet differs from the current one.
            return Wrap(Parse(sheet + "!" + address), true);
        }

        /// <summary>Получить строки или столбцы целиком через адрес.</summary>
        public Range GetCell(string address, RowOrColumn roc)
        {
            // For example, `R3C2` with `Row` becomes row 3 from column 1 to
            // `ExcelPackage.MaxColumns`.
            return Wrap(Expand(Parse(address), roc));
        }

        /// <summary>Первая ячейка строки или столбца через адрес.</summary>
        public Range GetFirstCell(string address, RowOrColumn roc, bool select)
        {
            // After expansion the top-left cell is row 1 for a column and column 1 for a row; for
            // example, `R5C4` with `Column` yields `R1C4`.
            return Wrap(Offset(Expand(Parse(address), roc), 0, 0), select);
        }

        /// <summary>Ячейка со смещением от первой ячейки адреса.</summary>
        public Range GetOffset(string address, int row, int column, bool select)
        {
            return Wrap(Offset(Parse(address), row, column), select);
        }

        /// <summary>Текущая ячейка.</summary>
        public Range GetCurrentCell()
        {
            return Wrap(CurrentCell());
        }

        /// <summary>Текущая ячейка, её строка или столбец.</summary>
        public Range GetCurrentCell(RowOrColumn roc)
        {
            return Wrap(Expand(CurrentCell(), roc));
        }

        /// <summary>Вставить строки или столбцы перед адресом.</summary>
        public Range InsertRowOrColumn(string address, RowOrColumn roc)
        {
            ExcelRange range = Parse(address);
            // The count matches the range size, so `R3C1:R4C5` with `Row` inserts two rows before
            // row 3. Any value other than `Column`, including `Cell`, inserts rows.
            if (roc == RowOrColumn.Column)
                range.Worksheet.InsertColumn(range.Start.Column, range.Columns);
            else
                range.Worksheet.InsertRow(range.Start.Row, range.Rows);
            Changed();
            // The result covers the inserted rows or columns, expanded to the full sheet width or
            // height.
            return Wrap(Expand(range, roc == RowOrColumn.Column ? roc : RowOrColumn.Row));
        }

        /// <summary>Удалить строки или столбцы.</summary>
        public void DeleteRowOrColumn(string address, RowOrColumn roc)
        {
            ExcelRange range = Parse(address);
            // As with insertion, every value other than `Column` deletes the range's rows.
            if (roc == RowOrColumn.Column)
                range.Worksheet.DeleteColumn(range.Start.Column, range.Columns);
            else
                range.Worksheet.DeleteRow(range.Start.Row, range.Rows);
            Changed();
        }

        /// <summary>Удалить ячейки со сдвигом вверх или влево.</summary>
        public void DeleteCell(string addr, DeleteType dt)
        {
            ExcelRange range = Parse(addr);
            ExcelWorksheet ws = range.Worksheet;
            bool up = dt == DeleteType.ShiftUp;
            // `ShiftUp` walks the range's columns down to the last used row, and `ShiftLeft` walks
            // the range's rows out to the last used column. For example, deleting `R2C1:R3C1`
            // upward with data to row 10 copies rows 4–12 into rows 2–10. Rows 11–12 lie outside
            // the data and give empty content.
            int lastRow = up ? ws.Dimension.End.Row : range.End.Row;
            int lastColumn = up ? range.End.Column : ws.Dimension.End.Column;
            // За краем заполненной области содержимое пустое, так что хвост очищается.
            for (int row = range.Start.Row; row <= lastRow; row++)
                for (int col = range.Start.Column; col <= lastColumn; col++)
                    Range.SetContent(ws.Cells[row, col], Range.GetContent(up ? ws.Cells[row + range.Rows, col] : ws.Cells[row, col + range.Columns]));
            Changed();
        }

        /// <summary>Поменять местами содержимое двух ячеек.</summary>
        public void ChangeCells(string addr1, string addr2)
        {
            // Only the top-left cell of each address is swapped, whatever the ranges' sizes.
            ExcelRange cell1 = Offset(Parse(addr1), 0, 0);
            ExcelRange cell2 = Offset(Parse(addr2), 0, 0);
            object content = Range.GetContent(cell1);
            Range.SetContent(cell1, Range.GetContent(cell2));
            Range.SetContent(cell2, content);
            Changed();
        }

        /// <summary>Сохранить копию содержимого диапазона.</summary>
        public bool DataBackUp(string address)
        {
            ExcelRange range = Parse(address);
            if (range == null)
                return false;
            // The contents are stored in `Cells` order, row by row, which `DataUnBackUp` relies on
            // when writing them back.
            _mBackups[BackupKey(range)] = Cells(range).Select(Range.GetContent).ToArray();
            return true;
        }

        /// <summary>Восстановить содержимое диапазона из копии.</summary>
        public bool DataUnBackUp(string address)
        {
            ExcelRange range = Parse(address);
            object[] data;
            // `Parse` sorts the corners and the key uses the range's own address. So `R2C2:R1C1`
            // finds a backup made as `R1C1:R2C2`. Snapshots are not removed on restore; only
            // `SetBook` clears them.
            if (range == null || !_mBackups.TryGetValue(BackupKey(range), out data))
                return false;
            int i = 0;
            foreach (ExcelRange cell in Cells(range))
                Range.SetContent(cell, data[i++]);
            Changed();
            return true;
        }

        /// <summary>Адрес R1C1 ячейки таблицы в точке (пусто вне ячеек).</summary>
        public string GetCellAddressFromPoint(Point pt, bool selectIt)
        {
            DataGridView.HitTestInfo hit = _mGrid.HitTest(pt.X, pt.Y);
            if (hit.Type != DataGridViewHitTestType.Cell)
                return "";
            // The hit test uses grid client coordinates. Row and column indices are shifted by one
            // to reach the sheet cell.
            return Wrap(_mSheet.Cells[hit.RowIndex + 1, hit.ColumnIndex + 1], selectIt).Address;
        }

        /// <summary>Очистить выделенные ячейки.</summary>
        public void ExecuteClearCommand(ClearCommandType com)
        {
            ExcelRange range = Parse("");
            // An empty address means the selection's bounding rectangle. `Contents` falls through
            // to clearing values only.
            if (com == ClearCommandType.All)
                range.Clear();
            else if (com == ClearCommandType.Formats)
                range.StyleID = 0;
            else
                range.Value = null;
            Changed();
        }

        /// <summary>Копировать выделенные ячейки в буфер обмена.</summary>
        public void CopySelectedCellsInBuffer()
        {
            ExcelRange range = Parse("");
            var text = new StringBuilder();
            foreach (ExcelRange cell in Cells(range))
                text.Append(Wrap(cell).Formula).Append(cell.End.Column < range.End.Column ? "\t" : "\r\n");
            Clipboard.SetText(text.ToString());
        }

        /// <summary>Вставить текст из буфера обмена с текущей ячейки.</summary>
        public void PasteFromBufer()
        {
            // Line endings are normalised and trailing newlines dropped, so the final line break
            // of copied text does not add an empty row. An empty clipboard writes one empty string
            // into the current cell.
            string[] lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            ExcelRange start = CurrentCell();
            // Recalculation is deferred to the end, but each cell still gets its own undo entry.
            BeginSheetUpdate();
            for (int row = 0; row < lines.Length; row++)
            {
                string[] values = lines[row].Split('\t');
                for (int col = 0; col < values.Length; col++)
                    WriteCell(Offset(start, row, col), values[col]);
            }
            EndSheetUpdate();
        }

        /// <summary>Начать обновление без перерисовки.</summary>
        public void BeginSheetUpdate()
        {
            // Calls must be paired with `EndSheetUpdate`; only the outermost end leaves the level
            // at zero and actually refreshes.
            _mUpdateLevel++;
        }

        /// <summary>Завершить обновление и перерисовать.</summary>
        public void EndSheetUpdate()
        {
            _mUpdateLevel--;
            RefreshView();
        }

        /// <summary>Обновить кнопки отмены и повтора.</summary>
        public void UpdateUndoRedo()
        {
            // Undo needs an applied edit before the cursor; redo needs an undone one after it.
            _mUndoButton.Enabled = _mEditCount > 0;
            _mRedoButton.Enabled = _mEditCount < _mEdits.Count;
        }

        /// <summary>Книга изменена: пересчитать и перерисовать.</summary>
        internal void Changed()
        {
            IsModified = true;
            RefreshView();
        }

        private ToolStripButton AddButton(string text, EventHandler click)
        {
            var button = new ToolStripButton(text, null, click);
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            _mToolBar.Items.Add(button);
            return button;
        }

        private Range Wrap(ExcelRange range, bool select = false)
        {
            if (range == null)
                return null;
            if (select)
                Select(range);
            return new Range(range, this);
        }

        /// <summary>Разбор адреса R1C1 с необязательным "Лист!"; пустой адрес - выделение.</summary>
        private ExcelRange Parse(string address)
        {
            if (_mPackage == null)
                return null;
            if (string.IsNullOrEmpty(address))
            {
                // The rectangle starts at the current cell and grows to cover every selected cell.
                // For example, the current cell `C3` with `B2` and `D5` selected gives rows 2–5
                // and columns 2–4. A non-rectangular selection becomes its bounding box.
                ExcelRange range = CurrentCell();
                int row1 = range.Start.Row, col1 = range.Start.Column, row2 = row1, col2 = col1;
                foreach (DataGridViewCell cell in _mGrid.SelectedCells)
                {
                    row1 = Math.Min(row1, cell.RowIndex + 1);
                    col1 = Math.Min(col1, cell.ColumnIndex + 1);
                    row2 = Math.Max(row2, cell.RowIndex + 1);
                    col2 = Math.Max(col2, cell.ColumnIndex + 1);
                }
                return _mSheet.Cells[row1, col1, row2, col2];
            }
            // The last `!` separates the sheet, and surrounding quotes are trimmed from the sheet
            // name, so `'Отчёт'!R1C1` looks up the sheet `Отчёт`.
            int bang = address.LastIndexOf('!');
            ExcelWorksheet ws = bang < 0 ? _mSheet : _mPackage.Workbook.Worksheets[address.Substring(0, bang).Trim().Trim('\'')];
            Match m = _mAddressRegex.Match(address.Substring(bang + 1).Trim());
            if (ws == null || !m.Success)
                return null;
            int r1 = int.Parse(m.Groups[1].Value), c1 = int.Parse(m.Groups[2].Value);
            int r2 = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : r1;
            int c2 = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : c1;
            // Corners are ordered with `Min` and `Max`, so `R4C3:R2C1` yields the same range as
            // `R2C1:R4C3`.
            return ws.Cells[Math.Min(r1, r2), Math.Min(c1, c2), Math.Max(r1, r2), Math.Max(c1, c2)];
        }

        private static ExcelRange Expand(ExcelRange range, RowOrColumn roc)
        {
            if (roc == RowOrColumn.Row)
                return range.Worksheet.Cells[range.Start.Row, 1, range.End.Row, ExcelPackage.MaxColumns];
            if (roc == RowOrColumn.Column)
                return range.Worksheet.Cells[1, range.Start.Column, ExcelPackage.MaxRows, range.End.Column];
            return range;
        }

        private static ExcelRange Offset(ExcelRange range, int row, int column)
        {
            // A zero offset returns the range's single top-left cell.
            return range.Worksheet.Cells[range.Start.Row + row, range.Start.Column + column];
        }

        private static IEnumerable<ExcelRange> Cells(ExcelRange range)
        {
            // The iteration is row-major; backup, restore and copy all depend on this order.
            for (int row = 0; row < range.Rows; row++)
                for (int col = 0; col < range.Columns; col++)
                    yield return Offset(range, row, col);
        }

        private ExcelRange CurrentCell()
        {
            Point cur = _mGrid.CurrentCellAddress;
            // With no current cell the grid reports (-1,-1), which is clamped to `R1C1`. With no
            // sheet the result is null.
            return _mSheet == null ? null : _mSheet.Cells[Math.Max(cur.Y, 0) + 1, Math.Max(cur.X, 0) + 1];
        }

        private static string BackupKey(ExcelRange range)
        {
            // Including the sheet name keeps snapshots of the same address on different sheets
            // apart.
            return range.Worksheet.Name + "!" + range.Address;
        }

        /// <summary>Сделать диапазон текущим и выделенным в таблице.</summary>
        private void Select(ExcelRange range)
        {
            if (range.Worksheet != _mSheet)
                ShowSheet(range.Worksheet);
            // The grid must have the start cell before it can become current.
            EnsureSize(range.Start.Row, range.Start.Column);
            _mGrid.CurrentCell = _mGrid[range.Start.Column - 1, range.Start.Row - 1];
            _mGrid.ClearSelection();
            // The end is clamped to the grid's size, so selecting a whole column marks only the
            // rows the grid has, such as 100, not `MaxRows`.
            ExcelRange visible = _mSheet.Cells[range.Start.Row, range.Start.Column, Math.Min(range.End.Row, _mGrid.RowCount), Math.Min(range.End.Column, _mGrid.ColumnCount)];
            foreach (ExcelRange cell in Cells(visible))
                _mGrid[cell.Start.Column - 1, cell.Start.Row - 1].Selected = true;
        }

        private void ShowSheet(ExcelWorksheet sheet)
        {
            if (sheet == _mSheet)
                return;
            // This commits the open editor while `_mSheet` still points at the old sheet, because
            // the push handler writes into `_mSheet`.
            _mGrid.EndEdit();
            _mSheet = sheet;
            _mGrid.CurrentCell = null;
            // Rows are emptied so that `EnsureSize` sizes them from the new sheet instead of
            // keeping the old sheet's row count.
            _mGrid.RowCount = 0;
            RefreshView();
            foreach (ToolStripButton tab in _mTabs.Items)
                tab.Checked = tab.Text == sheet.Name;
            if (SheetTabChanged != null)
                SheetTabChanged(sheet.Name);
        }

        /// <summary>Таблица не меньше 100x26 и заполненной области листа.</summary>
        private void EnsureSize(int rows, int columns)
        {
            int oldColumns = _mGrid.ColumnCount, oldRows = _mGrid.RowCount;
            // The grid only grows: at least 26 columns and 100 rows, or more if needed. Only newly
            // added columns and rows get 1-based headers.
            _mGrid.ColumnCount = Math.Max(oldColumns, Math.Max(columns, 26));
            for (int col = oldColumns; col < _mGrid.ColumnCount; col++)
            {
                _mGrid.Columns[col].HeaderText = (col + 1).ToString();
                _mGrid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            _mGrid.RowCount = Math.Max(oldRows, Math.Max(rows, 100));
            for (int row = oldRows; row < _mGrid.RowCount; row++)
                _mGrid.Rows[row].HeaderCell.Value = (row + 1).ToString();
        }

        private void RefreshView()
        {
            if (_mUpdateLevel > 0 || _mPackage == null)
                return;
            try
            {
                // The whole workbook is recalculated on every refresh, so formulas on other sheets
                // stay current.
                _mPackage.Workbook.Calculate();
            }
            catch (Exception)
            {
                // Ошибочная формула или циклическая ссылка прерывает пересчёт; показываем то, что посчитано.
            }
            ExcelAddressBase used = _mSheet.Dimension;
            // An empty sheet has no dimension, which falls back to the 100×26 minimum.
            EnsureSize(used == null ? 0 : used.End.Row, used == null ? 0 : used.End.Column);
            _mGrid.Invalidate();
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            Range cell = GetCurrentCell();
            _mAddressLabel.Text = cell == null ? "" : cell.Address;
            _mFormulaLabel.Text = cell == null ? "" : cell.Formula;
        }

        private void GridCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // This excludes other threads only if they lock the same `Workbook` object.
            lock (_mPackage.Workbook) // проверка шаблона считает книгу в своём потоке
            {
                ExcelRange cell = _mSheet.Cells[e.RowIndex + 1, e.ColumnIndex + 1];
                // Grid points are (column, row), the same order as `CurrentCellAddress`.
                if (_mEditingCell == new Point(e.ColumnIndex, e.RowIndex))
                    e.Value = Wrap(cell).Formula;
                else
                    e.Value = cell.Value;
            }
        }

        /// <summary>Записать ячейку и запомнить правку для отмены.</summary>
        private void WriteCell(ExcelRange cell, string text)
        {
            // A new edit discards everything after the cursor. With five edits and two undone, the
            // cursor is 3, and entries 3 and 4 are dropped.
            _mEdits.RemoveRange(_mEditCount, _mEdits.Count - _mEditCount);
            // The previous content is stored before overwriting, so the first undo puts it back.
            _mEdits.Add(new Edit { Cell = cell, Content = Range.GetContent(cell) });
            _mEditCount++;
            Wrap(cell).Formula = text;
            UpdateUndoRedo();
        }

        private void UndoRedo(bool undo)
        {
            // Undo decrements first and redo increments after, so both reach the same entry. With
            // a cursor of 3, undo uses entry 2 and leaves 2, and redo then reuses entry 2 and
            // restores 3. Swapping the content lets one entry serve both directions.
            Edit edit = _mEdits[undo ? --_mEditCount : _mEditCount++];
            object content = Range.GetContent(edit.Cell);
            Range.SetContent(edit.Cell, edit.Content);
            edit.Content = content;
            Changed();
            // Selecting shows the restored cell and switches sheets if it lies elsewhere.
            Select(edit.Cell);
            UpdateUndoRedo();
        }

        private void EditFormula()
        {
            if (FormulaEditor == null || _mPackage == null)
                return;
            ExcelRange cell = CurrentCell();
            string formula = FormulaEditor(Wrap(cell));
            // A null or empty answer leaves the cell unchanged, so the editor cannot clear a cell.
            if (!string.IsNullOrEmpty(formula))
                WriteCell(cell, formula);
        }

        private string AskFileName(FileDialog dialog)
        {
            dialog.InitialDirectory = DefaultFilePath;
            dialog.Filter = "Книги Excel (*.xlsx)|*.xlsx|Все файлы (*.*)|*.*";
            // Cancel yields null, which callers treat as an abort.
            return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
        }

        private bool CloseBook()
        {
            if (_mPackage == null)
                return true;
            _mGrid.EndEdit();
            if (IsModified)
            {
                DialogResult answer = MessageBox.Show("Сохранить изменения в книге?", "Закрытие книги", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // `Yes` saves through `Save`, which may ask for a name. `Cancel`, or a save that
                // returns false, keeps the book open and reports failure. `No` discards the
                // changes.
                if (answer == DialogResult.Cancel || (answer == DialogResult.Yes && !ExecuteFileCommand(FileCommandType.Save)))
                    return false;
            }
            SetBook(null);
            FileName = "";
            if (CloseFileEvent != null)
                CloseFileEvent();
            return true;
        }

        /// <summary>Показать книгу или пустой контрол (null), сбросив правки.</summary>
        private void SetBook(ExcelPackage package)
        {
            _mGrid.EndEdit();
            // Mono падает, если удалять строки при текущей ячейке за новым концом таблицы.
            _mGrid.CurrentCell = null;
            _mGrid.ColumnCount = 0;
            _mPackage = package;
            // Clearing the sheet makes `ShowSheet` treat the first sheet as a change instead of
            // returning early.
            _mSheet = null;
            _mEdits.Clear();
            _mEditCount = 0;
            _mBackups.Clear();
            _mTabs.Items.Clear();
            if (package != null)
            {
                foreach (ExcelWorksheet ws in package.Workbook.Worksheets)
                {
                    // A per-iteration copy gives each tab's handler its own sheet instead of a
                    // shared loop variable.
                    ExcelWorksheet sheet = ws;
                    _mTabs.Items.Add(new ToolStripButton(ws.Name, null, delegate { ShowSheet(sheet); }));
                }
                ShowSheet(package.Workbook.Worksheets.First());
            }
            // The freshly shown book starts unmodified, with an empty undo history.
            IsModified = false;
            UpdateUndoRedo();
            UpdateStatus();
            EnableTemplateCheck(package != null);
        }
    }
}
