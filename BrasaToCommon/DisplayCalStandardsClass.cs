using System.Collections.Generic;

namespace BrasaToCommon
{
    /// <summary>
    /// The display calibration standards a user picks from, with the pass criteria each sets
    /// </summary>
    public static class DisplayCalStandardsClass
    {
        public class LuminanceStandard
        {
            public string Title { get; set; }
            public double Lmax { get; set; }               // minimum Lmax cd/m2
            public double LumRatio { get; set; }           // minimum luminance ratio Lmax/Lmin
            public double GSDFDeviation { get; set; }      // maximum contrast response deviation from GSDF %
            public double Uniformity { get; set; }         // maximum luminance non uniformity %
            public double DisplayIlluminance { get; set; } // maximum illuminance at the display lux
        }

        // The first is the default (ConfigConstants.comboBoxWhichStandard), whose figures the
        // ConfigConstants defaults carry
        public static LuminanceStandard[] LumStandards =
        {
            new LuminanceStandard { Title = "ACR AAPM General Reporting", Lmax = 350, LumRatio = 250, GSDFDeviation = 10, Uniformity = 30, DisplayIlluminance = 75 },
            new LuminanceStandard { Title = "ACR AAPM Mammography", Lmax = 420, LumRatio = 250, GSDFDeviation = 10, Uniformity = 30, DisplayIlluminance = 75 },
            new LuminanceStandard { Title = "AAPM TG18 Primary", Lmax = 170, LumRatio = 250, GSDFDeviation = 10, Uniformity = 30, DisplayIlluminance = 75 },
            new LuminanceStandard { Title = "AAPM TG18 Secondary", Lmax = 100, LumRatio = 100, GSDFDeviation = 20, Uniformity = 30, DisplayIlluminance = 75 }
        };

        public static List<string> GetListofStandardsByName()
        {
            List<string> Names = new List<string>();
            foreach (LuminanceStandard s in LumStandards) Names.Add(s.Title);
            return Names;
        }

        /// <summary>
        /// The standard's criteria as name/value rows for the standards grid and the report
        /// </summary>
        public static List<ValuePairs> ReturnListofStandardDisplay(LuminanceStandard Standard)
        {
            List<ValuePairs> vp = new List<ValuePairs>();
            if (Standard == null) return vp;
            vp.Add(new ValuePairs { LabelName = "Standard", LabelVal = Standard.Title });
            vp.Add(new ValuePairs { LabelName = "Lmax (cd/m2) >=", LabelVal = Standard.Lmax.ToString() });
            vp.Add(new ValuePairs { LabelName = "Luminance Ratio >=", LabelVal = Standard.LumRatio.ToString() });
            vp.Add(new ValuePairs { LabelName = "GSDF Deviation % <=", LabelVal = Standard.GSDFDeviation.ToString() });
            vp.Add(new ValuePairs { LabelName = "Uniformity % <=", LabelVal = Standard.Uniformity.ToString() });
            vp.Add(new ValuePairs { LabelName = "Display Illuminance (Lux) <=", LabelVal = Standard.DisplayIlluminance.ToString() });
            return vp;
        }
    }
}
