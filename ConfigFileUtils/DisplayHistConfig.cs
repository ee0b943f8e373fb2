using ConfigFileUtils;
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using BrasaToCommon;

namespace ConfigFileUtils
{
    /// <summary>
    /// This class is used to manipulate the history sections of the config file
    /// The config file holds the following
    /// 1) Display calibration history
    /// 2) Illuminance history
    /// 3) Uniformity history
    /// </summary>
    public class DisplayHistConfig // I know wrong name but testing initially

    {
        /// <summary>
        /// The config file of this instance, named in the constructor.
        /// </summary>
        Globals.ConfigNames ConfigFileName;

        /// <summary>
        /// This object reads, writes and manipulates the history sections of the config file
        /// </summary>
        public DisplayHistConfig(Globals.ConfigNames ConfFileName)
        {
            ConfigFileName = ConfFileName; // This give the name of the config file dependent on calling app
        }

        // this is to creste it if it is null
        public void AddDisplayHistSection()
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                        new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                        ConfigurationUserLevel.None);
            // Section names here must match the ones used by the Get and Update methods, or those
            // find nothing.
            DisplaysHistSection displaySection = NotDefaultConfig.GetSection("DisplaysHistSection") as DisplaysHistSection;

            // config file section does not exist so create it
            if (displaySection == null)
            {
                displaySection = new DisplaysHistSection();

                //Save the section back to the config file to so it exists next time
                displaySection.SectionInformation.ForceSave = true;
                NotDefaultConfig.Sections.Add("DisplaysHistSection", displaySection);
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("DisplaysHistSection");
            }

