using System;
using System.Configuration;

namespace BrasaToCommon
{

    // This class is section of config file holding the calibration of each display
    public class DisplaysSection : ConfigurationSection
    {
        [ConfigurationProperty("Displays", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(DisplaysCollection),
        AddItemName = "add",
        ClearItemsName = "clear",
        RemoveItemName = "remove")]
        public DisplaysCollection Displays
        {
            get
            {
                return (DisplaysCollection)base["Displays"];
            }
        }
    }

    /// <summary>
    /// This class corresponds to the collection of displays, keyed by DisplayID
    /// </summary>
    public class DisplaysCollection : ConfigurationElementCollection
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
            return new DisplayConfigElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((DisplayConfigElement)element).DisplayID;
        }

        // gets the element by its DisplayID
        new public DisplayConfigElement this[string DisplayID]
        {
            get
            {
                return (DisplayConfigElement)BaseGet(DisplayID);
            }
        }

        public void Add(DisplayConfigElement Display)
        {
            BaseAdd(Display, false);
        }
    }
}
