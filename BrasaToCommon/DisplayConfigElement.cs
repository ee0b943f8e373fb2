/*
 * Defines the per-display record kept in the .NET configuration system. It is one
 * ConfigurationElement whose string attributes hold a display's identity, its adapter details, its
 * calibration date, its luminance results and its gamma ramps. Each property reads and writes the
 * base indexer under the same name as its ConfigurationProperty attribute. Those names match the
 * DisplayVar keys, so a value can be carried between the two by name.
 */
using System.Configuration;

namespace BrasaToCommon
{
    //************  Custom Configuration Data Stored for Each Display ********************
    public class DisplayConfigElement : ConfigurationElement
    {
        /// <summary>
        /// Marked as the element's key yet not required. Each getter casts the stored object back
        /// to string, and each setter stores the value under the same attribute name.
        /// </summary>
        [ConfigurationProperty("DisplayID", IsKey = true, IsRequired = false)]
        public string DisplayID
        {
            // The indexer name must match the attribute name above so that both refer to the same
            // stored property; the same rule holds for every property below.
            get { return (string)this["DisplayID"]; }
            set { this["DisplayID"] = value; }
        }
        //-- other display data attributes
        [ConfigurationProperty("CalibrationDate", IsRequired = false)]
        public string CalibrationDate
        {
            // The date is held as plain text; choosing its format and parsing it are left to
            // callers.
            get { return (string)this["CalibrationDate"]; }
            set { this["CalibrationDate"] = value; }
        }
        [ConfigurationProperty("PhotometerCalType", IsRequired = false)]
        public string PhotometerCalType
        {
            get { return (string)this["PhotometerCalType"]; }
            set { this["PhotometerCalType"] = value; }
        }
        [ConfigurationProperty("Lamb", IsRequired = false)]
        public string Lamb
        {
            // Lamb, Lmin and Lmax are stored as strings. DisplayVar holds defaults of "0.2" for
            // Lamb and "1.0" for Lmin, and an empty default for Lmax.
            get { return (string)this["Lamb"]; }
            set { this["Lamb"] = value; }
        }
        [ConfigurationProperty("Lmin", IsRequired = false)]
        public string Lmin
        {
            get { return (string)this["Lmin"]; }
            set { this["Lmin"] = value; }
        }
        [ConfigurationProperty("Lmax", IsRequired = false)]
        public string Lmax
        {
            get { return (string)this["Lmax"]; }
            set { this["Lmax"] = value; }
        }
        [ConfigurationProperty("GammaRAMPred", IsRequired = false)]
        public string GammaRAMPred
        {
            // Each gamma ramp channel is held as one string, so the way a channel's entries are
            // written into it must match the way they are read back.
            get { return (string)this["GammaRAMPred"]; }
            set { this["GammaRAMPred"] = value; }
        }
        [ConfigurationProperty("GammaRAMPgreen", IsRequired = false)]
        public string GammaRAMPgreen
        {
            get { return (string)this["GammaRAMPgreen"]; }
            set { this["GammaRAMPgreen"] = value; }
        }
        [ConfigurationProperty("GammaRAMPblue", IsRequired = false)]
        public string GammaRAMPblue
        {
            get { return (string)this["GammaRAMPblue"]; }
            set { this["GammaRAMPblue"] = value; }
        }
        [ConfigurationProperty("DeviceName", IsRequired = false)]
        public string DeviceName
        {
            get { return (string)this["DeviceName"]; }
            set { this["DeviceName"] = value; }
        }
        [ConfigurationProperty("AdaptorID", IsRequired = false)]
        public string AdaptorID
        {
            get { return (string)this["AdaptorID"]; }
            set { this["AdaptorID"] = value; }
        }
        [ConfigurationProperty("AdapterBitsPerPixel", IsRequired = false)]
        public string AdapterBitsPerPixel
        {
            // Bit depths are text as well; DisplayVar offers "10" as the default for the adapter
            // depth.
            get { return (string)this["AdapterBitsPerPixel"]; }
            set { this["AdapterBitsPerPixel"] = value; }
        }
        [ConfigurationProperty("DisplayBitsPerPixel", IsRequired = false)]
        public string DisplayBitsPerPixel
        {
            get { return (string)this["DisplayBitsPerPixel"]; }
            set { this["DisplayBitsPerPixel"] = value; }
        }
        [ConfigurationProperty("AdaptorString", IsRequired = false)]
        public string AdaptorString
        {
            get { return (string)this["AdaptorString"]; }
            set { this["AdaptorString"] = value; }
        }
        [ConfigurationProperty("DisplayString", IsRequired = false)]
        public string DisplayString
        {
            get { return (string)this["DisplayString"]; }
            set { this["DisplayString"] = value; }
        }
    }
}
