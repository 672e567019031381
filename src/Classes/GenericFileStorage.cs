using System;
using System.IO;
using Newtonsoft.Json;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Loads and saves an object as JSON in the program's folder under the user's
    /// application-data folder.
    /// </summary>
    public abstract class GenericFileStorage
    {
        /// <summary>
        /// The program's folder under the user's application-data folder, where the settings and
        /// data files and the Logs folder live.
        /// </summary>
        public static string DefaultSettingsFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BlinkStickStatus");
            }
        }

        /// <summary>
        /// The file this object is kept in when no other path is given.
        /// </summary>
        [JsonIgnore]
        protected abstract string DefaultFileName { get; }

        /// <summary>
        /// Fills this object from a JSON file.
        /// </summary>
        /// <param name="path">The file to read; it must exist and hold valid JSON</param>
        protected void LoadFromFile(string path)
        {
            JsonConvert.PopulateObject(File.ReadAllText(path), this);
        }

        /// <summary>
        /// Loads from the default file. Returns false when there is none yet.
        /// </summary>
        protected bool LoadDefault()
        {
            string path = Path.Combine(DefaultSettingsFolder, this.DefaultFileName);

            if (!File.Exists(path))
            {
                return false;
            }

            this.LoadFromFile(path);
            return true;
        }

        /// <summary>
        /// Saves this object as JSON to the given file, or to the default file when path is null.
        /// </summary>
        public void Save(string path = null)
        {
            if (path == null)
            {
                Directory.CreateDirectory(DefaultSettingsFolder);
                path = Path.Combine(DefaultSettingsFolder, this.DefaultFileName);
            }

            File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}
