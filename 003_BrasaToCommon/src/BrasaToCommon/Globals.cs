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
        /// trailing slash.
        /// </summary>
        public static string PostAddr = "https://www.calibration-portal.example/wp-json/dsviewiq/v1/";

        public static string RESOURCE_PATH = "i1d3SupportFiles\\";
        public static string TECHNOLOGY_STRING_FILE = "TechnologyStrings.txt";

        public enum ConfigNames { BrasaTo, PeldeFenCheck };

        /// <summary>
        /// The key is the ASCII bytes of this string, so its length in bytes equals its character
        /// count.
        /// </summary>
        public static byte[] key = System.Text.Encoding.ASCII.GetBytes("ENCRYPTION_KEY_PLACEHOLDER_32CHR");
    }
}
