namespace Allabex.Revizor.Win.UI
{
    /// <summary>
    /// Форма с диаграммой.
    /// </summary>
    public interface IChartForm
    {
        void ZoomIn();

        void ZoomOut();

        void ZoomToFit();

        /// <summary>
        /// Показать диаграмму по коду команды.
        /// </summary>
        void ShowChart(string key);
    }
}
