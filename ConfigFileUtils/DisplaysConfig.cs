using ConfigFileUtils;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using BrasaToCommon;
using static BrasaToCommon.Globals;


    /// <summary>
    /// This class is used to manipulate the config file for Displays
    /// The config file can be arranged differently and this object probably dosnt need to exixt - but a common interface
    /// is needed wether is be APPCONFIG or a seperate config file
    /// The Display config file holds the following
    /// 1) Last calibration Illuminance
    /// 2) Last calibration Max Luminance
    /// 3) Last calibration Min Luminance
    /// 4) Last gamma RAMP values used Red  GammaRAMPred
    /// 5) Last gamma RAMP values used Green GammaRAMPgrn
    /// 6) Last gamma RAMP values used Blue GAmmeRAMPblue
    /// </summary>
namespace ConfigFileUtils
{

    public class DisplaysConfig
    {
        /// <summary>
        /// The config file of this instance, named in the constructor.
        /// </summary>
        ConfigNames ConfigFileName;
        /// <summary>
        /// This object reads, writes and manipulates the display config file
        /// </summary>
        public DisplaysConfig(ConfigNames ConfFileName)
        {
            ConfigFileName = ConfFileName; // This give the name of the config file dependent on calling app
        }

        // this is specific to this type of Display config - you would need to do others
        public DisplaysSection GetDisplaySection()
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                                    new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                                    ConfigurationUserLevel.None);
            // The as-cast yields null both when the section is absent and when it has another
            // type.
            return NotDefaultConfig.GetSection("DisplaysSection") as DisplaysSection; // which my be a defined section or null
        }

            // this is to creste it if it is null - ie. in this case add the section DisplaysSection if required
        public void AddDisplaySection()
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                        new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                        ConfigurationUserLevel.None);
            DisplaysSection displaySection = NotDefaultConfig.GetSection("DisplaysSection") as DisplaysSection; 

            // config file section does not exist so create it
            if (displaySection == null)
            {
                displaySection = new DisplaysSection();

                //Save the section back to the config file to so it exists next time
                displaySection.SectionInformation.ForceSave = true;
                // ForceSave is set before the section is added, so an empty section is still
                // written out and exists on the next open.
                NotDefaultConfig.Sections.Add("DisplaysSection", displaySection);
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("DisplaysSection");
            }

            NotDefaultConfig = null;
        }

        //This is to add a custom configuration element(s)
        public void AddDisplayConfElement(DisplayConfigElement DisplayElement)
        {
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                        new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                        ConfigurationUserLevel.None);
            DisplaysSection displaySection = NotDefaultConfig.GetSection("DisplaysSection") as DisplaysSection;

            // Requires AddDisplaySection to have run first; with no section this line throws
            // NullReferenceException.
            displaySection.Displays.Add(DisplayElement);

            //Save the section back to the config file to so it exists next time
            displaySection.SectionInformation.ForceSave = true;
            NotDefaultConfig.Save(ConfigurationSaveMode.Full);
            ConfigurationManager.RefreshSection("DisplaysSection");

            NotDefaultConfig = null;
        }

        /// <summary>
        /// Updates the Display config settings for a monitor, under the DisplaysSection DisplayConfigElement key
        /// may be one or many displays - if updateAll is true need to iterate through all dispaly which are updated 
        /// with the same value 
        /// </summary>
        /// <param name="DisplayID"></param>
        /// <param name="DisplayVariableName"></param>
        /// <param name="NewValue"></param>
        /// <param name="UpDateAll"></param>
        public void DisplaySettingUpdate(string DisplayID, string DisplayVariableName, string NewValue, bool UpDateAll)
        {
            // This open is only used to list the display IDs; each UpdateDisplaySetting reopens
            // and saves the file, so N displays mean N saves.
            Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                                    new ExeConfigurationFileMap { ExeConfigFilename =  MyConfig.GetConfigFileName(ConfigFileName) },
                                    ConfigurationUserLevel.None);
            DisplaysSection displaySection = NotDefaultConfig.GetSection("DisplaysSection") as DisplaysSection;

            // if all displays are to have this setting value do that here; with no section the
            // single update below reports it
            if (UpDateAll == true && displaySection != null)
            {
                // iterate the displays
                foreach (DisplayConfigElement dispElem in displaySection.Displays)
                {
                    UpdateDisplaySetting(dispElem.DisplayID, DisplayVariableName, NewValue);
                }
            }
            else
                UpdateDisplaySetting(DisplayID, DisplayVariableName, NewValue);
        }

        public void UpdateDisplaySetting(string DisplayID, string DisplayVariableName, string NewValue)
        {
            // Read the config file
            try // to catch exceptions RAISED by in the bits attempting to READ the config file
                // and put them into values
            {
                Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                                        new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                                        ConfigurationUserLevel.None);
                DisplaysSection displaySection = NotDefaultConfig.GetSection("DisplaysSection") as DisplaysSection;
                if (displaySection == null)
                    throw new ConfigurationErrorsException("Config DisplaysSection is null");

                //get the DisplayElement for the DisplayID, a new one for a display not yet stored
                DisplayConfigElement disp = displaySection.Displays[DisplayID];
                if (disp == null) displaySection.Displays.Add(disp = new DisplayConfigElement { DisplayID = DisplayID });
                // Names must match exactly and case-sensitively; an unknown name changes nothing,
                // but the file is still saved.
                if (DisplayVariableName == "PhotometerCalType")
                {
                    disp.PhotometerCalType = NewValue;
                }

                if (DisplayVariableName == "Lamb") disp.Lamb = NewValue;
                if (DisplayVariableName == "Lmin") disp.Lmin = NewValue;
                if (DisplayVariableName == "Lmax") disp.Lmax = NewValue;
                if (DisplayVariableName == "GammaRAMPred") disp.GammaRAMPred = NewValue;
                if (DisplayVariableName == "GammaRAMPgreen") disp.GammaRAMPgreen = NewValue;
                if (DisplayVariableName == "GammaRAMPblue") disp.GammaRAMPblue = NewValue;
                if (DisplayVariableName == "CalibrationDate") disp.CalibrationDate = NewValue;

                if (DisplayVariableName == "DeviceName") disp.DeviceName = NewValue;
                if (DisplayVariableName == "AdapterBitsPerPixel") disp.AdapterBitsPerPixel = NewValue;
                if (DisplayVariableName == "DisplayBitsPerPixel") disp.DisplayBitsPerPixel = NewValue;
                if (DisplayVariableName == "AdaptorID") disp.AdaptorID = NewValue;
                if (DisplayVariableName == "AdaptorString") disp.AdaptorString = NewValue;
                if (DisplayVariableName == "DisplayString") disp.DisplayString = NewValue;


                //Save the section back to the config file to so it exists next time
                displaySection.SectionInformation.ForceSave = true;
                // The whole file is saved once per call, even for a single value.
                NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("DisplaysSection");

                NotDefaultConfig = null;

            }
            catch (ConfigurationErrorsException e)
            {
                // A missing section ends up here too.
                System.IO.File.AppendAllText(Common.GetLogFilePath(),
                    "Exception during UpdateDisplaySetting() Message: " + e.Message + Environment.NewLine);
                MessageBox.Show("Error writing Display Config settings. Message: " + e.Message);
            }
        }

        /// <summary>
        /// Loads a display setting, creating the display element and the default value if they do not exist
        /// </summary>
        /// <param name="DisplayID"></param>
        /// <param name="Setting"></param>
        /// <returns></returns>
        public string LoadDisplaySetting(string DisplayID, KeyValuePair<string, string> Setting)
        {
            string DisplaySetting = "";
            // Cleared for the ramp keys, so reading a ramp never writes the file.
            bool CheckValue = true;

            // Read the config file
            try // to catch exceptions RAISED by in the bits attempting to READ the config file
                // and put them into values
            {
                Configuration NotDefaultConfig = ConfigurationManager.OpenMappedExeConfiguration(
                                        new ExeConfigurationFileMap { ExeConfigFilename = MyConfig.GetConfigFileName(ConfigFileName) },
                                        ConfigurationUserLevel.None);
                DisplaysSection displaySection = NotDefaultConfig.GetSection("DisplaysSection") as DisplaysSection;
                if (displaySection == null)
                    throw new ConfigurationErrorsException("Config DisplaysSection is null");

                //get the DisplayElement for the DisplayID
                DisplayConfigElement disp = displaySection.Displays[DisplayID];
                // The new element with defaults is only in memory; it reaches the file only if the
                // save below runs, so a ramp read for an unknown display does not persist it.
                if (disp == null) //OK we never had one so create it
                {
                    disp = new DisplayConfigElement();
                    disp.DisplayID = DisplayID;
                    disp.Lamb = DisplayVar.Lamb.Value;
                    disp.Lmax = DisplayVar.Lmax.Value;
                    disp.Lmin = DisplayVar.Lmin.Value;
                    disp.PhotometerCalType = DisplayVar.PhotometerCalType.Value;
                    disp.GammaRAMPred = "";
                    disp.GammaRAMPgreen = "";
                    disp.GammaRAMPblue = "";

                    displaySection.Displays.Add(disp);

                }
                //----------------------

                switch (Setting.Key)
                {
                    case "CalibrationDate":
                        // An empty string counts as unset: the caller's default is stored and
                        // returned.
                        if (disp.CalibrationDate == "")
                        {
                            disp.CalibrationDate = Setting.Value; // OK default wasnt there so it was empty
                            DisplaySetting = Setting.Value;
                        }
                        else DisplaySetting = disp.CalibrationDate;
                        break;

                    case "Lamb":
                        if (disp.Lamb == "")
                        {
                            disp.Lamb = Setting.Value; // OK default wasnt there so it was empty
                            DisplaySetting = Setting.Value;
                        }
                        else DisplaySetting = disp.Lamb;
                        break;

                    case "Lmin":
                        if (disp.Lmin == "")
                        {
                            disp.Lmin = Setting.Value; // OK default wasnt there so it was empty
                            DisplaySetting = Setting.Value;
                        }
                        else DisplaySetting = disp.Lmin;
                        break;

                    case "PhotometerCalType":
                        if (disp.PhotometerCalType == "")
                        {
                            disp.PhotometerCalType = Setting.Value; // OK default wasnt there so it was empty
                            DisplaySetting = Setting.Value;
                        }
                        else DisplaySetting = disp.PhotometerCalType;
                        break;

                    case "Lmax":
                        if (disp.Lmax == "")
                        {
                            disp.Lmax = Setting.Value; // OK default wasnt there so it was empty
                            DisplaySetting = Setting.Value;
                        }
                        else DisplaySetting = disp.Lmax;
                        break;

                   
                    // Ramps have no default; an empty string is returned when none is stored.
                    case "GammaRAMPred":
                        DisplaySetting = disp.GammaRAMPred;
                        CheckValue = false;
                        break;

                    case "GammaRAMPgreen":
                        DisplaySetting = disp.GammaRAMPgreen;
                        CheckValue = false;
                        break;

                    case "GammaRAMPblue":
                        DisplaySetting = disp.GammaRAMPblue;
                        CheckValue = false;
                        break;

                    // An unknown key returns an empty string but still saves, which persists a
                    // newly created element.
                    default:
                        break;
                }

                //Save the section back to the config file to so it exists next time
                if (CheckValue)
                { 
                    displaySection.SectionInformation.ForceSave = true;
                    NotDefaultConfig.Save(ConfigurationSaveMode.Full);
                    ConfigurationManager.RefreshSection("DisplaysSection");
                }

                NotDefaultConfig = null;

            }
            catch (ConfigurationErrorsException e)
            {
                MessageBox.Show(e.Message, "Error reading config settings",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The caller's default stands in for the setting that could not be read.
                DisplaySetting = Setting.Value;
            }

            return DisplaySetting;
        }

        // This method read the corrected display gamma RAMPS from the display config file
        // and populates the object mGSDF.CorrectedRAMP
        // So the only DISP variable created to get values is tempstr /this has all khe input RAMP numbers
        // note that always read the red green and blue variables otherwise drives cannot be corrected
        public void LoadCorrectedGammaRAMP(string SelectedMonitorID, ref GSDF mGSDF)
        {
            int i, v1;
            string tempStr;
            // A second instance for the same config file.
            DisplaysConfig mDispConf = new DisplaysConfig(ConfigFileName);

            //READ RED --------------------
            tempStr = mDispConf.LoadDisplaySetting(SelectedMonitorID, DisplayVar.GammaRAMPred);

            // read the gamma RAMP red from config file if it exists 
            if (!string.IsNullOrEmpty(tempStr))
            {
                // Values are comma separated and position i goes to index i. An unparseable entry
                // leaves that slot unchanged but still moves the index, so "0,,512" sets [0]=0 and
                // [2]=512 and leaves [1]. More entries than the array holds throw
                // IndexOutOfRangeException. The cast wraps, so 65536 becomes 0 and -1 becomes
                // 65535.
                i = 0;
                foreach (var tempRamp in tempStr.Split(','))
                {
                    if (Int32.TryParse(tempRamp, out v1))
                        mGSDF.CorrectedRAMP.Red[i] = (ushort)v1;
                    i++;
                }
            }
            //READ GREEN ----------
            tempStr = mDispConf.LoadDisplaySetting(SelectedMonitorID, DisplayVar.GammaRAMPgreen);
            // read the gamma RAMP 
            if (!string.IsNullOrEmpty(tempStr))
            {
                // Same parsing rules as the red ramp.
                i = 0;
                foreach (var tempRamp in tempStr.Split(','))
                {
                    if (Int32.TryParse(tempRamp, out v1))
                        mGSDF.CorrectedRAMP.Green[i] = (ushort)v1;
                    i++;
                }
            }
            //READ BLUE ---------------
            tempStr = mDispConf.LoadDisplaySetting(SelectedMonitorID, DisplayVar.GammaRAMPblue);
            // read the gamma RAMP 
            if (!string.IsNullOrEmpty(tempStr))
            {
                // Same parsing rules as the red ramp.
                i = 0;
                foreach (var tempRamp in tempStr.Split(','))
                {
                    if (Int32.TryParse(tempRamp, out v1))
                        mGSDF.CorrectedRAMP.Blue[i] = (ushort)v1;
                    i++;
                }
            }

        }

    }
}
