// Stand-in for the outside Gantt chart library: chart settings that are only kept.
namespace DAG.Views.Gantt.Windows.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using DAG.Views.Windows.Forms;

    /// <summary>Информационный столбец.</summary>
    public class InfoColumn : TableColumn
    {
        public string ActivityNotAffectedToolTip { get; set; }
        public string ResourceNotAffectedToolTip { get; set; }
    }

    /// <summary>Линия даты.</summary>
    public class DateIndicator
    {
        public Color Color { get; set; }
        public DashStyle DashStyle { get; set; }
        public DateTime Time { get; set; }
    }

    /// <summary>Линия сегодняшней даты.</summary>
    public class CurrentDateIndicator : DateIndicator
    {
        public CurrentDateIndicator()
        {
            Color = Color.Blue;
            Time = DateTime.Today;
        }
    }

    /// <summary>Стиль полосы.</summary>
    public class ActivityBarStyle
    {
        public string ToolTip { get; set; }
        public string StyleFor { get; set; }
        public ActivityBar Bar { get; set; } = new ActivityBar();
        public ActivityBarText RightText { get; set; } = new ActivityBarText();
        public ActivityBarText InsideText { get; set; } = new ActivityBarText();
    }

    /// <summary>Вид полосы.</summary>
    public class ActivityBar
    {
        public Color BorderColor { get; set; }
        public Color Color { get; set; } = Color.RoyalBlue;
        public HatchStyle HatchStyle { get; set; }
        public ActivityBarFillStyle FillStyle { get; set; }
        public Color SecondColor { get; set; }
    }

    /// <summary>Надпись полосы.</summary>
    public class ActivityBarText
    {
        public string Value { get; set; }
    }

    /// <summary>Строка шкалы.</summary>
    public class TimeScaleRow
    {
        public string DisplayFormat { get; set; }
        public StringAlignment TextAlign { get; set; }
        public TimeUnit TimeUnit { get; set; }
        public bool TruncateLabels { get; set; }
    }

    /// <summary>Сетка времени.</summary>
    public class TimeGrid
    {
    }

    /// <summary>Линии сетки.</summary>
    public class DefaultTimeGrid : TimeGrid
    {
        public GridLineStyle DashStyle { get; set; }
        public TimeUnit TimeUnit { get; set; }
    }

    /// <summary>Штриховка рабочего времени.</summary>
    public class WorkingTimesGrid : TimeGrid
    {
        public HatchStyle HatchStyle { get; set; }
    }

    /// <summary>Сетки времени.</summary>
    public class TimeGrids : List<TimeGrid>
    {
        public void Synchronize(TimeGrids other)
        {
            Clear();
            AddRange(other);
        }
    }

    /// <summary>Заливка полосы.</summary>
    public enum ActivityBarFillStyle { Solid, Hatch }

    /// <summary>Вид связей.</summary>
    public enum ConstraintLinkStyle { Rectangular }

    /// <summary>Подбор шкалы.</summary>
    public enum TimeScaleRowPolicy { Fit }

    /// <summary>Раскладка полос.</summary>
    public enum ActivityLayoutStyle { Text }
}
