using Newtonsoft.Json;

namespace VetDesktop.files
{
    /// <summary>
    /// Файл на сервере: ссылка - fileWebPage + Path + Name.
    /// </summary>
    public class VetFile
    {
        /// <summary>
        /// Имя, под которым файл хранится на сервере.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { set; get; }
        /// <summary>
        /// Папка файла на сервере.
        /// </summary>
        [JsonProperty(PropertyName = "path")]
        public string Path { set; get; }
        /// <summary>
        /// Исходное имя файла.
        /// </summary>
        [JsonProperty(PropertyName = "filename")]
        public string Filename { set; get; }
    }
}