            NotDefaultConfig = null;
        }

        // this is to creste it if it is null
        public void AddIllumHistSection()
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                        new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                        ConfigurationUserLevel.None);
            IllumHistorySection illumSection = NotDefaultConfig.GetSection("IlluminanceHistSection") as IllumHistorySection;

            // config file section does not exist so create it
            if (illumSection == null)
            {
                illumSection = new IllumHistorySection();

                //Save the section back to the config file to so it exists next time
                illumSection.SectionInformation.ForceSave = true;
                NotDefaultConfig.Sections.Add("IlluminanceHistSection", illumSection);
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("IlluminanceHistSection");
            }

            NotDefaultConfig = null;
        }
        // this is to creste it if it is null
        public void AddUniformityHistSection()
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                        new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                        ConfigurationUserLevel.None);
            UniformityHistorySection uniformitySection = NotDefaultConfig.GetSection("UniformityHistSection") as UniformityHistorySection;

            // config file section does not exist so create it
            if (uniformitySection == null)
            {
                uniformitySection = new UniformityHistorySection();

                //Save the section back to the config file to so it exists next time
                uniformitySection.SectionInformation.ForceSave = true;
                NotDefaultConfig.Sections.Add("UniformityHistSection", uniformitySection);
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("UniformityHistSection");
            }

            NotDefaultConfig = null;
        }
        // this is to retrieve the section - which may be null
        public DisplaysHistSection GetDisplayHistorySection()
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                                    new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                                    ConfigurationUserLevel.None);


            return NotDefaultConfig.GetSection("DisplaysHistSection") as DisplaysHistSection;
        }
        public IllumHistorySection GetIlluminanceHistorySection()
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                                    new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                                    ConfigurationUserLevel.None);

            return NotDefaultConfig.GetSection("IlluminanceHistSection") as IllumHistorySection;
        }
        public UniformityHistorySection GetIUniformityHistorySection()
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                                    new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                                    ConfigurationUserLevel.None);

            return NotDefaultConfig.GetSection("UniformityHistSection") as UniformityHistorySection;
        }

        public void UpdateUniformityHist(string CalDate, string DisplayNo, string DisplayID, string Uniformity)
        {
            // Opened outside the try, so errors opening the file reach the caller instead of the
            // log.
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                ConfigurationUserLevel.None);

            try
            {

                // Requires AddUniformityHistSection to have run first; a null section throws
                // NullReferenceException, which this catch does not handle.
                UniformityHistorySection uniformSection = NotDefaultConfig.GetSection("UniformityHistSection") as UniformityHistorySection;

                UniformityHistConfigElement uiniformHist = new UniformityHistConfigElement();

                uiniformHist.CalibrationDate = CalDate;
                uiniformHist.DisplayNumber = DisplayNo;
                uiniformHist.DisplayID = DisplayID;
                uiniformHist.LambSet = Uniformity;

                // Every call appends a new entry; nothing here replaces an older one for the same
                // display.
                uniformSection.UniformHist.Add(uiniformHist);
                uniformSection.SectionInformation.ForceSave = true;
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("UniformityHistSection");

                NotDefaultConfig = null;
            }
            catch (ConfigurationErrorsException e)
            {
                System.IO.File.AppendAllText(Common.GetLogFilePath(),
                    "Exception during UpdateUniformityHist() Message: " + e.Message + Environment.NewLine);
                NotDefaultConfig = null;
                MessageBox.Show("Error writing Uniformity Hist values");
            }
        }

        // this adds an illuminance history entry
        public void UpdateIlluminanceHist(string CalDate, string DisplayNo, string DisplayID, string Illuminance)
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                ConfigurationUserLevel.None);

            try
            {

                // Requires AddIllumHistSection to have run first; a null section is not caught
                // here.
                IllumHistorySection illumSection = NotDefaultConfig.GetSection("IlluminanceHistSection") as IllumHistorySection;

                IllumHistConfigElement illumHist = new IllumHistConfigElement();

                illumHist.CalibrationDate = CalDate;
                illumHist.DisplayNumber = DisplayNo;
                illumHist.DisplayID = DisplayID;
                illumHist.LambSet = Illuminance;

                illumSection.IllumHist.Add(illumHist);
                illumSection.SectionInformation.ForceSave = true;
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("IlluminanceHistSection");

                NotDefaultConfig = null;
            }
            catch (ConfigurationErrorsException e)
            {
                System.IO.File.AppendAllText(Common.GetLogFilePath(),
                    "Exception during UpdateDisplayHist() Message: " + e.Message + Environment.NewLine);
                NotDefaultConfig = null;
                MessageBox.Show("Error writing Display Config settings");
            }
        }

        // this adds a display calibration history entry
        public void UpdateDisplayHist(string CalDate, string DisplayNo, string DisplayID, string LamSetM, string LminM, string LMaxM,
            string CalError, string D65MaxDist)
        {
            // Opened outside the try, so errors opening the file reach the caller.
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                ConfigurationUserLevel.None);

            try
            {

                DisplaysHistSection displaySection = NotDefaultConfig.GetSection("DisplaysHistSection") as DisplaysHistSection;

                //add optional new element
                DisplayHistConfigElement DisplayE = new DisplayHistConfigElement();

                DisplayE.CalibrationDate = CalDate;
                DisplayE.DisplayNumber = DisplayNo;
                DisplayE.DisplayID = DisplayID;
                DisplayE.LambSet = LamSetM;
                DisplayE.LminMeasured = LminM;
                DisplayE.LmaxMeasured = LMaxM;
                DisplayE.DICOMConformErrorPcnt = CalError;
                DisplayE.D65MaxDist = D65MaxDist;



                // CalibrationDate is the collection key, so each entry needs its own date string
                // to stay a separate entry.
                displaySection.DisplaysHist.Add(DisplayE);
                displaySection.SectionInformation.ForceSave = true;
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("DisplaysHistSection");

                NotDefaultConfig = null;
            }
            catch (ConfigurationErrorsException e)
            {
                System.IO.File.AppendAllText(Common.GetLogFilePath(),
                    "Exception during UpdateDisplayHist() Message: " + e.Message + Environment.NewLine);
                MessageBox.Show("Error writing Display Config settings");
            }
        }

        /// <summary>
        /// Deletes the display history entry with the given calibration date
        /// </summary>
        /// <param name="DispHistDateTime"></param>
        public void DeleteDisplayHist(string DispHistDateTime)
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                            new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                            ConfigurationUserLevel.None);

            try
            {

                DisplaysHistSection displaySection = NotDefaultConfig.GetSection("DisplaysHistSection") as DisplaysHistSection;

                // now we need to know the index of the one with this date ie.its key
                int x = 0;
                // Finds the position of the first entry whose date matches exactly, as an ordinal
                // string comparison.
                foreach (DisplayHistConfigElement dispHist in displaySection.DisplaysHist)
                {
                    if (dispHist.CalibrationDate.Equals(DispHistDateTime))
                    {
                        break;
                    }
                    x++;
                }

                // Removes the entry at the position found above.
                displaySection.DisplaysHist.RemoveAt(x); // remove the one to be deleted
                displaySection.SectionInformation.ForceSave = true;
                // Full writes the collection with a clear tag; Mono's Modified save writes the old
                // entries back when the last one has been removed.
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("DisplaysHistSection");

                NotDefaultConfig = null;
            }
            catch (ConfigurationErrorsException e)
            {
                System.IO.File.AppendAllText(Common.GetLogFilePath(),
                    "Exception during DeleteDisplayHist() Message: " + e.Message + Environment.NewLine);
                NotDefaultConfig = null;
                MessageBox.Show("Error clearing Display Config settings");
            }
        }
    }

}
