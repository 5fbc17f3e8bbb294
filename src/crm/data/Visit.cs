using Newtonsoft.Json;
using VetDesktop.api;
using System;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// Посещениe врача.
    /// </summary>
    public class Visit
    {
        /// <summary>
        /// Идентификатор визита.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long Id { set; get; }
        /// <summary>
        /// Идентификатор врача.
        /// </summary>
        [JsonProperty(PropertyName = "doctor")]
        public long Doctor { set; get; }
        /// <summary>
        /// Идентификатор владельца.
        /// </summary>
        [JsonProperty(PropertyName = "client")]
        public long Client { set; get; }
        /// <summary>
        /// Идентификатор питомца.
        /// </summary>
        [JsonProperty(PropertyName = "pet")]
        public long Pet { set; get; }
        /// <summary>
        /// Пометка о визите.
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { set; get; }
        /// <summary>
        /// Содержимое файла сохраненного на сервере.
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string Content { set; get; }
        /// <summary>
        /// Жалобы.
        /// </summary>
        [JsonProperty(PropertyName = "complaints")]
        public string Complaints { set; get; }
        /// <summary>
        /// Анамнез.
        /// </summary>
        [JsonProperty(PropertyName = "anamnesis")]
        public string Anamnesis { set; get; }
        /// <summary>
        /// Данные общего клинического осмотра.
        /// </summary>
        [JsonProperty(PropertyName = "general_clinical_examination")]
        public string GeneralClinicalExamination { set; get; }
        /// <summary>
        /// Клинический диагноз.
        /// </summary>
        [JsonProperty(PropertyName = "clinical_diagnosis")]
        public string ClinicalDiagnosis { set; get; }
        /// <summary>
        /// Дентальная услуга.
        /// </summary>
        [JsonProperty(PropertyName = "dentistry_visit")]
        public string DentistryVisit { set; get; }
        /// <summary>
        /// Дифференциальные диагнозы.
        /// </summary>
        [JsonProperty(PropertyName = "differential_diagnoses")]
        public string DifferentialDiagnoses { set; get; }
        /// <summary>
        /// Сопутствующие заболевания.
        /// </summary>
        [JsonProperty(PropertyName = "accompanying_illnesses")]
        public string AccompanyingIllnesses { set; get; }
        /// <summary>
        /// Дополнительные исследования.
        /// </summary>
        [JsonProperty(PropertyName = "additional_research")]
        public string AdditionalResearch { set; get; }
        /// <summary>
        /// Рекомендации.
        /// </summary>
        [JsonProperty(PropertyName = "recommendations")]
        public string Recommendations { set; get; }
        /// <summary>
        /// Назначения.
        /// </summary>
        [JsonProperty(PropertyName = "actions")]
        public string Actions { set; get; }
        /// <summary>
        /// День и время создания записи.
        /// </summary>
        [JsonProperty(PropertyName = "created_at")]
        public long CreatedAt { set; get; }
        
        /// <summary>
        /// Конструктор создания записи посещения врача.
        /// </summary>
        /// <param name="pet">Индентификатор питомца.</param>
        /// <param name="client">Идентификатор владельца.</param>
        [JsonConstructor]
        public Visit(long pet, long client)
        {
            this.Pet = pet;
            this.Client = client;
            // A new visit is attributed to the signed-in user. This throws if no User is stored,
            // and since this is the JsonConstructor, deserialization depends on that too.
            Doctor = VetService.User.Id;
            // The creation time is stamped locally at construction. During deserialization, the
            // JSON "created_at" value then overwrites it through the setter.
            CreatedAt = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            
        }



        /// <summary>
        /// This is a field-by-field copy. A null source gives an empty visit with Id 0.
        /// </summary>
        public Visit(Visit visit)
        {
            if(!(visit == null))
            {
                Id = visit.Id;
                Doctor = visit.Doctor;
                Client = visit.Client;
                Pet = visit.Pet;
                Title = visit.Title;
                Content = visit.Content;
                Complaints = visit.Complaints;
                Anamnesis = visit.Anamnesis;
                GeneralClinicalExamination = visit.GeneralClinicalExamination;
                ClinicalDiagnosis = visit.ClinicalDiagnosis;
                DentistryVisit = visit.DentistryVisit;
                DifferentialDiagnoses = visit.DifferentialDiagnoses;
                AccompanyingIllnesses = visit.AccompanyingIllnesses;
                AdditionalResearch = visit.AdditionalResearch;
                Recommendations = visit.Recommendations;
                Actions = visit.Actions;
                CreatedAt = visit.CreatedAt;
            }
        }

        public DateTime CreatedAtStr
        {
            get
            {
                // Unlike Pet.BirthdayDateTime, this is converted to local time for display,
                // despite the Str in its name.
                DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
                dateTime = dateTime.AddMilliseconds(CreatedAt);
                return dateTime.ToLocalTime();
            }
        }
        /// <summary>
        /// Можно ли обновить данные которых добавили в справках о приеме 
        /// </summary>
        public bool IsCanBeUpdated
        {
            get
            {
                long timeToday = DateTimeOffset.Now.ToUnixTimeMilliseconds();
                // Integer division counts only whole elapsed days, so the edit window closes once
                // 3 full days have passed. For example, 71 hours gives 2 and still allows editing,
                // while 72 hours gives 3.
                int valueDay = (int)((timeToday - CreatedAt) / 86400000L);
                return valueDay <= 2;
            }
        }




    }
}
