/*
 * Builds gamma correction ramps that make a display's measured luminance follow the greyscale
 * standard display function, using calibration data held on a GSDF object. CorrectionPairs drives
 * the work. It first calls CalIdealCurve, which picks the low and high target luminances, converts
 * them to JND indices, and spline-interpolates the measured luminance and RGB over GammaArrayLen
 * points, writing all of this back into mGSDF. CorrectionPairs then steps evenly in JND index
 * between those ends and converts each step back to luminance. For each ramp entry it picks the
 * nearest interpolated measurement index, either one shared by all channels or one per channel.
 */
namespace BrasaToCommon
{
    using MathNet.Numerics;
    using MathNet.Numerics.Interpolation;
    using System;

    public class GammaMathClass
    {


        public void testCal()
        {
        

        }

        /// <summary>
        /// Sets JNDmin and JNDmax from a low luminance x and a high luminance y, both including the
        /// ambient LambSet. It then fills the interpolated measurement arrays and finally calls
        /// CalcIdealDICOMCurve. The Cal arrays (DDL, Luminance, RGBCIE, XYZ) are read with the same
        /// count and must hold at least one point, because XYZ[count - 1] is read.
        /// </summary>
        public void CalIdealCurve(ref GSDF mGSDF, bool ApplyColourCorrect)
        {
            double x;
            double y;
            int count = mGSDF.Cal.DDL.Length;
           // Calculate lum at lower bound
             if (mGSDF.CheckCompleted)
            {
                // If LmaxSet or LminSet is null, the nullable sum is null and the last or first
                // check reading's Y is used instead.
                y = (mGSDF.LmaxSet + mGSDF.LambSet) ?? mGSDF.Check.Yxy[mGSDF.Check.Yxy.Length - 1].Y;
                x = (mGSDF.LminSet + mGSDF.LambSet) ?? mGSDF.Check.Yxy[0].Y;
                if (Globals.debug)
                {
                    System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(),"Lmin Used in Check Phase: " + x.ToString() + Environment.NewLine);
                    System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Lmax Used in Check Phase: " + y.ToString() + Environment.NewLine);
                }
            }
            else
            {
                y = (mGSDF.LmaxSet + mGSDF.LambSet) ?? mGSDF.Cal.Yxy[mGSDF.Cal.Yxy.Length - 1].Y;
                // In the calibration phase a set minimum is used only when it lies above the first
                // measured luminance. For example, LminSet 0.2 with LambSet 0.1 against a measured
                // 0.5 gives x = 0.5, so the low end never goes below the measured black.
                x = (mGSDF.LminSet != null && mGSDF.LminSet + mGSDF.LambSet > mGSDF.Cal.Yxy[0].Y) ? mGSDF.LminSet.Value + mGSDF.LambSet : mGSDF.Cal.Yxy[0].Y;

                // White is the luminance of the brightest neutral grey the top reading allows. The
                // reading is split into RGB, all three channels are set to the smallest component,
                // and the result is converted back to Y.
                i1d3Photometer.RGBCIE1931 RGBMax1bit = i1d3Photometer.ConvertXYZtoRGB(mGSDF.Cal.XYZ[count - 1]);
                double Luminance1bit_Maxrbg = Min3(RGBMax1bit.B, RGBMax1bit.R, RGBMax1bit.G);
                double White = i1d3Photometer.ConvertRGBtoXYZ(new i1d3Photometer.RGBCIE1931() { R = Luminance1bit_Maxrbg, G = Luminance1bit_Maxrbg, B = Luminance1bit_Maxrbg }).Y;

                // Blackest does the same for the first reading but uses the largest component,
                // giving the darkest neutral grey reachable at the bottom.
                i1d3Photometer.RGBCIE1931 RGBMax1bitBlack = i1d3Photometer.ConvertXYZtoRGB(mGSDF.Cal.XYZ[0]);
                double Luminance1bitBlack_Maxrbg = Max3(RGBMax1bitBlack.B, RGBMax1bitBlack.R, RGBMax1bitBlack.G);
                double Blackest = i1d3Photometer.ConvertRGBtoXYZ(new i1d3Photometer.RGBCIE1931() { R = Luminance1bitBlack_Maxrbg, G = Luminance1bitBlack_Maxrbg, B = Luminance1bitBlack_Maxrbg }).Y;

                // With colour correction the neutral White and Blackest replace the raw readings
                // as fallbacks. A set minimum still has to exceed Blackest to be used.
                if (ApplyColourCorrect)
                {
                    y = (mGSDF.LmaxSet + mGSDF.LambSet) ?? White;
                    x = (mGSDF.LminSet!=null && mGSDF.LminSet + mGSDF.LambSet > Blackest) ? mGSDF.LminSet.Value + mGSDF.LambSet : Blackest;
                }

                if (Globals.debug)
                {
                    System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Lmin Used in Cal Phase: " + x.ToString() + Environment.NewLine);
                    System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Lmax Used in Cal Phase: " + y.ToString() + Environment.NewLine);
                }
            }

