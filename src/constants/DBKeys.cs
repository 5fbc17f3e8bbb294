namespace VetDesktop.constants
{
    /// <summary>
    /// Служебный класс настроек базы данных
    /// </summary>
    public static class DBKeys
    {
        /// <summary>
        /// настройка календаря - дата выбранного текущего дня
        /// </summary>
        public static string SchedulerDate = "SchedulerDate";
        /// <summary>
        /// настройка календаря - id врача, для которого смотреть события
        /// </summary>
        public static string SchedulerOwner = "SchedulerOwner";
        /// <summary>
        /// настройка сессии - данные о сессии
        /// </summary>
        public static string Session = "Session";
        /// <summary>
        /// The key name for the stored sort mode setting.
        /// </summary>
        public static string SortMode = "SortMode";
        /// <summary>
        /// настройка user - данные о пользователе
        /// </summary>
        public static string User = "User";
        /// <summary>
        /// настройка users - данные о пользователях
        /// </summary>
        public static string Users = "Users";
    }
}
