using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace BrasaToCommon
{
    /// <summary>
    /// The i1Display3 photometer: the device calls over its vendor library (i1d3SDK.dll), its
    /// measurement data types and the colour space conversions used on its readings. The types
    /// are Serializable because GSDF, which holds them, is kept in Report.bin through the
    /// BinaryFormatter.
    /// </summary>
    public class i1d3Photometer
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
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct i1d3DEVICE_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string strProductName;
            public ushort usProductType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string strFirmwareVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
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

        public enum i1d3LumUnits_t { i1d3LumUnitsNits = 0 }

        public enum i1d3MeasMode_t { i1d3MeasModeAIO = 0 }

        const string I1D3_DLL = "i1d3SDK.dll";

        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3Initialize();
        [DllImport(I1D3_DLL)]
        static extern uint i1d3GetNumberOfDevices();
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3GetDeviceHandle(uint whichDevice, ref IntPtr devHndl);
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3DeviceOpen(IntPtr devHndl);
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3DeviceClose(IntPtr devHndl);
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3Destroy();
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3GetDeviceInfo(IntPtr devHndl, ref i1d3DEVICE_INFO info);
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3GetSerialNumber(IntPtr devHndl, StringBuilder serial);
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3GetCalibrationList(IntPtr devHndl, out int count, out IntPtr list);
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3SetCalibration(IntPtr devHndl, IntPtr cal);
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3GetCalibration(IntPtr devHndl, out IntPtr cal);
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3MeasureXYZ(IntPtr devHndl, i1d3LumUnits_t lumUnits, i1d3MeasMode_t measMode, out i1d3XYZCIE1931 XYZ, out int intTime);
        [DllImport(I1D3_DLL)]
        static extern i1d3Status_t i1d3MeasureAmbient(IntPtr devHndl, out double lux);

        public IntPtr i1d3Handle;
        public List<CalEntryDesc> PhotomCalList = new List<CalEntryDesc>();
        /// <summary>
        /// The calibration chosen for the display technology; it outlives closing the device and
        /// is set to the device's own when the first open finds it empty.
        /// </summary>
        public IntPtr CurrentPhotometerCal;
        public i1d3DEVICE_INFO PhotometerInfo;
        public string PhotometerSerialNumber;
        public i1d3LumUnits_t m_LumUnits = i1d3LumUnits_t.i1d3LumUnitsNits;
        public i1d3MeasMode_t m_MeasMode = i1d3MeasMode_t.i1d3MeasModeAIO;

        /// <summary>
        /// Opens the first photometer and reads its information, serial number and calibration
        /// list, each calibration named by its line of the technology strings file. False when no
        /// photometer opens; ShowMessage then tells the user.
        /// </summary>
        public bool OpenPhotometer(bool ShowMessage)
        {
            try
            {
                i1d3Initialize();
                if (i1d3GetNumberOfDevices() == 0 || i1d3PGetDeviceHandle(0, ref i1d3Handle) != i1d3Status_t.i1d3StatusSuccess || i1d3DeviceOpen(i1d3Handle) != i1d3Status_t.i1d3StatusSuccess)
                {
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "i1d3Photometer::OpenPhotometer: No photometer found" + Environment.NewLine);
                    if (ShowMessage) MessageBox.Show("No photometer found. Connect the photometer and try again.", "Photometer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                i1d3GetDeviceInfo(i1d3Handle, ref PhotometerInfo);
                StringBuilder Serial = new StringBuilder(64);
                i1d3GetSerialNumber(i1d3Handle, Serial);
                PhotometerSerialNumber = Serial.ToString();

                string[] Technologies = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Globals.RESOURCE_PATH + Globals.TECHNOLOGY_STRING_FILE));
                i1d3GetCalibrationList(i1d3Handle, out int Count, out IntPtr List);
                PhotomCalList.Clear();
                for (int i = 0; i < Count; i++)
                {
                    // Each entry begins with its technology type, the line number in the file
                    IntPtr Cal = Marshal.ReadIntPtr(List, i * IntPtr.Size);
                    PhotomCalList.Add(new CalEntryDesc() { EDRtype = Technologies[Marshal.ReadInt32(Cal)], calEntry = Cal });
                }
                if (CurrentPhotometerCal == IntPtr.Zero) i1d3GetCalibration(i1d3Handle, out CurrentPhotometerCal);
                return true;
            }
            catch (Exception ex)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "i1d3Photometer::OpenPhotometer Exception: " + ex.Message + Environment.NewLine);
                if (ShowMessage) MessageBox.Show("Exception while opening the photometer. Message: " + ex.Message, "Photometer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public i1d3Status_t i1d3PGetDeviceHandle(uint WhichDevice, ref IntPtr DevHndl)
        {
            return i1d3GetDeviceHandle(WhichDevice, ref DevHndl);
        }

        public i1d3Status_t i1d3PSetCalibration(IntPtr DevHndl, IntPtr Cal)
        {
            return i1d3SetCalibration(DevHndl, Cal);
        }

        /// <summary>
        /// The technology name of the device's calibration, null when the device is not open
        /// </summary>
        public string GetPhotometerCurrentCal(IntPtr DevHndl)
        {
            i1d3GetCalibration(DevHndl, out IntPtr Cal);
            return PhotomCalList.Find(item => item.calEntry == Cal)?.EDRtype;
        }

        /// <summary>
        /// Measures XYZ and derives Yxy and CIE RGB from it. A diffusor over the lens gives
        /// i1d3ErrorIntTimePolarizer, and the values are then zero.
        /// </summary>
        public i1d3Status_t MeasuredXYZLuminanceWithDiffusorCheck(IntPtr DevHndl, i1d3LumUnits_t LumUnits, i1d3MeasMode_t MeasMode, out i1d3XYZCIE1931 XYZ, out i1d3YxyCIE1931 Yxy, out RGBCIE1931 RGB, out long IntTime)
        {
            i1d3Status_t Status = i1d3MeasureXYZ(DevHndl, LumUnits, MeasMode, out XYZ, out int Time);
            if (Status != i1d3Status_t.i1d3StatusSuccess) XYZ = new i1d3XYZCIE1931();
            IntTime = Time;
            double Sum = XYZ.X + XYZ.Y + XYZ.Z;
            Yxy = new i1d3YxyCIE1931() { Y = XYZ.Y, x = Sum > 0 ? XYZ.X / Sum : 0, y = Sum > 0 ? XYZ.Y / Sum : 0 };
            RGB = ConvertXYZtoRGB(XYZ);
            return Status;
        }

        /// <summary>
        /// The illuminance in lux falling on the photometer. It needs the diffusor over the lens;
        /// without it the status is i1d3ErrorIntTimePolarizer.
        /// </summary>
        public i1d3Status_t i1d3PMeasureAmbient(IntPtr DevHndl, out double Lux)
        {
            return i1d3MeasureAmbient(DevHndl, out Lux);
        }

        public i1d3Status_t i1d3PDeviceClose(IntPtr DevHndl)
        {
            return i1d3DeviceClose(DevHndl);
        }

        public i1d3Status_t i1d3PDestroy()
        {
            return i1d3Destroy();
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