            // convert Luminance to JND
            mGSDF.JNDmax = JNDIndex(y);
            mGSDF.JNDmin = JNDIndex(x);

            #region cubic spline interpolate measured Lum and convert to JND 
            // create array of input x values
            double[] ddlValues = new double[count];
            // The spline needs double x-values, so the integer driving levels are copied.
            for (int i = 0; i < count; i++)
            {
                ddlValues[i] = mGSDF.Cal.DDL[i];
            }
            // create array of input y values
            double[] redValues = new double[count];
            double[] greenValues = new double[count];
            double[] blueValues = new double[count];

            for (int i = 0; i < count; i++)
            {
                redValues[i] = mGSDF.Cal.RGBCIE[i].R;
            }
            for (int i = 0; i < count; i++)
            {
                greenValues[i] = mGSDF.Cal.RGBCIE[i].G;
            }
            for (int i = 0; i < count; i++)
            {
                blueValues[i] = mGSDF.Cal.RGBCIE[i].B;
            }

            // cubic spline interpolate the input arrays
            var _splineLum = Interpolate.CubicSpline(ddlValues, mGSDF.Cal.Luminance);
            // One cubic spline per quantity, each indexed by driving level, so luminance and each
            // RGB channel can be read at fractional levels.
            var _splineR = Interpolate.CubicSpline(ddlValues, redValues);
            var _splineG = Interpolate.CubicSpline(ddlValues, greenValues);
            var _splineB = Interpolate.CubicSpline(ddlValues, blueValues);

            // create and fill arrays for plotting
            double g = 0;
            // The InterpolatedMeasured*, index and related arrays on mGSDF must each hold at least
            // GammaArrayLen entries.
            for (int i = 0; i < mGSDF.GammaArrayLen; i++)
            {
                // Maps array position i onto the driving-level range 0 to GammaCorrectionPairs -
                // 1. For example, with GammaArrayLen 1024 and 256 pairs, i = 1023 gives g = 255
                // and i = 512 gives g ≈ 127.62.
                g = ((double)(i) * (mGSDF.GammaCorrectionPairs - 1)) / (mGSDF.GammaArrayLen - 1);
                // create arrays of interpolated measured Lum points
                mGSDF.InterpolatedMeasuredLum[i] = _splineLum.Interpolate(g);
                mGSDF.InterpolatedMeasuredRGB[i] = new i1d3Photometer.RGBCIE1931() { R = _splineR.Interpolate(g), G = _splineG.Interpolate(g), B = _splineB.Interpolate(g) };
                // create array of interpolated measured JND points
                mGSDF.InterpolatedMeasuredLumJND[i] = JNDIndex(mGSDF.InterpolatedMeasuredLum[i]);
                // create array for x axis for use when plotting
                mGSDF.index[i] = i;
            }

            #endregion

            #region calculate IdealLum arrays

            // Runs last because it follows the JNDmin, JNDmax and interpolated arrays filled
            // above.
            mGSDF.CalcIdealDICOMCurve();

            #endregion
        }

