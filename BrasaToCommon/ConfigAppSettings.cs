/*
 * Holds the application's setting names with their default values, a matching set of static string
 * properties for the values in use, and a pair of methods that turn text into and out of a
 * DES-encrypted Base64 form. Each ConfigConstants field pairs a setting name with its default
 * text, and the ConfigAppSettings property of the same name holds the current value. Booleans and
 * numbers alike are kept as strings and parsed by callers. Crypt and Decrypt share one fixed key
 * and IV, so text produced by Crypt comes back through Decrypt.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace BrasaToCommon
{
    /// <summary>
    /// contains all configuration items
    /// </summary>
    public static class ConfigConstants
{
    /// <summary>
    /// Key is the setting name and Value its default; boolean defaults are the strings "True" or
    /// "False", which bool.Parse accepts.
    /// </summary>
    public static KeyValuePair<String, string> checkBoxAutoMeasureAndCheck = new KeyValuePair<string, string>("checkBoxAutoMeasureAndCheck", "True");
    public static KeyValuePair<String, string> checkBox8BitDepth = new KeyValuePair<string, string>("checkBox8BitDepth", "True");
    public static KeyValuePair<String, string> checkBoxUniformBeep = new KeyValuePair<string, string>("checkBoxUniformBeep", "True");
    public static KeyValuePair<String, string> checkBoxCIED65 = new KeyValuePair<string, string>("checkBoxCIED65", "False");
    public static KeyValuePair<String, string> checkBoxSetCalibratioReminder = new KeyValuePair<string, string>("checkBoxSetCalibratioReminder", "True");
    public static KeyValuePair<String, string> checkBoxSetSameCalFacgtorsForAll = new KeyValuePair<string, string>("checkBoxSetSameCalFacgtorsForAll", "True");
    /// <summary>
    /// Numeric defaults such as this one, and the pass thresholds below, are kept as digit strings
    /// for callers to parse.
    /// </summary>
    public static KeyValuePair<String, string> comboBoxReminderMonths = new KeyValuePair<string, string>("comboBoxReminderMonths", "12");
    public static KeyValuePair<String, string> comboBoxSelectDisplayCalFactors = new KeyValuePair<string, string>("comboBoxSelectDisplayCalFactors", "True");
    /// <summary>
    /// An empty default means the setting has no preset value.
    /// </summary>
    public static KeyValuePair<String, string> comboBoxWhichMonitor = new KeyValuePair<string, string>("comboBoxWhichMonitor", "");
    public static KeyValuePair<String, string> comboBoxWhichStandard = new KeyValuePair<string, string>("comboBoxWhichStandard", "ACR AAPM General Reporting");
    public static KeyValuePair<String, string> GSDFdLlFitPass = new KeyValuePair<string, string>("GSDFdLlFitPass", "10");
    public static KeyValuePair<String, string> LmaxPass = new KeyValuePair<string, string>("LmaxPass", "350");
    /// <summary>
    /// These two defaults read the Name of the second and third entries returned by Patches.Set(),
    /// so that call must yield at least three entries when this class is first initialised, or the
    /// type initialiser throws.
    /// </summary>
    public static KeyValuePair<String, string> LuminanceCalPatchSet = new KeyValuePair<string, string>("LuminanceCalPatchSet", Patches.Set()[1].Name);
    public static KeyValuePair<String, string> LuminanceCheckPatchSet = new KeyValuePair<string, string>("LuminanceCheckPatchSet", Patches.Set()[2].Name);

    public static KeyValuePair<String, string> LumRatioPass = new KeyValuePair<string, string>("LumRatioPass", "250");
    public static KeyValuePair<String, string> Uniformity = new KeyValuePair<string, string>("Uniformity", "30");
    public static KeyValuePair<String, string> DisplayIlluminance = new KeyValuePair<string, string>("DisplayIlluminance", "75");

    public static KeyValuePair<String, string> ComputerLocation = new KeyValuePair<string, string>("ComputerLocation", "");
    public static KeyValuePair<String, string> GraphicsCardSN = new KeyValuePair<string, string>("GraphicsCardSN", "");
    public static KeyValuePair<String, string> ComputerCommonName = new KeyValuePair<string, string>("ComputerCommonName", "");
    public static KeyValuePair<String, string> OwnerAddress = new KeyValuePair<string, string>("OwnerAddress", "");
    public static KeyValuePair<String, string> OwnerName = new KeyValuePair<string, string>("OwnerName", "");
    public static KeyValuePair<String, string> LicenceKey = new KeyValuePair<string, string>("LicenceKey", "");
    /// <summary>
    /// The default install date is computed once, when the class is first touched: today's date in
    /// the current culture's short format, passed through ConfigAppSettings.Crypt. It is therefore
    /// stored as Base64 ciphertext and must go through Decrypt before it can be read as a date.
    /// </summary>
    public static KeyValuePair<String, string> InstDate = new KeyValuePair<string, string>("InstDate", ConfigAppSettings.Crypt(DateTime.Now.ToShortDateString()));
    public static KeyValuePair<String, string> SubscriptionData = new KeyValuePair<string, string>("SubscriptionData", "");
}

/// <summary>
/// helper to extract app.config items
/// </summary>
public static class ConfigAppSettings
{
        /// <summary>
        /// Eight-byte key and IV, the sizes DES requires; changing either means values encrypted
        /// earlier, such as InstDate, no longer decrypt correctly.
        /// </summary>
        private static byte[] key = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
        private static byte[] iv = { 0x10, 0x32, 0x54, 0x76, 0x98, 0xBA, 0xDC, 0xFE };

        //------------ App.Config AppSettings ----------------------
    public static string checkBoxAutoMeasureAndCheck { get; set; }
    public static string checkBoxSetCalibratioReminder { get; set; }
    public static string checkBoxSetSameCalFacgtorsForAll { get; set; }
    public static string comboBoxReminderMonths { get; set; }
    public static string comboBoxSelectDisplayCalFactors { get; set; }
    public static string comboBoxWhichMonitor { get; set; }
    public static string comboBoxWhichStandard { get; set; }
    public static string GSDFdLlFitPass { get; set; }
    public static string LmaxPass { get; set; }
    public static string LuminanceCalPatchSet { get; set; }
    public static string LuminanceCheckPatchSet { get; set; }
    public static string LumRatioPass { get; set; }
    public static string checkBox8BitDepth { get; set; }
    public static string checkBoxUniformBeep { get; set; }
    public static string checkBoxCIED65 { get; set; }
    public static string Uniformity { get; set; }
    public static string DisplayIlluminance { get; set; }

    //************ ------------ info for report header ------------
    public static string ComputerCommonName { get; set; }
    public static string ComputerLocation { get; set; }
    public static string GraphicsCardSN { get; set; }
    public static string OwnerAddress { get; set; }
    public static string OwnerName { get; set; }
    public static string LicenceKey { get; set; }
    public static string InstDate { get; set; }
    public static string SubscriptionData { get; set; }

        /// <summary>
        /// Encrypts the UTF-16 bytes of text with DES in its default CBC mode with PKCS7 padding,
        /// then Base64-encodes the result. A 10-character string gives 20 bytes, padded to 24,
        /// which Base64 renders as 32 characters. An empty string still yields one 8-byte padding
        /// block, 12 characters long.
        /// </summary>
        public static string Crypt(string text)
        {
            SymmetricAlgorithm des = DES.Create();
            ICryptoTransform desdecrypt = des.CreateEncryptor(key, iv);
            byte[] buffer = Encoding.Unicode.GetBytes(text);
            byte[] converted = desdecrypt.TransformFinalBlock(buffer, 0, buffer.Length);
            return Convert.ToBase64String(converted);
        }

        /// <summary>
        /// Reverses Crypt: it Base64-decodes the input, DES-decrypts it with the same key and IV,
        /// and reads the bytes back as UTF-16. Input that is not valid Base64 throws
        /// FormatException, and truncated ciphertext or ciphertext made with other key bytes
        /// normally throws CryptographicException when the padding is checked.
        /// </summary>
        public static string Decrypt(string text)
        {
            SymmetricAlgorithm des = DES.Create();
            ICryptoTransform desdecrypt = des.CreateDecryptor(key, iv);
            byte[] buffer = Convert.FromBase64String(text);
            byte[] converted = desdecrypt.TransformFinalBlock(buffer, 0, buffer.Length);
            return Encoding.Unicode.GetString(converted);
        }
    }
}
