// Stand-in for Westwind.Utilities' configuration classes (Westwind.Utilities.Configuration): a settings object is
// read from and written to a JSON file with Newtonsoft.Json. A missing file is written with the object's values;
// a file that does not parse makes Read, and so Initialize, throw.
using System.IO;
using Newtonsoft.Json;

namespace Westwind.Utilities.Configuration
{
    public interface IConfigurationProvider
    {
        string ErrorMessage { get; set; }

        bool Read(AppConfiguration Config);

        bool Write(AppConfiguration Config);
    }

    public abstract class AppConfiguration
    {
        [JsonIgnore]
        public IConfigurationProvider Provider { get; set; }

        public void Initialize(IConfigurationProvider provider = null, string sectionName = null, object configData = null)
        {
            Provider = provider ?? OnCreateDefaultProvider(sectionName, configData);
            Read();
        }

        protected abstract IConfigurationProvider OnCreateDefaultProvider(string sectionName, object configData);

        public bool Read()
        {
            return Provider.Read(this);
        }

        public bool Write()
        {
            return Provider.Write(this);
        }
    }

    public class JsonFileConfigurationProvider<TAppConfiguration> : IConfigurationProvider
        where TAppConfiguration : AppConfiguration
    {
        public string JsonConfigurationFile { get; set; }

        public string ConfigurationSection { get; set; }

        /// <summary>Names of properties to keep encrypted in the file; none of the settings carries such a name.</summary>
        public string PropertiesToEncrypt { get; set; }

        public string ErrorMessage { get; set; }

        public bool Read(AppConfiguration Config)
        {
            if (!File.Exists(JsonConfigurationFile))
            {
                return Write(Config);
            }
            JsonConvert.PopulateObject(File.ReadAllText(JsonConfigurationFile), (TAppConfiguration)Config);
            return true;
        }

        public bool Write(AppConfiguration Config)
        {
            File.WriteAllText(JsonConfigurationFile, JsonConvert.SerializeObject((TAppConfiguration)Config, Formatting.Indented));
            return true;
        }
    }
}
