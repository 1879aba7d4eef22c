// Stand-in for the outside Gantt chart library: time units.
namespace DAG.Views.Gantt
{
    /// <summary>Единица времени.</summary>
    public enum TimeUnit { Day, Week, Month, Year }
}
