using ConfigFileUtils;
using System;
using System.IO;
using BrasaToCommon;

namespace ConfigFileUtils
{
    /// <summary>
    /// Holds the display calibration standard in use and gives the paths of the
    /// data directory and the log file
    /// </summary>
    /// 

    public class Common
    {
        // The display calibration standard in use - for example DICOM, HighLum - not necessarily persisted
        public DisplayCalStandardsClass.LuminanceStandard luminanceStandard { get; set; } 

        /// <summary>
        /// The log lives in the same data folder as the config files.
        /// </summary>
        public static string GetLogFilePath()
        {
            string LogFileName ="PeldeFenLog.log";
            return Path.Combine(GetDataDirPath(), LogFileName);
        }

        public static string GetDataDirPath()
        {
            string DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SylaNor\\");
            // The folder is created on every call, so appending to the log does not fail on a
            // fresh machine.
            Directory.CreateDirectory(DataDir); // just come back here if it already exists
            return DataDir;
        }
    }
}
