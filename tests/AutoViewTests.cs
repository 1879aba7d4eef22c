/*
 * Tests the dialog that shows an auto-planning result as a Gantt chart and as a schedule with a
 * load chart. Each test gets its own instance, so the constructor builds the dialog on the
 * controller from AutoView.Program, shows it and pumps pending messages, and Dispose disposes it.
 * Tests reach the private charts by their field names. They drive the single dialog toolbar by
 * clicking its ToolStrip items, whose clicks go through the toolbar manager's ToolClick event to
 * the dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Allabex.Revizor.DomainControllers;
using AutoCalc.Win;
using DAG.Views.Gantt.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

public class AutoViewTests : IDisposable
{
    /// <summary>
    /// The same controller feeds the dialog and the expected values: the plan period DT1..DT2 and
    /// the leaf codes of tool keys.
    /// </summary>
    private readonly PlanListController _controller = AutoView.Program.CreateController();
    private readonly FormDialogAutoView _dialog;

    public AutoViewTests()
    {
        _dialog = new FormDialogAutoView(_controller, AutoView.Program.PlanId);
        _dialog.Show();
        // Handles the window messages queued by Show, so layout and data binding are done before a
        // test inspects the controls.
        Application.DoEvents();
    }

    public void Dispose()
    {
        _dialog.Dispose();
    }

    private GanttChart Gantt { get { return Ui.Field<GanttChart>(_dialog, "ganttChart"); } }

    private ScheduleChart Schedule { get { return Ui.Field<ScheduleChart>(_dialog, "scheduleChart"); } }

    private LoadChart Load { get { return Ui.Field<LoadChart>(_dialog, "loadChart"); } }

    /// <summary>
    /// Single makes the test fail if the schedule chart holds no DataGridView or more than one.
    /// </summary>
    private DataGridView ScheduleGrid { get { return Ui.All<DataGridView>(Schedule).Single(); } }

    private void Click(string code)
    {
        // A code matches the last dot-separated part of a tool key, so BUTTON_GANTT finds a key
        // ending in ".BUTTON_GANTT". Tag holds the ToolBase that created the item. Single fails on
        // a missing or repeated tool.
        _dialog.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>()
            .Single(i => ((ToolBase)i.Tag).Key.EndsWith("." + code)).PerformClick();
        // The click handlers may post work to the message queue, so it is handled before the
        // caller asserts.
        Application.DoEvents();
    }

    [Fact]
    public void OpensBothChartsOnTheModelOfTheResultAndThePlanPeriod()
    {
        // A second dialog, never shown, proves that construction alone loads the model and sets
        // the span and the indicators.
        var dialog = new FormDialogAutoView(_controller, AutoView.Program.PlanId);
        foreach (GanttChartBase chart in new GanttChartBase[] { Ui.Field<GanttChart>(dialog, "ganttChart"), Ui.Field<ScheduleChart>(dialog, "scheduleChart") })
        {
            // Both charts must show the same four activities in this order, with IsCurrent flags
            // true, true, false, false, four resources, seven reservations, a visible span of
            // exactly DT1..DT2, and indicators at DT1, today and DT2 in that order.
            Assert.Equal(new[] { "ООО \"Ромашка\"", "АО \"Василёк\"", "ЗАО \"Лютик\"", "ООО \"Колокольчик\"" },
                         chart.GanttModel.Activities.Rows.Cast<System.Data.DataRow>().Select(r => r["Name"]));
            Assert.Equal(new object[] { true, true, false, false }, chart.GanttModel.Activities.Rows.Cast<System.Data.DataRow>().Select(r => r["IsCurrent"]));
            Assert.Equal(4, chart.GanttModel.Resources.Rows.Count);
            Assert.Equal(7, chart.GanttModel.Reservations.Rows.Count);
            Assert.Equal(_controller.DT1, chart.FirstVisibleTime);
            Assert.Equal(_controller.DT2, chart.LastVisibleTime);
            Assert.Equal(new[] { _controller.DT1, DateTime.Now.Date, _controller.DT2 }, chart.DateIndicators.Select(d => d.Time));
        }
        // Only tools whose SharedProps.Visible is true are counted, in toolbar order, and each key
        // is reduced to its leaf code before the comparison.
        var visible = dialog.ToolbarsManager.Toolbars[0].Tools.Where(t => t.SharedProps.Visible).Select(t => _controller.GetLeafCode(t.Key));
        Assert.Equal(new[] { "BUTTON_GANTT", "BUTTON_SCHEDULE", "SEPARATOR2", "BUTTON_ZOOMIN", "BUTTON_ZOOMOUT", "BUTTON_ZOOMTOFIT", "SEPARATOR3", "BUTTON_EXIT" }, visible);
        dialog.Dispose();
    }

    [Fact]
    public void ScheduleListsOnlyParticipantsWithAnIdAboveZero()
    {
        // Each grid row is bound to a DataRowView, so the ID is read from the bound data row and
        // not from a grid cell.
        Assert.Equal(new object[] { 1, 2, 3 }, ScheduleGrid.Rows.Cast<DataGridViewRow>().Select(r => ((System.Data.DataRowView)r.DataBoundItem)["ID"]));
    }

    [Fact]
    public void ViewToolsSwitchBetweenGanttAndScheduleWithLoadChart()
    {
        // The schedule view shows the load chart with it. The Gantt view hides both.
        Click(RevizorDataController.BUTTON_SCHEDULE);
        Assert.True(Schedule.Visible && Load.Visible && !Gantt.Visible);
        Click(RevizorDataController.BUTTON_GANTT);
        Assert.True(Gantt.Visible && !Schedule.Visible && !Load.Visible);
    }

    [Fact]
    public void ZoomToolsNarrowAndWidenTheSpanAndFitShowsTheWholeResult()
    {
        // Switches to the Gantt view first, so the zoom tools act on the Gantt chart.
        Click(RevizorDataController.BUTTON_GANTT);
        var span = Gantt.VisibleDuration;
        Click(RevizorDataController.BUTTON_ZOOMIN);
        // Zoom in halves the span to the tick. For example, 10 days become 5, then two zoom-outs
        // give 10 and then 20, which is twice the starting span.
        Assert.Equal(span.Ticks / 2, Gantt.VisibleDuration.Ticks);
        Click(RevizorDataController.BUTTON_ZOOMOUT);
        Click(RevizorDataController.BUTTON_ZOOMOUT);
        Assert.Equal(span.Ticks * 2, Gantt.VisibleDuration.Ticks);
        Click(RevizorDataController.BUTTON_ZOOMTOFIT);
        // Fit shows the whole result, so the span comes from the result's dates and not from the
        // plan period.
        Assert.Equal(new DateTime(2026, 3, 2), Gantt.FirstVisibleTime);
        Assert.Equal(new DateTime(2026, 5, 11), Gantt.LastVisibleTime);
    }

    [Fact]
    public void OneSelectedParticipantIsShownOnTheLoadChart()
    {
        Click(RevizorDataController.BUTTON_SCHEDULE);
        // With no row selected the load chart has no resource.
        ScheduleGrid.ClearSelection();
        Assert.Null(Load.Resource);
        ScheduleGrid.Rows[1].Selected = true;
        Assert.Equal(2, Load.Resource.ID);
        // Adding a second selected row gives more than one participant, so the load chart is
        // cleared again.
        ScheduleGrid.Rows[2].Selected = true;
        Assert.Null(Load.Resource);
    }

    [Fact]
    public void ScheduleSplitterAndNameColumnKeepTheirMinimum()
    {
        var name = Schedule.GanttTable.Columns.FindColumnsByMappingName("Name")[0];
        // A splitter of 100 is raised to 265, and the name column widens to its minimum of 200.
        Schedule.SplitterPosition = 100;
        Assert.Equal(265, Schedule.SplitterPosition);
        Assert.Equal(200, name.Width);
        // The load chart draws from ChartPosition, so it starts where the schedule's time area
        // starts, after the splitter and its width.
        Assert.Equal(265 + Schedule.SplitterWidth, Load.ChartPosition);
        // A narrower width is refused and reverts to 200.
        name.Width = 50;
        Assert.Equal(200, name.Width);
    }

    [Fact]
    public void AFailingModelIsShownAndLoggedAndTheDialogStillOpens()
    {
        var log = new StringWriter();
        // Trace output is captured only while the dialog is built. The listener is removed at
        // once, so later tests don't write into this log.
        var listener = new TextWriterTraceListener(log);
        Trace.Listeners.Add(listener);
        Ui.Closed.Clear();
        FormDialogAutoView dialog = null;
        // Passing null as the second argument makes building the model fail inside the
        // constructor.
        Ui.Run(() => dialog = new FormDialogAutoView(_controller, null, AutoView.Program.PlanId));
        Trace.Listeners.Remove(listener);
        Assert.Equal(new[] { "Ошибка" }, Ui.Closed);
        // The failure must also reach Trace with this exact text.
        Assert.Contains("Ошибка при создании моднели просмотра результата автопланирования", log.ToString());
        dialog.Show();
        Assert.True(dialog.Visible);
        // The dialog still opens, with no model on the Gantt chart.
        Assert.Null(Ui.Field<GanttChart>(dialog, "ganttChart").GanttModel);
        dialog.Dispose();
    }

    [Fact]
    public void ExitToolClosesTheDialog()
    {
        Click(RevizorDataController.BUTTON_EXIT);
        Assert.True(_dialog.IsDisposed);
    }
}
