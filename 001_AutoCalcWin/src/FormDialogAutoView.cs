/*
 * Shows the result of automatic planning in a dialog with two interchangeable views of one model:
 * a Gantt chart of activities, and a schedule chart of resources with a load chart beneath it. The
 * constructor hides most toolbar buttons and rebuilds the bar styles of both charts. It then asks
 * the controller for a model, binds it to both charts and frames the DT1..DT2 window. ShowChart
 * switches which view is visible, and the zoom methods act on whichever chart is visible. Handlers
 * on the schedule chart keep the load chart aligned with it: time grids, horizontal offset and the
 * selected resource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Allabex.Revizor.DomainObjects;
using Allabex.Revizor.Misc;
using System.Security.Permissions;
using Allabex.Revizor.DomainControllers;
using Allabex.Core.Utils;
using Allabex.Revizor.DomainObjects.AutoCalc;
using DAG.Views.Gantt;
using DAG.Views.Gantt.Data;
using DAG.Views.Gantt.Windows.Forms;
using Allabex.Core.WinViews.Forms;
using Allabex.Revizor.Win.Forms;
using Allabex.Revizor.Win.UI;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.WinViews.ToolBars;

namespace AutoCalc.Win
{
  /// <summary>
  /// Implements IChartForm through ZoomIn, ZoomOut, ZoomToFit and ShowChart. Its state is the three
  /// chart controls built in InitializeComponent, plus the model assigned in the constructor.
  /// </summary>
  public class FormDialogAutoView : KSFormDialog, IChartForm
  {
    private System.ComponentModel.IContainer components;
    private DAG.Views.Gantt.Windows.Forms.GanttChart ganttChart;
    private DAG.Views.Gantt.Windows.Forms.DefaultTimeGrid defaultTimeGrid2;
    private DAG.Views.Gantt.Windows.Forms.WorkingTimesGrid workingTimesGrid2;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow4;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow5;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow6;
    private System.Windows.Forms.Splitter splitter1;
    private DAG.Views.Gantt.Windows.Forms.ScheduleChart scheduleChart;
    private DAG.Views.Gantt.Windows.Forms.InfoColumn infoColumn1;
    private DAG.Views.Windows.Forms.TreeColumn treeColumn1;
    private DAG.Views.Gantt.Windows.Forms.DefaultTimeGrid defaultTimeGrid;
    private DAG.Views.Gantt.Windows.Forms.WorkingTimesGrid workingTimesGrid;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow1;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow2;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow3;
    private DAG.Views.Gantt.Windows.Forms.LoadChart loadChart;
    private DAG.Views.Gantt.Windows.Forms.DefaultTimeGrid defaultTimeGrid1;
    private DAG.Views.Gantt.Windows.Forms.WorkingTimesGrid workingTimesGrid1;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow10;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow11;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow12;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow7;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow8;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow9;
    private DAG.Views.Gantt.Windows.Forms.DefaultTimeGrid defaultTimeGrid3;
    private DAG.Views.Gantt.Windows.Forms.WorkingTimesGrid workingTimesGrid3;
    private DAG.Views.Gantt.Windows.Forms.InfoColumn infoColumn3;
    private DAG.Views.Windows.Forms.TreeColumn treeColumn3;
    private DAG.Views.Windows.Forms.TableColumn tableColumn1;
    private DAG.Views.Windows.Forms.TableColumn tableColumn2;
    private DAG.Views.Windows.Forms.TableColumn tableColumn3;
    private DAG.Views.Windows.Forms.TableColumn tableColumn4;
    private DAG.Views.Gantt.Windows.Forms.InfoColumn infoColumn2;
    private DAG.Views.Windows.Forms.TreeColumn treeColumn2;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow14;
    private DAG.Views.Gantt.Windows.Forms.TimeScaleRow timeScaleRow13;

    /// <summary>
    /// Only builds the designer controls. The other constructors chain here, so every control field
    /// exists before they configure it.
    /// </summary>
    public FormDialogAutoView()
    {
      InitializeComponent();      
    }

    /// <summary>
    /// Uses the controller's own org set, controller.APR.Orgs, as the source for the model.
    /// </summary>
    public FormDialogAutoView(PlanListController controller, int splan):this(controller, controller.APR.Orgs, splan)
    {
    }

    public FormDialogAutoView(PlanListController controller, APOrgs aporgs, int splan)
      : this()
    {
      KSFormUI ui = new KSFormUI(this, controller);
      ui.SetToolBar();
      ui.SetContextMenu();
      // Walks the first toolbar and hides every tool whose leaf code is not in the list below.
      // Only chart switching, the three zoom actions, two separators and exit stay visible.
      foreach (ToolBase tool in toolbarsManager.Toolbars[0].Tools)
      {
        switch (controller.GetLeafCode(tool.Key))
        {
          case RevizorDataController.BUTTON_GANTT:
          case RevizorDataController.BUTTON_SCHEDULE:
          case RevizorDataController.SEPARATOR2:
          case RevizorDataController.BUTTON_ZOOMIN:
          case RevizorDataController.BUTTON_ZOOMOUT:
          case RevizorDataController.BUTTON_ZOOMTOFIT:
          case RevizorDataController.SEPARATOR3:           
          case RevizorDataController.BUTTON_EXIT:
            break;
          default:
            tool.SharedProps.Visible = false;
            break;
        }    
      }      
      // Both charts fill the same panel area. The Visible flags set in ShowChart decide which of
      // them the user sees.
      ganttChart.Dock = DockStyle.Fill;
      scheduleChart.Dock = DockStyle.Fill;

      // The Gantt chart reuses the tooltip expression defined for the schedule chart in
      // InitializeComponent. Every bar style created below copies this tooltip.
      ganttChart.ActivityToolTip = scheduleChart.ActivityToolTip;

      // Removes every style except the first, counting down so the remaining indices stay valid.
      // The surviving style 0 is the default bar; the styles added after it are chosen by their
      // StyleFor expressions.
      for (int i = ganttChart.ActivityBarStyles.Count - 1; i > 0; i--)
        ganttChart.ActivityBarStyles.RemoveAt(i);
      ganttChart.ActivityBarStyles[0].ToolTip = ganttChart.ActivityToolTip;
      // Summary activities are drawn as hatched pale green bars.
      ganttChart.ActivityBarStyles.Add(new ActivityBarStyle(){ToolTip = ganttChart.ActivityToolTip, 
                                                              StyleFor = "IsSummary", 
                                                              Bar = new ActivityBar(){ 
                                                                                      BorderColor = Color.Black,
                                                                                      Color = Color.PaleGreen,
                                                                                      HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent50,
                                                                                      FillStyle = ActivityBarFillStyle.Hatch,
                                                                                      SecondColor = Color.PaleGreen
                                                                                     }
                                                             });
      // Activities matching IsCurrent are drawn as hatched sky blue bars.
      ganttChart.ActivityBarStyles.Add(new ActivityBarStyle()
                                        {
                                          ToolTip = ganttChart.ActivityToolTip,
                                          StyleFor = "IsCurrent",
                                          Bar = new ActivityBar()
                                          {
                                            BorderColor = Color.Black,
                                            Color = Color.SkyBlue,
                                            HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent50,
                                            FillStyle = ActivityBarFillStyle.Hatch,
                                            SecondColor = Color.SkyBlue
                                          }
                                        });

     // Activities whose REVIZSTATUS equals 1 are drawn as hatched light yellow bars.
     ganttChart.ActivityBarStyles.Add(new ActivityBarStyle()
                                        {
                                          ToolTip = ganttChart.ActivityToolTip,
                                          StyleFor = "REVIZSTATUS == 1",
                                          Bar = new ActivityBar()
                                          {
                                            BorderColor = Color.Black,
                                            Color = Color.FromArgb(255, 255, 128),
                                            HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent50,
                                            FillStyle = ActivityBarFillStyle.Hatch,
                                            SecondColor = Color.FromArgb(255, 255, 128)
                                          }
                                        });

     // Activities whose REVIZSTATUS equals 2 are drawn as hatched light gray bars.
     ganttChart.ActivityBarStyles.Add(new ActivityBarStyle()
                                        {
                                          ToolTip = ganttChart.ActivityToolTip,
                                          StyleFor = "REVIZSTATUS == 2",
                                          Bar = new ActivityBar()
                                          {
                                            BorderColor = Color.Black,
                                            Color = Color.LightGray,
                                            HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent50,
                                            FillStyle = ActivityBarFillStyle.Hatch,
                                            SecondColor = Color.LightGray
                                          }
                                        });


      // Starts at 1, skipping the base style, and copies its right-hand label to each added style.
      // A bar therefore shows the same text whichever style matches it.
      for (int i=1; i<ganttChart.ActivityBarStyles.Count; i++)
      {
        ganttChart.ActivityBarStyles[i].RightText.Value = ganttChart.ActivityBarStyles[0].RightText.Value;
      }

      // Child rows are hidden in the Gantt table.
      ganttChart.GanttTable.HideChilds = true;

      // Applies the same reset to the schedule chart, which gets the same styles minus the summary
      // one.
      for (int i = scheduleChart.ActivityBarStyles.Count - 1; i > 0; i--)
        scheduleChart.ActivityBarStyles.RemoveAt(i);
      scheduleChart.ActivityBarStyles[0].ToolTip = scheduleChart.ActivityToolTip;
      scheduleChart.ActivityBarStyles.Add(new ActivityBarStyle()
                                        {
                                          ToolTip = scheduleChart.ActivityToolTip,
                                          StyleFor = "IsCurrent",
                                          Bar = new ActivityBar()
                                          {
                                            BorderColor = Color.Black,
                                            Color = Color.SkyBlue,
                                            HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent50,
                                            FillStyle = ActivityBarFillStyle.Hatch,
                                            SecondColor = Color.SkyBlue
                                          }
                                        });

      scheduleChart.ActivityBarStyles.Add(new ActivityBarStyle()
                                        {
                                          ToolTip = scheduleChart.ActivityToolTip,
                                          StyleFor = "REVIZSTATUS == 1",
                                          Bar = new ActivityBar()
                                          {
                                            BorderColor = Color.Black,
                                            Color = Color.FromArgb(255, 255, 128),
                                            HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent50,
                                            FillStyle = ActivityBarFillStyle.Hatch,
                                            SecondColor = Color.FromArgb(255, 255, 128)
                                          }
                                        });

       scheduleChart.ActivityBarStyles.Add(new ActivityBarStyle()
                                        {
                                          ToolTip = scheduleChart.ActivityToolTip,
                                          StyleFor = "REVIZSTATUS == 2",
                                          Bar = new ActivityBar()
                                          {
                                            BorderColor = Color.Black,
                                            Color = Color.LightGray,
                                            HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent50,
                                            FillStyle = ActivityBarFillStyle.Hatch,
                                            SecondColor = Color.LightGray
                                          }
                                        });


      // Here the copied text is InsideText, not RightText, so labels sit inside the schedule bars.
      for (int i = 1; i < scheduleChart.ActivityBarStyles.Count; i++)
      {
        scheduleChart.ActivityBarStyles[i].InsideText.Value=scheduleChart.ActivityBarStyles[0].InsideText.Value;
      }

      // Takes the first table column mapped to "Name", which is treeColumn2 in the designer. Its
      // width handler enforces a 200-pixel minimum.
      var tc= scheduleChart.GanttTable.Columns.FindColumnsByMappingName("Name")[0];
      tc.WidthChanged+=new EventHandler(colname_WidthChanged);

      // If building the model fails, the error is shown and logged and not rethrown. The form
      // still opens, with the charts left unbound.
      try
      {
        IGanttModel model = controller.GetModelFromAPOrgs(aporgs, splan);

        // Both charts are bound to the same model instance.
        ganttChart.GanttModel = model;
        scheduleChart.GanttModel = model;

        // (0-ID)<0 holds only when ID > 0. For example, ID 5 gives -5 and the row is kept, while
        // ID 0 gives 0 and ID -3 gives 3, so both are filtered out of the schedule table.
        scheduleChart.GanttTable.RowFilter = @"((0-ID)<0)";
        scheduleChart.FirstVisibleTime = controller.DT1;
        scheduleChart.LastVisibleTime = controller.DT2;
        // Indicator order follows InitializeComponent. Indexes 0 and 2 are the red dotted
        // DateIndicators, moved to DT1 and DT2; index 1 is the CurrentDateIndicator, set to
        // today's date.
        scheduleChart.DateIndicators[0].Time = controller.DT1;
        scheduleChart.DateIndicators[1].Time = DateTime.Now.Date;
        scheduleChart.DateIndicators[2].Time = controller.DT2;
                
        // The Gantt chart gets the same visible range and the same three indicator times as the
        // schedule chart.
        ganttChart.FirstVisibleTime = controller.DT1;
        ganttChart.LastVisibleTime = controller.DT2;
        ganttChart.DateIndicators[0].Time = controller.DT1;
        ganttChart.DateIndicators[1].Time = DateTime.Now.Date;
        ganttChart.DateIndicators[2].Time = controller.DT2;
      }
      catch (Exception e)
      {
        ErrorHelper.ShowAndLogError("Ошибка при создании моднели просмотра результата автопланирования", e);
      }
    }   

    #region IChartForm Members

    /// <summary>
    /// scheduleChart.Visible picks the target. When the schedule view is hidden, the Gantt chart is
    /// zoomed instead.
    /// </summary>
    public void ZoomIn()
    {

      if (scheduleChart.Visible)
        scheduleChart.ZoomIn();
      else
        ganttChart.ZoomIn();
    }

    /// <summary>
    /// Uses the same visibility test as ZoomIn.
    /// </summary>
    public void ZoomOut()
    {
      if (scheduleChart.Visible)
        scheduleChart.ZoomOut();
      else
        ganttChart.ZoomOut();
    }

    /// <summary>
    /// Passes false to ZoomToFit, the same argument used in the Shown handler.
    /// </summary>
    public void ZoomToFit()
    {
      if (scheduleChart.Visible)
        scheduleChart.ZoomToFit(false);
      else
        ganttChart.ZoomToFit(false);
    }

    #endregion

    #region IChartForm Members


    /// <summary>
    /// The Gantt key hides the schedule and load charts. The schedule key hides the Gantt chart and
    /// shows the other two. Any other key changes no visibility, but the zoom to fit below still
    /// runs.
    /// </summary>
    public void ShowChart(string key)
    {
      switch (key)
      {
        case RevizorDataController.BUTTON_GANTT:
          using (new WaitCursor())
          {
            loadChart.Visible = false;
            scheduleChart.Visible = false;
            ganttChart.Visible = true;
          }
          break;
        case RevizorDataController.BUTTON_SCHEDULE:
          using (new WaitCursor())
          {
            ganttChart.Visible = false;
            scheduleChart.Visible = true;
            loadChart.Visible = true;
          }
          break;
      }
      // Refits whichever chart is now visible, so the view that just appeared shows its whole time
      // range.
      this.ZoomToFit();
    }

    #endregion

    /// <summary>
    /// Copies the schedule chart's time grids to the load chart whenever its time scale rows
    /// change, so the grid lines of both charts line up.
    /// </summary>
    private void scheduleChart_TimeScaleRowsChanged(object sender, EventArgs e)
    {
       loadChart.TimeGrids.Synchronize(scheduleChart.TimeGrids);
    }

    /// <summary>
    /// Clamps the splitter to at least 265 and widens the Name column to at least splitter minus
    /// 65. For example, a splitter at 400 raises a narrower column to 335. At the 265 minimum that
    /// gives 200, the same floor colname_WidthChanged enforces. The load chart's plot then starts
    /// at splitter plus splitter width, directly under the schedule timeline.
    /// </summary>
    private void scheduleChart_SplitterPositionChanged(object sender, EventArgs e)
    {
      if (scheduleChart.SplitterPosition < 265) scheduleChart.SplitterPosition = 265;
      if (scheduleChart.GanttTable.Columns.FindColumnsByMappingName("Name")[0].Width
        < scheduleChart.SplitterPosition - 65) 
        scheduleChart.GanttTable.Columns.FindColumnsByMappingName("Name")[0].Width
        = scheduleChart.SplitterPosition - 65;
      loadChart.ChartPosition = scheduleChart.SplitterPosition + scheduleChart.SplitterWidth;
    }

    /// <summary>
    /// Shows a resource in the load chart only when exactly one resource is selected. Zero or
    /// several selected resources clear it to null.
    /// </summary>
    private void scheduleChart_SelectionChanged(object sender, DAG.Views.Windows.Forms.TableSelectionChangedEventArgs e)
    {
      IResource[] selres=scheduleChart.GetSelectedResources();
      loadChart.Resource = selres.Length == 1 ? selres[0] : null;
    }

    /// <summary>
    /// Resets the Name column to 200 whenever it is made narrower than that.
    /// </summary>
    private void colname_WidthChanged(object sender, EventArgs e)
    {
      var tc= scheduleChart.GanttTable.Columns.FindColumnsByMappingName("Name")[0];
      if (tc.Width<200) tc.Width=200;
    }
    
    /// <summary>
    /// Runs once the form is displayed and fits both charts, including the hidden one.
    /// </summary>
    private void FormDialogAutoView_Shown(object sender, EventArgs e)
    {
      ganttChart.ZoomToFit(false);
      scheduleChart.ZoomToFit(false);
    }
    
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. loadChart.TimeLine points at scheduleChart, and the splitter and load chart
    /// are docked to the bottom of the panel. The three indicators added to each chart fix the
    /// 0/1/2 indices the constructor relies on. The three schedule chart handlers and the Shown
    /// handler are wired here.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            DAG.Views.Gantt.Windows.Forms.DateIndicator dateIndicator1 = new DAG.Views.Gantt.Windows.Forms.DateIndicator();
            DAG.Views.Gantt.Windows.Forms.CurrentDateIndicator currentDateIndicator1 = new DAG.Views.Gantt.Windows.Forms.CurrentDateIndicator();
            DAG.Views.Gantt.Windows.Forms.DateIndicator dateIndicator2 = new DAG.Views.Gantt.Windows.Forms.DateIndicator();
            DAG.Views.Gantt.Windows.Forms.DateIndicator dateIndicator3 = new DAG.Views.Gantt.Windows.Forms.DateIndicator();
            DAG.Views.Gantt.Windows.Forms.CurrentDateIndicator currentDateIndicator2 = new DAG.Views.Gantt.Windows.Forms.CurrentDateIndicator();
            DAG.Views.Gantt.Windows.Forms.DateIndicator dateIndicator4 = new DAG.Views.Gantt.Windows.Forms.DateIndicator();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDialogAutoView));
            this.ganttChart = new DAG.Views.Gantt.Windows.Forms.GanttChart();
            this.infoColumn3 = new DAG.Views.Gantt.Windows.Forms.InfoColumn();
            this.treeColumn3 = new DAG.Views.Windows.Forms.TreeColumn();
            this.tableColumn1 = new DAG.Views.Windows.Forms.TableColumn();
            this.tableColumn2 = new DAG.Views.Windows.Forms.TableColumn();
            this.tableColumn3 = new DAG.Views.Windows.Forms.TableColumn();
            this.tableColumn4 = new DAG.Views.Windows.Forms.TableColumn();
            this.timeScaleRow10 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.timeScaleRow11 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.timeScaleRow12 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.defaultTimeGrid2 = new DAG.Views.Gantt.Windows.Forms.DefaultTimeGrid();
            this.workingTimesGrid2 = new DAG.Views.Gantt.Windows.Forms.WorkingTimesGrid();
            this.timeScaleRow4 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.timeScaleRow5 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.timeScaleRow6 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.scheduleChart = new DAG.Views.Gantt.Windows.Forms.ScheduleChart();
            this.infoColumn2 = new DAG.Views.Gantt.Windows.Forms.InfoColumn();
            this.treeColumn2 = new DAG.Views.Windows.Forms.TreeColumn();
            this.timeScaleRow7 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.timeScaleRow8 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.timeScaleRow9 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.infoColumn1 = new DAG.Views.Gantt.Windows.Forms.InfoColumn();
            this.treeColumn1 = new DAG.Views.Windows.Forms.TreeColumn();
            this.defaultTimeGrid = new DAG.Views.Gantt.Windows.Forms.DefaultTimeGrid();
            this.workingTimesGrid = new DAG.Views.Gantt.Windows.Forms.WorkingTimesGrid();
            this.timeScaleRow1 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.timeScaleRow2 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.timeScaleRow3 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.loadChart = new DAG.Views.Gantt.Windows.Forms.LoadChart();
            this.defaultTimeGrid3 = new DAG.Views.Gantt.Windows.Forms.DefaultTimeGrid();
            this.workingTimesGrid3 = new DAG.Views.Gantt.Windows.Forms.WorkingTimesGrid();
            this.defaultTimeGrid1 = new DAG.Views.Gantt.Windows.Forms.DefaultTimeGrid();
            this.workingTimesGrid1 = new DAG.Views.Gantt.Windows.Forms.WorkingTimesGrid();
            this.timeScaleRow13 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.timeScaleRow14 = new DAG.Views.Gantt.Windows.Forms.TimeScaleRow();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ganttChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scheduleChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loadChart)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.ganttChart);
            this.pnlControls.Controls.Add(this.splitter1);
            this.pnlControls.Controls.Add(this.scheduleChart);
            this.pnlControls.Controls.Add(this.loadChart);
            this.pnlControls.Size = new System.Drawing.Size(1019, 615);
            // 
            // pnlBottom
            // 
            this.pnlBottom.ApplyButtonVisible = true;
            this.pnlBottom.CancelButtonVisible = true;
            this.pnlBottom.Location = new System.Drawing.Point(0, 615);
            this.pnlBottom.OKButtonVisible = true;
            this.pnlBottom.Size = new System.Drawing.Size(1019, 34);
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.MenuSettings.ForceSerialization = true;
            this.toolbarsManager.ToolbarSettings.ForceSerialization = true;
            // 
            // ganttChart
            // 
            this.ganttChart.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ganttChart.CanCreateConstraint = false;
            this.ganttChart.CanEditActivities = false;
            this.ganttChart.CanEditComplete = false;
            this.ganttChart.CanMoveTableColumns = false;
            this.ganttChart.CanPanTimeScale = false;
            this.ganttChart.CanResizeRows = false;
            this.ganttChart.CanResizeTableColumns = false;
            this.ganttChart.CanResizeTableColumnsByMove = false;
            this.ganttChart.ConstraintLinkStyle = DAG.Views.Gantt.Windows.Forms.ConstraintLinkStyle.Rectangular;
            this.ganttChart.ConstraintsColor = System.Drawing.Color.Blue;
            this.ganttChart.ConstraintsWidth = 0F;
            dateIndicator1.Color = System.Drawing.Color.Red;
            dateIndicator1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dateIndicator1.Time = new System.DateTime(0L);
            currentDateIndicator1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dateIndicator3.Color = System.Drawing.Color.Red;
            dateIndicator3.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dateIndicator3.Time = new System.DateTime(0L);
            this.ganttChart.DateIndicators.Add(dateIndicator1);
            this.ganttChart.DateIndicators.Add(currentDateIndicator1);
            this.ganttChart.DateIndicators.Add(dateIndicator3);
            this.ganttChart.FirstVisibleTime = new System.DateTime(2008, 7, 29, 11, 42, 45, 194);
            this.ganttChart.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.ganttChart.GridLineStyle = DAG.Views.Windows.Forms.GridLineStyle.Dot;
            this.ganttChart.Location = new System.Drawing.Point(450, 26);
            this.ganttChart.Name = "ganttChart";
            this.ganttChart.Size = new System.Drawing.Size(400, 200);
            this.ganttChart.SnapUnit = DAG.Views.Gantt.TimeUnit.Day;
            this.ganttChart.SplitterPosition = 260;
            this.ganttChart.TabIndex = 0;
            this.ganttChart.TableColumns.Clear();
            this.ganttChart.TableColumns.AddRange(new DAG.Views.Windows.Forms.TableColumn[] {
            this.infoColumn3,
            this.treeColumn3,
            this.tableColumn1,
            this.tableColumn2,
            this.tableColumn3,
            this.tableColumn4});
            this.ganttChart.TimeScaleRowPolicy = DAG.Views.Gantt.Windows.Forms.TimeScaleRowPolicy.Fit;
            this.ganttChart.TimeScaleRows.AddRange(new DAG.Views.Gantt.Windows.Forms.TimeScaleRow[] {
            this.timeScaleRow10,
            this.timeScaleRow11,
            this.timeScaleRow14,
            this.timeScaleRow12});
            this.ganttChart.VisibleDuration = System.TimeSpan.Parse("5.13:00:00");
            this.ganttChart.VScrollBar = DAG.Views.Windows.Forms.ScrollBarVisibility.Auto;
            // 
            // infoColumn3
            // 
            this.infoColumn3.ActivityNotAffectedToolTip = "Мероприятию не назначены участники";
            this.infoColumn3.MappingName = null;
            this.infoColumn3.ResourceNotAffectedToolTip = "Участник не занят";
            this.infoColumn3.ShowToolTip = true;
            this.infoColumn3.TextAlign = System.Drawing.StringAlignment.Near;
            this.infoColumn3.Width = 24;
            // 
            // treeColumn3
            // 
            this.treeColumn3.HeaderText = "Наименование";
            this.treeColumn3.LineStyle = DAG.Views.Windows.Forms.GridLineStyle.None;
            this.treeColumn3.MappingName = "Name";
            this.treeColumn3.ShowToolTip = true;
            this.treeColumn3.TextAlign = System.Drawing.StringAlignment.Near;
            this.treeColumn3.Width = 150;
            this.treeColumn3.WordWrapping = true;
            // 
            // tableColumn1
            // 
            this.tableColumn1.HeaderText = "Длительность";
            this.tableColumn1.MappingName = "Duration";
            this.tableColumn1.TextAlign = System.Drawing.StringAlignment.Far;
            this.tableColumn1.Width = 75;
            // 
            // tableColumn2
            // 
            this.tableColumn2.HeaderText = "Начало";
            this.tableColumn2.MappingName = "StartTime";
            this.tableColumn2.TextAlign = System.Drawing.StringAlignment.Far;
            this.tableColumn2.Width = 75;
            // 
            // tableColumn3
            // 
            this.tableColumn3.HeaderText = "Конец";
            this.tableColumn3.MappingName = "EndTime";
            this.tableColumn3.TextAlign = System.Drawing.StringAlignment.Far;
            this.tableColumn3.Width = 75;
            // 
            // tableColumn4
            // 
            this.tableColumn4.HeaderText = "Ресурсы";
            this.tableColumn4.MappingName = "Reservations";
            this.tableColumn4.TextAlign = System.Drawing.StringAlignment.Near;
            this.tableColumn4.Width = 100;
            // 
            // timeScaleRow10
            // 
            this.timeScaleRow10.DisplayFormat = "yyyy";
            this.timeScaleRow10.TextAlign = System.Drawing.StringAlignment.Center;
            this.timeScaleRow10.TimeUnit = DAG.Views.Gantt.TimeUnit.Year;
            this.timeScaleRow10.TruncateLabels = false;
            // 
            // timeScaleRow11
            // 
            this.timeScaleRow11.DisplayFormat = "QQQ";
            this.timeScaleRow11.TextAlign = System.Drawing.StringAlignment.Center;
            this.timeScaleRow11.TimeUnit = DAG.Views.Gantt.TimeUnit.Month;
            this.timeScaleRow11.TruncateLabels = false;
            // 
            // timeScaleRow12
            // 
            this.timeScaleRow12.DisplayFormat = "dd";
            this.timeScaleRow12.TextAlign = System.Drawing.StringAlignment.Center;
            this.timeScaleRow12.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // defaultTimeGrid2
            // 
            this.defaultTimeGrid2.DashStyle = DAG.Views.Windows.Forms.GridLineStyle.Solid;
            this.defaultTimeGrid2.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // workingTimesGrid2
            // 
            this.workingTimesGrid2.HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent25;
            // 
            // timeScaleRow4
            // 
            this.timeScaleRow4.DisplayFormat = "dd";
            this.timeScaleRow4.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // timeScaleRow5
            // 
            this.timeScaleRow5.DisplayFormat = "dd";
            this.timeScaleRow5.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // timeScaleRow6
            // 
            this.timeScaleRow6.DisplayFormat = "dd";
            this.timeScaleRow6.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 512);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1019, 3);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // scheduleChart
            // 
            this.scheduleChart.ActivityLayoutStyle = DAG.Views.Gantt.Windows.Forms.ActivityLayoutStyle.Text;
            this.scheduleChart.ActivityToolTip = "\'Плановое мероприятие: \' + ((Name != \'\')? Name : ID) + \'\\n\' + $startTime + \' : \' +" +
    " StartTime + \'\\n\' + $endTime + \' : \' + EndTime+ \'     \' + $duration + \' : \' + Durati" +
    "on";
            this.scheduleChart.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.scheduleChart.CanEditActivities = false;
            this.scheduleChart.CanEditComplete = false;
            this.scheduleChart.CanMoveReservation = false;
            this.scheduleChart.CanMoveTableColumns = false;
            this.scheduleChart.CanPanTimeScale = false;
            this.scheduleChart.CanResizeRows = false;
            this.scheduleChart.CanResizeTableColumns = false;
            this.scheduleChart.CanResizeTableColumnsByMove = false;
            dateIndicator2.Color = System.Drawing.Color.Red;
            dateIndicator2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dateIndicator2.Time = new System.DateTime(0L);
            currentDateIndicator2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dateIndicator4.Color = System.Drawing.Color.Red;
            dateIndicator4.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dateIndicator4.Time = new System.DateTime(0L);
            this.scheduleChart.DateIndicators.Add(dateIndicator2);
            this.scheduleChart.DateIndicators.Add(currentDateIndicator2);
            this.scheduleChart.DateIndicators.Add(dateIndicator4);
            this.scheduleChart.FirstVisibleTime = new System.DateTime(2008, 7, 29, 11, 42, 45, 210);
            this.scheduleChart.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.scheduleChart.GridLineStyle = DAG.Views.Windows.Forms.GridLineStyle.Dot;
            this.scheduleChart.Location = new System.Drawing.Point(28, 24);
            this.scheduleChart.Name = "scheduleChart";
            this.scheduleChart.Size = new System.Drawing.Size(400, 200);
            this.scheduleChart.SnapUnit = DAG.Views.Gantt.TimeUnit.Day;
            this.scheduleChart.SplitterPosition = 260;
            this.scheduleChart.TabIndex = 8;
            this.scheduleChart.TableColumns.Clear();
            this.scheduleChart.TableColumns.AddRange(new DAG.Views.Windows.Forms.TableColumn[] {
            this.infoColumn2,
            this.treeColumn2});
            this.scheduleChart.TimeScaleRowPolicy = DAG.Views.Gantt.Windows.Forms.TimeScaleRowPolicy.Fit;
            this.scheduleChart.TimeScaleRows.AddRange(new DAG.Views.Gantt.Windows.Forms.TimeScaleRow[] {
            this.timeScaleRow7,
            this.timeScaleRow8,
            this.timeScaleRow13,
            this.timeScaleRow9});
            this.scheduleChart.VisibleDuration = System.TimeSpan.Parse("5.13:00:00");
            this.scheduleChart.VScrollBar = DAG.Views.Windows.Forms.ScrollBarVisibility.Auto;
            this.scheduleChart.SelectionChanged += new DAG.Views.Windows.Forms.TableSelectionChangedEventHandler(this.scheduleChart_SelectionChanged);
            this.scheduleChart.SplitterPositionChanged += new System.EventHandler(this.scheduleChart_SplitterPositionChanged);
            this.scheduleChart.TimeScaleRowsChanged += new System.EventHandler(this.scheduleChart_TimeScaleRowsChanged);
            // 
            // infoColumn2
            // 
            this.infoColumn2.ActivityNotAffectedToolTip = "Мероприятию не назначены участники";
            this.infoColumn2.MappingName = null;
            this.infoColumn2.ResourceNotAffectedToolTip = "Участник не занят";
            this.infoColumn2.ShowToolTip = true;
            this.infoColumn2.TextAlign = System.Drawing.StringAlignment.Near;
            this.infoColumn2.Width = 24;
            // 
            // treeColumn2
            // 
            this.treeColumn2.HeaderText = "ФИО";
            this.treeColumn2.LineStyle = DAG.Views.Windows.Forms.GridLineStyle.None;
            this.treeColumn2.MappingName = "Name";
            this.treeColumn2.ShowToolTip = true;
            this.treeColumn2.TextAlign = System.Drawing.StringAlignment.Near;
            this.treeColumn2.Width = 150;
            this.treeColumn2.WordWrapping = true;
            // 
            // timeScaleRow7
            // 
            this.timeScaleRow7.DisplayFormat = "yyyy";
            this.timeScaleRow7.TextAlign = System.Drawing.StringAlignment.Center;
            this.timeScaleRow7.TimeUnit = DAG.Views.Gantt.TimeUnit.Year;
            this.timeScaleRow7.TruncateLabels = false;
            // 
            // timeScaleRow8
            // 
            this.timeScaleRow8.DisplayFormat = "QQQ";
            this.timeScaleRow8.TextAlign = System.Drawing.StringAlignment.Center;
            this.timeScaleRow8.TimeUnit = DAG.Views.Gantt.TimeUnit.Month;
            this.timeScaleRow8.TruncateLabels = false;
            // 
            // timeScaleRow9
            // 
            this.timeScaleRow9.DisplayFormat = "dd";
            this.timeScaleRow9.TextAlign = System.Drawing.StringAlignment.Center;
            this.timeScaleRow9.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // infoColumn1
            // 
            this.infoColumn1.MappingName = null;
            this.infoColumn1.ShowToolTip = true;
            this.infoColumn1.TextAlign = System.Drawing.StringAlignment.Near;
            this.infoColumn1.Width = 24;
            // 
            // treeColumn1
            // 
            this.treeColumn1.LineStyle = DAG.Views.Windows.Forms.GridLineStyle.None;
            this.treeColumn1.MappingName = null;
            this.treeColumn1.TextAlign = System.Drawing.StringAlignment.Near;
            // 
            // defaultTimeGrid
            // 
            this.defaultTimeGrid.DashStyle = DAG.Views.Windows.Forms.GridLineStyle.Solid;
            this.defaultTimeGrid.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // workingTimesGrid
            // 
            this.workingTimesGrid.HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent25;
            // 
            // timeScaleRow1
            // 
            this.timeScaleRow1.DisplayFormat = "dd";
            this.timeScaleRow1.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // timeScaleRow2
            // 
            this.timeScaleRow2.DisplayFormat = "dd";
            this.timeScaleRow2.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // timeScaleRow3
            // 
            this.timeScaleRow3.DisplayFormat = "dd";
            this.timeScaleRow3.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // loadChart
            // 
            this.loadChart.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.loadChart.ChartColor = System.Drawing.Color.PaleGreen;
            this.loadChart.ChartPosition = 260;
            this.loadChart.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.loadChart.GanttModel = null;
            this.loadChart.GridLineStyle = DAG.Views.Windows.Forms.GridLineStyle.Dot;
            this.loadChart.Location = new System.Drawing.Point(0, 515);
            this.loadChart.Name = "loadChart";
            this.loadChart.Size = new System.Drawing.Size(1019, 100);
            this.loadChart.TabIndex = 9;
            this.loadChart.TimeGrids.Clear();
            this.loadChart.TimeGrids.AddRange(new DAG.Views.Gantt.Windows.Forms.TimeGrid[] {
            this.defaultTimeGrid3,
            this.workingTimesGrid3});
            this.loadChart.TimeLine = this.scheduleChart;
            // 
            // defaultTimeGrid3
            // 
            this.defaultTimeGrid3.DashStyle = DAG.Views.Windows.Forms.GridLineStyle.Solid;
            this.defaultTimeGrid3.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // workingTimesGrid3
            // 
            this.workingTimesGrid3.HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent25;
            // 
            // defaultTimeGrid1
            // 
            this.defaultTimeGrid1.DashStyle = DAG.Views.Windows.Forms.GridLineStyle.Solid;
            this.defaultTimeGrid1.TimeUnit = DAG.Views.Gantt.TimeUnit.Day;
            // 
            // workingTimesGrid1
            // 
            this.workingTimesGrid1.HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent25;
            // 
            // timeScaleRow13
            // 
            this.timeScaleRow13.DisplayFormat = "MMM";
            this.timeScaleRow13.TimeUnit = DAG.Views.Gantt.TimeUnit.Week;
            // 
            // timeScaleRow14
            // 
            this.timeScaleRow14.DisplayFormat = "MMM";
            this.timeScaleRow14.TimeUnit = DAG.Views.Gantt.TimeUnit.Week;
            // 
            // FormDialogAutoView
            // 
            this.ClientSize = new System.Drawing.Size(1019, 649);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormDialogAutoView";
            this.Text = "Просмотр результата автопланирования";
            this.Shown += new System.EventHandler(this.FormDialogAutoView_Shown);
            this.Controls.SetChildIndex(this.pnlBottom, 0);
            this.Controls.SetChildIndex(this.pnlControls, 0);
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ganttChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scheduleChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loadChart)).EndInit();
            this.ResumeLayout(false);

    }
  }
}
