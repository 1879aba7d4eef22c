namespace Allabex.Revizor.DomainControllers
{
    using System.Collections.Generic;

    /// <summary>
    /// Контроллер данных: команды панели инструментов формы.
    /// </summary>
    public class RevizorDataController
    {
        public const string BUTTON_GANTT = "BUTTON_GANTT";
        public const string BUTTON_SCHEDULE = "BUTTON_SCHEDULE";
        public const string SEPARATOR2 = "SEPARATOR2";
        public const string BUTTON_ZOOMIN = "BUTTON_ZOOMIN";
        public const string BUTTON_ZOOMOUT = "BUTTON_ZOOMOUT";
        public const string BUTTON_ZOOMTOFIT = "BUTTON_ZOOMTOFIT";
        public const string SEPARATOR3 = "SEPARATOR3";
        public const string BUTTON_EXIT = "BUTTON_EXIT";

        /// <summary>
        /// Код формы, первая часть ключа инструмента.
        /// </summary>
        public string FormCode
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Команды панели инструментов: код и заголовок ("-" - разделитель).
        /// </summary>
        public KeyValuePair<string, string>[] ToolBar
        {
            get
            {
                return new[]
                           {
                               new KeyValuePair<string, string>(BUTTON_GANTT, "Мероприятия"),
                               new KeyValuePair<string, string>(BUTTON_SCHEDULE, "Участники"),
                               new KeyValuePair<string, string>(SEPARATOR2, "-"),
                               new KeyValuePair<string, string>(BUTTON_ZOOMIN, "Увеличить"),
                               new KeyValuePair<string, string>(BUTTON_ZOOMOUT, "Уменьшить"),
                               new KeyValuePair<string, string>(BUTTON_ZOOMTOFIT, "По размеру"),
                               new KeyValuePair<string, string>(SEPARATOR3, "-"),
                               new KeyValuePair<string, string>(BUTTON_EXIT, "Выход"),
                           };
            }
        }

        /// <summary>
        /// Ключ инструмента: код формы и код команды через точку.
        /// </summary>
        public string GetKey(string code)
        {
            return FormCode + "." + code;
        }

        /// <summary>
        /// Код команды: часть ключа после последней точки.
        /// </summary>
        public string GetLeafCode(string key)
        {
            return key.Substring(key.LastIndexOf('.') + 1);
        }
    }
}
