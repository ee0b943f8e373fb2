using System.Collections.Generic;
using System.Linq;
using BrasaToCommon;

namespace PeldeFenApplyCal
{
    /// <summary>
    /// Records whether the stored ramp is currently set on this detected display.
    /// </summary>
    public class CalStatus
    {
        public bool calApplied { get; set; }
        public DisplayInfoStruct Display { get; set; }
    }
    public static class GlobalCalStatus //using a static class as there is no way to retrieve a value from a globel veriable I can find :(
    {
        /// <summary>
        /// Display refills this list. In this code it is touched only on the UI thread.
        /// </summary>
        public static List<CalStatus> DisplayCalStatus = new List<CalStatus>();
    }
}
