using System;
using BrasaToCommon.Properties;


namespace BrasaToCommon
{
    public static class Globals
    {
        // app data
        public const string Version = "1.5.23";
        public static bool debug=false;
        
        /// <summary>
        /// Shared base address for uploads; request paths are appended to it, so it keeps its
        /// trailing slash. The environment variable PELDEFEN_POSTADDR, when set, points it at another
        /// service, such as the stand-in in stubs/LicenceServer.
        /// </summary>
        public static string PostAddr = Environment.GetEnvironmentVariable("PELDEFEN_POSTADDR") ?? "https://www.calibration-portal.example/wp-json/dsviewiq/v1/";

        public static string RESOURCE_PATH = "i1d3SupportFiles\\";
        public static string TECHNOLOGY_STRING_FILE = "TechnologyStrings.txt";

        // Every name but PeldeFenCheck shares BrasaTo's value, so MyConfig, DisplaysConfig and
        // DisplayHistConfig all open the one config file that LicenceCheck opens.
        public enum ConfigNames { BrasaTo, PeldeFenCheck, Normal = BrasaTo, User = BrasaTo, PeldeFen = BrasaTo, Calibration = BrasaTo, displayCalibrationDialogControlSetValues = BrasaTo };

        /// <summary>
        /// The key is the ASCII bytes of this string, so its length in bytes equals its character
        /// count.
        /// </summary>
        public static byte[] key = System.Text.Encoding.ASCII.GetBytes("ENCRYPTION_KEY_PLACEHOLDER_32CHR");
    }
}
