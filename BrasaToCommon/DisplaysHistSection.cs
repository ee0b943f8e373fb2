/*
 * Maps one section of a .NET configuration file to a keyed list of display calibration history
 * records. DisplaysHistSection exposes the list as a nested DisplaysHist element. The
 * configuration system builds each record through CreateNewElement and keys it by its
 * CalibrationDate string. Every record field is an optional string held in the element's property
 * bag, with no parsing or checks. Changes to the collection stay in memory until the owning
 * Configuration object is saved.
 */
using System;
using System.Configuration;

namespace BrasaToCommon
{

    // This class is section of config file
public class DisplaysHistSection : ConfigurationSection
    {
        /// <summary>
        /// IsDefaultCollection false means the entries sit inside a DisplaysHist child element
        /// rather than directly under the section. The add, clear and remove names set the tags
        /// that the file uses for them.
        /// </summary>
        [ConfigurationProperty("DisplaysHist", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(DisplaysHistCollection),
        AddItemName = "add",
        ClearItemsName = "clear",
        RemoveItemName = "remove")]
        public DisplaysHistCollection DisplaysHist
        {
            get
            {
                return (DisplaysHistCollection)base["DisplaysHist"];
            }
            // The setter body is empty, so assigning this property changes nothing; the list is
            // edited through the collection's own methods.
            set
            {
            }
        }
    }

    /// <summary>
    /// This class corresponds to the collection
    /// </summary>
    public class DisplaysHistCollection : ConfigurationElementCollection
    {
        public DisplaysHistCollection()
        {

        }

        public override ConfigurationElementCollectionType
        CollectionType
        {
            get
            {
                // With AddRemoveClearMap the file may use add, remove and clear directives, and a
                // clear tag drops entries declared before it.
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }

        protected override ConfigurationElement
        CreateNewElement()
        {
            return new DisplayHistConfigElement();
        }



        protected override Object GetElementKey(ConfigurationElement element)
        {
            // The key is the calibration date string, not the display ID. So the string indexer
            // and Remove(string) both expect a date such as the CalDate given when the record was
            // added.
            return ((DisplayHistConfigElement)element).CalibrationDate;
        }

        public DisplayHistConfigElement this[int index]
        {
            get
            {
                return (DisplayHistConfigElement)BaseGet(index);
            }
            set
            {
                // The setter replaces an entry in place: it removes any element at the index, then
                // inserts the new one at that same position, so the order of the other entries is
                // kept.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }

                BaseAdd(index, value);
            }
        }
        // this indexer over the base gets this element by ITS key
        // by matching the key string to the key in the element for this element subclass
        new public DisplayHistConfigElement this[string Name]
        {
            get
            {
                // BaseGet with a key returns null when no entry has that date, so callers must
                // check for null.
                return (DisplayHistConfigElement)BaseGet(Name);
            }
        }

        public int IndexOf(DisplayHistConfigElement Display)
        {
            return base.BaseIndexOf(Display);
        }

        public void Add(DisplayHistConfigElement Display)
        {
            BaseAdd(Display);
        }
        protected override void BaseAdd(ConfigurationElement element)
        {
            // Passing false means that adding an element whose date key is already present raises
            // no exception from this call.
            BaseAdd(element, false);
        }

        public void Remove(DisplayHistConfigElement Display)
        {
            // The element is removed only when it is found in the collection. The removal then
            // goes by its date key, not by the element instance.
            if (BaseIndexOf(Display) >= 0)
            {
                BaseRemove(Display.CalibrationDate);
            }
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Remove(String name)
        {
            BaseRemove(name);
        }

        public void Clear()
        {
            BaseClear();
        }
    }

    public class DisplayHistConfigElement : ConfigurationElement
    {
        public DisplayHistConfigElement() { }

        /// <summary>
        /// IsRequired false lets a record without a date still load from the file.
        /// </summary>
        [ConfigurationProperty("CalibrationDate", IsKey = true, IsRequired = false)]  // determines key here
        public string CalibrationDate
        {
            get
            {
                return ((string)this["CalibrationDate"]);
            }
            set
            {
                this["CalibrationDate"] = value;
            }
        }
        /// <summary>
        /// Like the fields below, DisplayNumber is free text. Numeric readings such as luminance
        /// are stored in whatever string form the caller supplied.
        /// </summary>
        [ConfigurationProperty("DisplayNumber", IsRequired = false)]
        public string DisplayNumber
        {
            get
            {
                return ((string)this["DisplayNumber"]);
            }
            set
            {
                this["DisplayNumber"] = value;
            }
        }

        [ConfigurationProperty("DisplayID", IsRequired = false)]
        public string DisplayID
        {
            get
            {
                return ((string)this["DisplayID"]);
            }
            set
            {
                this["DisplayID"] = value;
            }
        }

        [ConfigurationProperty("LambSet", IsRequired = false)]
        public string LambSet
        {
            get
            {
                return ((string)this["LambSet"]);
            }
            set
            {
                this["LambSet"] = value;
            }
        }

        [ConfigurationProperty("LminMeasured", IsRequired = false)]
        public string LminMeasured
        {
            get
            {
                return ((string)this["LminMeasured"]);
            }
            set
            {
                this["LminMeasured"] = value;
            }
        }

        [ConfigurationProperty("LmaxMeasured", IsRequired = false)]
        public string LmaxMeasured
        {
            get
            {
                return ((string)this["LmaxMeasured"]);
            }
            set
            {
                this["LmaxMeasured"] = value;
            }
        }
        [ConfigurationProperty("DICOMConformErrorPcnt", IsRequired = false)]
        public string DICOMConformErrorPcnt
        {
            get
            {
                return ((string)this["DICOMConformErrorPcnt"]);
            }
            set
            {
                this["DICOMConformErrorPcnt"] = value;
            }
        }

        [ConfigurationProperty("D65MaxDist", IsRequired = false)]
        public string D65MaxDist
        {
            get
            {
                return ((string)this["D65MaxDist"]);
            }
            set
            {
                this["D65MaxDist"] = value;
            }
        }
    }
}
