namespace Allabex.Cell
{
    /// <summary>Строка, столбец или ячейка.</summary>
    public enum RowOrColumn
    {
        /// <summary>Строка целиком.</summary>
        Row,

        /// <summary>Столбец целиком.</summary>
        Column,

        /// <summary>Сам диапазон.</summary>
        Cell
    }

    /// <summary>Способ удаления ячеек.</summary>
    public enum DeleteType
    {
        /// <summary>Со сдвигом вверх.</summary>
        ShiftUp,

        /// <summary>Со сдвигом влево.</summary>
        ShiftLeft
    }

    /// <summary>Команда очистки.</summary>
    public enum ClearCommandType
    {
        /// <summary>Содержимое.</summary>
        Contents,

        /// <summary>Форматы.</summary>
        Formats,

        /// <summary>Всё.</summary>
        All
    }

    /// <summary>Команда над файлом.</summary>
    public enum FileCommandType
    {
        /// <summary>Открыть.</summary>
        Open,

        /// <summary>Сохранить.</summary>
        Save,

        /// <summary>Сохранить как.</summary>
        SaveAs,

        /// <summary>Закрыть книгу.</summary>
        CloseBook
    }
}
