namespace Allabex.TemplateCheck
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Allabex.CellConvert;
    using Allabex.Cell;
    using Allabex.Core.WinViews;
    using Allabex.Core.WinViews.Utils;
    using Allabex.Core.Utils;
    using Allabex.Core.WinViews.Forms.FormulaEditor;

    /// <summary>
    /// <para> Контрол для проверки и преобразования шаблона</para>
    /// </summary>
    public partial class TemplateTest : UserControl
    {
        /// <summary>
        /// Перетаскивание ячейки.
        /// </summary>
        /// <param name="sender">Источник перетаскивания, обычно CellForm.</param>
        /// <param name="e">DragEventArgs.</param>
        public delegate void DlgCellDropEvent(object sender, DragEventArgs e);

        /// <summary>
        /// Вывод сообщений о состоянии.
        /// </summary>
        /// <param name="str">Выводимая строка, если в строке содержится символ "\t" то выводятся сообщения в
        /// statusStrip1.Items[0] до "\t" и после "\t" в statusStrip[1]</param>
        /// 
        private delegate void DlgPrintMessage(string str);

        /// <summary>
        /// Used to post ShowError from a worker thread to the UI thread.
        /// </summary>
        private delegate void DlgShowErrorWindow(bool showWindow);

        /// <summary>
        /// Окончание проверки шаблона.
        /// </summary>
        public delegate void DlgTemplateCheckedEvent();

        /// <summary>
        /// Окончание преобразования шаблона.
        /// </summary>
        /// <param name="script">Скрипт преобразованного в Script шаблона.</param>
        /// <returns>False if need call DlgTemplateConvertToBook only.</returns>
        public delegate bool DlgTemplateConvertedEvent(string script);

        /// <summary>
        /// Окончание преобразования шаблона в Excel (только AS.PRO.Reports).
        /// </summary>
        /// <param name="workbook">Объем Excel.</param>
        public delegate void DlgTemplateConvertedToWorkbookEvent(object workbook);
        /// <summary>
        /// Тип преобразования.
        /// </summary>
        private enum OperationType
        {
            /// <summary>
            /// нет преобразовнаия.
            /// </summary>
            None = 0,

            /// <summary>
            /// Проерка шаблона.
            /// </summary>
            TemplateCheck = 1,

            /// <summary>
            /// Преобразование в формат ексель.
            /// </summary>
            TemplateConvert = 2
        }

        /// <summary>
        /// Исполняемый поток.
        /// </summary>
        private Thread _mThread;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public TemplateTest()
        {
            this.InitializeComponent();
            this.SetColorStyle();
            _mCellConverter.LoopBackMethod += this.PrintMessage;
            ksCell1.FormulaEditor += this.FormulaEditorLaunch;
            ksCell1.ChangeFileNameEvent += this.KSCell1ChangeFileNameEvent;
            ksCell1.SheetTabChanged += this.KSCell1SheetTabChanged;
            ksCell1.ShowStatusBar = true;

            var prop = new FormulaEditorPropertyStruct
                           {
                               ArgSeparator = SeparateItem.Semicolon,
                               NumberArgSeparator = SeparateItem.Decimal,
                               EnumerationSeparator = ";",
                               FuncSeparator = SeparateItem.None,
                           };
            // FormulaUtils.GetCoreFunctions supplies the function list; arguments are separated by
            // semicolons.
            _mFormulaEditor = new FormulaEditorForm(FormulaUtils.GetCoreFunctions(), null, prop, null);
            ksCell1.EnableTemplateCheck(false);
        }

        /// <summary>
        /// Открыть рабочую книгу.
        /// </summary>
        /// <param name="workbook">Рабочая книга.</param>
        public void OpenWorkbook(object workbook)
        {
            ksCell1.OpenWorkbook(workbook);
        }

        /// <summary>
        /// Открыть рабочую книгу из файла.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        public void OpenWorkbookFromFile(string fileName)
        {
            ksCell1.OpenWorkbookFromFile(fileName);
        }

        /// <summary>
        /// Событие загрузки файла.
        /// </summary>
        /// <param name="filename">Имя загружаемого файла.</param>
        public event CellForm.DlgLoadFileEvent LoadFileEvent;

        /// <summary>
        /// Событие закрытия файла.
        /// </summary>
        public event CellForm.DlgCloseFileEvent CloseFileEvent;

        /// <summary>
        /// Смена листа.
        /// </summary>
        public event CellForm.DlgSheetTabChanged SheetTabChanged;

        /// <summary>
        /// Cменить имя файла.
        /// </summary>
        public event CellForm.DlgChangeFileNameEvent ChangeFileNameEvent;

        /// <summary>
        /// Событие формирования скрипта шаблона.
        /// </summary>
        public event DlgTemplateConvertedEvent TemplateConvertedEvent;

        /// <summary>
        /// Событие окончания проверки шаблона.
        /// </summary>
        public event DlgTemplateCheckedEvent TemplateCheckedEvent;

        /// <summary>
        /// Событие запуска проверки шаблона.
        /// </summary>
        public event CellForm.DlgTemplateCheckEvent TemplateCheckClick;

        /// <summary>
        /// Событие перетаскивания ячейки.
        /// </summary>
        public event DlgCellDropEvent CellDropEvent;
        
        /// <summary>
        /// Признак прерывания процесса.
        /// </summary>
        public bool ProcessIsBreaked;

        /// <summary>
        /// Признак модификации шаблона
        /// </summary>
        public bool IsModified { get { return ksCell1.IsModified; } }

        /// <summary>
        /// имя шаблона.
        /// </summary>
        public string FileName
        {
            get
            {
                return ksCell1.FileName;
            }

            set
            {
                ksCell1.FileName = value;
            }
        }
        
        /// <summary>
        /// Включает/Отключает технологической графы (для AS.Preject).
        /// </summary>
        public bool IncludeFields
        {
            get { return ksCell1.IncludeFields; }
            set { ksCell1.IncludeFields = value; }
        }

        /// <summary>
        /// Использовать крупные изображения на панелях инструментов.
        /// </summary>
        public bool UseLargeImagesOnToolbars
        {
            set
            {
                ksCell1.UseLargeImagesOnToolbars = value;
            }
        }

        /// <summary>
        /// One converter serves both checking and conversion; each run's Reset discards the errors
        /// of the previous one.
        /// </summary>
        private readonly CellConvert _mCellConverter = new CellConvert();
        
        /// <summary>
        /// Делегат редактора формул.
        /// </summary>
        public CellForm.DlgFormulaEditor FormulaEditor;

        /// <summary>
        /// Нет книги.
        /// </summary>
        public bool ThereIsNoWorkbook { get { return ksCell1.ThereIsNoWorkbook; } }

        /// <summary>
        /// Возвращает WorkbookView открытого шаблона.
        /// </summary>
        public object WorkbookView { get { return ksCell1.WorkbookView; } }

        /// <summary>
        /// Возвращает Workbook открытого шаблона.
        /// </summary>
        public object Workbook { get { return ksCell1.Workbook; } }

        /// <summary>
        /// Каталог для открытиия и сохранения файлов.
        /// </summary>
        public string DefaultFilePath { get { return ksCell1.DefaultFilePath; } set { ksCell1.DefaultFilePath = value; } }

        private bool _mShowMessage = true;
        /// <summary>
        /// Тип действия.
        /// </summary>
        private OperationType _mOperationType = OperationType.None;

        /// <summary>
        /// Формируемый скрипт.
        /// </summary>
        private string _mTemplateScript;

        /// <summary>
        /// Признак конвертация из ворбука.
        /// </summary>
        private bool _mConvertFromBook = false;

        private readonly FormulaEditorForm _mFormulaEditor;

        /// <summary>
        /// Запуск воркера.
        /// </summary>
        /// <param name="filename">Имя файла.</param>
        private void ConvertToStringInThread(object filename)
        {
            // With a null name nothing is converted and ShowError is not posted, so
            // TemplateConvertedEvent is not raised for this run.
            if (filename != null)
            {
                // Names of 90 characters or fewer are converted; a longer name records an error
                // instead.
                if (((string)filename).Length <= 90)
                {
                    // A single space is stored before converting, so the previous run's script is
                    // never reported for this one.
                    _mTemplateScript = " ";
                    // Conversion runs only when the converter holds no errors; otherwise the
                    // script stays a single space.
                    if (_mCellConverter.ErrorsCount == 0)
                    {
                        try
                        {
                            if (_mConvertFromBook)
                                _mTemplateScript = _mCellConverter.ConvertToString(Workbook, (string)filename);
                            else
                                _mTemplateScript = _mCellConverter.ConvertToString((string)filename);
                        }
                        catch (ThreadAbortException)
                        {
                        }
                        catch (Exception ex)
                        {
                            _mCellConverter.ErrorsCount++;
                            _mCellConverter.Errors = " \t \t" + ex.Message;
                        }
                    }
                }
                else
                {
                    _mCellConverter.ErrorsCount++;
                    // The leading " \t \t" gives three tab-separated fields of a single space
                    // each, so ShowErrorWindow's non-empty check accepts the line and lists this
                    // error with blank sheet and cell columns.
                    _mCellConverter.Errors = " \t \tДлина имени шаблона должна быть меньше 90 символов ";
                }

                // ShowError touches controls, so it is posted to the UI thread; BeginInvoke does
                // not wait, and the worker ends without blocking on the UI.
                if (_mCellConverter.ErrorsCount > 0)
                {
                    BeginInvoke(new DlgShowErrorWindow(ShowError), true);
                }
                else
                {
                    BeginInvoke(new DlgShowErrorWindow(ShowError), false);
                }
            }
            // Restored for the next check; the conversion methods clear it so that a TemplateCheck
            // finishing meanwhile posts no result.
            _mShowMessage = true;
        }


        /// <summary>
        /// Запуск воркера.
        /// </summary>
        /// <param name="filename">Имя файла.</param>
        public void ConvertToScriptFromBook(string filename)
        {
            _mCellConverter.Reset();
            ProcessIsBreaked = false;
            ShowErrorWindow(false);
            Refresh();
            // Disabled only after ShowErrorWindow, which always re-enables ksCell1 at its end; in
            // the opposite order the grid would stay editable while the worker runs.
            ksCell1.Enabled = false;
            // Focus moves to this control while the grid is disabled, so key presses reach this
            // control's KeyPress handlers.
            Focus();
            _mShowMessage = false;
            // Read by the worker, so it must be set before Start.
            _mConvertFromBook = true;
            // Set before the thread starts, because ShowError, posted from the worker, reads it to
            // decide which completion event to raise.
            _mOperationType = OperationType.TemplateConvert;
            // A new thread per run; _mThread keeps only the latest, which is the one Escape and
            // BreakTemlateConverting abort.
            _mThread = new Thread(ConvertToStringInThread);
            _mThread.Start(filename);
        }

        /// <summary>
        /// Запуск воркера.
        /// </summary>
        /// <param name="filename">Имя файла.</param>
        public void ConvertToScriptFromFile(string filename)
        {
            _mCellConverter.Reset();
            ProcessIsBreaked = false;
            ShowErrorWindow(false);
            Refresh();
            ksCell1.Enabled = false;
            Focus();
            _mShowMessage = false;
            _mConvertFromBook = false;
            _mOperationType = OperationType.TemplateConvert;
            _mThread = new Thread(ConvertToStringInThread);
            _mThread.Start(filename);
        }

        /// <summary>
        /// Запуск вборкера для проверки шаблона.
        /// </summary>
        /// <param name="workBook">Проверяемый шаблон.</param>
        private void ksCell1_TemplateCheckClick(object workBook)
        {
            // The outer TemplateCheckClick is raised on the UI thread before the check starts.
            if(TemplateCheckClick != null)
            {
                TemplateCheckClick(workBook);
            }
            ShowErrorWindow(false);
            Refresh();
            // Must follow ShowErrorWindow(false), which re-enables ksCell1, or the grid would stay
            // enabled during the check.
            ksCell1.Enabled = false;
            Focus();
            _mOperationType = OperationType.TemplateCheck;
            _mShowMessage = true;
            _mThread = new Thread(TemplateCheck);
            _mThread.Start(workBook);            
        }
        
        /// <summary>
        /// Проверка шаблона.
        /// </summary>
        /// <param name="workBook">Проверяемый шаблон.</param>
        private void TemplateCheck(object workBook)
        {
            // Cleared on the worker thread as the check starts.
            ProcessIsBreaked = false;
            _mCellConverter.Reset();
            _mCellConverter.TemplateCheck(workBook);
            // False while a conversion has cleared it, so the check then posts no result and shows
            // no message.
            if(_mShowMessage)
            {
                if (_mCellConverter.ErrorsCount > 0)
                {
                    BeginInvoke(new DlgShowErrorWindow(ShowError), true);
                }
                else
                {
                    BeginInvoke(new DlgShowErrorWindow(ShowError), false);
                    MessageBox.Show(@"Ошибок нет", @"Проверка шаблона", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            _mShowMessage = true;
        }

        /// <summary>
        /// Обработка открытия/закрытия формы ошибок.
        /// </summary>
        /// <param name="show">true - форма открыта.</param>
        private void ShowErrorWindow(bool show)
        {
            // Always cleared first, so rows from an earlier run never accumulate.
            TemplateErrorList.Items.Clear();
            TemplateErrorList.Visible = show;
            // Error text containing the substring "прерывани" is never listed, and the splitter is
            // then left where it was.
            if (_mCellConverter.Errors != null && _mCellConverter.Errors.IndexOf("прерывани") < 0)
            {
                if (show)
                {
                    // Errors holds one line per error, separated by '\n', each as sheet, cell and
                    // message separated by '\t'; only lines with exactly three non-empty fields
                    // become rows.
                    string[] arstr = _mCellConverter.Errors.Split('\n');
                    for (int i = 0; i < arstr.Length; i++)
                    {
                        string[] lstr = arstr[i].Split('\t');
                        if(lstr.Length == 3 && !string.IsNullOrEmpty(lstr[0]) && !string.IsNullOrEmpty(lstr[1]) && !string.IsNullOrEmpty(lstr[2]))
                        {
                            var li = new ListViewItem(new[] { (i + 1).ToString(), lstr[0], lstr[1], lstr[2] });
                            TemplateErrorList.Items.Add(li);
                        }
                    }
                    if (splitContainer1.Height != 0)
                    {
                        // The error list gets the bottom 100 pixels: at a height of 291 the
                        // splitter goes to 191. At 100 or less it goes to Panel1MinSize (0),
                        // leaving the whole area to the list.
                        splitContainer1.SplitterDistance = splitContainer1.Height - 100 <= 0 ? splitContainer1.Panel1MinSize : splitContainer1.Height - 100;
                    }
                    else
                    {
                        splitContainer1.SplitterDistance = splitContainer1.Panel1MinSize;
                    }
                    // The user may drag the splitter only while errors are shown; hiding fixes it
                    // again.
                    splitContainer1.IsSplitterFixed = false;
                }
            }
            if(!show)
            {
                if (splitContainer1.Height != 0)
                {
                    // With Panel1MinSize at 0, the splitter goes to the full height (291 of 291),
                    // collapsing the error list.
                    splitContainer1.SplitterDistance = splitContainer1.Height - splitContainer1.Panel1MinSize ;
                }
                else
                {
                    splitContainer1.SplitterDistance = splitContainer1.Panel1MinSize;
                }
                splitContainer1.IsSplitterFixed = true;
                statusStrip1.Items[1].Text = "";
                statusStrip1.Items[0].Text = "";
            }
            // Every call, showing or hiding, re-enables and focuses the grid, so a caller that
            // needs it disabled must set Enabled after this call.
            ksCell1.Enabled = true;
            ksCell1.Focus();
        }

        /// <summary>
        /// Обработка ошибок.
        /// </summary>
        /// <param name="showWindow">True в случае если есть ошибки.</param>
        private void ShowError(bool showWindow)
        {
            ShowErrorWindow(showWindow);
            if(showWindow)
            {
                if (_mOperationType == OperationType.TemplateConvert)
                {
                    // Reset to None before raising the event, so the result is reported only once
                    // even if ShowError is posted again.
                    _mOperationType = OperationType.None;
                    if(TemplateConvertedEvent!= null)
                        TemplateConvertedEvent("");
                }
            }
            else
            {
                if (_mOperationType == OperationType.TemplateConvert)
                {
                    _mOperationType = OperationType.None;
                    if (TemplateConvertedEvent != null)
                        TemplateConvertedEvent(_mTemplateScript);
                }
            }
            // Runs whether or not errors were found, so TemplateCheckedEvent always follows a
            // posted check result.
            if(_mOperationType == OperationType.TemplateCheck)
            {
                _mOperationType = OperationType.None;
                if (TemplateCheckedEvent != null)
                    TemplateCheckedEvent();
            }
        }

        /// <summary>
        /// Обработчик события смены листа.
        /// </summary>
        /// <param name="sheetName">Имя листа.</param>
        void KSCell1SheetTabChanged(string sheetName)
        {
            if (SheetTabChanged != null)
                SheetTabChanged(sheetName);
        }

        /// <summary>
        /// Обработчик события смены файла.
        /// </summary>
        /// <param name="newFileName">Имя файла.</param>
        void KSCell1ChangeFileNameEvent(string newFileName)
        {
            // Reset comes first, so the error panel is hidden with no errors left over from the
            // previous file.
            _mCellConverter.Reset();
            ShowErrorWindow(false);
            if (ChangeFileNameEvent != null)
                ChangeFileNameEvent(newFileName);
        }

        /// <summary>
        /// Обработчик события закрытия файла.
        /// </summary>
        private void ksCell1_CloseFileEvent()
        {
            // Errors of the closed template are discarded before the panel is hidden.
            _mCellConverter.Reset();
            ShowErrorWindow(false);
            if (CloseFileEvent != null)
                CloseFileEvent();
        }

        /// <summary>
        /// Закрыть шаблон.
        /// </summary>
        /// <returns>true - закрыть.</returns>
        public bool CloseBook()
        {
            return ksCell1.ExecuteFileCommand(FileCommandType.CloseBook);
        }

        /// <summary>
        /// Обработчик события загрузка файла.
        /// </summary>
        /// <param name="filename">Имя загружаемого файла.</param>
        private void ksCell1_LoadFileEvent(string filename)
        {
            // Passes ksCell1.FileName rather than the filename argument.
            _mCellConverter.Reset();
            ShowErrorWindow(false);
            if (LoadFileEvent != null)
                LoadFileEvent(ksCell1.FileName);
        }

        /// <summary>
        /// Обработчик события загрузка формы.
        /// </summary>
        private void TemplateTest_Load(object sender, EventArgs e)
        {
            ProcessIsBreaked = false;
            // Starts with the error panel collapsed and the status labels empty.
            ShowErrorWindow(false);
        }

        /// <summary> 
        /// Прерывание процесса конвертации.
        /// </summary>
        public void BreakTemlateConverting()
        {
            // Unlike Escape, this only aborts: the error panel is not updated and no completion
            // event is raised.
            ProcessIsBreaked = true;
            if (_mThread != null)
                _mThread.Abort();
        }

        /// <summary>
        /// Обработчик события нажатия клавиши.
        /// </summary>
        private void splitContainer1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                // Set before the abort; the Paint handler reads it to re-enable the grid.
                ProcessIsBreaked = true;
                if (_mThread != null)
                {
                    try
                    {
                        // Thread.Abort raises ThreadAbortException inside the worker; exceptions
                        // thrown by the call itself are reported, not rethrown.
                        _mThread.Abort();
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.ShowAndLogError("Ошибка.", ex);
                    }
                    // Shows whatever errors the converter had collected up to the abort.
                    if (_mCellConverter.ErrorsCount > 0)
                    {
                        ShowErrorWindow(true);
                    }
                    else
                    {
                        ShowErrorWindow(false);
                    }
                    if (_mOperationType == OperationType.TemplateConvert)
                    {
                        _mOperationType = OperationType.None;
                        if(TemplateConvertedEvent != null)
                        { TemplateConvertedEvent(""); }
                        FormPrintMessage("Преобразование прервано пользователем");
                    }

                    if (_mOperationType == OperationType.TemplateCheck)
                    {
                        _mOperationType = OperationType.None;
                        if (TemplateCheckedEvent != null)
                        { TemplateCheckedEvent(); }
                        FormPrintMessage("Проверка прервана пользователем");
                    }
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Копирует значения всех выделенных ячеек в буфер.
        /// </summary>
        public void CopySelectedCellsInBuffer()
        {
           ksCell1.CopySelectedCellsInBuffer();
        }

        /// <summary>
        /// Вставка из буфера.
        /// </summary>
        public void PasteFromBufer()
        {
            ksCell1.PasteFromBufer();
        }

        /// <summary>
        /// Обработчик события нажатия клавиши.
        /// </summary>
        private void TemplateTest_KeyPress(object sender, KeyPressEventArgs e)
        {
            splitContainer1_KeyPress(null, e);
        }

        /// <summary>
        /// Обработчик события изменения размера.
        /// </summary>
        private void TemplateTest_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Редактор формул.
        /// </summary>
        /// <param name="range">Ячейка.</param>
        /// <returns>Формула ячейки.</returns>
        private string FormulaEditorLaunch(Range range)
        {
            string formula = "";
            // An externally set FormulaEditor delegate takes precedence; the built-in editor is
            // used only when none is set.
            if(FormulaEditor != null)
                formula = FormulaEditor(range);
            else
            {
                if (_mFormulaEditor == null)
                    return "";

                try
                {
                    // These three formulas open the editor with empty text instead of being edited
                    // as they stand.
                    if(range.Formula == ">>>" || range.Formula == ">>" || range.Formula == ">>=")
                    {
                        _mFormulaEditor.Formula = "";
                    }
                    else
                        _mFormulaEditor.Formula = range.Formula;

                    // The editor form is created once and reused, so its Formula is set explicitly
                    // before every launch. Cancelling returns "".
                    if (_mFormulaEditor.ShowDialog() == DialogResult.OK)
                    {
                        return _mFormulaEditor.Formula;
                    }
                }
                catch
                {
                    // Any exception from the editor or from range yields an empty formula.
                    formula = "";
                }
            }
            return formula;
        }

        /// <summary>
        /// Обработчик события двойного клика мыши на списке ошибок.
        /// </summary>
        private void TemplateErrorList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (TemplateErrorList.SelectedItems.Count > 0)
            {
                // SubItems[1] is the sheet and SubItems[2] the cell, matching the column order
                // built in ShowErrorWindow; reordering the columns breaks the jump to the cell.
                ksCell1.GetCell(TemplateErrorList.SelectedItems[0].SubItems[1].Text,
                                TemplateErrorList.SelectedItems[0].SubItems[2].Text);
                ksCell1.Focus();
            }
        }

        /// <summary>
        /// Выполнить команду над файлом.
        /// </summary>
        /// <param name="commandName">Команда.</param>
        ///<returns>True - команда выполнена.</returns>
        public bool ExecuteFileCommand(FileCommandType commandName)
        {
            return ksCell1.ExecuteFileCommand(commandName);
        }

        /// <summary>
        /// Сообщения о состоянии.
        /// </summary>
        /// <param name="str">Строка сообщения.</param>
        private void FormPrintMessage(string str)
        {
            // Text before the first tab goes to label 0 and text after it to label 1; anything
            // after a second tab is dropped. Split always returns at least one element, so label 0
            // is always written.
            string[] parts = str.Split('\t');
            if (parts.Length > 0)
                statusStrip1.Items[0].Text = parts[0];
            else
                statusStrip1.Items[1].Text = "";
            if (parts.Length > 1)
                statusStrip1.Items[1].Text = parts[1];
            else
                statusStrip1.Items[1].Text = "";
        }

        /// <summary>
        /// Вывод сообщений о состоянии в окно вывода сообщений.
        /// </summary>
        /// <param name="str">Выводимая строка.</param>
        private void PrintMessage(string str)
        {
            BeginInvoke(new DlgPrintMessage(FormPrintMessage), str);
        }

        /// <summary>
        /// Получить ячейку для строки или столбца.
        /// </summary>
        /// <param name="address">Адрес, для которого ищем ячейку.</param>
        /// <param name="roc">Столбец или строка.</param>
        /// <param name="select">Выделять ли найденный диапазон или нет.</param>
        /// <returns>Ячейка.</returns>
        public Range GetFirstCell(string address, Cell.RowOrColumn roc, bool select)
        {
            return ksCell1.GetFirstCell(address, roc, select);
        }

        /// <summary>
        /// Ячейка-смещение и выделить ли эту ячейку.
        /// </summary>
        /// <param name="address">Адрес диапазона, учитывается первый диапазон.</param>
        /// <param name="row">Смещение по строкам, может быть отрицательным.</param>
        /// <param name="column">Смещение по столбцам, может быть отрицательным.</param>
        /// <param name="select">Если true - то выделить ячейку.</param>
        /// <returns>Ячейка.</returns>
        public Range GetOffset(string address, int row, int column, bool select)
        {
            return ksCell1.GetOffset(address, row, column, select);
        }

        /// <summary>
        /// Получить или выделить строку целиком или колонку целиком.
        /// </summary>
        /// <param name="address">Ячейка, если пустой, то берется текущий диапазон.</param>
        /// <param name="roc">Строка или колонка.</param>
        /// <returns>Ячейка.</returns>
        public Range GetCell(string address, Cell.RowOrColumn roc)
        {
            return ksCell1.GetCell(address, roc);
        }

        ///<summary>
        /// Получить Ячейку.
        ///</summary>
        ///<param name="sheet">лист, где содержится ячейка.</param>
        ///<param name="address">ячейка R1C1.</param>
        ///<returns>Ячейка Range.</returns>
        public Range GetCell(string sheet, string address)
        {
            return ksCell1.GetCell(sheet, address);
        }

        /// <summary>
        /// Получить ячейку.
        /// </summary>
        /// <param name="address">имя ячейки.Если пустой, то берется текущий диапазон.</param>
        /// <returns>Ячейка.</returns>
        public Range GetCell(string address)
        {
            return ksCell1.GetCell(address);
        }

        /// <summary>
        /// Удалить строку целиком или колонку целиком.
        /// </summary>
        /// <param name="address">Ячейка.Если пустой, то берется текущий диапазон.</param>
        /// <param name="roc">Строка или колонка.</param>
        public void DeleteRowOrColumn(string address, Cell.RowOrColumn roc)
        {
            ksCell1.DeleteRowOrColumn(address, roc);
        }

        /// <summary>
        /// Получить текущую ячейку полностью (для строки или столбца - все строка или колонка).
        /// </summary>
        /// <param name="roc">Строка или колонка или ячейка.</param>
        /// <returns>Ячейка.</returns>
        public Range GetCurrentCell(Cell.RowOrColumn roc)
        {
            return ksCell1.GetCurrentCell(roc);
        }

        /// <summary>
        /// Получить текущую ячейку.
        /// </summary>
        /// <returns>Текущая Ячейка.</returns>
        public Range GetCurrentCell()
        {
            return ksCell1.GetCurrentCell(); 
        }

        /// <summary>
        /// Поменять местами две ячейки.
        /// </summary>
        /// <param name="addr1">Адресс ячейки.</param>
        /// <param name="addr2">Адресс ячейки.</param>
        public void ChangeCells(string addr1, string addr2)
        {
            ksCell1.ChangeCells(addr1, addr2);
        }

        /// <summary>
        /// Удалить ячейку.
        /// </summary>
        /// <param name="addr">Адресс ячейки.</param>
        /// <param name="dt">Метод удаления.</param>
        public void DeleteCell(string addr, DeleteType dt)
        {
            ksCell1.DeleteCell(addr, dt);
        }

        /// <summary>
        /// Вставить строку или столбец перед диапазоном и получить его.
        /// </summary>
        /// <param name="address">Адресс диапазона.</param>
        /// <param name="roc">Строка или столбец.</param>
        /// <returns>Ячейка.</returns>
        public Range InsertRowOrColumn(string address, Cell.RowOrColumn roc)
        {
            return ksCell1.InsertRowOrColumn(address, roc);
        }

        /// <summary>
        /// Сохранить в ячейках данные перед конвертацией для ОТ.
        /// </summary>
        /// <param name="address">имя листа, в котором будет сохранение ячейки не обязателен. например CashPlan1C1!R1C1:R100C19.</param>
        /// <returns>true в случае успеха.</returns>
        public bool DataBackUp(string address)
        {
            return ksCell1.DataBackUp(address);
        }

        /// <summary>
        /// Восстановить из ячеек данные после конвертации для ОТ.
        /// </summary>
        /// <param name="address">имя листа, в котором будет сохранение ячейки не обязателен. например CashPlan1C1!R1C1:R100C19.</param>
        /// <returns>true в случае успеха.</returns>
        public bool DataUnBackUp(string address)
        {
            return ksCell1.DataUnBackUp(address);
        }

        /// <summary>
        /// Возвращает адрес ячейки относительно левого верхнего угла таблицы сводной панели.
        /// </summary>
        /// <param name="pt">Точка, относительно левого верхнего угла таблицы сводной панели.</param>
        /// <param name="selectIt">Выделить ячейку.</param>
        /// <returns>Адрес ячейки.</returns>
        public string GetCellAddressFromPoint(Point pt, bool selectIt)
        {
            return ksCell1.GetCellAddressFromPoint(pt, selectIt);
        }

        /// <summary>
        /// Выполнить команду над файлом.
        /// </summary>
        /// <param name="commandName">Команда.</param>
        /// <param name="fileName">Имя файла.</param>
        ///<returns>True - команда выполнена.</returns>
        public bool ExecuteFileCommand(FileCommandType commandName, string fileName)
        {
            return ksCell1.ExecuteFileCommand(commandName, fileName);
        }

        /// <summary>
        /// Выполнить команду очистки.
        /// </summary>
        /// <param name="com">Команда.</param>
        public void ExecuteClearCommand(ClearCommandType com)
        {
            ksCell1.ExecuteClearCommand(com);
        }

        /// <summary>
        /// Начать обновление - отключить обновление.
        /// </summary>
        public void BeginSheetUpdate()
        {
            ksCell1.BeginSheetUpdate();
        }

        /// <summary>
        /// Завершить обновление - включить обновление.
        /// </summary>
        public void EndSheetUpdate()
        {
            ksCell1.EndSheetUpdate();
        }

        /// <summary>
        /// Событие dragenter.
        /// </summary>
        private void ksCell1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Обработчик события перетами-вания ячейки.
        /// </summary>
        private void ksCell1_DragDrop(object sender, DragEventArgs e)
        {
            if (CellDropEvent != null)
            {
                CellDropEvent(sender, e);
            }
        }

        /// <summary>
        /// Обновить кнопки Undo\Redo.
        /// </summary>
        public void UpdateUndoRedo()
        {
            ksCell1.UpdateUndoRedo();
        }

        /// <summary>
        /// Задать для формы корректный цвет.
        /// </summary>
        private void SetColorStyle()
        {
            ksCell1.UseLargeImagesOnToolbars = ToolbarUtils.UseLargeImagesOnToolbars;
            ksCell1.ColorStyle = WinViews.BackColor;
            statusStrip1.BackColor = WinViews.BackColor;
        }

        private void TemplateTest_Paint(object sender, PaintEventArgs e)
        {
            // Re-enables the grid after an interrupted run; ProcessIsBreaked is cleared again when
            // a new check or conversion starts.
            if(ProcessIsBreaked)
            {
                ksCell1.Enabled = true;
            }
            // Called on every paint as well as in the constructor, so the colors follow the
            // current WinViews.BackColor.
            SetColorStyle();
        }
    }
}
