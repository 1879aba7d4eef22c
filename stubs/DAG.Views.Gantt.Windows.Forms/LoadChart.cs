// Stand-in for the outside Gantt chart library: the day-by-day load of one resource.
namespace DAG.Views.Gantt.Windows.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using DAG.Views.Windows.Forms;

    /// <summary>Загрузка ресурса по дням.</summary>
    public class LoadChart : UserControl, ISupportInitialize
    {
        private GanttChartBase _mTimeLine;
        private IResource _mResource;
        private int _mChartPosition;

        public LoadChart()
        {
            DoubleBuffered = ResizeRedraw = true;
        }

        public Color ChartColor { get; set; }
        public IGanttModel GanttModel { get; set; }
        public GridLineStyle GridLineStyle { get; set; }
        public TimeGrids TimeGrids { get; } = new TimeGrids();

        public int ChartPosition
        {
            get { return _mChartPosition; }
            set { _mChartPosition = value; Invalidate(); }
        }

        public IResource Resource
        {
            get { return _mResource; }
            set { _mResource = value; Invalidate(); }
        }

        public GanttChartBase TimeLine
        {
            get { return _mTimeLine; }
            set
            {
                if (_mTimeLine != null)
                    _mTimeLine.VisibleSpanChanged -= TimeLineSpanChanged;
                _mTimeLine = value;
                _mTimeLine.VisibleSpanChanged += TimeLineSpanChanged;
                Invalidate();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_mResource == null)
                return;
            IGanttModel model = GanttModel ?? _mTimeLine.GanttModel;
            if (model == null)
                return;
            List<DataRow> activities = GanttChartBase.ReservedActivities(model, _mResource.ID);
            float width = ClientSize.Width - _mChartPosition;
            using (Brush brush = new SolidBrush(ChartColor))
            {
                for (DateTime day = _mTimeLine.FirstVisibleTime.Date; day < _mTimeLine.LastVisibleTime; day = day.AddDays(1))
                {
                    int count = activities.FindAll(a => (DateTime)a["StartTime"] < day.AddDays(1) && (DateTime)a["EndTime"] > day).Count;
                    float x = _mTimeLine.TimeToX(day, width);
                    float h = (ClientSize.Height - 4f) * count / Math.Max(1, activities.Count);
                    e.Graphics.FillRectangle(brush, _mChartPosition + x, ClientSize.Height - h, _mTimeLine.TimeToX(day.AddDays(1), width) - x - 1, h);
                }
            }
        }

        private void TimeLineSpanChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
    }
}
