/*
 * Holds one display's DICOM grayscale (GSDF) calibration state and reads and writes that display's
 * Windows gamma ramp through gdi32. InitGSDFCalcArrayLen must run first: it sizes the per-level
 * arrays and the 256-entry ramps, then reads the current device ramp into OriginalRamp.
 * CalcIdealDICOMCurve then fills the ideal JND-spaced luminance curve and, through CalcDL_LValues,
 * the measured and expected dL/L tables in Cal and Check once their completion flags are set. The
 * pass/fail properties compare those results with nullable criteria, and GetPassFailData gathers
 * them into report rows.
 */
using System;
using System.Collections.Generic;
using ConfigFileUtils;
using static BrasaToCommon.i1d3Photometer;
using MathNet.Numerics.LinearAlgebra;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.IO;
using BrasaToCommon;

namespace BrasaToCommon
{
    [Serializable()]
    public class GSDF
    {
        /// <summary>
        /// Supplies AdaptorName, which every CreateDC call uses as both driver and device name, so
        /// it must be set (through the Display constructor) before any ramp is read or written.
        /// </summary>
        public DisplayInfoStruct ThisDisplay;

        // Gets/Sets --------------------------
        public DateTime CalDate { get; set; }
        public double? LminSet { get; set; }
        public double LambSet { get; set; }
        public double? LmaxSet { get; set; }
        public double? LminMeas { get; set; }
        public double? LmaxMeas { get; set; }
        public double? LDashMaxMeas { get; set; }
        public double? LDashMinMeas { get; set; }
        public double? GLMax { get; set; }
        public double? GLmin { get; set; }
        /// <summary>
        /// Average JND step per grey level, (JNDmax-JNDmin)/(GLMax-GLmin); for example JND 50 to
        /// 600 over levels 0 to 255 gives 550/255, about 2.157. A null GLMax or GLmin makes Diff
        /// null, the comparison false, and the result null.
        /// </summary>
        public double? meanjND_GL { get { double? Diff = GLMax - GLmin; if (Diff>0) return ((JNDmax-JNDmin) / (GLMax - GLmin)); else return null; } set { } }
        
        string lmaxPassFail;
        /// <summary>
        /// With LmaxMeas null the result is an empty string; because a nullable comparison with a
        /// null LmaxPassCriteria is false, a measured value against an unset criterion reads
        /// "Fail".
        /// </summary>
        public string LmaxPassFail { get { lmaxPassFail = "";  if (LmaxMeas != null) { if (LmaxMeas >= LmaxPassCriteria) lmaxPassFail = "Pass"; else lmaxPassFail = "Fail"; } return lmaxPassFail;
            } set { } }
              

