// Stand-in for the outside Gantt chart library: a model over three DataTables.
namespace DAG.Views.Gantt.Data
{
    using System;
    using System.Data;

    /// <summary>
    /// Модель диаграммы Ганта.
    /// </summary>
    public class GanttModel : IGanttModel
    {
        private readonly DataTable _mActivities = new DataTable("Activities");
        private readonly DataTable _mResources = new DataTable("Resources");
        private readonly DataTable _mReservations = new DataTable("Reservations");

        public GanttModel()
        {
            _mActivities.Columns.Add("ID", typeof(int));
            _mActivities.Columns.Add("Name", typeof(string));
            _mActivities.Columns.Add("StartTime", typeof(DateTime));
            _mActivities.Columns.Add("EndTime", typeof(DateTime));
            _mActivities.Columns.Add("Duration", typeof(TimeSpan));
            _mActivities.PrimaryKey = new[] { _mActivities.Columns["ID"] };
            _mResources.Columns.Add("ID", typeof(int));
            _mResources.Columns.Add("Name", typeof(string));
            _mResources.PrimaryKey = new[] { _mResources.Columns["ID"] };
            _mReservations.Columns.Add("ActivityID", typeof(int));
            _mReservations.Columns.Add("ResourceID", typeof(int));
        }

        public DataTable Activities { get { return _mActivities; } }

        public DataTable Resources { get { return _mResources; } }

        public DataTable Reservations { get { return _mReservations; } }
    }
}
