
namespace BrasaToCommon
{
    #region Hardware Information structs

    /// <summary>
    /// Every value is held as a string, so numeric or boolean properties such as AdapterRAM,
    /// Monochrome and AdapterBitsPerPixel have to be parsed by the caller before arithmetic or
    /// comparison.
    /// </summary>
    public class GraphicsCardInfoStruct
    {
        public string Name { get; set; }  //Localised description of the object
        public string DeviceID { get; set; }//Specific adapter ID for the specific adapter on the specific computer system
        public string PNPDeviceID { get; set; }
        public string AdapterRAM { get; set; }
        public string AdapterDACType { get; set; }
        public string Monochrome { get; set; }
        public string InstalledDisplayDrivers { get; set; }
        public string DriverVersion { get; set; }
        public string VideoProcessor { get; set; }
        public string VideoArchitecture { get; set; }
        public string VideoMemoryType { get; set; }
        public string AdapterBitsPerPixel { get; set; }


    }

    /// <summary>
    /// Flags such as IsNetworked and addresses such as LocalIPAddr are kept as text, not bool or IP
    /// types, so a caller must parse them itself.
    /// </summary>
    public class CPUHardwareInfo
    {
        public string BaseBoardSN { get; set; }
        public string CPUName { get; set; }
        public string CPU_ID { get; set; }
        public string ComputerName { get; set; }
        public string IsNetworked { get; set; }
        public string LocalIPAddr { get; set; }
        public string CompManufacturer { get; set; }
        public string OS { get; set; }
        public string OSSerialNum { get; set; }
        public string MyHardwareID { get; set; }

    }

    // standard name/data kvp. This allows us to iterate over the list to recieve components automatically
    // and group the ones we want the user to see
    public class HarwareKVP
    {
        /// <summary>
        /// The constructor stores the pair as given, and both properties stay writable after
        /// construction.
        /// </summary>
        public HarwareKVP(string Component, string Information)
        {
            component = Component;
            info = Information;
        }
        public string component { get; set; }
        public string info { get; set; }
    }

    // standard name/data kvp. This allows us to iterate over the list to recieve components automatically
    // and group the ones we want the user to see
    public class GraphicsCardKVP
    {
        /// <summary>
        /// Same shape as HarwareKVP, but with Gr-prefixed property names so graphics entries stay a
        /// separate type.
        /// </summary>
        public GraphicsCardKVP(string Component, string Information)
        {
            GrComponent = Component;
            GrInfo = Information;
        }
        public string GrComponent { get; set; }
        public string GrInfo { get; set; }
    }




    // the app status structure, make life much easier passing it round
    public class AppStatus
    {
        public string DotNetVersion { get; set; }
        public bool LoadedConfig { get; set; }
        public string AppDataDirectory { get; set; }
        public string AppDirectory { get; set; }
        /// <summary>
        /// Held as text rather than a bool, so its meaning depends on the string written into it.
        /// </summary>
        public string CreatedScheduledTask { get; set; }
    }

    #endregion
}
