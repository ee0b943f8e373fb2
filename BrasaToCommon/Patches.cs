using System.Linq;

namespace BrasaToCommon
{
    /// <summary>
    /// A named set of grey patch levels (digital driving levels 0-255) shown for measurement
    /// </summary>
    public class GreyArray
    {
        public string Name { get; set; }
        public int[] GreyPatchs { get; set; }
    }

    /// <summary>
    /// The grey patch sets offered for calibration and check. Set()[1] is the default calibration
    /// set and Set()[2] the default check set, the 18 patches that GSDF grades.
    /// </summary>
    public static class Patches
    {
        public static GreyArray[] Set()
        {
            return new GreyArray[]
            {
                new GreyArray { Name = "16 Patches", GreyPatchs = Enumerable.Range(0, 16).Select(i => i * 17).ToArray() },
                new GreyArray { Name = "52 Patches", GreyPatchs = Enumerable.Range(0, 52).Select(i => i * 5).ToArray() },
                new GreyArray { Name = "18 Patches", GreyPatchs = Enumerable.Range(0, 18).Select(i => i * 15).ToArray() },
                new GreyArray { Name = "256 Patches", GreyPatchs = Enumerable.Range(0, 256).ToArray() }
            };
        }
    }
}
