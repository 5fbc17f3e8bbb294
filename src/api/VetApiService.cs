/*
 * Declares the back end's HTTP routes as a Refit interface, from which Refit builds a client whose
 * results are read from the response body. Plain parameters become query-string values, AliasAs
 * renames a key, Body serializes an object into the request body, and Multipart sends form parts.
 * Most calls carry a token: the storage, user, CRM, payment, scheduler, room and monitoring calls
 * send it as a query value, while the file calls put it in a Token header. Overloads that share a
 * route differ in which optional values they send.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using VetDesktop.crm.data;
using VetDesktop.data;
using VetDesktop.files;
using VetDesktop.monitoring.data;
using VetDesktop.payment.data;
using VetDesktop.payment.reports.data;
using VetDesktop.scheduler.data;
using VetDesktop.service.data;
using VetDesktop.storage.data;

using Refit;

namespace VetDesktop.api
{
    /// <summary>
    /// Every route below starts with a slash and is resolved against the base address given to the
    /// Refit client built from this interface.
    /// </summary>
    interface VetApiService
    {
        // Auth

        /// <summary>
        /// The login and password travel as parts of a POST body, so they stay out of the URL.
        /// </summary>
        [Multipart]
        [Post("/auth")]
        Task<Session> Auth(string login, string password);

        // Storage

        [Get("/storage")]
        Task<ObservableCollection<StorageContent>> GetStorage(string token, int count, int offset);

        /// <summary>
        /// Same route as the paging overload above, but it sends a search string q instead of count
        /// and offset.
        /// </summary>
        [Get("/storage")]
        Task<ObservableCollection<StorageContent>> GetStorage(string token, string q);

        /// <summary>
        /// Returns storage events between the from and to values, paged by count and offset. All
        /// five values go into the query string.
        /// </summary>
        [Get("/storage/events")]
        Task<List<StorageEvent>> GetEvents(string token, long from, long to, int count, int offset);

        /// <summary>
        /// The quantity goes as a query value and the content item is serialized into the body. The
        /// reply is the resulting storage event.
        /// </summary>
        [Post("/storage/add")]
        Task<StorageEvent> AddToStorage(string token, float count, [Body]StorageContent item);

        /// <summary>
        /// A GET that carries barcode and min as query values. The reply is a list of contents, not
        /// a single item.
        /// </summary>
        [Get("/storage/min")]
        Task<List<StorageContent>> SetMin(string token, string barcode, int min);

        /// <summary>
        /// Uses the same split as AddToStorage: count goes in the query and the item goes in the
        /// body.
        /// </summary>
        [Post("/storage/take")]
        Task<StorageEvent> TakeFromStorage(string token, float count, [Body] StorageContent item);

        [Get("/storage/turnover")]
        Task<ObservableCollection<TurnoverContent>> GetStorageTurnover(string token, int count, int offset);

        /// <summary>
        /// Search variant of the turnover listing, which sends q in place of the paging values.
        /// </summary>
        [Get("/storage/turnover")]
        Task<ObservableCollection<TurnoverContent>> GetStorageTurnover(string token, string q);

        [Get("/storage/rename")]
        Task<StorageEvent> RenameContent(string token, string barcode, string name);

        /// <summary>
        /// The price goes as an integer query value next to the barcode, and the changed content
        /// comes back.
        /// </summary>
        [Get("/storage/price")]
        Task<StorageContent> SetContentPrice(string token, string barcode, int price);

        [Get("/storage/audit")]
        Task<StorageEvent> AuditContent(string token, string barcode, float balance);

        /// <summary>
        /// Adds a turnover flag to the query. The shorter overload leaves the key out entirely.
        /// </summary>
        [Get("/storage/audit")]
        Task<StorageEvent> AuditContent(string token, string barcode, float balance, bool turnover);

        [Get("/storage/info")]
        Task<ObservableCollection<StorageInfo>> StorageInfo(string token, long from, long to);

        /// <summary>
        /// A DELETE whose barcode goes in the query, with no body.
        /// </summary>
        [Delete("/storage/delete")]
        Task<StorageInfo> StorageDelete(string token, string barcode);

        // Users

        [Get("/users")]
        Task<List<User>> GetUsers(string token);

        /// <summary>
        /// Authorised by a secret instead of a token. The new user goes in the body and a Session
        /// comes back.
        /// </summary>
        [Post("/users/create")]
        Task<Session> CreateUser(string secret, [Body]User user);

        [Post("/users/update")]
        Task<User> UpdateUser(string token, [Body]User user);

        /// <summary>
        /// Here the id comes before the token, unlike most methods, so callers that pass arguments
        /// by position must keep this order.
        /// </summary>
        [Get("/users/get")]
        Task<User> GetUserByID(long id, string token);

        /// <summary>
        /// Takes no token. Email, password and secret are sent as query values and a Session comes
        /// back.
        /// </summary>
        [Get("/users/restore")]
        Task<Session> RestoreUserPassword(string email, string password, string secret);

        /// <summary>
        /// Sends only an email. The reply body is read as a plain string.
        /// </summary>
        [Get("/users/restore/secret")]
        Task<string> RestoreUserSecret(string email);

        // CRM

        [Delete("/crm/pet/delete")]
        Task<UpdateEvent> DeletePet(string token, long pet);

        /// <summary>
        /// Each CRM delete puts the record id in the query of a DELETE and returns an UpdateEvent.
        /// </summary>
        [Delete("/crm/confidant/delete")]
        Task<UpdateEvent> DeleteConfidant(string token, long confidant);

        [Delete("/crm/examination/delete")]
        Task<UpdateEvent> DeleteExamination(string token, long id);

        [Delete("/crm/visit/delete")]
        Task<UpdateEvent> DeleteVisit(string token, long id);

        /// <summary>
        /// Filter overload of the client list, where each q parameter becomes a query key of the
        /// same name. Refit leaves null string filters out, but qphone and qdoctor are longs, so
        /// they are always sent and a zero still reaches the server.
        /// </summary>
        [Get("/crm/client/get/list")]
        Task<ObservableCollection<Client>> ClientsList(string token, string qid, string qname, string qsurname, string qpet, long qphone, string qdiagnosis, long qdoctor);

        /// <summary>
        /// Paged overload on the same route, sending only count and offset.
        /// </summary>
        [Get("/crm/client/get/list")]
        Task<ObservableCollection<Client>> ClientsList(string token, int count, int offset);

        /// <summary>
        /// The ids go in the body as a list. FileListById, by contrast, takes its ids as one
        /// string.
        /// </summary>
        [Post("/crm/client/get/list/byids")]
        Task<ObservableCollection<Client>> ClientsListByIds(string token, [Body]List<long> ids);

        [Get("/crm/client/get")]
        Task<Client> ClientInfo(string token, long client);

        [Post("/crm/client/create")]
        Task<UpdateEvent> ClientCreate(string token, [Body]Client client);

        /// <summary>
        /// Pet and confidant creation names the parent record (owner or principal) in the query,
        /// while the new record goes in the body.
        /// </summary>
        [Post("/crm/client/create/pet")]
        Task<UpdateEvent> PetCreate(string token, long owner, [Body]Pet pet);

        [Post("/crm/client/create/confidant")]
        Task<UpdateEvent> ConfidantCreate(string token, long principal, [Body]Confidant confidant);

        /// <summary>
        /// The client, pet and confidant updates use AliasAs to rename the id parameter to the
        /// short key client, pet or confidant, and they send the edited object as the body.
        /// </summary>
        [Post("/crm/client/update")]
        Task<UpdateEvent> ClientUpdate(string token, [AliasAs("client")] long clientId, [Body]Client client);

        [Post("/crm/client/update/address")]
        Task<UpdateEvent> ClientAddressUpdate(string token, [AliasAs("client")] long clientId, [Body]Address address);

        [Post("/crm/client/update/passport")]
        Task<UpdateEvent> ClientPassportUpdate(string token, [AliasAs("client")] long clientId, [Body]Passport passport);

        [Post("/crm/pet/update")]
        Task<UpdateEvent> PetUpdate(string token, [AliasAs("pet")] long petId, [Body]Pet pet);

        [Post("/crm/confidant/update")]
        Task<UpdateEvent> ConfidantUpdate(string token, [AliasAs("confidant")] long confidantId, [Body]Confidant confidant);

        /// <summary>
        /// Unlike the client and pet updates, visit create and update send no id in the query, only
        /// the body.
        /// </summary>
        [Post("/crm/visit/create")]
        Task<UpdateEvent> VisitCreate(string token, [Body]Visit visit);

        [Post("/crm/visit/update")]
        Task<UpdateEvent> VisitUpdate(string token, [Body]Visit visit);

        /// <summary>
        /// The pet id is sent under the key pet.
        /// </summary>
        [Get("/crm/pet/visit/list")]
        Task<ObservableCollection<Visit>> PetVisitsList(string token, [AliasAs("pet")] long petId);

        [Post("/crm/examination/create")]
        Task<UpdateEvent> ExaminationCreate(string token, [Body]Examination examination);

        [Post("/crm/examination/update")]
        Task<UpdateEvent> ExaminationUpdate(string token, [Body]Examination examination);

        [Get("/crm/pet/examination/list")]
        Task<ObservableCollection<Examination>> PetExaminationsList(string token, [AliasAs("pet")] long petId);

        /// <summary>
        /// Both ids are aliased, which gives the query keys pet and owner. The affected Pet is
        /// returned.
        /// </summary>
        [Get("/crm/pet/owner/change")]
        Task<Pet> ChangePetOwner(string token, [AliasAs("pet")] long petId, [AliasAs("owner")] long ownerId);

        // Services
        [Post("/services/add")]
        Task<Service> ServiceAdd(string token, [Body]Service service);

        [Get("/services/list")]
        Task<ObservableCollection<Service>> ServiceList(string token);

        [Post("/services/update")]
        Task<Service> ServiceUpdate(string token, [Body]Service service);

        /// <summary>
        /// The discount value and service id both go as query values, and the changed Service comes
        /// back.
        /// </summary>
        [Get("/services/discount/set")]
        Task<Service> ServiceDiscountSet(string token, int value, long id);

        // Payment

        [Get("/payment/create")]
        Task<Payment> PaymentCreate(string token, long clientId, long petId);

        /// <summary>
        /// Sends the same values as PaymentCreate plus a paymentId.
        /// </summary>
        [Get("/payment/clone")]
        Task<Payment> PaymentClone(string token, long clientId, long petId, long paymentId);

        [Get("/payment/info")]
        Task<Payment> PaymentInfo(string token, long id);

        [Get("/payment/list/client")]
        Task<List<Payment>> PaymentListClient(string token, long clientId);

        [Get("/payment/list/opened")]
        Task<ObservableCollection<Payment>> PaymentListOpened(string token);

        [Get("/payment/list")]
        Task<ObservableCollection<Payment>> PaymentList(string token, long from, long to);

        /// <summary>
        /// Line-item calls address the payment by id and then a service by serviceId or goods by
        /// barcode. Each one returns the whole Payment.
        /// </summary>
        [Get("/payment/service/add")]
        Task<Payment> PaymentServiceAdd(string token, long id, long serviceId, int count);

        /// <summary>
        /// count is a float for goods while services take an int count. storage is an extra flag
        /// that is sent only when goods are added.
        /// </summary>
        [Get("/payment/content/add")]
        Task<Payment> PaymentContentAdd(string token, long id, string barcode, float count, bool storage);

        /// <summary>
        /// byCash goes out under the key cash, and money is an integer amount.
        /// </summary>
        [Get("/payment/pay")]
        Task<Payment> PaymentPay(string token, long id, [AliasAs("cash")] bool byCash, int money);

        /// <summary>
        /// Removal is a DELETE that carries the same query values as the matching add call, apart
        /// from the storage flag.
        /// </summary>
        [Delete("/payment/service/remove")]
        Task<Payment> PaymentServiceRemove(string token, long id, long serviceId, int count);

        [Delete("/payment/content/remove")]
        Task<Payment> PaymentContentRemove(string token, long id, string barcode, float count);

        [Get("/payment/service/discount")]
        Task<Payment> PaymentServiceDiscount(string token, long id, long serviceId, int value);

        [Get("/payment/service/extracharge")]
        Task<Payment> PaymentServiceExtraCharge(string token, long id, long serviceId, int value);

        [Get("/payment/content/discount")]
        Task<Payment> PaymentContentDiscount(string token, long id, string barcode, int value);

        /// <summary>
        /// Sends only the payment id and returns the Payment as the server reports it.
        /// </summary>
        [Get("/payment/close")]
        Task<Payment> PaymentClose(string token, long id);

        [Get("/payment/owner/update")]
        Task<Payment> PaymentOwnerUpdate(string token, long id, long ownerId);

        // Report

        [Get("/payment/reports/sales")]
        Task<List<Report>> SalesReport(string token, long from, long to, bool content, bool service, int contractor, int format, int sort);

        // Scheduler

        [Post("/scheduler/event/create")]
        Task<SchedulerEvent> SchedulerEventCreate(string token, [Body]SchedulerEvent schedulerEvent);

        [Post("/scheduler/event/update")]
        Task<SchedulerEvent> SchedulerEventUpdate(string token, [Body]SchedulerEvent schedulerEvent);

        /// <summary>
        /// The reply is read as a plain string, not as an object.
        /// </summary>
        [Delete("/scheduler/event/delete")]
        Task<string> SchedulerEventDelete(string token, long id);

        /// <summary>
        /// Deletes by owner, a start and end window and an int type, all sent as query values.
        /// </summary>
        [Delete("/scheduler/event/deletebydate")]
        Task<string> SchedulerEventDeleteByDate(string token, long owner, long start, long end, int type);

        [Get("/scheduler/event/list")]
        Task<List<SchedulerEvent>> SchedulerEventList(string token, long start, long end);

        /// <summary>
        /// Same route as SchedulerEventList with an owner value added to the query. The shorter
        /// overload sends no owner key.
        /// </summary>
        [Get("/scheduler/event/list")]
        Task<List<SchedulerEvent>> SchedulerEventListByOwner(string token, long start, long end, long owner);

        [Get("/scheduler/users/free/list")]
        Task<List<User>> SchedulerFreeUsersListHandler(string token, long start, long end);

        /// <summary>
        /// Same start and end window as the free-users call, but it returns rooms.
        /// </summary>
        [Get("/scheduler/rooms/free/list")]
        Task<List<Room>> SchedulerFreeRoomsListHandler(string token, long start, long end);

        [Get("/scheduler/event/list/nomiss")]
        Task<List<UserSchedulerEvents>> SchedulerEventListNoMiss(string token, long start, long end);

        /// <summary>
        /// Takes a single date value and returns a collection of WeekStatistic.
        /// </summary>
        [Get("/scheduler/statistic")]
        Task<ObservableCollection<WeekStatistic>> SchedulerStatistic(string token, long date);

        // Utils

        [Get("/utils/echo")]
        Task<string> Echo();

        // Files

        [Multipart]
        [Post("/files/cards/upload")]
        Task<string> UploadCard([AliasAs("file")] ByteArrayPart file, [Header("Token")] string token);

        /// <summary>
        /// The upload overloads differ only in the optional label and lifetime headers, so the
        /// overload chosen decides which headers the request has. Each file is one ByteArrayPart
        /// under the form name files.
        /// </summary>
        [Multipart]
        [Post("/files/upload")]
        Task<List<VetFile>> UploadFiles([AliasAs("files")]List<ByteArrayPart> files, [Header("Token")] string token);

        [Multipart]
        [Post("/files/upload")]
        Task<List<VetFile>> UploadFiles([AliasAs("files")]List<ByteArrayPart> files, [Header("label")] string label, [Header("Token")] string token);

        /// <summary>
        /// Sends both extra headers. The long lifetime is written as its text form.
        /// </summary>
        [Multipart]
        [Post("/files/upload")]
        Task<List<VetFile>> UploadFiles([AliasAs("files")]List<ByteArrayPart> files, [Header("label")] string label, [Header("lifetime")] long lifetime, [Header("Token")] string token);

        [Multipart]
        [Post("/files/upload")]
        Task<List<VetFile>> UploadFiles([AliasAs("files")]List<ByteArrayPart> files, [Header("lifetime")] long lifetime, [Header("Token")] string token);

        /// <summary>
        /// ids is a single string that the caller builds, not a list. The token goes in the header
        /// here as well.
        /// </summary>
        [Get("/files/list/byids")]
        Task<List<VetFile>> FileListById(string ids, [Header("Token")] string token);

        [Get("/files/list/bylabel")]
        Task<List<VetFile>> FileListByLabel(string label, [Header("Token")] string token);

        /// <summary>
        /// Applies the label to the files named in ids and returns those files.
        /// </summary>
        [Get("/files/label")]
        Task<List<VetFile>> FileSetLabel(string ids, string label, [Header("Token")] string token);

        // Rooms

        [Get("/rooms/list")]
        Task<List<Room>> RoomsList(string token);

        // Monitoring

        [Post("/monitor/create")]
        Task<Monitor> MonitorCreate(string token, [Body] Monitor monitor);

        [Post("/monitor/update")]
        Task<Monitor> MonitorUpdate(string token, [Body] Monitor monitor);

        [Get("/monitor/list")]
        Task<List<Monitor>> MonitorList(string token, [AliasAs("pet")] long petId);

        /// <summary>
        /// Uses the same pet key as MonitorList plus a date value.
        /// </summary>
        [Get("/monitor/item")]
        Task<List<Monitor>> MonitorItem(string token, [AliasAs("pet")] long petId, long date);

        [Post("/hospital/add")]
        Task<HospitalPatient> HospitalAdd(string token, [Body] HospitalPatient patient);

        /// <summary>
        /// The delete is keyed by the pet id sent under pet, not by a patient record.
        /// </summary>
        [Delete("/hospital/delete")]
        Task<HospitalPatient> HospitalDelete(string token, [AliasAs("pet")] long petId);

        /// <summary>
        /// Sends nothing beyond the token.
        /// </summary>
        [Get("/hospital/list")]
        Task<ObservableCollection<HospitalPatient>> HospitalList(string token);
    }
}
