using System;
using System.IO;
using Crate.Core.DataContext;

namespace VetDesktop.db
{
    /// <summary>
    /// Локальное хранилище: сессия, пользователь и настройки между запусками.
    /// </summary>
    public static class DBManager
    {
        public static IDataContext Instance { get; } = new FileDataContext(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VetDesktop", "db.json"));
    }
}
