// Stand-in for the outside Gantt chart library: table columns and table settings.
namespace DAG.Views.Windows.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Столбец таблицы.</summary>
    public class TableColumn
    {
        private int _mWidth = 100;

        public event EventHandler WidthChanged;

        public string HeaderText { get; set; }
        public string MappingName { get; set; }
        public StringAlignment TextAlign { get; set; }
        public bool ShowToolTip { get; set; }
        internal DataGridViewColumn GridColumn { get; set; }

        public int Width
        {
            get { return _mWidth; }
            set
            {
                if (_mWidth == value)
                    return;
                _mWidth = value;
                if (GridColumn != null)
                    GridColumn.Width = value;
                if (WidthChanged != null)
                    WidthChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Столбец дерева.</summary>
    public class TreeColumn : TableColumn
    {
        public GridLineStyle LineStyle { get; set; }
        public bool WordWrapping { get; set; }
    }

    /// <summary>Столбцы таблицы.</summary>
    public class TableColumns : List<TableColumn>
    {
        public TableColumn[] FindColumnsByMappingName(string name)
        {
            return FindAll(c => c.MappingName == name).ToArray();
        }
    }

    /// <summary>Аргументы смены выделения.</summary>
    public class TableSelectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>Обработчик смены выделения.</summary>
    public delegate void TableSelectionChangedEventHandler(object sender, TableSelectionChangedEventArgs e);

    /// <summary>Вид линий.</summary>
    public enum GridLineStyle { Solid, Dot, None }

    /// <summary>Показ полосы прокрутки.</summary>
    public enum ScrollBarVisibility { Auto }
}
