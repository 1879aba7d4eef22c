/*
 * Tests the template-check control hosted in MainForm. Each test writes a one-sheet .xlsx with
 * EPPlus into its own temporary folder, opens it in the control, and then checks the grid, the
 * error list, the status strip, the current cell and the control's events. Conversion and checking
 * finish asynchronously, so the constructor hooks TemplateConvertedEvent to store the script and
 * TemplateCheckedEvent to count checks, and tests wait on those values. Dispose closes the form
 * and deletes the folder with its files.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Allabex.Cell;
using Allabex.TemplateCheck;
using OfficeOpenXml;
using TemplateCheckExample;
using Xunit;

public class TemplateCheckTests : IDisposable
{
    private readonly MainForm _form = new MainForm();
    /// <summary>
    /// A new GUID per test instance gives each test a separate folder.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    /// <summary>
    /// Stays null until a conversion reports. Tests reset it to null before each conversion, so a
    /// new report can be told apart from an earlier one. Failed conversions report an empty string.
    /// </summary>
    private string _script;
    /// <summary>
    /// A running total for this test, so the second check waits for 2 and not for 1.
    /// </summary>
    private int _checks;

    public TemplateCheckTests()
    {
        Directory.CreateDirectory(_dir);
        Template.TemplateConvertedEvent += script => { _script = script; return true; };
        Template.TemplateCheckedEvent += () => _checks++;
        _form.Show();
    }

    public void Dispose()
    {
        _form.Dispose();
        Directory.Delete(_dir, true);
    }

    private TemplateTest Template { get { return _form.Template; } }

    /// <summary>
    /// Each error row has four subitems: a number, the sheet, the R1C1 address and the message.
    /// </summary>
    private ListViewItem[] Errors { get { return Ui.Field<ListView>(Template, "TemplateErrorList").Items.Cast<ListViewItem>().ToArray(); } }

    /// <summary>
    /// The first item holds the status text. During a check the second one holds the sheet name.
    /// </summary>
    private ToolStripItemCollection Status { get { return Ui.Field<StatusStrip>(Template, "statusStrip1").Items; } }

    /// <summary>Writes a book of one sheet whose column 1 holds the cells (a leading '=' makes a formula), and opens it.</summary>
    private string Open(params string[] cells)
    {
        // Every call writes the same path, so a later Open replaces the earlier file, and the
        // template name "Шаблон" comes from this file name.
        var path = Path.Combine(_dir, "Шаблон.xlsx");
        using (var package = new ExcelPackage())
        {
            var sheet = package.Workbook.Worksheets.Add("Лист1");
            for (int i = 0; i < cells.Length; i++)
            {
                // Cells[i + 1, 1] is row i + 1 of column A. A formula is stored without its
                // leading '=', so "=2*3" is saved as 2*3.
                if (cells[i].StartsWith("="))
                    sheet.Cells[i + 1, 1].Formula = cells[i].Substring(1);
                else
                    sheet.Cells[i + 1, 1].Value = cells[i];
            }
            package.SaveAs(new FileInfo(path));
        }
        // Opening raises LoadFileEvent with this full path.
        Template.OpenWorkbookFromFile(path);
        return path;
    }

    private void Click(string caption)
    {
        // Searches every ToolStrip inside the grid control for the one item with this caption.
        // Single fails if the caption is missing or appears twice.
        Ui.All<ToolStrip>(Ui.Field<CellForm>(Template, "ksCell1")).SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == caption).PerformClick();
    }

    /// <summary>Opens a book of the cell and starts its conversion, which waits on the returned gate once it reports progress.</summary>
    private ManualResetEvent StartHeldConversion(string cell)
    {
        // The gate starts unset, so each progress message blocks the converter until the test
        // calls Set. WaitOne(10000) limits the block to ten seconds if a test fails before it
        // releases the gate.
        var gate = new ManualResetEvent(false);
        Ui.Field<Allabex.CellConvert.CellConvert>(Template, "_mCellConverter").LoopBackMethod += message => gate.WaitOne(10000);
        Open(cell);
        Template.ConvertToScriptFromBook("Шаблон");
        // Returns only once the run is under way and blocked, so the caller can act during a
        // running conversion.
        Assert.True(Ui.WaitFor(() => Status[0].Text == "Проверка шаблона"));
        return gate;
    }

    private string[] Column(int rows)
    {
        // Reads the formulas of column 1, rows 1 to rows. For example, 4 gives R1C1 to R4C1. An
        // empty cell reads as "".
        return Enumerable.Range(1, rows).Select(row => Template.GetCell("R" + row + "C1").Formula).ToArray();
    }

    [Fact]
    public void OpeningATemplateFromAFileRaisesLoadFileEventAndShowsItsCells()
    {
        string loaded = null;
        Template.LoadFileEvent += name => loaded = name;
        var path = Open("Статья", "=2*3");
        Assert.Equal(path, loaded);
        var grid = (DataGridView)Template.WorkbookView;
        // The grid shows computed values, so "=2*3" appears as "6".
        Assert.Equal(new object[] { "Статья", "6" }, new[] { grid[0, 0].FormattedValue, grid[0, 1].FormattedValue });
    }

    [Fact]
    public void TemplateCheckListsABrokenFormulaWithItsProgressAndACleanTemplateListsNothing()
    {
        Open("Итого", "=НЕТ(1)");
        Click("Проверить");
        Assert.True(Ui.WaitFor(() => _checks == 1));
        // The unknown function in row 2 gives exactly one error, numbered 1 and placed on Лист1 at
        // R2C1, with #NAME? in its message.
        Assert.Equal(new[] { "1", "Лист1", "R2C1", "Ошибка в формуле =НЕТ(1): #NAME?" }, Errors.Single().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
        Assert.Equal(new[] { "Проверка шаблона", "Лист1" }, Status.Cast<ToolStripItem>().Select(i => i.Text));
        // Reopening replaces the file with a valid formula. The check must then leave the error
        // list empty.
        Open("Итого", "=1+2");
        Ui.Closed.Clear();
        Click("Проверить");
        Assert.True(Ui.WaitFor(() => _checks == 2 && Ui.Closed.Count == 1));
        Assert.Equal("Проверка шаблона", Ui.Closed[0]);
        Assert.Empty(Errors);
    }

    [Fact]
    public void DoubleClickingAnErrorMakesItsCellTheCurrentOne()
    {
        Open("Итого", "=НЕТ(1)");
        Click("Проверить");
        Assert.True(Ui.WaitFor(() => _checks == 1));
        var list = Ui.Field<ListView>(Template, "TemplateErrorList");
        list.Items[0].Selected = true;
        // The list must have a selected item, and the double click is raised with a click count of
        // 2.
        Ui.Call(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        Assert.Equal("R2C1", Template.GetCurrentCell().Address);
    }

    [Fact]
    public void ConvertingHandsOverTheScriptOfACleanBookAndListsTheErrorsOfAnother()
    {
        var path = Open("Итого", "2", "=A2*3");
        // A valid book gives a script of the name line, the sheet in brackets, then one "address,
        // tab, content" line per cell, with formulas in R1C1 form. For example, A2*3 in R3C1
        // becomes =R[-1]C*3. The script ends with a newline.
        Template.ConvertToScriptFromBook("Книга");
        Assert.True(Ui.WaitFor(() => _script != null));
        Assert.Equal(string.Join(Environment.NewLine, "Книга", "[Лист1]", "R1C1\tИтого", "R2C1\t2", "R3C1\t=R[-1]C*3", ""), _script);
        _script = null;
        // Converting from a file takes the template name from the file name, here "Шаблон".
        Template.ConvertToScriptFromFile(path);
        Assert.True(Ui.WaitFor(() => _script != null));
        Assert.StartsWith("Шаблон" + Environment.NewLine + "[Лист1]", _script);
        Open("=НЕТ(1)");
        // A broken book reports an empty script, and each run replaces the error list, so exactly
        // one error remains.
        foreach (var name in new[] { "Шаблон", new string('ш', 91) })
        {
            _script = null;
            Template.ConvertToScriptFromBook(name);
            Assert.True(Ui.WaitFor(() => _script != null));
            Assert.Equal("", _script);
            Assert.Single(Errors);
        }
        // A name of 91 characters is past the limit in the message, and its error takes the place
        // of the formula error.
        Assert.Equal("Длина имени шаблона должна быть меньше 90 символов ", Errors[0].SubItems[3].Text);
        var text = Path.Combine(_dir, "Текст.xlsx");
        // A file with an .xlsx name but plain text inside also gives an empty script and one
        // error.
        File.WriteAllText(text, "не книга");
        _script = null;
        Template.ConvertToScriptFromFile(text);
        Assert.True(Ui.WaitFor(() => _script != null));
        Assert.Equal("", _script);
        Assert.Single(Errors);
    }

    [Fact]
    public void OnlyEscapeDuringARunReportsTheInterruptionAndRaisesItsEvent()
    {
        var gate = StartHeldConversion("=1+2");
        // Any key but Escape leaves the run going, with no script reported.
        Ui.Call(Template, "OnKeyPress", new KeyPressEventArgs('a'));
        Assert.Equal("Проверка шаблона", Status[0].Text);
        Assert.Null(_script);
        Ui.Call(Template, "OnKeyPress", new KeyPressEventArgs((char)Keys.Escape));
        Assert.Equal("Преобразование прервано пользователем", Status[0].Text);
        // Escape stops the run, shows the interruption in the status and raises
        // TemplateConvertedEvent with an empty script.
        Assert.Equal("", _script);
        // Releases the blocked converter, so its thread does not outlive the test.
        gate.Set();
    }

    [Fact]
    public void BreakingAConversionFromTheMenuEnablesTheGridAgainAndTheNextCheckReports()
    {
        var gate = StartHeldConversion("=НЕТ(1)");
        // The menu's "Прервать" breaks the run without raising TemplateConvertedEvent, unlike
        // Escape, which is why _script stays null below.
        _form.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Прервать").PerformClick();
        gate.Set();
        Assert.True(Ui.Field<CellForm>(Template, "ksCell1").Enabled);
        Click("Проверить");
        Assert.True(Ui.WaitFor(() => _checks == 1));
        // The next check runs normally and finds the broken formula in row 1.
        Assert.Equal("R1C1", Errors.Single().SubItems[2].Text);
        Assert.Null(_script);
    }

    [Fact]
    public void TheHostsFormulaEditorIsAskedForTheCurrentCellAndItsAnswerLandsInIt()
    {
        Open("Итого", "1");
        // Nothing else in this test points at R2C1 before the click, yet that is the cell the
        // editor receives.
        Template.GetCell("Лист1", "R2C1");
        Range asked = null;
        // The host's editor gets the current range, and the text it returns is written into that
        // cell as its formula.
        Template.FormulaEditor = range => { asked = range; return "=2+3"; };
        Click("Формула");
        Assert.Equal("R2C1", asked.Address);
        Assert.Equal("=2+3", Template.GetCell("R2C1").Formula);
    }

    [Fact]
    public void CellOperationsFollowTheirR1C1Addresses()
    {
        Open("a", "b", "c");
        // Offsetting R1C1 by 2 rows and 1 column gives R3C2.
        Assert.Equal("R3C2", Template.GetOffset("R1C1", 2, 1, false).Address);
        // Inserting a row returns the whole row, 16384 columns wide, and moves b and c down one
        // row.
        Assert.Equal("R2C1:R2C16384", Template.InsertRowOrColumn("R2C1", RowOrColumn.Row).Address);
        Assert.Equal(new[] { "a", "", "b", "c" }, Column(4));
        Template.DeleteCell("R2C1", DeleteType.ShiftUp);
        Template.ChangeCells("R1C1", "R3C1");
        // Deleting R2C1 with ShiftUp removes the blank, giving a, b, c, "". Swapping R1C1 and R3C1
        // then gives c, b, a, "".
        Assert.Equal(new[] { "c", "b", "a", "" }, Column(4));
        // A sheet-qualified range is saved, so restoring it undoes the "x" written into R1C1.
        Assert.True(Template.DataBackUp("Лист1!R1C1:R3C1"));
        Template.GetCell("R1C1").Formula = "x";
        Assert.True(Template.DataUnBackUp("Лист1!R1C1:R3C1"));
        // Restoring an address that was never saved, or saving an A1-style address, returns false
        // and changes nothing.
        Assert.False(Template.DataUnBackUp("R1C1"));
        Assert.False(Template.DataBackUp("A1"));
        Assert.Equal("c", Template.GetCell("R1C1").Formula);
        var cell = ((DataGridView)Template.WorkbookView).GetCellDisplayRectangle(1, 2, false);
        // Display column 1 and row 2 are R3C2. Passing true also makes that cell the current one.
        Assert.Equal("R3C2", Template.GetCellAddressFromPoint(new Point(cell.X + 2, cell.Y + 2), true));
        Assert.Equal("R3C2", Template.GetCurrentCell().Address);
        // A point in the grid's corner hits no cell and gives an empty address.
        Assert.Equal("", Template.GetCellAddressFromPoint(new Point(1, 1), false));
    }

    [Fact]
    public void SavingUnderANewNameAndClosingRaiseTheirEvents()
    {
        Open("a");
        var copy = Path.Combine(_dir, "Копия.xlsx");
        string changed = null;
        bool closed = false;
        Template.ChangeFileNameEvent += name => changed = name;
        Template.CloseFileEvent += () => closed = true;
        // SaveAs writes the copy and raises ChangeFileNameEvent with its full path.
        Assert.True(Template.ExecuteFileCommand(FileCommandType.SaveAs, copy));
        Assert.Equal(copy, changed);
        Assert.True(File.Exists(copy));
        // Closing raises CloseFileEvent and leaves the control with no workbook.
        Assert.True(Template.CloseBook());
        Assert.True(closed && Template.ThereIsNoWorkbook);
    }
}
