// Stand-in for the outside Gantt chart library: a table with a time area beside it.
namespace DAG.Views.Gantt.Windows.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using DAG.Views.Windows.Forms;

    /// <summary>Основа диаграмм: таблица слева, время справа.</summary>
    public abstract class GanttChartBase : UserControl, ISupportInitialize
    {
        private readonly DataGridView _mGrid = new DataGridView();
        private readonly Splitter _mSplitter = new Splitter();
        private readonly TimePanel _mTime = new TimePanel();
        private readonly GanttTable _mTable = new GanttTable();
        private readonly bool _mByResource;
        private IGanttModel _mModel;
        private DateTime _mFirst = DateTime.Today;
        private TimeSpan _mDuration = TimeSpan.FromDays(7);
        private int _mSplitterPosition = 200;

        internal GanttChartBase(bool byResource)
        {
            _mByResource = byResource;
            _mGrid.Dock = _mSplitter.Dock = DockStyle.Left;
            _mGrid.Width = _mSplitterPosition;
            _mGrid.ReadOnly = true;
            _mGrid.AllowUserToAddRows = _mGrid.RowHeadersVisible = _mGrid.AutoGenerateColumns = false;
            _mGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _mSplitter.Width = 4;
            _mTime.Dock = DockStyle.Fill;
            _mTime.BackColor = Color.White;
            Controls.AddRange(new Control[] { _mTime, _mSplitter, _mGrid });
            _mGrid.SizeChanged += GridSizeChanged;
            _mGrid.ColumnWidthChanged += delegate(object sender, DataGridViewColumnEventArgs e)
            {
                if (e.Column.Tag is TableColumn)
                    ((TableColumn)e.Column.Tag).Width = e.Column.Width;
            };
            // The rows move on scrolling, filtering and sorting; following the grid's paints keeps the bars aligned.
            _mGrid.Paint += delegate { _mTime.Invalidate(); };
            _mTime.Paint += PaintTime;
            ActivityBarStyles.Add(new ActivityBarStyle());
            ActivityBarStyles[0].RightText.Value = ActivityBarStyles[0].InsideText.Value = "Name";
        }

        public event EventHandler SplitterPositionChanged;

        public event EventHandler TimeScaleRowsChanged;

        internal event EventHandler VisibleSpanChanged;

        public bool CanEditActivities { get; set; }
        public bool CanEditComplete { get; set; }
        public bool CanMoveTableColumns { get; set; }
        public bool CanPanTimeScale { get; set; }
        public bool CanResizeRows { get; set; }
        public bool CanResizeTableColumns { get; set; }
        public bool CanResizeTableColumnsByMove { get; set; }
        public FlatStyle FlatStyle { get; set; }
        public GridLineStyle GridLineStyle { get; set; }
        public TimeUnit SnapUnit { get; set; }
        public TimeScaleRowPolicy TimeScaleRowPolicy { get; set; }
        public ScrollBarVisibility VScrollBar { get; set; }
        public string ActivityToolTip { get; set; }
        public List<TimeScaleRow> TimeScaleRows { get; } = new List<TimeScaleRow>();
        public TimeGrids TimeGrids { get; } = new TimeGrids();
        public List<DateIndicator> DateIndicators { get; } = new List<DateIndicator>();
        public List<ActivityBarStyle> ActivityBarStyles { get; } = new List<ActivityBarStyle>();

        public TableColumns TableColumns { get { return _mTable.Columns; } }

        public GanttTable GanttTable { get { return _mTable; } }

        public int SplitterWidth { get { return _mSplitter.Width; } }

        public int SplitterPosition
        {
            get { return _mGrid.Width; }
            set { _mGrid.Width = value; }
        }

        public DateTime FirstVisibleTime
        {
            get { return _mFirst; }
            set { SetSpan(value, _mDuration); }
        }

        public DateTime LastVisibleTime
        {
            get { return _mFirst + _mDuration; }
            set { SetSpan(_mFirst, value - _mFirst); }
        }

        public TimeSpan VisibleDuration
        {
            get { return _mDuration; }
            set { SetSpan(_mFirst, value); }
        }

        public IGanttModel GanttModel
        {
            get { return _mModel; }
            set { _mModel = value; Bind(); }
        }

        internal DataGridView Grid { get { return _mGrid; } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void ZoomIn()
        {
            Zoom(_mFirst + new TimeSpan(_mDuration.Ticks / 4), new TimeSpan(_mDuration.Ticks / 2));
        }

        public void ZoomOut()
        {
            Zoom(_mFirst - new TimeSpan(_mDuration.Ticks / 2), new TimeSpan(_mDuration.Ticks * 2));
        }

        public void ZoomToFit(bool animated)
        {
            if (_mModel == null || _mModel.Activities.Rows.Count == 0)
                return;
            DateTime min = (DateTime)_mModel.Activities.Compute("Min(StartTime)", null);
            Zoom(min, (DateTime)_mModel.Activities.Compute("Max(EndTime)", null) - min);
        }

        internal float TimeToX(DateTime time, float width)
        {
            return Math.Max(-1, Math.Min(width + 1, (float)((time - _mFirst).Ticks * (double)width / _mDuration.Ticks)));
        }

        internal static List<DataRow> ReservedActivities(IGanttModel model, object resourceId)
        {
            List<DataRow> result = new List<DataRow>();
            foreach (DataRow r in model.Reservations.Select("ResourceID = " + resourceId))
            {
                DataRow activity = model.Activities.Rows.Find(r["ActivityID"]);
                if (activity != null)
                    result.Add(activity);
            }
            return result;
        }

        private void Zoom(DateTime first, TimeSpan duration)
        {
            SetSpan(first, duration);
            if (TimeScaleRowsChanged != null)
                TimeScaleRowsChanged(this, EventArgs.Empty);
        }

        private void SetSpan(DateTime first, TimeSpan duration)
        {
            _mFirst = first;
            _mDuration = duration;
            _mTime.Invalidate();
            if (VisibleSpanChanged != null)
                VisibleSpanChanged(this, EventArgs.Empty);
        }

        private void Bind()
        {
            _mGrid.DataSource = null;
            _mGrid.Columns.Clear();
            _mTable.View = _mModel == null ? null : new DataView(_mByResource ? _mModel.Resources : _mModel.Activities, _mTable.RowFilter, null, DataViewRowState.CurrentRows);
            foreach (TableColumn c in _mTable.Columns)
            {
                c.GridColumn = null;
                if (_mModel == null || c.MappingName == null)
                    continue;
                c.GridColumn = new DataGridViewTextBoxColumn { DataPropertyName = c.MappingName, HeaderText = c.HeaderText, Width = c.Width, Tag = c };
                _mGrid.Columns.Add(c.GridColumn);
            }
            _mGrid.DataSource = _mTable.View;
        }

        private void GridSizeChanged(object sender, EventArgs e)
        {
            if (_mGrid.Width == _mSplitterPosition)
                return;
            _mSplitterPosition = _mGrid.Width;
            if (SplitterPositionChanged != null)
                SplitterPositionChanged(this, EventArgs.Empty);
        }

        private void PaintTime(object sender, PaintEventArgs e)
        {
            float width = _mTime.Width;
            for (int i = Math.Max(0, _mGrid.FirstDisplayedScrollingRowIndex); i < _mGrid.Rows.Count; i++)
            {
                Rectangle r = _mGrid.GetRowDisplayRectangle(i, true);
                if (r.Height == 0)
                    break;
                DataRow row = ((DataRowView)_mGrid.Rows[i].DataBoundItem).Row;
                foreach (DataRow a in _mByResource ? ReservedActivities(_mModel, row["ID"]) : new List<DataRow> { row })
                {
                    float x = TimeToX((DateTime)a["StartTime"], width);
                    using (Brush brush = new SolidBrush(ActivityBarStyles[0].Bar.Color))
                        e.Graphics.FillRectangle(brush, x, r.Top + 3, TimeToX((DateTime)a["EndTime"], width) - x, r.Height - 6);
                }
            }
            foreach (DateIndicator d in DateIndicators)
            {
                using (Pen pen = new Pen(d.Color))
                {
                    pen.DashStyle = d.DashStyle;
                    e.Graphics.DrawLine(pen, TimeToX(d.Time, width), 0, TimeToX(d.Time, width), _mTime.Height);
                }
            }
        }

        private class TimePanel : Panel
        {
            public TimePanel()
            {
                DoubleBuffered = ResizeRedraw = true;
            }
        }
    }

    /// <summary>Диаграмма Ганта: строки — мероприятия.</summary>
    public class GanttChart : GanttChartBase
    {
        public GanttChart() : base(false)
        {
        }

        public bool CanCreateConstraint { get; set; }
        public ConstraintLinkStyle ConstraintLinkStyle { get; set; }
        public Color ConstraintsColor { get; set; }
        public float ConstraintsWidth { get; set; }
    }

    /// <summary>Расписание ресурсов: строки — ресурсы.</summary>
    public class ScheduleChart : GanttChartBase
    {
        public ScheduleChart() : base(true)
        {
            Grid.SelectionChanged += delegate
            {
                if (SelectionChanged != null)
                    SelectionChanged(this, new TableSelectionChangedEventArgs());
            };
        }

        public event TableSelectionChangedEventHandler SelectionChanged;

        public bool CanMoveReservation { get; set; }
        public ActivityLayoutStyle ActivityLayoutStyle { get; set; }

        public IResource[] GetSelectedResources()
        {
            List<IResource> result = new List<IResource>();
            foreach (DataGridViewRow row in Grid.SelectedRows)
                result.Add(new Resource((DataRowView)row.DataBoundItem));
            return result.ToArray();
        }

        private class Resource : IResource
        {
            private readonly DataRowView _mView;

            public Resource(DataRowView view)
            {
                _mView = view;
            }

            public int ID { get { return (int)_mView["ID"]; } }

            public string Name { get { return _mView["Name"] as string; } }
        }
    }

    /// <summary>Таблица диаграммы.</summary>
    public class GanttTable
    {
        private string _mRowFilter = "";

        public TableColumns Columns { get; } = new TableColumns();
        public bool HideChilds { get; set; }
        internal DataView View { get; set; }

        public string RowFilter
        {
            get { return _mRowFilter; }
            set
            {
                _mRowFilter = value;
                if (View != null)
                    View.RowFilter = value;
            }
        }
    }
}