        string gSDFMaxErrorPassFail;
        double? gSDFMaxErrorMeasuredCheck;
        /// <summary>
        /// Recomputed on every read from Check.dL_LMeasured, which CalcDL_LValues fills, so it
        /// shows only once the Check data has been processed; the last DDL entry must be positive
        /// and Check.NumPoints must not exceed the array lengths.
        /// </summary>
        public double? GSDFMaxErrorMeasuredCheck { get { if (Check.dL_LMeasured!=null && Check.dL_LExpected !=null && Check.dL_LMeasured.Length > 0 && Check.dL_LExpected.Length > 0 && Check.DDL != null && Check.DDL[Check.NumPoints - 1] > 0)
                    {

                        // lum1 and JNDi track the lower end of each interval and move up one step
                        // per pass, so each expected value covers one evenly spaced JND interval.
                        double lum1 = GammaMathClass.Luminance(JNDmin);
                        double JNDi = JNDmin;
                        gSDFMaxErrorMeasuredCheck = 0;  // users bad check values to determine max
                        for (int i = 1; i < Check.NumPoints; i++) //  plot NumPoints datapoints (18 for VIQ)
                        {
                            double lum2 = GammaMathClass.Luminance(JNDmin + i * ((JNDmax - JNDmin) / (Check.NumPoints - 1)));
                            double dJND_Linear = JNDmin + i * ((JNDmax - JNDmin) / (Check.NumPoints - 1)); // Convert log index to JND index in discrete linear intervals
                            // Relative luminance change per JND, 2(L2-L1)/((L2+L1)*dJND); for
                            // example L1=1, L2=1.2 over 10 JNDs gives 0.4/22, about 0.0182.
                            double dL_LExpected = 2 * (lum2 - lum1) / ((lum2 + lum1) * (dJND_Linear - JNDi));

                            // Keeps the largest absolute relative deviation of measured from
                            // expected over all intervals; index 0 is never compared.
                            if (gSDFMaxErrorMeasuredCheck < Math.Abs((Check.dL_LMeasured[i] - dL_LExpected) / dL_LExpected))
                                gSDFMaxErrorMeasuredCheck = Math.Abs((Check.dL_LMeasured[i] - dL_LExpected) / dL_LExpected);
                            lum1 = lum2;
                            JNDi = dJND_Linear;
                        }
                        // Converts the fraction to a percentage, so 0.0123 becomes 1.23.
                        gSDFMaxErrorMeasuredCheck = (100 * gSDFMaxErrorMeasuredCheck);
                    }
                else  return null;
                        // A maximum of exactly zero is reported as no result rather than as a
                        // perfect match.
                        if (gSDFMaxErrorMeasuredCheck == 0)  return null;
                
                    return GammaMathClass.ScaledRound((double)gSDFMaxErrorMeasuredCheck, 3); 
                } set { } }
        /// <summary>
        /// Lower deviation passes: the value must be at or below GSDFPassCriteria; an unset
        /// criterion makes the comparison false and so "Fail".
        /// </summary>
        public string GSDFMaxErrorPassFail { get { gSDFMaxErrorPassFail = "";
                if (GSDFMaxErrorMeasuredCheck != null)
                {
                    if (GSDFMaxErrorMeasuredCheck <= GSDFPassCriteria) gSDFMaxErrorPassFail = "Pass"; else gSDFMaxErrorPassFail = "Fail";
                }
         
                return gSDFMaxErrorPassFail; } set { } }
        public double? GSDFPassCriteria { get; set; }
        public double? LambPassCriteria { get; set; }
        public double? LmaxPassCriteria { get; set; }
        public double? UniformityPassCriteria { get; set; }
        public double? UniformityMeasured { get; set; }
        public double? DisplayIlluminanceMeasuredLux { get; set; }
        public double? DisplayIlluminancePassCriteria { get; set; }
        /// <summary>
        /// Unlike the other criteria this one has a default and is a field rather than a property.
        /// </summary>
        public double? D65ColorDistancePassCriteria = 0.02;

        public string D65ColorDistancePassFail
        {
            get {
                // Both a null and a zero maximum colour distance count as not measured and give an
                // empty string.
                if (Check.D65ColorDistanceMax == null || Check.D65ColorDistanceMax == 0)
                    return "";
                else
                {
                    // Passes only when the criterion is strictly greater than the measured
                    // maximum, so equality fails.
                    if (D65ColorDistancePassCriteria > Check.D65ColorDistanceMax)  return "Pass"; else  return "Fail";
                }
            }
        }


        string lumRatioPassFail;

        double? lumRatioMeasured;
        public double? LumRatioPassCriteria { get; set; }
        public double? LumRatioMeasured
        {
            get
            {
                 // Uses the first interpolated luminance only as a sign that measurement data
                 // exists; the ratio itself is L'max over L'min, for example 350 / 0.875 = 400.
                 if ((InterpolatedMeasuredLum != null) && (InterpolatedMeasuredLum[0] != 0))
                    lumRatioMeasured = LDashMaxMeas / LDashMinMeas;
                else
                    return null;
                // A null from either operand, or a zero ratio, is reported as no result.
                if (lumRatioMeasured == null || lumRatioMeasured == 0)
                    return null;

                return GammaMathClass.ScaledRound((double)lumRatioMeasured,4);
            }
            set { }
        }
        public string LumRatioPassFail
        {
            get
            {
                lumRatioPassFail = "";
                if (LumRatioMeasured != null)
                {
                    // Higher ratio passes; a null LumRatioPassCriteria makes the comparison false
                    // and the row reads "Fail".
                    if (LumRatioMeasured >= LumRatioPassCriteria) lumRatioPassFail = "Pass"; else lumRatioPassFail = "Fail";
                }
                return lumRatioPassFail;
            }
            set { }
        }


        string uniformityPassFail;
        public string UniformityPassFail
        {
            get
            {
                uniformityPassFail = "";
                if (UniformityMeasured != null)
                {
                    // Lower non-uniformity passes; with no criterion set any measured value reads
                    // "Fail".
                    if (UniformityMeasured <= UniformityPassCriteria) uniformityPassFail = "Pass"; else uniformityPassFail = "Fail";
                }
                return uniformityPassFail;
            }
            set { }
        }
        
