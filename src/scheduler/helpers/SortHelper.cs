/*
 * Keeps the chosen sort order for staff lists as an integer under DBKeys.SortMode in the Pairs
 * key-value store of DBManager.Instance, and applies it through the SortUsers extension method.
 * Mode goes to that store on every read and write and holds nothing in memory, so a value saved
 * through the setter takes effect on the next SortUsers call.
 */
using Crate.Core.DataContext;
using System.Collections.Generic;
using System.Linq;
using VetDesktop.constants;
using VetDesktop.data;
using VetDesktop.db;

namespace VetDesktop.scheduler.helpers
{
    public static class SortHelper
    {
        /// <summary>
        /// Stored as decimal text. The getter returns 0 (sort by Id) when the key is absent, and
        /// int.Parse throws if the stored text is not a number.
        /// </summary>
        public static int Mode
        {
            get
            {
                IDataContext dataContext = DBManager.Instance;
                if (dataContext.Pairs.IfExists(DBKeys.SortMode))
                    return int.Parse(dataContext.Pairs.Get(DBKeys.SortMode));
                return 0;
            }
            set
            {
                IDataContext dataContext = DBManager.Instance;
                // The setter checks for the key first, so the first save adds the key and later
                // saves update it.
                if (dataContext.Pairs.IfExists(DBKeys.SortMode))
                    dataContext.Pairs.Update(DBKeys.SortMode, value.ToString());
                else
                    dataContext.Pairs.Add(DBKeys.SortMode, value.ToString());
            }
        }
        /// <summary>
        /// Сортирует список сотрудников, используя значение в Mode.
        /// </summary>
        // modes:
        // 0 - ID
        // 1 - Surname
        // 2 - SurnameReversed
        // 3 - Name
        // 4 - NameReversed
        public static List<User> SortUsers(this List<User> users)
        {
            // Mode is read once per call, which costs one store lookup each time a list is sorted.
            switch (Mode)
            {
                case 0: return users.OrderBy(o => o.Id).ToList();
                case 1: return users.OrderBy(o => o.Surname).ToList();
                case 2: return users.OrderByDescending(o => o.Surname).ToList();
                case 3: return users.OrderBy(o => o.Name).ToList();
                // Mode 4 and any other value outside 0 to 3, such as 7 or -1, fall through to a
                // descending sort by name. Each branch builds a new list and leaves the order of
                // the caller's list unchanged.
                default: return users.OrderByDescending(o => o.Name).ToList();
            }
        }
    }
}
