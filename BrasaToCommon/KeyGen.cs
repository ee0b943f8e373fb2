/*
 * Turns a customer's numeric code into an activation value by rewriting the code as hexadecimal
 * and running a 64-bit multiplicative hash over its characters. A separate routine derives an
 * eight-digit string from a hex key.
 */
using System;

namespace BrasaToCommon
{
    /// <summary>
	/// used to genrate the licence key
	/// </summary>
	public class KeyGen
    {
        #region Builf KeyGen Methods

        /// <summary>
        /// the computation that generates the key
        /// </summary>
        public static UInt64 CalculateHash(string theirKey)
        {
            // Each character's UTF-16 value is added and the sum is multiplied, wrapping modulo
            // 2^64 in the default unchecked context; an empty string returns this seed.
            UInt64 returnHash = 3074557345618258791UL;

            for (int i = 0; i < theirKey.Length; i++)
            {
                returnHash += theirKey[i];
                returnHash = returnHash * 3074557345618258799UL;
            }
            return returnHash;
        }
        public static string CalculateShortHash(string theirKey)
        {
            string Factor = "84867495916817369204108674952491570";
            int i;
            int j;
            int k;
            string Hold;
            string ReturnString = "";
            // Each position j yields one digit: hex digits 0..j are summed and Factor[j] is added,
            // then three rounds add digit j and multiply by 7. For a first digit '1' this gives 9,
            // 70, 497 and 3486, so the digit is '6'. Keys shorter than 8 or longer than Factor's
            // 35 digits throw.
            for (j = 0; j < theirKey.Length; j++)
            {
                k = 0;
                for (i = 0; i <= j; i++)
                    k += int.Parse(theirKey[i].ToString(), System.Globalization.NumberStyles.HexNumber);
                k += int.Parse(Factor[j].ToString());
                for (i = 0; i < 3; i++)
                {
                    k += int.Parse(theirKey[j].ToString(), System.Globalization.NumberStyles.HexNumber);
                    k *= 7;
                }
                Hold = k.ToString();
                ReturnString += Hold[Hold.Length - 1].ToString();
            }
            return ReturnString.Substring(ReturnString.Length - 8);
        }
        /// <summary>
        /// the invoked routine that processes all the hex characters into the final binary value
        /// </summary>
        public static string CreateActivationCode(string CustomersCode)
        {
            string CodeToHash = "";
            UInt64 TheirValue;
            try
            {
                // Decimal text becomes uppercase hex padded to four digits, so "255" is hashed as
                // "00FF". Null, unparsable, negative or too-large input returns "NAN".
                CodeToHash = UInt64.Parse(CustomersCode).ToString("X4");
            }
            catch (Exception)
            {
                return "NAN";
            }
            TheirValue = CalculateHash(CodeToHash);
            return TheirValue.ToString();
        }
        #endregion
    }
}
