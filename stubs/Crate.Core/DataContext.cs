// Stand-in for the Crate.Core library, which no registry serves: the local key-value store that
// VetDesktop keeps its session, user and settings in. Only the members the program calls are here.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Crate.Core.DataContext
{
    /// <summary>
    /// A local store of string pairs.
    /// </summary>
    public interface IDataContext
    {
        Pairs Pairs { get; }
    }

    /// <summary>
    /// The string pairs, kept in a JSON file and read afresh on every call, so that several
    /// instances on one file see each other's writes. One lock serialises all threads.
    /// </summary>
    public class Pairs
    {
        private static readonly object Lock = new object();
        private readonly string file;

        public Pairs(string file)
        {
            this.file = file;
        }

        public bool IfExists(string key)
        {
            lock (Lock) return Load().ContainsKey(key);
        }

        public string Get(string key)
        {
            lock (Lock) return Load()[key];
        }

        /// <summary>
        /// Adds a new key; an existing one throws.
        /// </summary>
        public void Add(string key, string value)
        {
            lock (Lock)
            {
                var pairs = Load();
                pairs.Add(key, value);
                Save(pairs);
            }
        }

        /// <summary>
        /// Changes an existing key; a missing one throws.
        /// </summary>
        public void Update(string key, string value)
        {
            lock (Lock)
            {
                var pairs = Load();
                if (!pairs.ContainsKey(key)) throw new KeyNotFoundException(key);
                pairs[key] = value;
                Save(pairs);
            }
        }

        public void Remove(string key)
        {
            lock (Lock)
            {
                var pairs = Load();
                pairs.Remove(key);
                Save(pairs);
            }
        }

        private Dictionary<string, string> Load()
        {
            if (!File.Exists(file)) return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file));
        }

        private void Save(Dictionary<string, string> pairs)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(pairs));
        }
    }

    /// <summary>
    /// A store kept in one file.
    /// </summary>
    public class FileDataContext : IDataContext
    {
        public FileDataContext(string file)
        {
            Pairs = new Pairs(file);
        }

        public Pairs Pairs { get; }
    }
}