        string displayIlluminancePassFail;
        public string DisplayIlluminancePassFail
        {
            get
            {
                displayIlluminancePassFail = "";
                if (DisplayIlluminanceMeasuredLux != null)
                {
                    // Lower ambient illuminance passes, measured in lux against
                    // DisplayIlluminancePassCriteria.
                    if (DisplayIlluminanceMeasuredLux <= DisplayIlluminancePassCriteria) displayIlluminancePassFail = "Pass"; else displayIlluminancePassFail = "Fail";
                }
                return displayIlluminancePassFail;
            }
            set { }
        }
        
        public double JNDmin { get; set; }
        public double JNDmax { get; set; }

        /// <summary>
        /// Identity table of grey levels 0..GammaArrayLen-1, filled by CalcIdealDICOMCurve.
        /// </summary>
        public int[] index { get; set; }

        public double[] GSDFLum { get; set; }
        public double[] GSDFJNDIndex { get; set; }
        
        /// <summary>
        /// Defaults describe the 10-bit case; InitGSDFCalcArrayLen resets both together so
        /// GammaArrayLen stays GammaMax + 1.
        /// </summary>
        public int GammaMax { get; set; } = 1023;
        public int GammaArrayLen { get; set; } = 1024;

        // values to be saved
        public int DDLLoss { get; set; }
        public bool CalCompleted { get; set; }
        public i1d3Photometer.i1d3DEVICE_INFO PhotometerProductInfo { get; set; }
        public string i1d3SerialNumber { get; set; }
        public bool CheckCompleted { get; set; }
        public bool OptimisedFor8Bit { get; set; }

        public double[] InterpolatedMeasuredLum { get; set; }

        public RGBCIE1931[] InterpolatedMeasuredRGB { get; set; }

        /// <summary>
        /// Cal and Check hold the calibration and verification measurements; their dL/L arrays must
        /// be sized to at least NumPoints before CalcDL_LValues writes into them.
        /// </summary>
        public MeasuredData Cal = new MeasuredData();
        public MeasuredData Check = new MeasuredData();
        public double[] IdealLum { get; set; }
        public double[] InterpolatedMeasuredLumJND{ get; set; }

        public RAMP DICOMRamp = new RAMP();
        public RAMP OriginalRamp = new RAMP();
        public RAMP LinearRamp = new RAMP();

        public RAMP CorrectedRAMP = new RAMP();

        public bool ResultsPostedToWeb { get; set; }

        /// <summary>
        /// Windows gamma ramps have 256 entries per channel, so every RAMP here is this size
        /// whatever GammaArrayLen is.
        /// </summary>
        private const int gammaCorrectionPairs = 256;
        // ------------ Properties ---------------
        public int GammaCorrectionPairs { get { return gammaCorrectionPairs; } set { } }



        /// <summary>
        /// gdi32 device context calls; each ramp read or write creates a context for the adaptor
        /// and deletes it straight after.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);

        [DllImport("gdi32.dll")]
        static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern bool GetDeviceGammaRamp(IntPtr hdc, ref RAMP ramp);

        [DllImport("gdi32.dll")]
        public static extern bool SetDeviceGammaRamp(IntPtr context, ref RAMP ramp);

        /* SetDeviceGammaRamp description
         
        The nominal range of each entry is 0 through 65,535, where 0 indicates the lowest intensity 
        and 65,535 indicates the highest intensity. Some display drivers may require a more limited range. 
        Although most display hardware supports 8-bit DAC output, the remaining bits of the ramp can be 
        used to select intensities for the 8-bit DACs more precisely. 

         */

        public GSDF()
        {

        }