        // ramp in return needs to be 8 bit or 10 bit depending on OptimisedFor8Bit
        public RAMP CorrectionPairs(GSDF mGSDF, bool ApplyD65ColourCorrection)
        {
            // The header row matches the comma-separated rows written at the end of each loop
            // pass.
            if (Globals.debug)
            {
                System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "############### GSDF Dataset #############" + Environment.NewLine);
                System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), mGSDF.ThisDisplay.AdaptorID + Environment.NewLine);
                System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), mGSDF.ThisDisplay.DisplayID + Environment.NewLine);
                System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "i,Optimised For 8Bit,j,IdealLum[i],Interpolated Measured Lum[j],Gamma LUT[i]," + Environment.NewLine);
          
            }

            // Must run before the loop, which reads JNDmin, JNDmax and the interpolated arrays
            // that CalIdealCurve fills.
            CalIdealCurve(ref mGSDF,ApplyD65ColourCorrection);

            RAMP rampCorrectedGamma = mGSDF.InitRAMP();

            // fill the correction arrays
            int fi;
            double g;
            for (int i = 0; i < mGSDF.GammaCorrectionPairs; i++)
            {
                fi = 0;
                // double step from JNDmin to JNDmax
                g = mGSDF.JNDmin + i * ((mGSDF.JNDmax - mGSDF.JNDmin) / (mGSDF.GammaCorrectionPairs - 1));
                mGSDF.IdealLum[i] = Luminance(g);

                // find index that has the equal or next larger luminance 
                while ((fi < (mGSDF.GammaArrayLen - 1)) && (mGSDF.IdealLum[i] > mGSDF.InterpolatedMeasuredLum[fi]))
                {
                    fi++;
                }

                // compare with the previous - if closer then use 
                if ((fi > 0) && (Math.Abs(mGSDF.IdealLum[i] - mGSDF.InterpolatedMeasuredLum[fi]) > Math.Abs(mGSDF.IdealLum[i] - mGSDF.InterpolatedMeasuredLum[fi - 1])))
                {
                    fi--;
                }
      

                int redDDL, greenDDL, blueDDL;

                if (ApplyD65ColourCorrection)
                {
                    // Ambient is removed before the D65 target is built, because IdealLum includes
                    // LambSet through the endpoints chosen in CalIdealCurve.
                    i1d3Photometer.i1d3XYZCIE1931 XYZ = i1d3Photometer.D65ColourTargetXYZ(mGSDF.IdealLum[i] - mGSDF.LambSet);
                    i1d3Photometer.RGBCIE1931 RGB = i1d3Photometer.ConvertXYZtoRGB(XYZ);

                    // Each channel gets its own nearest-index search against its own interpolated
                    // curve, so red, green and blue may end on different levels.
                    int predictedRedIndex = 0;
                    while (predictedRedIndex < (mGSDF.GammaArrayLen - 1) && mGSDF.InterpolatedMeasuredRGB[predictedRedIndex].R < RGB.R)  predictedRedIndex++;
                    if ((predictedRedIndex > 0) && (Math.Abs(mGSDF.InterpolatedMeasuredRGB[predictedRedIndex].R - RGB.R) > Math.Abs(mGSDF.InterpolatedMeasuredRGB[predictedRedIndex - 1].R - RGB.R)))   predictedRedIndex--;

                    int predictedGreenIndex = 0;
                    while (predictedGreenIndex < (mGSDF.GammaArrayLen - 1) && mGSDF.InterpolatedMeasuredRGB[predictedGreenIndex].G < RGB.G) predictedGreenIndex++;
                    if ((predictedGreenIndex > 0) && (Math.Abs(mGSDF.InterpolatedMeasuredRGB[predictedGreenIndex].G - RGB.G) > Math.Abs(mGSDF.InterpolatedMeasuredRGB[predictedGreenIndex - 1].G - RGB.G)))   predictedGreenIndex--;

                    int predictedBlueIndex = 0;
                    while (predictedBlueIndex < (mGSDF.GammaArrayLen - 1) && mGSDF.InterpolatedMeasuredRGB[predictedBlueIndex].B < RGB.B) predictedBlueIndex++;
                    if ((predictedBlueIndex > 0) && (Math.Abs(mGSDF.InterpolatedMeasuredRGB[predictedBlueIndex].B - RGB.B) > Math.Abs(mGSDF.InterpolatedMeasuredRGB[predictedBlueIndex - 1].B - RGB.B)))  predictedBlueIndex--;
                    
                    
                    redDDL = predictedRedIndex;
                    greenDDL = predictedGreenIndex;
                    blueDDL = predictedBlueIndex;
                }
                else
                {
                    redDDL = fi;
                    greenDDL = fi;
                    blueDDL = fi;
                }

                    // Both branches scale the chosen index to fill a 16-bit ramp entry. In 8-bit
                    // mode 255 << 8 = 65280; in 10-bit mode 1023 << 6 = 65472, and index 512 gives
                    // 32768. The clamp keeps the shift within ushort range.
                    if (mGSDF.OptimisedFor8Bit)
                {
                    // force in to 8 bit range
                    if (redDDL > 255)
                        redDDL = 255;
                    if (greenDDL > 255)
                        greenDDL = 255;
                    if (blueDDL > 255)
                        blueDDL = 255;

                    rampCorrectedGamma.Red[i] = (ushort)(redDDL << 8);
                    rampCorrectedGamma.Green[i] = (ushort)(greenDDL << 8);
                    rampCorrectedGamma.Blue[i] = (ushort)(blueDDL << 8);
                }
                else
                {
                    // force in to 10 bit range
                    if (redDDL > 1023)
                        redDDL = 1023;
                    if (greenDDL > 1023)
                        greenDDL = 1023;
                    if (blueDDL > 1023)
                        blueDDL = 1023;

                    rampCorrectedGamma.Red[i] = (ushort)(redDDL << 6);
                    rampCorrectedGamma.Green[i] = (ushort)(greenDDL << 6);
                    rampCorrectedGamma.Blue[i] = (ushort)(blueDDL << 6);
                }
                // Only the red ramp value is written to the log, alongside the shared index fi.
                if (Globals.debug)
                    System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), i.ToString() + "," + mGSDF.OptimisedFor8Bit.ToString() + "," + fi.ToString() +  "," + mGSDF.IdealLum[i].ToString() + "," + mGSDF.InterpolatedMeasuredLum[fi].ToString() + "," + rampCorrectedGamma.Red[i].ToString() + "," + Environment.NewLine);
            }


            return rampCorrectedGamma;
        }

        /// <summary>
        /// Converts a JND index to luminance by evaluating a rational function of the natural log
        /// of the index and raising 10 to the result. The input must be positive for Math.Log to be
        /// finite.
        /// </summary>
        public static double Luminance(double JNDindex)
        {
            double a0 = -1.3011877;
            double a1 = -0.025840191;
            double a2 = 0.080242636;
            double a3 = -0.10320229;
            double a4 = 0.13646699;
            double a5 = 0.02874562;
            double a6 = -0.025468404;
            double a7 = -0.0031978977;
            double a8 = 0.00012992634;
            double a9 = 0.0013635334;


            double numerator = a0 + a2 * Math.Log(JNDindex) + a4 * Math.Pow(Math.Log(JNDindex), 2) + a6 * Math.Pow(Math.Log(JNDindex), 3) + a9 * Math.Pow(Math.Log(JNDindex), 4);
            double denominator = 1 + a1 * Math.Log(JNDindex) + a3 * Math.Pow(Math.Log(JNDindex), 2) + a5 * Math.Pow(Math.Log(JNDindex), 3) + a7 * Math.Pow(Math.Log(JNDindex), 4) + a8 * Math.Pow(Math.Log(JNDindex), 5);

            return Math.Pow(10, (numerator / denominator)); // greyscale standard display function
        }

        /// <summary>
        /// The inverse direction: an eighth-degree polynomial in log10 of the luminance gives the
        /// JND index. Zero or negative luminance makes the logarithm non-finite.
        /// </summary>
        public static double JNDIndex(double Luminance)
        {
            double k00 = 71.498068;
            double k01 = 94.593053;
            double k02 = 41.912053;
            double k03 = 9.8247004;
            double k04 = 0.28175407;
            double k05 = -1.1878455;
            double k06 = -0.18014349;
            double k07 = 0.14710899;
            double k08 = -0.017046845;

            return k00 + k01 * Math.Log10(Luminance) + k02 * Math.Pow(Math.Log10(Luminance), 2) + k03 * Math.Pow(Math.Log10(Luminance), 3) + k04 * Math.Pow(Math.Log10(Luminance), 4) +
                   k05 * Math.Pow(Math.Log10(Luminance), 5) + k06 * Math.Pow(Math.Log10(Luminance), 6) + k07 * Math.Pow(Math.Log10(Luminance), 7) + k08 * Math.Pow(Math.Log10(Luminance), 8);
        }

        /// <summary>
        /// Rounds to a number of significant figures by deriving the decimal places from the
        /// magnitude. For example, 0.012345 with 3 figures gives 3 + log10(81.0) ≈ 4.9, truncated
        /// to 4, so the result is 0.0123. Values of 1 or more get 0 places, so 1234.7 becomes 1235.
        /// </summary>
        public static double ScaledRound(double doubleV, int significantFigures)
        {
            // The sign is dropped, so the result is never negative.
            doubleV = Math.Abs(doubleV);

            // Returns early for zero because 1 / 0 would make the logarithm infinite.
            if (doubleV == 0.0)
            {
                return 0;
            }

            var scale = Math.Max(0, (int)(significantFigures + Math.Log10(1 / doubleV)));
            // Max digits in System::Math::Round is 15.
            scale = Math.Min(scale, 15);

            return Math.Round(doubleV, scale);
        }

        /// <summary>
        /// Max3 and Min3 are used in CalIdealCurve to pick the neutral black and white levels.
        /// </summary>
        public static Double Max3(Double w, Double x, Double y)
       {
           return Math.Max(w, Math.Max(x,y));
       }

       public static Double Min3(Double w, Double x, Double y)
       {
           return Math.Min(w, Math.Min(x,y));
       }
    }
}
