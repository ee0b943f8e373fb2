/*
 * Defines a configuration section that holds a list of illuminance history entries, each a set of
 * string attributes keyed by CalibrationDate. IllumHistorySection exposes the IllumHist
 * collection, which the configuration system fills by creating IllumHistConfigElement instances
 * through CreateNewElement and indexing them through GetElementKey. Because the collection is an
 * add/remove/clear map, the stored config uses add, remove and clear child elements, with the
 * names set on the collection attribute.
 */
using System.Configuration;

namespace BrasaToCommon
{
    public class IllumHistorySection : ConfigurationSection
    {
        [ConfigurationProperty("IllumHist", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(IllumHistCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public IllumHistCollection IllumHist
        {
            get
            {
                // Reads the collection that the configuration system built for the IllumHist
                // property.
                return (IllumHistCollection)base["IllumHist"];
            }
            set
            {
            }
        }
    }

    public class IllumHistCollection : ConfigurationElementCollection
    {
        public IllumHistCollection()
        {
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new IllumHistConfigElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // CalibrationDate is the key, so two entries with the same date count as the same
            // entry.
            return ((IllumHistConfigElement)element).CalibrationDate;
        }

        /// <summary>
        /// Looks entries up by their CalibrationDate key, not by DisplayNumber or DisplayID.
        /// </summary>
        new public IllumHistConfigElement this[string Name]
        {
            get
            {
                return (IllumHistConfigElement)BaseGet(Name);
            }
        }

        public int IndexOf(IllumHistConfigElement Display)
        {
            return BaseIndexOf(Display);
        }

        public IllumHistConfigElement this[int index]
        {
            get
            {
                return (IllumHistConfigElement)BaseGet(index);
            }
            // Replaces the entry at index. Any existing entry there is removed, and the new one is
            // inserted at the same position.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                this.BaseAdd(index, value);
            }
        }

        public void Add(IllumHistConfigElement Display)
        {
            BaseAdd(Display);
        }
        /// <summary>
        /// With throwIfExists set to false, adding an element whose CalibrationDate is already
        /// present does not throw. The new element takes the place of the old one.
        /// </summary>
        protected override void BaseAdd(ConfigurationElement element)
        {
            BaseAdd(element, false);
        }

        /// <summary>
        /// Does nothing when the element is not in the collection. Otherwise it removes the element
        /// by its key.
        /// </summary>
        public void Remove(IllumHistConfigElement Display)
        {
            if (BaseIndexOf(Display) >= 0)
            {
                BaseRemove(Display.CalibrationDate);
            }
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        /// <summary>
        /// The name is the CalibrationDate key.
        /// </summary>
        public void Remove(string name)
        {
            BaseRemove(name);
        }

        public void Clear()
        {
            BaseClear();
        }
    }

    public class IllumHistConfigElement : ConfigurationElement
    {
        public IllumHistConfigElement()
        {
        }

        [ConfigurationProperty("CalibrationDate", IsKey = true, IsRequired = false)]
        public string CalibrationDate
        {
            get
            {
                return (string)base["CalibrationDate"];
                
            }
            set
            {
                base["CalibrationDate"] = value;
            }
        }

        [ConfigurationProperty("DisplayNumber", IsRequired = false)]
        public string DisplayNumber
        {
            get
            {
                return (string)base["DisplayNumber"];

            }
            set
            {
                base["DisplayNumber"] = value;
            }
        }

        [ConfigurationProperty("DisplayID", IsRequired = false)]
        public string DisplayID
        {
            get
            {
                return (string)base["DisplayID"];

            }
            set
            {
                base["DisplayID"] = value;
            }
        }

        /// <summary>
        /// Stored under the attribute DisplayIlluminance. Like every value here it is a string, so
        /// callers convert it themselves.
        /// </summary>
        [ConfigurationProperty("DisplayIlluminance", IsRequired = false)]
        public string LambSet
        {
            get
            {
                return (string)base["DisplayIlluminance"];

            }
            set
            {
                base["DisplayIlluminance"] = value;
            }
        }
    }
}
