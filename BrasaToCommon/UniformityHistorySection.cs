/*
 * Maps a section of the configuration file to the uniformity measurement history. The section
 * holds a UniformHist collection of add, remove and clear entries, and each entry carries four
 * string attributes. Entries are keyed by CalibrationDate, so the date decides which entry an add
 * replaces or a remove deletes.
 */
using System;
using System.Configuration;

namespace BrasaToCommon
{
    // This class is section of config file holding the uniformity measurement history
    public class UniformityHistorySection : ConfigurationSection
    {
        /// <summary>
        /// In the file, the collection element is named UniformHist and its children use the tags
        /// add, clear and remove.
        /// </summary>
        [ConfigurationProperty("UniformHist", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(UniformityHistCollection),
        AddItemName = "add",
        ClearItemsName = "clear",
        RemoveItemName = "remove")]
        public UniformityHistCollection UniformHist
        {
            get
            {
                // Must use the same name as the attribute above, or the declared property is not
                // found.
                return (UniformityHistCollection)base["UniformHist"];
            }
        }
    }

    /// <summary>
    /// This class corresponds to the collection, keyed by the calibration date
    /// </summary>
    public class UniformityHistCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new UniformityHistConfigElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // Two entries with the same CalibrationDate share a key and so count as one.
            return ((UniformityHistConfigElement)element).CalibrationDate;
        }

        public void Add(UniformityHistConfigElement Uniformity)
        {
            // Because throwIfExists is false, adding an entry whose date is already present does
            // not throw; the new entry takes the place of the old one.
            BaseAdd(Uniformity, false);
        }
    }

    public class UniformityHistConfigElement : ConfigurationElement
    {
        [ConfigurationProperty("CalibrationDate", IsKey = true, IsRequired = false)]
        public string CalibrationDate
        {
            get { return (string)base["CalibrationDate"]; }
            set { base["CalibrationDate"] = value; }
        }

        [ConfigurationProperty("DisplayNumber", IsRequired = false)]
        public string DisplayNumber
        {
            get { return (string)base["DisplayNumber"]; }
            set { base["DisplayNumber"] = value; }
        }

        [ConfigurationProperty("DisplayID", IsRequired = false)]
        public string DisplayID
        {
            get { return (string)base["DisplayID"]; }
            set { base["DisplayID"] = value; }
        }

        /// <summary>
        /// Stored under the attribute name "Uniformity"
        /// </summary>
        [ConfigurationProperty("Uniformity", IsRequired = false)]
        public string LambSet
        {
            // The indexer key must stay "Uniformity", the name in the attribute above, so that
            // reads and writes reach the declared property.
            get { return (string)base["Uniformity"]; }
            set { base["Uniformity"] = value; }
        }
    }
}
