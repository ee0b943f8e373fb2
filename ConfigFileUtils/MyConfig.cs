using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BrasaToCommon;
using static BrasaToCommon.Globals;

namespace ConfigFileUtils
{
    /// <summary>
    /// 
    /// Reads the config settings from the config file - note that all the key/values are the same name as the property not the value
    /// in the config file!
    /// </summary>
    
    public class MyConfig
    {

        /// <summary>
        /// The config file of this instance, named in the constructor.
        /// </summary>
        ConfigNames ConfigFileName;
        
        public MyConfig(ConfigNames CalFileName)
        {
            ConfigFileName = CalFileName;
        }

        /// <summary>
        /// Not a fan of config files in the program directory so this uses get the user data directory
        /// appends the config filename and points the configuration manager at it - COOL!
        /// </summary>
        /// <param name="CalFileName"></param>
        /// <returns></returns>
        public static string GetConfigFileName(ConfigNames CalFileName)
        {
            // The file name is the enum member name plus ".config", so renaming an enum member
            // points the program at a different file.
            string ConfigFile = CalFileName.ToString() + ".config";
            string DataDir = "";

            try
            {
                // Same folder as Common.GetDataDirPath, so config files and the log file always
                // sit side by side.
                DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SylaNor\\");
                // CreateDirectory does not fail when the folder already exists, so this runs on
                // every lookup.
                Directory.CreateDirectory(DataDir); // just come back here if it already exists

                string confPath = Path.Combine(DataDir, ConfigFile);
                return confPath;
            }
            catch (Exception excGet)
            {
                // On failure null is returned, and callers pass it straight on as
                // ExeConfigFilename.
                MessageBox.Show("Unable to create config file" + DataDir +
                                ". Exception message: " + excGet.Message, "File read error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Reads an updaes the appsettings section of the configuration file.
        /// including writing the value from the property
        /// If a key does not exist then the value defined in ConfigConstants is used
        /// </summary>
        /// <returns></returns>
        public bool LoadAppSetting()
        {
            KeyValuePair<string, string> NewKeyVal = new KeyValuePair<string, string>();

            try
            {
                //opens the non-default configuration---------------
                ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
                configMap.ExeConfigFilename = GetConfigFileName(ConfigFileName);
                // A mapped file that does not exist yet opens as an empty configuration; the Save
                // below then creates it.
                Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
                //--------------------------------------

                // Get variables from the FieldInfo
                foreach (FieldInfo info in typeof(ConfigConstants).GetFields())
                {

                    // if corresponding value does not exixt put in in the config file
                    if (NotDefaultConfig.AppSettings.Settings[info.Name] == null)
                    {
                        // grab the name and value from the constants
                        NewKeyVal = (KeyValuePair<string, string>)info.GetValue(info);
                        // Each public field of ConfigConstants must be a KeyValuePair<string,
                        // string> whose Key equals the field name, and ConfigAppSettings must have
                        // a static property of that same name. Otherwise the cast or SetValue
                        // throws, or the lookup above never finds the key that was written.
                        NotDefaultConfig.AppSettings.Settings.Add(NewKeyVal.Key, NewKeyVal.Value);
                        // put this value into the property
                        typeof(ConfigAppSettings).GetProperty(info.Name).SetValue(null, NewKeyVal.Value, null);
                    }
                    else // key must exist - read it and put value into the property
                    {

                        // A value already in the file always wins over the constant, so changing a
                        // constant affects only files that lack the key.
                        typeof(ConfigAppSettings).GetProperty(info.Name).SetValue(null, NotDefaultConfig.AppSettings.Settings[info.Name].Value, null);
                    }
                }

                // save config file and refresh the section that we changed
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                // Drops the cached appSettings so the next ConfigurationManager read comes from
                // disk.
                ConfigurationManager.RefreshSection(NotDefaultConfig.AppSettings.SectionInformation.Name);
                NotDefaultConfig = null;
                return true;
            }

            catch (ConfigurationErrorsException e)
            {
                // Only ConfigurationErrorsException is caught; reflection or cast errors from the
                // loop reach the caller.
                MessageBox.Show("Error reading app settings. Message: " + e.Message);

                return false;
            }
        }

        /// <summary>
        /// Starts to read the config file to see if the key exists and if not adds the key.
        /// also so create the key if it dosnt exist and returns the value in the key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="KeyDefault"></param>
        /// <returns></returns>
        public string LoadAppSetting(string key, string KeyDefault)
        {
            try
            {
                //opens the non-default configuration---------------
                ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
                configMap.ExeConfigFilename = GetConfigFileName(ConfigFileName);
                Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
                //--------------------------------------
                string value;
                KeyValueConfigurationCollection settings = NotDefaultConfig.AppSettings.Settings;

                if (settings[key] == null) // if key not found
                {
                    // The default is written to the file so later calls read it back instead of
                    // the caller's default.
                    settings.Add(key, KeyDefault); // muct add it
                    value = KeyDefault;
                }
                else value = settings[key].Value;

                // Full writes the whole file: Mono's Modified save drops the sections, and an
                // unchanged appSettings, that this object did not change.
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection(NotDefaultConfig.AppSettings.SectionInformation.Name);
                NotDefaultConfig = null;
                return value;
            }

            catch (ConfigurationErrorsException e)
            {
                System.IO.File.AppendAllText(Common.GetLogFilePath(),
                    "Exception during LoadAppSetting() Message: " + e.Message + Environment.NewLine);
                MessageBox.Show("Error reading app settings ");
                // The caller's default stands in for the setting that could not be read.
                return KeyDefault;
            }
        }

        /// <summary>
        /// This routine takes a key a new value as input arguments and updates the 
        /// config file accordingly
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddUpdateAppSettings(string key, string value)
        {
            try
            {
                //opens the non-default configuration---------------
                ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
                configMap.ExeConfigFilename = GetConfigFileName(ConfigFileName);
                Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
                //--------------------------------------

                KeyValueConfigurationCollection settings = NotDefaultConfig.AppSettings.Settings;

                // Adds the key if it is missing, otherwise overwrites it, so repeated calls leave
                // one entry.
                if (settings[key] == null)
                {
                    settings.Add(key, value);
                }
                else
                {
                    settings[key].Value = value;
                }

                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection(NotDefaultConfig.AppSettings.SectionInformation.Name);

                NotDefaultConfig = null;
            }

            catch (ConfigurationErrorsException e)

            {
                MessageBox.Show("Message: " + e.Message, "Error reading/writing app settings", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The caller gets a plain Exception after the message box, without the original as
                // inner exception.
                throw new Exception("Config read/write exception");
            }
        }
    }
}
