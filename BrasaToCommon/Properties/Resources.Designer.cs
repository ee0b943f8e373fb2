namespace BrasaToCommon.Properties
{
    using System.Drawing;

    /// <summary>
    /// Strongly typed access to the library's images (Properties\Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("BrasaToCommon.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Icon favicon { get { return (Icon)ResourceManager.GetObject("favicon"); } }
        internal static Bitmap ASimpleTestWhite1 { get { return (Bitmap)ResourceManager.GetObject("ASimpleTestWhite1"); } }
        internal static Bitmap TG270_pQC { get { return (Bitmap)ResourceManager.GetObject("TG270_pQC"); } }
        internal static Bitmap TG270_sQC { get { return (Bitmap)ResourceManager.GetObject("TG270_sQC"); } }
    }
}
