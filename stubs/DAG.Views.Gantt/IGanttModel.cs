// Stand-in for the outside Gantt chart library: the model the charts show.
namespace DAG.Views.Gantt
{
    using System.Data;

    /// <summary>
    /// Мероприятия, ресурсы и их назначения.
    /// </summary>
    public interface IGanttModel
    {
        /// <summary>
        /// ID, Name, StartTime, EndTime, Duration и столбцы вызывающего.
        /// </summary>
        DataTable Activities { get; }

        /// <summary>
        /// ID, Name.
        /// </summary>
        DataTable Resources { get; }

        /// <summary>
        /// ActivityID, ResourceID.
        /// </summary>
        DataTable Reservations { get; }
    }

    /// <summary>
    /// Строка ресурса, как её выдают диаграммы.
    /// </summary>
    public interface IResource
    {
        int ID { get; }

        string Name { get; }
    }
}
