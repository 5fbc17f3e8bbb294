using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// Домашнее животное.
    /// </summary>
    public class Pet: ICloneable, IEquatable<Pet>
    {
        #region Models
        /// <summary>
        /// Both collections start as null and are filled only through the Visits and Examinations
        /// setters, so callers must check for null before enumerating them.
        /// </summary>
        ObservableCollection<Visit> visits = null;
        ObservableCollection<Examination> examinations = null;
        #endregion

        #region Elements
        /// <summary>
        /// Идентификатор питомца.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long Id{set;get;}
        /// <summary>
        /// Владелец питомца.
        /// </summary>
        [JsonProperty(PropertyName = "owner")]
        public long Owner { set;get;}
        /// <summary>
        /// Кличка.
        /// </summary>
        [JsonProperty(PropertyName = "nickname")]
        public string Nickname { set; get; }
        /// <summary>
        /// Вид животного.
        /// </summary>
        [JsonProperty(PropertyName = "kind")]
        public string Kind { set; get; }
        /// <summary>
        /// Порода животного.
        /// </summary>
        [JsonProperty(PropertyName = "breed")]
        public string Breed { set; get; }
        /// <summary>
        /// День рождения питомца.
        /// </summary>
        [JsonProperty(PropertyName = "birthday")]
        public long Birthday { set; get; }
        /// <summary>
        /// Стерилизован или нет.
        /// </summary>
        [JsonProperty(PropertyName = "sterilised")]
        public bool Sterilised { set; get; }
        /// <summary>
        /// Пол животного: 1 - кобель, 2 - сука.
        /// </summary>
        [JsonProperty(PropertyName = "sex")]
        public int Sex { set; get; } // 1 - кобель, 2 - сука
        /// <summary>
        /// Статус животного: true - живое, false - мертвое.
        /// </summary>
        [JsonProperty(PropertyName = "alive")]
        public bool Alive { set; get; }
        /// <summary>
        /// Вес животного.
        /// </summary>
        [JsonProperty(PropertyName = "weight")]
        public float Weight { set; get; }
        /// <summary>
        /// Находится в стационаре или нет.
        /// </summary>
        [JsonProperty(PropertyName = "hospital")]
        public bool Hospital { set; get; }
        #endregion

        #region Collections
        /// <summary>
        /// These collections take no part in Equals or Clone, so a memberwise clone shares the same
        /// collection instances with the original.
        /// </summary>
        public ObservableCollection<Visit> Visits { set => visits = value; get => visits; }
        public ObservableCollection<Examination> Examinations { set => examinations = value; get => examinations; }
        #endregion

        #region Computable
        /// <summary>
        /// Получает строку для кнопки открыть/закрыть стационар
        /// </summary>
        /// <returns>Строка</returns>
        public string HospitalStr
        {
            get
            {
                // The label names the opposite action: an animal already in the hospital gets the
                // close command.
                if (Hospital)
                {
                    return "ЗАКРЫТЬ СТАЦИОНАР";
                }
                else
                {
                    return "ОТКРЫТЬ СТАЦИОНАР";
                }
            }
        }
        /// <summary>
        /// Получает видимость кнопки стационара для животного
        /// </summary>
        /// <returns>Видимость кнопки</returns>
        public Visibility MonitorVisibility
        {
            get
            {
                // The monitor button is shown only while Hospital is true and collapses otherwise,
                // so it takes no layout space.
                if (Hospital)
                {
                    return Visibility.Visible;
                }
                else return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Получает строковое представление дня рождения питомца.
        /// </summary>
        /// <returns> Дата рождения</returns>
        public string BirthdayStr
        {
            get
            {
                return BirthdayDateTime.ToShortDateString();
            }
        }
        /// <summary>
        /// Получает объект DateTime представление дня рождения питомца.
        /// </summary>
        /// <returns> Дата рождения</returns>
        public DateTime BirthdayDateTime
        {
            get
            {
                // Birthday is Unix epoch milliseconds in UTC, so 86400000 gives 2 January 1970.
                // The value stays UTC here, not local.
                DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
                dateTime = dateTime.AddMilliseconds(Birthday);
                return dateTime;
            }
        }
        /// <summary>
        /// Получает возраст животного в годах и месяцах.
        /// </summary>
        /// <returns> Возраст</returns>
        public string Age
        {
            get
            {
                // The elapsed span is added to DateTime.MinValue, which is year 1 month 1, so the
                // year and month of the result minus one give whole years and months. For example,
                // 400 days lands in February of year 2, giving 1 year 1 month. Because month
                // lengths follow the calendar from year 1, the result can differ by a day or so
                // from a calendar-exact age. A Birthday of 0 is unknown, as in AgeYear and
                // AgeMonth, so the age is zero rather than the time since the epoch.
                TimeSpan age = Birthday == 0 ? TimeSpan.Zero : DateTime.Now.Subtract(BirthdayDateTime);
                DateTime ageTime = DateTime.MinValue + age;

                // These resources must exist in the application resources, because a missing key
                // makes FindResource throw.
                string yearNominative = Application.Current.FindResource("declensionYearNominativ") as string;
                string yearGenitive = Application.Current.FindResource("declensionYearGenetiv") as string;
                string yearPlural = Application.Current.FindResource("declensionYearPlural") as string;
                string monthNominative = Application.Current.FindResource("declensionMonthNominativ") as string;
                string monthGenitive = Application.Current.FindResource("declensionMonthGenetiv") as string;
                string monthPlural = Application.Current.FindResource("declensionMonthPlural") as string;

                return string.Format("{0} {1} {2} {3}", 
                    (ageTime.Year - 1), 
                    VetDesktop.utils.TextUtils.GetDeclension(ageTime.Year - 1, yearNominative, yearGenitive, yearPlural),
                    (ageTime.Month - 1),
                    VetDesktop.utils.TextUtils.GetDeclension(ageTime.Month - 1, monthNominative, monthGenitive, monthPlural));
            }
        }
        public int AgeYear
        {
            get
            {
                // A Birthday of 0 is treated as unknown, so the age is 0 rather than the time
                // since the epoch.
                if (Birthday == 0)
                {
                    return 0;
                }
                else
                {
                    DateTime today = DateTime.Today;
                    int age = today.Year - BirthdayDateTime.Year;
                    // Subtract one year when this year's birthday has not yet come, so an animal
                    // born in December is still 0 in November of the next year.
                    if (BirthdayDateTime > today.AddYears(-age)) age--;

                    return age;
                }
                
            }
            set
            {
                // The setter rebuilds Birthday from today minus the given years and the current
                // AgeMonth, so months survive a change of years. Today here is local midnight,
                // while the epoch is UTC, so the stored value is offset by the local UTC offset.
                DateTime birthDate = DateTime.Today;
                birthDate = birthDate.AddYears(- value);
                birthDate = birthDate.AddMonths(- AgeMonth);
                DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                Birthday = (long)(birthDate - dateTime).TotalMilliseconds;
            }
        }
        public int AgeMonth
        {
            get
            {
                // A Birthday of 0 means unknown, so the month part is 0.
                if (Birthday == 0)
                {
                    return 0;
                }
                else
                {

                    // This uses the same year-1 trick as Age, so it returns the leftover months,
                    // from 0 to 11, not the total months.
                    TimeSpan age = DateTime.Now.Subtract(BirthdayDateTime);
                    DateTime ageTime = DateTime.MinValue + age;

                    return ageTime.Month - 1;

                }
            }
            set
            {
                // This mirrors the AgeYear setter: it keeps the current AgeYear and replaces only
                // the month part.
                DateTime birthDate = DateTime.Today;
                birthDate = birthDate.AddMonths(- value);
                birthDate = birthDate.AddYears(- AgeYear);
                DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                Birthday = (long)(birthDate - dateTime).TotalMilliseconds;
            }
        }


        /// <summary>
        /// Получает строку: пол животного
        /// </summary>
        /// <returns></returns>
        public string SexStr
        {
            get
            {
                // The codes follow the Sex property: 1 is male and 2 is female. Any other value
                // yields an empty label.
                switch (Sex)
                {
                    case 1:
                        return "М";
                    case 2:
                        return "Ж";
                    default:
                        return string.Empty;
                }
            }
        }
        /// <summary>
        /// Получает переключение отображения зачеркивания названия в питомце, если животное мертво.
        /// </summary>
        /// <returns>Состояние</returns>
        public TextDecorationCollection Decoration
        {
            get
            {
                // A null decoration means no decoration, so only dead animals get a strikethrough.
                if (Alive == false)
                   return TextDecorations.Strikethrough;
                return null;
               
            }
        }
        /// <summary>
        /// Получает видимость животного на форме.
        /// </summary>
        /// <returns></returns>
        public Visibility PetVisibility
        {
            get
            {
                // Dead animals are collapsed, which hides them from the form entirely.
                if (Alive == true)
                {
                    return Visibility.Visible;
                }
                else return Visibility.Collapsed;
            }
        }
        #endregion
       

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="nickname">Кличка</param>
        /// <param name="kind">Вид животного</param>
        /// <param name="breed">Порода животного</param>
        /// <param name="birthday">День рождения животного</param>
        /// <param name="sterilised">Стерилизован или нет</param>
        /// <param name="sex">Пол животного</param>
        public Pet(string nickname, string kind, string breed, long birthday, bool sterilised, int sex)
        {
            Nickname = nickname;
            Kind = kind;
            Breed = breed;
            Birthday = birthday;
            Sterilised = sterilised;
            Sex = sex;
        }
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Pet()
        {

        }


        /// <summary>
        /// Создает поверхностную копию животного.
        /// </summary>
        /// <returns>Копия животного.</returns>
        public object Clone() => MemberwiseClone();
        /// <summary>
        /// Описывает способ проверки двух сущностей животного на равенство.
        /// </summary>
        /// <param name="other">Второе животное.</param>
        /// <returns>true - объекты равны, false - объекты не равны.</returns>
        public bool Equals(Pet other) => other != null &&
                (Id == other.Id || Id.Equals(other.Id)) &&
                (Owner == other.Owner || Owner.Equals(other.Owner)) &&
                (Nickname == other.Nickname || (Nickname != null && Nickname.Equals(other.Nickname))) &&
                (Kind == other.Kind || (Kind != null && Kind.Equals(other.Kind))) &&
                (Breed == other.Breed || (Breed != null && Breed.Equals(other.Breed))) &&
                (Birthday == other.Birthday || Birthday.Equals(other.Birthday)) &&
                (Sterilised == other.Sterilised || Sterilised.Equals(other.Sterilised)) &&
                (Sex == other.Sex || Sex.Equals(other.Sex)) &&
                (Alive == other.Alive || Alive.Equals(other.Alive)) &&
                (Weight == other.Weight || Weight.Equals(other.Weight));
        /// <summary>
        /// These indexes and Hospital are not compared in Equals, so two pets differing only in
        /// them count as equal.
        /// </summary>
        public int VisitIndex { set; get; }
        public int ExaminationIndex { set; get; }
    }
}
