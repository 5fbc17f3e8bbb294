using VetDesktop.data;
using VetDesktop.db;
using Crate.Core.DataContext;
using Refit;
using Newtonsoft.Json;
using System.Collections.Generic;
using VetDesktop.constants;

namespace VetDesktop.api
{
    /// <summary>
    /// сервис запросов на сервер
    /// </summary>
    class VetService
    {
        /// <summary>
        /// сервис запросов на сервер
        /// </summary>
        static VetApiService service = null;
        /// <summary>
        /// сервис отвечающий за запросы файлов на сервер
        /// </summary>
        public static string fileWebPage = "http://files.vetdesk.example/";
        /// <summary>
        /// список других пользователей
        /// </summary>
        public static List<User> Users = new List<User>();

        /// <summary>
        /// получить или создать сервис для запросов
        /// </summary>
        public static VetApiService Instance
        {
            get
            {
                // The first server that answers is cached for the process lifetime and is never
                // rechecked.
                if (service != null) return service;
                // Candidates are tried in order. Each Echo call blocks on Result, so an
                // unreachable host delays startup by its timeout. Exceptions are swallowed, which
                // makes a failure the same as a non-OK reply.
                VetApiService testApi = RestService.For<VetApiService>("https://files.vetdesk.example:2000/api");
                try
                {
                    if (testApi.Echo().Result.Equals("OK"))
                    {
                        service = testApi;
                        return service;
                    }
                }
                catch { }

                testApi = RestService.For<VetApiService>("https://203.0.113.10:2000/api");
                try
                {
                    if (testApi.Echo().Result.Equals("OK"))
                    {
                        service = testApi;
                        return service;
                    }
                }
                catch { }

                testApi = RestService.For<VetApiService>("http://localhost:2000/api");
                try
                {
                    if (testApi.Echo().Result.Equals("OK"))
                    {
                        service = testApi;
                        return service;
                    }
                }
                catch { }

                // If none answered OK, the localhost client is returned but not cached, so the
                // next access probes all three servers again.
                return testApi;
            }
        }
        /// <summary>
        /// сессия текущего пользователя, если null - пользователь не зарегистрирован
        /// </summary>
        public static Session Session
        {
            get
            {
                // Every read deserializes afresh from local storage, so changing the returned
                // object has no effect until it is assigned back.
                IDataContext dbManager = DBManager.Instance;
                if (dbManager.Pairs.IfExists(DBKeys.Session))
                {
                    return JsonConvert.DeserializeObject<Session>(dbManager.Pairs.Get(DBKeys.Session));
                }
                    
                return null;
            }
            set
            {
                IDataContext dbManager = DBManager.Instance;
                // Storage needs Update for an existing key and Add for a new one, so the key is
                // checked first. Assigning null stores the string "null", which reads back as
                // null.
                if (dbManager.Pairs.IfExists(DBKeys.Session))
                {
                    dbManager.Pairs.Update(DBKeys.Session, JsonConvert.SerializeObject(value));
                }
                else
                {
                    dbManager.Pairs.Add(DBKeys.Session, JsonConvert.SerializeObject(value));
                }
            }
        }
        /// <summary>
        /// информация о текущем пользователе
        /// </summary>
        public static User User
        {
            get
            {
                // Like Session, this is read fresh from storage on every access. Visit's
                // constructor depends on it being present.
                IDataContext dbManager = DBManager.Instance;
                if (dbManager.Pairs.IfExists(DBKeys.User))
                {
                    return JsonConvert.DeserializeObject<User>(dbManager.Pairs.Get(DBKeys.User));
                }

                return null;
            }
            set 
            {
                IDataContext dbManager = DBManager.Instance;
                if (dbManager.Pairs.IfExists(DBKeys.User))
                {
                    dbManager.Pairs.Update(DBKeys.User, JsonConvert.SerializeObject(value));
                }
                else
                {
                    dbManager.Pairs.Add(DBKeys.User, JsonConvert.SerializeObject(value));
                }
            }
        }

        /// <summary>
        /// Закрыть сессию авторизации
        /// </summary>
        public static void CloseSession()
        {
            // Both the session and the user are cleared, so Session and User read null afterwards.
            // Missing keys are skipped.
            IDataContext dbManager = DBManager.Instance;
            if (dbManager.Pairs.IfExists(DBKeys.Session))
            {
                dbManager.Pairs.Remove(DBKeys.Session);
            }
            if (dbManager.Pairs.IfExists(DBKeys.User))
            {
                dbManager.Pairs.Remove(DBKeys.User);
            }
        }
    }
}