        /// <summary>
        /// Builds exactly eleven report rows in a fixed order; pos is incremented once per row, so
        /// adding a row means enlarging the array.
        /// </summary>
        public PassFailData[] GetPassFailData()
        {
            PassFailData[] PF = new PassFailData[11];

            int pos = 0;
            // Nullable values formatted with ToString give an empty string when they have no
            // value, so a missing LminSet shows blank rather than "-".
            PF[pos++] = new PassFailData("Lamb (cd/m2)", LambSet.ToString(), "-", LambPassCriteria == null? "-":LambPassCriteria.ToString() , "");

            PF[pos++] = new PassFailData("Lmin (cd / m2)", LminSet.ToString(), LminMeas != null ? GammaMathClass.ScaledRound((double)LminMeas, 2).ToString() : "-", "-", "");
            // Ratio of Lmin to ambient luminance, set and measured; when LambSet is not positive
            // the division is skipped and "-" is shown, and a null LminMeas fails the comparison
            // too.
            PF[pos++] = new PassFailData("Ratio Lmin/Lamb", LambSet > 0 ? GammaMathClass.ScaledRound((LminSet / LambSet).GetValueOrDefault(), 2).ToString() : "-", LambSet > 0 && LminMeas > 0 ? GammaMathClass.ScaledRound((LminMeas / LambSet).GetValueOrDefault(), 2).ToString() : "-", "", "");
            PF[pos++] = new PassFailData("L'min = Lamb+Lmin", (LminSet + LambSet).ToString(), LDashMinMeas != null? GammaMathClass.ScaledRound((double)LDashMinMeas,2).ToString():"-", "", "");
            PF[pos++] = new PassFailData("Lmax (cd/m2)", LmaxSet != null ? LmaxSet.ToString() : "-", LmaxMeas != null ? GammaMathClass.ScaledRound((double)LmaxMeas, 2).ToString() : "-", ">= " + LmaxPassCriteria.ToString(), LmaxPassFail);

            PF[pos++] = new PassFailData("L'max (Lmax+Lamb)", LmaxSet != null ? GammaMathClass.ScaledRound((double)(LmaxSet + LambSet), 2).ToString() : "-", LDashMaxMeas != null ? GammaMathClass.ScaledRound((double)LDashMaxMeas, 2).ToString() : "-", "", "");

            // Only an 18-point check is scored against GSDFPassCriteria; any other point count
            // shows the deviation without a pass/fail verdict.
            if (Check.NumPoints == 18)
                PF[pos++] = new PassFailData("GSDF Deviation %", "-", GSDFMaxErrorMeasuredCheck.ToString() + " %", " <= " + GSDFPassCriteria.ToString(), GSDFMaxErrorPassFail);
            else
                PF[pos++] = new PassFailData("Max GSDF Deviation %", "-", GSDFMaxErrorMeasuredCheck != null ? GSDFMaxErrorMeasuredCheck.ToString() + " %" : "-", " na ", "na");

            PF[pos++] = new PassFailData("Luminance Ratio", "-",  LumRatioMeasured != null ? LumRatioMeasured.ToString() : "-", ">= " + LumRatioPassCriteria.ToString(), LumRatioPassFail);

            PF[pos++] = new PassFailData("Uniformity", "-", UniformityMeasured!=null && UniformityMeasured > 0 ? GammaMathClass.ScaledRound((double)UniformityMeasured, 1).ToString() + "%" : "-", "<= " + UniformityPassCriteria.ToString(), UniformityPassFail);

            PF[pos++] = new PassFailData("Display Illuminance (Lux)", "-", DisplayIlluminanceMeasuredLux != null && DisplayIlluminanceMeasuredLux > 0 ? 
                GammaMathClass.ScaledRound((double)DisplayIlluminanceMeasuredLux,1).ToString() : "-", "<= " + DisplayIlluminancePassCriteria.ToString(), DisplayIlluminancePassFail);

            // The criterion text is fixed here rather than built from
            // D65ColorDistancePassCriteria, so changing that field does not change the displayed
            // limit.
            PF[pos++] = new PassFailData("Max D65 Color Distance", "-", Check.D65ColorDistanceMax != null ? GammaMathClass.ScaledRound((double)Check.D65ColorDistanceMax, 1).ToString() : "-" , "<= 0.02", D65ColorDistancePassFail);
            return PF;
        }

        public GSDF(DisplayInfoStruct Display)
        {
            ThisDisplay = Display;
        }

        //---------- Initialisation ------------
        // Init Gamma Ramp
        public RAMP InitRAMP()
        {
            // Allocates zeroed 256-entry channels; callers then fill them or pass them to
            // GetDeviceGammaRamp.
            return new RAMP
            {
                Red = new UInt16[GammaCorrectionPairs],
                Green = new UInt16[GammaCorrectionPairs],
                Blue = new UInt16[GammaCorrectionPairs]
            };
        }

