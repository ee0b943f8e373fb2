using System.Drawing;
using System.IO;

namespace PeldeFenApplyCal.Properties
{
    /// <summary>
    /// The tray program's images, embedded from the files beside this one (blank placeholder art).
    /// Each read makes a new object, as a designer resource class does.
    /// </summary>
    internal class Resources
    {
        internal static Icon favicon => new Icon(Read("favicon.ico"));
        internal static Bitmap icons8_monitor_241 => new Bitmap(Read("icons8_monitor_241.png"));
        internal static Bitmap About => new Bitmap(Read("About.png"));
        internal static Bitmap Exit => new Bitmap(Read("Exit.png"));

        static Stream Read(string FileName)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("PeldeFenApplyCal.Properties." + FileName);
        }
    }
}
