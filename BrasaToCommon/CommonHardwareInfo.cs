/*
 * Collects hardware facts through one WMI query per class, turning each property into a string
 * with Prop so that a missing value becomes empty. The properties hold only empty defaults until
 * Initialise runs. Initialise fills the graphics card list and HwInfo, derives MyHardwareID from
 * three HwInfo fields, and then builds the CPUHardwareInfo rows. GraphicsCardInfoKVP reads the
 * card list that Initialise filled. ReturnSOLRABEXRegistryID stands apart and reads only the
 * current user's registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace BrasaToCommon
{
    /// <summary>
    /// Hardware information of this computer from WMI: the graphics cards, the CPU, the
    /// baseboard, the computer and the operating system. A query that fails is logged and its
    /// values stay empty, so the rest still comes back.
    /// </summary>
    public class CommonHardwareInfo
    {
        /// <summary>
        /// Replaced whole by Initialise, so every field is unset until that runs.
        /// </summary>
        public CPUHardwareInfo HwInfo { get; set; } = new CPUHardwareInfo();
        // Always holds "Name", "Manufacturer" and "Baseboard SN", read by the report
        public List<HarwareKVP> CPUHardwareInfo { get; set; } = new List<HarwareKVP>();
        /// <summary>
        /// Holds one entry per Win32_VideoController object, and stays empty when the query fails.
        /// </summary>
        public List<GraphicsCardInfoStruct> GraphicsCardWin32VidControlInfo { get; set; } = new List<GraphicsCardInfoStruct>();

        /// <summary>
        /// Opened under HKEY_CURRENT_USER by ReturnSOLRABEXRegistryID, together with the value name
        /// below.
        /// </summary>
        const string RegistryKeyPath = "Software\\SylaNor";
        const string RegistryIDName = "SOLRABEXID";

        public void Initialise(bool debug)
        {
            // Starts a new list so that a second call does not append the same cards again.
            GraphicsCardWin32VidControlInfo = new List<GraphicsCardInfoStruct>();
            foreach (ManagementBaseObject mo in WmiQuery("Win32_VideoController"))
            {
                GraphicsCardWin32VidControlInfo.Add(new GraphicsCardInfoStruct
                {
                    Name = Prop(mo, "Name"),
                    DeviceID = Prop(mo, "DeviceID"),
                    PNPDeviceID = Prop(mo, "PNPDeviceID"),
                    AdapterRAM = Prop(mo, "AdapterRAM"),
                    AdapterDACType = Prop(mo, "AdapterDACType"),
                    Monochrome = Prop(mo, "Monochrome"),
                    InstalledDisplayDrivers = Prop(mo, "InstalledDisplayDrivers"),
                    DriverVersion = Prop(mo, "DriverVersion"),
                    VideoProcessor = Prop(mo, "VideoProcessor"),
                    VideoArchitecture = Prop(mo, "VideoArchitecture"),
                    VideoMemoryType = Prop(mo, "VideoMemoryType"),
                    AdapterBitsPerPixel = Prop(mo, "CurrentBitsPerPixel")
                });
            }

            // The Environment values stay only when the Win32_ComputerSystem or
            // Win32_OperatingSystem query returns nothing; otherwise the WMI values below
            // overwrite them.
            HwInfo = new CPUHardwareInfo { ComputerName = Environment.MachineName, OS = Environment.OSVersion.ToString() };
            // When there are several processor objects, the last one's name and ID are kept.
            foreach (ManagementBaseObject mo in WmiQuery("Win32_Processor"))
            {
                HwInfo.CPUName = Prop(mo, "Name");
                HwInfo.CPU_ID = Prop(mo, "ProcessorId");
            }
            foreach (ManagementBaseObject mo in WmiQuery("Win32_BaseBoard")) HwInfo.BaseBoardSN = Prop(mo, "SerialNumber");
            foreach (ManagementBaseObject mo in WmiQuery("Win32_ComputerSystem"))
            {
                HwInfo.ComputerName = Prop(mo, "Name");
                HwInfo.CompManufacturer = Prop(mo, "Manufacturer");
            }
            foreach (ManagementBaseObject mo in WmiQuery("Win32_OperatingSystem"))
            {
                HwInfo.OS = Prop(mo, "Caption");
                HwInfo.OSSerialNum = Prop(mo, "SerialNumber");
            }

            // The hardware ID is a hash of what identifies this machine, so it stays the same on it
            using (MD5 md5 = MD5.Create())
            {
                // Null parts join as empty strings, so the hash is still computed after failed
                // queries. The computer name is part of the input, so renaming the machine changes
                // the ID.
                byte[] Hash = md5.ComputeHash(Encoding.UTF8.GetBytes(HwInfo.CPU_ID + HwInfo.BaseBoardSN + HwInfo.ComputerName));
                // The 16 MD5 bytes print as 47 characters such as "0A-1B-..."; removing the dashes
                // leaves 32 upper-case hex digits.
                HwInfo.MyHardwareID = BitConverter.ToString(Hash).Replace("-", "");
            }

            // The ?? "" keeps every row non-null, for example CPUName when no processor object was
            // found.
            CPUHardwareInfo = new List<HarwareKVP>
            {
                new HarwareKVP("Name", HwInfo.CPUName ?? ""),
                new HarwareKVP("Manufacturer", HwInfo.CompManufacturer ?? ""),
                new HarwareKVP("Baseboard SN", HwInfo.BaseBoardSN ?? ""),
                new HarwareKVP("Computer Name", HwInfo.ComputerName ?? ""),
                new HarwareKVP("OS", HwInfo.OS ?? "")
            };

            // Each of the five rows above is appended to the log as its own line.
            if (debug)
                foreach (HarwareKVP kvp in CPUHardwareInfo)
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "CommonHardwareInfo: " + kvp.component + ": " + kvp.info + Environment.NewLine);
        }

        /// <summary>
        /// The graphics cards as name/value rows for the report
        /// </summary>
        public List<GraphicsCardKVP> GraphicsCardInfoKVP()
        {
            // Gives five rows per card with no separator, so two cards give ten rows and each card
            // starts every fifth row.
            List<GraphicsCardKVP> kvp = new List<GraphicsCardKVP>();
            foreach (GraphicsCardInfoStruct card in GraphicsCardWin32VidControlInfo)
            {
                kvp.Add(new GraphicsCardKVP("Name", card.Name));
                kvp.Add(new GraphicsCardKVP("Device ID", card.DeviceID));
                kvp.Add(new GraphicsCardKVP("Video Processor", card.VideoProcessor));
                kvp.Add(new GraphicsCardKVP("Driver Version", card.DriverVersion));
                kvp.Add(new GraphicsCardKVP("Bits per pixel", card.AdapterBitsPerPixel));
            }
            return kvp;
        }

        /// <summary>
        /// Returns the ID kept in the registry for auto activation, or "" when there is none.
        /// With Remove the entries are deleted.
        /// </summary>
        public static string ReturnSOLRABEXRegistryID(bool Remove)
        {
            try
            {
                string ID;
                // The key is opened writable only when Remove is set, because DeleteValue needs a
                // writable key.
                using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryKeyPath, Remove))
                {
                    // A missing key gives a null rk, and a value that is not a string becomes
                    // null; both cases end as "".
                    ID = rk?.GetValue(RegistryIDName) as string ?? "";
                    // Deletes only when the value exists, so a second removal does not throw. The
                    // ID read before the deletion is still returned.
                    if (Remove && rk?.GetValue(RegistryIDName) != null) rk.DeleteValue(RegistryIDName);
                }
                return ID;
            }
            catch (Exception e)
            {
                // Any exception from the registry calls is logged and treated the same as having
                // no ID.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception during ReturnSOLRABEXRegistryID: Message: " + e.Message + Environment.NewLine);
                return "";
            }
        }

        // Runs one WMI query; a failure is logged and gives no objects.
        static List<ManagementBaseObject> WmiQuery(string WmiClass)
        {
            List<ManagementBaseObject> Found = new List<ManagementBaseObject>();
            try
            {
                // WmiClass is joined straight into the query text; the callers here pass only
                // fixed class names.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM " + WmiClass))
                    foreach (ManagementBaseObject mo in searcher.Get()) Found.Add(mo);
            }
            catch (Exception e)
            {
                // Objects collected before the failure stay in Found and are returned.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception during CommonHardwareInfo " + WmiClass + " query: Message: " + e.Message + Environment.NewLine);
            }
            return Found;
        }

        static string Prop(ManagementBaseObject mo, string Name)
        {
            // A null property value becomes "", so callers never receive null.
            return mo[Name]?.ToString() ?? "";
        }
    }
}