        public RAMP InitialiseLinearRamp()
        {
            ushort j;
            RAMP LinearRamp = InitRAMP();
            ushort ByteShift;
            double scale;

            // 8-bit output shifts values 0..255 into the top byte; otherwise values are stretched
            // to 0..1023 and shifted into the top ten bits of the 16-bit ramp entry.
            if (GammaArrayLen == 256)
            {
                ByteShift = 8;
                scale = 1;
            }
            else
            {
                ByteShift = 6;
                scale = (1023.0 / 255);
            }

            for (int i = 0; i <= 255; i++)
            {
                // Worked values: in 10-bit mode i=128 gives round(513.51)=514, shifted to 32896,
                // and i=255 gives 1023, shifted to 65472; in 8-bit mode i=255 gives 255 << 8 =
                // 65280.
                j = Convert.ToUInt16(Math.Round(scale*i, 0));
                LinearRamp.Red[i] = (ushort)(j << ByteShift);
                LinearRamp.Green[i] = (ushort)(j << ByteShift);
                LinearRamp.Blue[i] = (ushort)(j << ByteShift);
            }

            return LinearRamp;
        }

        /// <summary>
        /// Must run before CalcIdealDICOMCurve, since that method indexes these arrays up to
        /// GammaArrayLen-1; calling it again discards all earlier per-level results.
        /// </summary>
        public void InitGSDFCalcArrayLen(bool Output8BitGraphics)
        {
            if (Output8BitGraphics)
                GammaMax = 255;
            else
                GammaMax = 1023;
            GammaArrayLen = GammaMax + 1;

            index = new int[GammaArrayLen];
            GSDFLum = new double[GammaArrayLen];    
            InterpolatedMeasuredLum = new double[GammaArrayLen];    
            InterpolatedMeasuredRGB = new RGBCIE1931[GammaArrayLen];    
            IdealLum = new double[GammaArrayLen];    
            GSDFJNDIndex = new double[GammaArrayLen];
            InterpolatedMeasuredLumJND = new double[GammaArrayLen];

            CorrectedRAMP = InitRAMP();
            DICOMRamp = InitRAMP();
            OriginalRamp = InitRAMP();
            LinearRamp = InitRAMP();
            LinearRamp = InitialiseLinearRamp();
            // Captures the display's current ramp into OriginalRamp so it can be written back
            // later through SetDeviceOriginalGammaRamp.
            GetDeviceGammaRampM();
        }

        // Set arrays to calculate all Ideal values required for curve
        public void CalcIdealDICOMCurve()
        {
            for (int i = 0; i < GammaArrayLen; i++)
            {
                index[i] = i;
                // Spaces the levels evenly in JND rather than in luminance; with JNDmin 100,
                // JNDmax 600 and 1024 levels each step is 500/1023, about 0.489, and level 1023
                // lands exactly on 600.
                GSDFLum[i] = GammaMathClass.Luminance(JNDmin + i * ((JNDmax - JNDmin) / (GammaArrayLen - 1)));
                GSDFJNDIndex[i] = JNDmin + i * ((JNDmax - JNDmin) / (GammaArrayLen - 1));
            }
            CalcDL_LValues();
        }

