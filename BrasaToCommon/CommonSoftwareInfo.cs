using Microsoft.Win32;

namespace BrasaToCommon
{
    /// <summary>
    /// Software information of this computer
    /// </summary>
    public static class CommonSoftwareInfo
    {
        /// <summary>
        /// The installed .NET Framework 4.5 or later, from the Release value in the registry
        /// </summary>
        public static string Get45or451FromRegistry()
        {
            try
            {
                using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
                {
                    if (ndpKey?.GetValue("Release") != null)
                        return ".NET Framework Version: " + CheckFor45PlusVersion((int)ndpKey.GetValue("Release"));
                }
            }
            catch (System.Exception) { }
            return ".NET Framework Version 4.5 or later is not detected.";
        }

        // The Release values are those the framework installers write
        static string CheckFor45PlusVersion(int releaseKey)
        {
            if (releaseKey >= 528040) return "4.8 or later";
            if (releaseKey >= 461808) return "4.7.2";
            if (releaseKey >= 461308) return "4.7.1";
            if (releaseKey >= 460798) return "4.7";
            if (releaseKey >= 394802) return "4.6.2";
            if (releaseKey >= 394254) return "4.6.1";
            if (releaseKey >= 393295) return "4.6";
            if (releaseKey >= 379893) return "4.5.2";
            if (releaseKey >= 378675) return "4.5.1";
            return "4.5";
        }
    }
}
