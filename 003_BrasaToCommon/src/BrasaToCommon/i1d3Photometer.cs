using System;

namespace BrasaToCommon
{
    /// <summary>
    /// The i1Display3 photometer: its measurement data types and the colour space conversions
    /// used on its readings. The types are Serializable because GSDF, which holds them, is
    /// kept in Report.bin through the BinaryFormatter.
    /// </summary>
    public partial class i1d3Photometer
    {
        [Serializable]
        public struct i1d3YxyCIE1931
        {
            public double Y;
            public double x;
            public double y;
        }

        [Serializable]
        public struct i1d3XYZCIE1931
        {
            public double X;
            public double Y;
            public double Z;
        }

        [Serializable]
        public struct RGBCIE1931
        {
            public double R;
            public double G;
            public double B;
        }

        [Serializable]
        public struct UVDashCIE1976
        {
            public double u_;
            public double v_;
        }

        [Serializable]
        public struct i1d3DEVICE_INFO
        {
            public string strProductName;
            public ushort usProductType;
            public string strFirmwareVersion;
            public string strFirmwareDate;
            public byte ucIsLocked;
        }

        public enum i1d3Status_t
        {
            i1d3StatusSuccess = 0,
            i1d3ErrorDeviceNotOpen = 1,
            i1d3ErrorNoDeviceFound = 2,
            i1d3ErrorIntTimePolarizer = 3
        }

        /// <summary>
        /// One calibration of the photometer: the display technology name and the device's handle for it
        /// </summary>
        [Serializable]
        public class CalEntryDesc
        {
            public string EDRtype;
            public IntPtr calEntry;
        }

        // D65 white point chromaticity (CIE 1931 2 degree observer)
        const double D65x = 0.31271;
        const double D65y = 0.32902;

        // CIE 1931 RGB to XYZ, (0.49 0.31 0.20; 0.17697 0.81240 0.01063; 0 0.01 0.99) / 0.17697
        static readonly double[,] RGBtoXYZ = {
            { 0.49 / 0.17697, 0.31 / 0.17697, 0.20 / 0.17697 },
            { 1.0, 0.81240 / 0.17697, 0.01063 / 0.17697 },
            { 0.0, 0.01 / 0.17697, 0.99 / 0.17697 } };

        // its inverse
        static readonly double[,] XYZtoRGB = {
            { 0.41846571, -0.15866078, -0.08283493 },
            { -0.09116896, 0.25243144, 0.01570752 },
            { 0.00092090, -0.00254981, 0.17859891 } };

        /// <summary>
        /// CIE 1931 XYZ to CIE 1931 RGB
        /// </summary>
        public static RGBCIE1931 ConvertXYZtoRGB(i1d3XYZCIE1931 XYZ)
        {
            double[,] m = XYZtoRGB;
            return new RGBCIE1931()
            {
                R = m[0, 0] * XYZ.X + m[0, 1] * XYZ.Y + m[0, 2] * XYZ.Z,
                G = m[1, 0] * XYZ.X + m[1, 1] * XYZ.Y + m[1, 2] * XYZ.Z,
                B = m[2, 0] * XYZ.X + m[2, 1] * XYZ.Y + m[2, 2] * XYZ.Z
            };
        }

        /// <summary>
        /// CIE 1931 RGB to CIE 1931 XYZ
        /// </summary>
        public static i1d3XYZCIE1931 ConvertRGBtoXYZ(RGBCIE1931 RGB)
        {
            double[,] m = RGBtoXYZ;
            return new i1d3XYZCIE1931()
            {
                X = m[0, 0] * RGB.R + m[0, 1] * RGB.G + m[0, 2] * RGB.B,
                Y = m[1, 0] * RGB.R + m[1, 1] * RGB.G + m[1, 2] * RGB.B,
                Z = m[2, 0] * RGB.R + m[2, 1] * RGB.G + m[2, 2] * RGB.B
            };
        }

        /// <summary>
        /// The XYZ of D65 white at luminance Y
        /// </summary>
        public static i1d3XYZCIE1931 D65ColourTargetXYZ(double Y)
        {
            return new i1d3XYZCIE1931() { X = Y * D65x / D65y, Y = Y, Z = Y * (1 - D65x - D65y) / D65y };
        }

        /// <summary>
        /// CIE 1931 XYZ to the CIE 1976 u'v' chromaticity: u' = 4X/(X+15Y+3Z), v' = 9Y/(X+15Y+3Z)
        /// </summary>
        public static UVDashCIE1976 ConvertCIE1931XYZtoUVDashCIE1976(i1d3XYZCIE1931 XYZ)
        {
            double Denom = XYZ.X + 15 * XYZ.Y + 3 * XYZ.Z;
            if (Denom == 0) return new UVDashCIE1976();
            return new UVDashCIE1976() { u_ = 4 * XYZ.X / Denom, v_ = 9 * XYZ.Y / Denom };
        }
    }
}
