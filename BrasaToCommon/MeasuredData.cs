namespace BrasaToCommon
{
    using System;



    /// <summary>
    /// Serializable so a measurement set can be saved and restored as a whole.
    /// </summary>
    [Serializable]
    public class MeasuredData
    {
        /// <summary>
        /// measured values array
        /// </summary>
        /// 
		public i1d3Photometer.i1d3YxyCIE1931[] Yxy { get; set; }

        /// <summary>
		/// measured values array
		/// </summary>
		/// 
		public i1d3Photometer.i1d3XYZCIE1931[] XYZ { get; set; }

        /// <summary>
        /// measured values array
        /// </summary>
        /// 
		public i1d3Photometer.RGBCIE1931[] RGBCIE { get; set; }

        /// <summary>
        /// measured values array
        /// </summary>
        /// 
		public i1d3Photometer.UVDashCIE1976[] uvDash { get; set; }

		/// <summary>
		/// measured Luminance values array
		/// </summary>
		public double[] Luminance { get; set; }

		/// <summary>
		/// color distance from D65 target
		/// </summary>
        public double[] ColorDistD65 { get; set; }

        /// <summary>
		/// measured Digtal driving levels
		/// </summary>
		public int[] DDL { get; set; }

        /// <summary>
		/// total number of measured points in both arrays
		/// </summary>
		public int NumPoints { get; set; }

		/// <summary>
		/// JND conformance array
		/// </summary>
		public double[] JND_Error { get; set; }

        /// <summary>
        /// Sized with the others by InitialiseLumData; not filled in this class.
        /// </summary>
        public double[] dL_LMeasured { get; set; }

        public double[] dL_LExpected { get; set; }

        public double[] dL_LJND { get; set; }

        /// <summary>
		/// Maximum of color distances from D65
		/// </summary>
		public double? D65ColorDistanceMax
        {
            // Returns null rather than 0 when no distances exist or all are zero or negative, so
            // an unmeasured run is not reported as a perfect match.
            get
            {
                double max = 0;

                if (ColorDistD65 == null || ColorDistD65.Length == 0)
                    return null;

                for (int i = 0; i < ColorDistD65.Length; i++)
                {
                    if (ColorDistD65[i] > max)
                        max = ColorDistD65[i];
                }
                if (max == 0)
                    return null;
                else
                    return max;
            }
            // Setter is empty so the property can be present for serialization while the value is
            // always recomputed.
            set { }
        }

        /// <summary>
        /// Element 0 is left as is, since there is no previous step. Needs JND_Error, Luminance and
        /// DDL of equal length, consecutive DDL values that differ, and positive luminances.
        /// </summary>
        public void CalcJND_GLError()
        {
            // calculate relative step size in JND index units
            for (int i = 1; i < JND_Error.Length; i++)
            {
                // Dividing by the DDL gap gives JND per drive level. Example: JND 300 to 310 over
                // 4 levels gives 2.5.
                JND_Error[i] =
                 (GammaMathClass.JNDIndex(Luminance[i]) - GammaMathClass.JNDIndex(Luminance[i - 1])) /
                 (DDL[i] - DDL[i - 1]);
            }
        }

        /// <summary>
        /// resize data arrays and clear them
        /// </summary>
        /// <param name="ArraySize"></param>
        public void InitialiseLumData(int ArraySize)
		{
       		Yxy = new i1d3Photometer.i1d3YxyCIE1931[ArraySize];
            XYZ = new i1d3Photometer.i1d3XYZCIE1931[ArraySize];
            RGBCIE = new i1d3Photometer.RGBCIE1931[ArraySize];
            uvDash = new i1d3Photometer.UVDashCIE1976[ArraySize];
            Luminance = new double[ArraySize];
            ColorDistD65 = new double[ArraySize];
            DDL = new int[ArraySize];
            NumPoints = ArraySize;

            JND_Error = new double[ArraySize];
            dL_LMeasured = new double[ArraySize];
            dL_LExpected = new double[ArraySize];
            dL_LJND = new double[ArraySize];
        }

		/// <summary>
		/// Zeroes the contents but keeps the sizes; InitialiseLumData must have run first or the
		/// null arrays throw.
		/// </summary>
		public void ClearArrays()
		{
			Array.Clear(Yxy, 0, Yxy.Length);
            Array.Clear(XYZ, 0, XYZ.Length);
            Array.Clear(RGBCIE, 0, RGBCIE.Length);
            Array.Clear(uvDash, 0, uvDash.Length);
			Array.Clear(Luminance, 0, Luminance.Length);
            Array.Clear(ColorDistD65, 0, ColorDistD65.Length);
            Array.Clear(DDL, 0, DDL.Length);
			Array.Clear(JND_Error, 0, JND_Error.Length);
            Array.Clear(dL_LMeasured, 0, dL_LMeasured.Length);
            Array.Clear(dL_LExpected, 0, dL_LExpected.Length);
            Array.Clear(dL_LJND, 0, dL_LJND.Length);
        }
    }

}