        // Done for Cal and Check
        private void CalcDL_LValues()
        {
            // Cal data
            // Eq(2): JNDmax - JNDmin) / (N - 1)
            if (CalCompleted)
            {
                double JNDi;

                gSDFMaxErrorMeasuredCheck = 0;

                // With NumPoints of 1 or less the loop below never runs and the maximum error
                // stays zero.
                double JNDmax_JNDmin_DivisorCal = (JNDmax - JNDmin) / (Cal.NumPoints - 1);
                double lum1 = GammaMathClass.Luminance(JNDmin);
                JNDi = JNDmin;
                for (int i = 1; i < Cal.NumPoints; i++) // NumPoints = 18 for VIQ - 18 directly measured values for Cal; 
                {
                    double dJND_Linear = JNDmin + i * JNDmax_JNDmin_DivisorCal; // Convert log index to JND index in discrete linear intervals
                    double lum2 = GammaMathClass.Luminance(dJND_Linear);
                    // Measured dL/L uses the same interval formula as the expected value, but with
                    // the luminances read at points i-1 and i.
                    Cal.dL_LMeasured[i] = 2 * (Cal.Luminance[i] - Cal.Luminance[i - 1]) / ((Cal.Luminance[i] + Cal.Luminance[i - 1]) * (dJND_Linear - JNDi));
                    // Midpoint JND of the interval, used as the x position of each dL/L point.
                    Cal.dL_LJND[i] = 0.5 * (dJND_Linear + JNDi);
                    Cal.dL_LExpected[i] = 2 * (lum2 - lum1) / ((lum2 + lum1) * (dJND_Linear - JNDi));

                    if (gSDFMaxErrorMeasuredCheck < Math.Abs((Cal.dL_LMeasured[i] - Cal.dL_LExpected[i]) / Cal.dL_LExpected[i]))
                        gSDFMaxErrorMeasuredCheck = Math.Abs((Cal.dL_LMeasured[i] - Cal.dL_LExpected[i]) / Cal.dL_LExpected[i]);
                    lum1 = lum2;
                    JNDi = dJND_Linear;
                }
                // When both Cal and Check are complete, the Check block below resets this field,
                // so after the call it holds the Check figure.
                gSDFMaxErrorMeasuredCheck = (100 * gSDFMaxErrorMeasuredCheck);
            }
            // Check Curve Data
            // Eq(2): JNDmax - JNDmin) / (N - 1)
            if (CheckCompleted)
            {
                double JNDi;

                gSDFMaxErrorMeasuredCheck = 0;
                double lum1 = GammaMathClass.Luminance(JNDmin);
                JNDi = JNDmin;
                for (int i = 1; i < Check.NumPoints; i++) //  plot 18 datapoints for VIQ
                {
                    // Same even JND spacing as the Cal block, recomputed for each point from
                    // Check.NumPoints.
                    double lum2 = GammaMathClass.Luminance(JNDmin + i * ((JNDmax - JNDmin) / (Check.NumPoints - 1)));
                    double dJND_Linear = JNDmin + i * ((JNDmax - JNDmin) / (Check.NumPoints - 1)); // Convert log index to JND index in discrete linear intervals
                    Check.dL_LMeasured[i] = 2 * (Check.Luminance[i] - Check.Luminance[i - 1]) / ((Check.Luminance[i] + Check.Luminance[i - 1]) * (dJND_Linear - JNDi));
                    Check.dL_LJND[i] = 0.5 * (dJND_Linear + JNDi);
                    Check.dL_LExpected[i] = 2 * (lum2 - lum1) / ((lum2 + lum1) * (dJND_Linear - JNDi));
                    if (gSDFMaxErrorMeasuredCheck < Math.Abs((Check.dL_LMeasured[i] - Check.dL_LExpected[i]) / Check.dL_LExpected[i]))
                        gSDFMaxErrorMeasuredCheck = Math.Abs((Check.dL_LMeasured[i] - Check.dL_LExpected[i]) / Check.dL_LExpected[i]);
                    lum1 = lum2;
                    JNDi = dJND_Linear;
                }
                gSDFMaxErrorMeasuredCheck = (100 * gSDFMaxErrorMeasuredCheck);
            }
        }
        //---------- Init Gamma Ramps ------------
        // should be consistent eg Orignial = Monitor
        public bool GetDeviceGammaRampM()
        {
            bool ret = true;
            try
            {
                // A failed GetDeviceGammaRamp call is returned as false without a message; only
                // thrown exceptions reach the message box.
                IntPtr hdc = CreateDC(ThisDisplay.AdaptorName, ThisDisplay.AdaptorName, null, IntPtr.Zero);
                ret = GetDeviceGammaRamp(hdc, ref OriginalRamp);
                DeleteDC(hdc);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error retreiving original Gamma Ramp. Message: " + ex.Message.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return ret;
        }

        //========= For Gamma Ramp MODIFICATION ========
        public bool SetDeviceLinearGammaRamp()
        {
            return SetDeviceGammaRampM(ref LinearRamp);
        }

        public bool SetDeviceOriginalGammaRamp()
        {
            return SetDeviceGammaRampM(ref OriginalRamp);
        }
        /// <summary>
        /// Writes whatever ramp the caller built, usually a DICOM-corrected one, to the display.
        /// </summary>
        public bool SetDICOMRAMP(RAMP newRAMP)
        {
            return SetDeviceGammaRampM(ref newRAMP);
        }
        /// <summary>
        /// Verifies that the driver really applies ramp writes by changing one entry, reading it
        /// back, and restoring it; a write reported as successful but not read back returns false.
        /// </summary>
        public bool CheckCanWriteDICOMRAMP()
        {
            try
            {
                // Write original back again.  Should pass since we got the value from Windows ok, should not be corrupted
                GetDeviceGammaRampM(); // For compatibility
                // Writing back the ramp just read should succeed; a false here is taken to mean
                // the display refuses ramp changes.
                bool bres = SetDeviceGammaRampM(ref OriginalRamp);

                if (Globals.debug)
                    File.AppendAllText(Common.GetLogFilePath(), "GSDF::CheckCanWriteDICOMRAMP:1 B[0] " + OriginalRamp.Blue[0].ToString() + Environment.NewLine);

                ushort b = OriginalRamp.Blue[0];
                if (bres) // Test - write a modified ramp to the monitor and read it back
                {
                    // Nudges blue entry 0 by one; at 65535 the ushort cast wraps to 0, and the
                    // comparison below uses the same cast so it still matches.
                    OriginalRamp.Blue[0] = (ushort)(b + 1);
                    bres = SetDeviceGammaRampM(ref OriginalRamp);
                    // Re-reading overwrites OriginalRamp with the device's values, so the
                    // comparison below tests what the hardware holds rather than the local copy.
                    GetDeviceGammaRampM(); // For compatibility

                    if (Globals.debug)
                        File.AppendAllText(Common.GetLogFilePath(), "GSDF::CheckCanWriteDICOMRAMP:2 B[0] " + OriginalRamp.Blue[0].ToString() + Environment.NewLine);

                    if (OriginalRamp.Blue[0] == (ushort)(b + 1))
                    {
                        // Puts the saved value back and rewrites it so the display is left as
                        // found; true is returned once the read-back matched.
                        OriginalRamp.Blue[0] = b; // Restore original ramp
                        bres = SetDeviceGammaRampM(ref OriginalRamp);
                        GetDeviceGammaRampM(); // For compatibility

                        if (Globals.debug)
                            File.AppendAllText(Common.GetLogFilePath(), "GSDF::CheckCanWriteDICOMRAMP:3 B[0] " + OriginalRamp.Blue[0].ToString() + Environment.NewLine);


                        return true;
                    }
                    else
                    {
                        File.AppendAllText(Common.GetLogFilePath(), "GSDF::CheckCanWriteDICOMRAMP: Windows write ok failed to write value for AdaptorName: " + ThisDisplay.AdaptorName.ToString() + Environment.NewLine);
                        return false;
                    }
                }
                else
                {
                    File.AppendAllText(Common.GetLogFilePath(), "GSDF::CheckCanWriteDICOMRAMP: Windows SetDeviceGammaRamp write reurned false for: " + ThisDisplay.AdaptorName.ToString() + Environment.NewLine);
                    return false;
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(Common.GetLogFilePath(), "GSDF::CheckCanWriteDICOMRAMP: Exception while reading / writing LUT for " + ThisDisplay.DisplayFriendlyName + " Message: " + ex.Message + Environment.NewLine);
                MessageBox.Show("Exception while reading/writing LUT for " + ThisDisplay.DisplayFriendlyName + ". Message: " + ex.Message + ". Unable to save gamma corrections for this monitor.", "Reading Writing Luminance Correction Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Shared write path for all ramp setters: opens a context for ThisDisplay's adaptor,
        /// applies the ramp, closes the context, and logs when Globals.debug is on.
        /// </summary>
        public bool SetDeviceGammaRampM(ref RAMP ramp)
        {
            bool ret = true;
            try
            {
                if (Globals.debug)
                    File.AppendAllText(Common.GetLogFilePath(), "GSDF::SetDeviceGammaRampM: Setting Ramp for AdaptorName: " + ThisDisplay.AdaptorName.ToString() + Environment.NewLine );

                IntPtr hdc = CreateDC(ThisDisplay.AdaptorName, ThisDisplay.AdaptorName, null, IntPtr.Zero);
                ret = SetDeviceGammaRamp(hdc, ref ramp);
                DeleteDC(hdc);

                if (Globals.debug)
                    File.AppendAllText(Common.GetLogFilePath(), "GSDF::SetDeviceGammaRampM. Result: " + ret.ToString() + Environment.NewLine);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and shown to the user, and the method returns false
                // instead of rethrowing.
                File.AppendAllText(Common.GetLogFilePath(), "GSDF::SetDeviceGammaRampM. Message: " + ex.Message.ToString() + Environment.NewLine);
                MessageBox.Show("Error initallizing GammaRamp. Message: " + ex.Message.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return ret;



        }
    }
}
