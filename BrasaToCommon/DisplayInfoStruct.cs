/*
 * Groups descriptive data for one pairing of a display adapter, a display device attached to it
 * and the screen it drives, all as plain settable properties. The only computed member formats the
 * working-area size as text, and the Serializable attribute lets the whole object be serialized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace BrasaToCommon
{
    [Serializable()]
    public class DisplayInfoStruct
    {
        
            // Adapter
            public uint AdaptorIndex { get; set; }
            public string AdaptorName { get; set; }
            public string Adaptortype { get; set; }
            public string AdaptorID { get; set; }
            public string AdapterBitsPerPixel { get; set; }
            public string AdaptorKey { get; set; }
            public string AdaptorString { get; set; }
            public string AdaptorCurrentBitsPerPixel { get; set; }

            // Display device
            public uint DisplayIndex { get; set; }
            public string DisplayName { get; set; }
            public string DisplayFriendlyName { get; set; }
            public string Displaytype { get; set; }
            public string DisplayID { get; set; }
            public string DisplayKey { get; set; }
            public string DisplayString { get; set; }


            // Screen for this DisplayDevice and Adapter
            public System.Drawing.Rectangle ScreenBounds { get; set; }
            public string ScreenType { get; set; }
            public System.Drawing.Rectangle ScreenWorkingArea { get; set; }
            public string ScreenDeviceFriendlyWorkingArea
            {
                get
                {
                    // Recomputed on each read from ScreenWorkingArea, so it has no setter; a 1920
                    // by 1040 area gives "Width =1920 Height =1040", with no space after each
                    // equals sign.
                    return "Width =" + this.ScreenWorkingArea.Width.ToString() + " Height =" + this.ScreenWorkingArea.Height.ToString();
                }
            }
        
            /// <summary>
            /// Nullable, so a primary flag or bit depth left unset stays null instead of reading as
            /// false or zero.
            /// </summary>
            public bool? ScreenPrimaryScreen { get; set; }
            public int? ScreenBitsPerPixel { get; set; }
        

    }
}
