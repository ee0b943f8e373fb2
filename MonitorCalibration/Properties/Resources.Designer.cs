namespace MonitorCalibration.Properties
{
    using System.Drawing;

    /// <summary>
    /// Strongly typed access to the program's images (Properties\Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("MonitorCalibration.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        // Where to hold the photometer on the display; the image is a blank placeholder.
        internal static Bitmap PhotometerOnDisplay { get { return (Bitmap)ResourceManager.GetObject("PhotometerOnDisplay"); } }
    }
}
