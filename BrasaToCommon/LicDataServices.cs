/*
 * Talks to the licensing web service over HTTP. Each request serialises a payload to JSON,
 * encrypts it with AES-CBC under Globals.key and a fresh random IV, and sends it as a single form
 * field named "data" to Globals.PostAddr plus an endpoint name and the machine ID. Replies are
 * parsed as DataResponse, and their success text decides whether the data or error field is
 * decrypted the same way and deserialised into LicenceData or ErrorResp. Every call shares one
 * static HttpClient, and the ID properties are recomputed on each read. CheckLicWithMessages
 * combines the local licence check with an Islicenseactive round trip and reports the outcome in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Security.Cryptography;


namespace BrasaToCommon
{
    #region Licencing code

    /// <summary>
    /// Instances keep no state between calls beyond backing fields that the getters overwrite, so a
    /// new instance can be made wherever needed, as CheckLicWithMessages does.
    /// </summary>
    public class LicDataServices
    {
        //only need one instance of this static client per application for keepalive behaviours
        private static readonly HttpClient client = new HttpClient();
        /// <summary>
        /// Written by the CpuID getter on each read; the getter never returns it without first
        /// refreshing it.
        /// </summary>
        private string cpuid;
        /// <summary>
        /// Machine ID appended to every endpoint URL. Each read calls LicenceCheck.ReturnSystemID
        /// again, so a method that uses CpuID in both the URL and the debug log computes it twice.
        /// </summary>
        public string CpuID
        {
            get
            {
                cpuid = LicenceCheck.ReturnSystemID();
                return cpuid;
            }

            // Assignments are ignored; the value always comes from LicenceCheck.
            set
            {
            }
        }

        private string activationcode;
        /// <summary>
        /// Hashed system ID, sent as activation_code by ResultPost and Revokelicense and recomputed
        /// through LicenceCheck.ReturnSystemHashedID on every read.
        /// </summary>
        public string ActivationCode
        {
            get
            {
                activationcode = LicenceCheck.ReturnSystemHashedID();

                return activationcode;
            }

            // Assignments are ignored here too.
            set
            {
            }
        }

        private string commoncomputername;

        /// <summary>
        /// Each read builds a new CommonHardwareInfo, initialises it with false and copies the
        /// computer name from its HwInfo, so the hardware query runs every time.
        /// </summary>
        public string CommonComputerName
        {
            get
            {
                var hardwareinfo = new CommonHardwareInfo();
                hardwareinfo.Initialise(false);
                commoncomputername = hardwareinfo.HwInfo.ComputerName;
                return commoncomputername;
            }

            set
            {
            }
        }

        // post the user check data to the server
        public async Task<scanresultResponse> UserCheckPost(usercheckData CheckData)
        {
            // Returned as first constructed when anything in the try block throws, so callers
            // cannot tell a failed request from an unanswered one by this object alone.
            var Status = new scanresultResponse();
            // Declared outside the try so the catch can put the raw reply and the URL into both
            // the log and the message box.
            string responseString = string.Empty;
            string url = string.Empty;
            try
            {
                // Same sequence as every other post here: JSON, then ProcessEncryption, then the
                // Base64 result as the only form field.
                var json = JsonConvert.SerializeObject(CheckData);
                string Encrypted = ProcessEncryption(json, Globals.key);
                var valuesscanresult = new Dictionary<string, string> { { "data", Encrypted } };
               
                url = Globals.PostAddr + "usercheck/" + CpuID;
                var content = new FormUrlEncodedContent(valuesscanresult);

                // The HTTP status is not checked; the body is read and parsed whatever the status
                // code.
                var response = await client.PostAsync(url, content);

                responseString = await response.Content.ReadAsStringAsync();
                if(Globals.debug)
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::UserCheckPost() response Post Address: " + Globals.PostAddr + "userchecks/" + CpuID + Environment.NewLine + "   Response: " + responseString + Environment.NewLine);

                // A body that is not JSON makes this throw, and an empty body yields null so the
                // next line throws; both end in the catch.
                var resp = JsonConvert.DeserializeObject<DataResponse>(responseString);

                Status.success = resp.success;

                // Only the exact text "false" triggers decryption of the error field; any other
                // value leaves Status.error untouched.
                if (resp.success.Equals("false"))
                {
                    // ProcessDecryption returns an empty string on failure, and Newtonsoft
                    // deserialises an empty string to null, so error can end up null.
                    string Err = ProcessDecryption(resp.error, Globals.key);
                    Status.error = JsonConvert.DeserializeObject<ErrorResp>(Err);
                }

                return Status;
            }
            catch (Exception ex)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::UserCheckPost() Exception: " + ex.Message + " Response string: " + responseString + " URL: " + url + Environment.NewLine);
                MessageBox.Show("Error posting user check reults to web. Message: " + ex.Message + " Response string: " + responseString +" URL: " + url, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return Status;
            }
             
        }

        // post a GSDF measurement
        // post the result back to the server
        public async Task<scanresultResponse> ResultPost(GSDF g)
        {
            // Returned as constructed if building the payload, posting or parsing fails.
            var Status = new scanresultResponse();
            try
            {
                // Every numeric measurement is sent as text, and a missing one becomes the text of
                // double.NaN, so no field of ScanData is left null by the numeric conversions.
                ScanData r = new ScanData();

                r.activation_code = ActivationCode;
                r.common_computer_name = ConfigAppSettings.ComputerCommonName;
                r.location = ConfigAppSettings.ComputerLocation;
                r.graphics_card = g.ThisDisplay.AdaptorString;
                r.monitor_id = g.ThisDisplay.DisplayID;
                // The make is always sent empty; only the display string goes in monitor_model.
                r.monitor_make = "";
                r.monitor_model = g.ThisDisplay.DisplayString;
                // Year-month-day then hours:minutes:seconds on a 24-hour clock, independent of the
                // user's date settings.
                r.calibration_date = g.CalDate.ToString("yyyy-MM-dd HH:mm:ss");
                r.calibration_device_id = g.i1d3SerialNumber;
                r.l_amb = g.LambSet.ToString();
                // Luminance values are rounded to two places by GammaMathClass.ScaledRound; a null
                // measurement sends NaN instead.
                r.l_min = g.LminMeas != null ? (GammaMathClass.ScaledRound(g.LminMeas.Value, 2)).ToString() : double.NaN.ToString();
                r.l_max = g.LmaxMeas != null ? (GammaMathClass.ScaledRound(g.LmaxMeas.Value, 2)).ToString() : double.NaN.ToString();
                // The GSDF error is sent as stored, without rounding.
                r.gsdf_error = g.GSDFMaxErrorMeasuredCheck != null ? (g.GSDFMaxErrorMeasuredCheck).ToString() : double.NaN.ToString();
                // These two use a greater-than-zero test rather than a null test: a lifted
                // comparison with null is false, so null, zero and negative readings all send NaN.
                r.uniformity_error = g.UniformityMeasured > 0.0 ? GammaMathClass.ScaledRound(g.UniformityMeasured.Value, 1).ToString() : double.NaN.ToString();
                r.display_illuminance = g.DisplayIlluminanceMeasuredLux > 0.0 ? GammaMathClass.ScaledRound(g.DisplayIlluminanceMeasuredLux.Value, 1).ToString() : double.NaN.ToString();
                // The nullable distance is cast to double only after the null check, then rounded
                // to one place.
                r.cied65_max_distance = g.Check.D65ColorDistanceMax != null ? (GammaMathClass.ScaledRound((double)g.Check.D65ColorDistanceMax, 1)).ToString() : double.NaN.ToString();

                // Same object under another name; nothing is copied.
                ScanData Data = r;

                var json = JsonConvert.SerializeObject(Data);
                string Encrypted = ProcessEncryption(json, Globals.key);
                var valuesscanresult = new Dictionary<string, string> { { "data", Encrypted } };

                var content = new FormUrlEncodedContent(valuesscanresult);

                // The scanresult endpoint is keyed by CpuID, while the payload carries
                // ActivationCode.
                var response = await client.PostAsync(Globals.PostAddr + "scanresult/" + CpuID, content);

                string responseString = await response.Content.ReadAsStringAsync();
                if (Globals.debug)
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::ResultPost() response Post Address: " + Globals.PostAddr + "scanresult/" + CpuID + Environment.NewLine + "   Response: " + responseString + Environment.NewLine);

                var resp = JsonConvert.DeserializeObject<DataResponse>(responseString);

                Status.success = resp.success;

                // Same handling as in UserCheckPost: only "false" leads to a decrypted ErrorResp.
                if (resp.success.Equals("false"))
                {
                    string Err = ProcessDecryption(resp.error, Globals.key);
                    Status.error = JsonConvert.DeserializeObject<ErrorResp>(Err);
                }

                return Status;

            }
            catch (Exception ex)
            {
                // Any failure is logged and shown to the user, and the empty Status is returned
                // instead of throwing.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(),Environment.NewLine + "LicDataServices::jsonPost() Exception: " + ex.Message + Environment.NewLine);
                MessageBox.Show("Error posting reults to web. Message: " + ex.Message, "Error");

                return Status;
            }

        }

        // checks whether a licence key exists on the web site
        // this is a more dynamic way to check licence validity
        // because local licence can be revoked it just means
        // there isn;t a database entry for it on the web
        public async Task<LicenceMessageData> Islicenseactive()
        {
            // The default already describes an unreachable website, so any exception, network or
            // parsing, returns this message unchanged.
            LicenceMessageData NewLic = new LicenceMessageData {
                success= "false",
                data = new LicenceData(),
                error = new ErrorResp { message = "Website can't be reached" }
            };

            try
            {
                if(Globals.debug)
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::Islicenseactive() Start Post Address: " + Globals.PostAddr + "islicenseactive/" + CpuID + Environment.NewLine);

                // A GET without a body; the machine ID in the path is the only input.
                var response = await client.GetAsync(Globals.PostAddr + "islicenseactive/" + CpuID);

                string responseString = await response.Content.ReadAsStringAsync();
                var json = JsonConvert.DeserializeObject<DataResponse>(responseString);

                NewLic.success = json.success;

                // A "true" reply carries encrypted LicenceData and a "false" reply an encrypted
                // ErrorResp; any other value leaves the defaults set above in place.
                if (json.success.Equals("true"))
                {
                    string Descript = ProcessDecryption(json.data, Globals.key);

                    NewLic.data = JsonConvert.DeserializeObject<LicenceData>(Descript);
                }

                if (json.success.Equals("false"))
                {
                    string Err = ProcessDecryption(json.error, Globals.key);
                    NewLic.error = JsonConvert.DeserializeObject<ErrorResp>(Err);
                }

                return NewLic;
            }
            catch (Exception ex)
            {
                // Unlike the posting methods, failures here are only logged, not shown, leaving
                // the caller to decide what to tell the user.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::Islicenseactive() Exception: " + ex.Message + Environment.NewLine);

                return NewLic;
            }
        }

        /// <summary>
        /// Activates the given store licence key for this machine, sending it with the configured
        /// computer name, and returns decrypted LicenceData on success.
        /// </summary>
        public async Task<LicenceMessageData> ActivateLicense(string WooLicenseKey)
        {
            // A neutral failure object with an empty ErrorResp, returned if the request never gets
            // a usable reply.
            LicenceMessageData NewLic = new LicenceMessageData { success = "false", data = new LicenceData(), error = new ErrorResp() };
            try
            {
               
                // The anonymous type's property names become the JSON keys the server reads.
                var DataActivateWooLic = new { woo_license_key = WooLicenseKey, common_computer_name = ConfigAppSettings.ComputerCommonName };

 
                var json = JsonConvert.SerializeObject(DataActivateWooLic);
                string Encrypted = ProcessEncryption(json, Globals.key);
                var valuesnewlicense = new Dictionary<string, string> { { "data", Encrypted } };

                if (Globals.debug)
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::ActivateLicense() message Post Address: " + Globals.PostAddr + "activatelicense/" + CpuID + Environment.NewLine + "   Payload: Computer Name: " + DataActivateWooLic.common_computer_name + Environment.NewLine);

                var content = new FormUrlEncodedContent(valuesnewlicense);

                var response = await client.PostAsync(Globals.PostAddr + "activatelicense/" + CpuID, content);

                string responseString = await response.Content.ReadAsStringAsync();
                // The reply is logged both before and after the tag stripping below. Because the
                // dot does not match a line break and .* is greedy, each match runs from the first
                // '<' on a line to the last '>' followed by whitespace, so a line such as <p>x</p>
                // and its line break go in one match.
                if (Globals.debug)
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::ActivateLicense() response Post Address before regex: " + Globals.PostAddr + "activatelicense/" + CpuID + Environment.NewLine + "   Response: " + responseString + Environment.NewLine);
                // lots of <p>s in the string remove them as they were put there by a php error or something
                responseString = Regex.Replace(responseString, @"<.*>\s", "");

                if (Globals.debug)
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::ActivateLicense() response Post Address: " + Globals.PostAddr + "activatelicense/" + CpuID + Environment.NewLine + "   Response: " + responseString + Environment.NewLine);

                var Resp = JsonConvert.DeserializeObject<DataResponse>(responseString);

                NewLic.success = Resp.success;

                // Success and failure are checked separately, so a reply whose success is neither
                // text returns with only success set.
                if (Resp.success.Equals("true"))
                {
                    string Descript = ProcessDecryption(Resp.data, Globals.key);

                    NewLic.data = JsonConvert.DeserializeObject<LicenceData>(Descript);
                }

                if (Resp.success.Equals("false"))
                {
                    string Err = ProcessDecryption(Resp.error, Globals.key);
                    // In debug mode the error is logged after decryption, so the log shows
                    // readable text.
                    if (Globals.debug)
                        File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::ActivateLicense() Success = false   Error message: " + Err + Environment.NewLine);

                    NewLic.error = JsonConvert.DeserializeObject<ErrorResp>(Err);
                }
            
                return NewLic;
            }
            catch (Exception ex)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::ActivateLicense() response Post Address: " + Globals.PostAddr + "activatelicense/" + CpuID + Environment.NewLine + "   Exception: " + ex.Message + Environment.NewLine);

                MessageBox.Show("Exception Activating Licence " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The catch discards anything already copied from the reply, such as success, and
                // returns a fresh failure object.
                NewLic = new LicenceMessageData { success = "false", data = new LicenceData(), error = new ErrorResp() };

                return NewLic;
            }
        }

        /// <summary>
        /// Asks the server to revoke this machine's activation code; on success it also clears
        /// local traces so the application does not activate itself again.
        /// </summary>
        public async Task<IsLicActive> Revokelicense()
        {
            IsLicActive IslicAct = new IsLicActive();

            try
            {
                // Only the hashed activation code is sent; the server matches it with the CpuID in
                // the URL.
                var DataRevokeLic = new { activation_code = ActivationCode };

                var json = JsonConvert.SerializeObject(DataRevokeLic);
                string Encrypted = ProcessEncryption(json, Globals.key);
                var valuesRevoklicense = new Dictionary<string, string> { { "data", Encrypted } };

                var content = new FormUrlEncodedContent(valuesRevoklicense);

                var response = await client.PostAsync(Globals.PostAddr+ "revokelicense/" + CpuID, content);

                string responseString = await response.Content.ReadAsStringAsync();
                if (Globals.debug)
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::Revokelicense() response Post Address: " + Globals.PostAddr + "revokelicense/" + CpuID + Environment.NewLine + "   Response: " + responseString + Environment.NewLine);


                var Resp = JsonConvert.DeserializeObject<DataResponse>(responseString);

                IslicAct.success = Resp.success;

                // On success the method returns early inside this branch, after the local cleanup.
                if (Resp.success.Equals("true"))
                {
                    // remove the entries to stop auto activation
                    CommonHardwareInfo.ReturnSOLRABEXRegistryID(true);
                    // The licence key setting is overwritten with an empty string rather than
                    // removed from the configuration.
                    ConfigFileUtils.MyConfig AppConfig = new ConfigFileUtils.MyConfig(Globals.ConfigNames.BrasaTo);
                    AppConfig.AddUpdateAppSettings(ConfigConstants.LicenceKey.Key, "");
                    return IslicAct;
                }

                if (Resp.success.Equals("false"))
                {
                    string Err = ProcessDecryption(Resp.error, Globals.key);
                    IslicAct.error = JsonConvert.DeserializeObject<ErrorResp>(Err);
                }
            
                
                return IslicAct;
            }
            catch (Exception ex)
            {
                // Failures here are shown, including the inner exception's message, but not
                // written to the log file.
                MessageBox.Show("Exception Message " + ex.Message + Environment.NewLine + Environment.NewLine + "Details: " + ex.InnerException?.Message, "Error revoking licence", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return IslicAct;
            }
        }

        ////// POST /newlicense/{cpu_id}  
        public async Task<LicenceMessageData> GetNextLicence(string UserName, string Password)
        {
            // Requests a new licence for the account named by the user name and password; the
            // credentials travel only inside the encrypted payload.
            LicenceMessageData NewLic = new LicenceMessageData { success = "false", data = new LicenceData(), error = new ErrorResp() };

            try
            {
                // The computer name comes from the application settings, not from
                // CommonComputerName.
                var DataActivateLic = new { user_name = UserName, password = Password, common_computer_name = ConfigAppSettings.ComputerCommonName };

                var json = JsonConvert.SerializeObject(DataActivateLic);
                string Encrypted = ProcessEncryption(json, Globals.key);
                var valuesnewlicense = new Dictionary<string, string> { { "data", Encrypted } };

                var content = new FormUrlEncodedContent(valuesnewlicense);

                var response = await client.PostAsync(Globals.PostAddr + "newlicense/" + CpuID, content);

                string responseString = await response.Content.ReadAsStringAsync();
                if (Globals.debug)
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::GetNextLicence() response Post Address: " + Globals.PostAddr + "newlicense/" + CpuID + Environment.NewLine + "   Response: " + responseString + Environment.NewLine);


                var Resp = JsonConvert.DeserializeObject<DataResponse>(responseString);

                NewLic.success = Resp.success;

                if (Resp.success.Equals("true"))
                {
                    string Descript = ProcessDecryption(Resp.data, Globals.key);

                    NewLic.data = JsonConvert.DeserializeObject<LicenceData>(Descript);
                }

    
                // A failed request returns an ErrorResp decrypted from the reply, so the caller
                // can show the server's reason.
                if(Resp.success.Equals("false"))
                {
                    string Err = ProcessDecryption(Resp.error, Globals.key);

                    NewLic.error = JsonConvert.DeserializeObject<ErrorResp>(Err);
                }

      
                return NewLic;
        }
        catch (Exception ex)
        {
                // Both the exception and its inner exception go to the log and the message box,
                // since HttpClient failures often put the useful detail in the inner one.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::GetNextLicence() response Post Address: " + Globals.PostAddr + "newlicense/" + CpuID + Environment.NewLine + "   Exception: " + ex.Message + " Inner: " + ex.InnerException?.Message + Environment.NewLine);

                MessageBox.Show("Error getting licence from the web server. Message: "+ex.Message + Environment.NewLine + Environment.NewLine + "Details:" + ex.InnerException?.Message, "Error getting licence", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return NewLic;
                }
        }

        /// <summary>
        /// Visits every even index and parses the two hex digits there, so "0AFF" gives bytes 0x0A
        /// and 0xFF. An odd length makes the last Substring run past the end and throw, and a
        /// non-hex digit makes Convert.ToByte throw.
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        /// <summary>
        /// Wire format shared with ProcessDecryption: Base64 of the ASCII text
        /// hexIV::hexCiphertext. A 16-byte IV gives 32 uppercase hex digits, then "::", then two
        /// hex digits for each ciphertext byte.
        /// </summary>
        public static string ProcessEncryption(string data, byte[] key)
        {
            // A new random 16-byte IV, the AES block size, on every call, so identical payloads
            // encrypt differently; the IV is sent in clear beside the ciphertext.
            byte[] iv = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(iv);

            byte[] Encrypted = Encrypt(data, key, iv);

            // BitConverter writes "0A-FF"; removing the dashes leaves "0AFF", the form
            // HexStringToByteArray reads back.
            string ivstring = BitConverter.ToString(iv).Replace("-", string.Empty);
            string encstring = BitConverter.ToString(Encrypted).Replace("-", string.Empty);

            byte[] StringToEncode;

            string joinedstring = ivstring + "::" + encstring;
            // ASCII is enough because the joined string holds only hex digits and colons.
            StringToEncode = Encoding.ASCII.GetBytes(joinedstring);
            String s = Convert.ToBase64String(StringToEncode);
            return s;
        }

        /// <summary>
        /// Reverses ProcessEncryption. Null input, bad Base64, a missing separator, bad hex or a
        /// wrong key or padding all throw inside the try and are logged, and the method returns an
        /// empty string instead.
        /// </summary>
        public static string ProcessDecryption(string data, byte[] key)
        {

            string Source = "";
            try {

                // An empty input returns at once without a log entry.
                if (data.Length == 0)
                    return Source;

                Byte[] DecodePost = Convert.FromBase64String(data);

                // A text without "::" leaves one element, so reading Combined[1] throws and lands
                // in the catch; extra segments after the second are ignored.
                string[] Combined = Encoding.ASCII.GetString(DecodePost).Split(new string[] { "::" }, StringSplitOptions.None);

                string ivstring = Combined[0];
                string encstring = Combined[1];


                byte[] iv = HexStringToByteArray(ivstring);
                byte[] eString = HexStringToByteArray(encstring);


                Source = Decrypt(eString, key, iv);

                return Source;
            }
            catch (Exception ex)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine + "LicDataServices::GProcessDecryption() Message: " + ex.Message);
                return Source;
            }
        }

        /// <summary>
        /// Decrypts AES in CBC mode with the algorithm's default PKCS7 padding. Only the first 32
        /// bytes of the key are used, giving AES-256; a shorter key makes Array.Copy throw.
        /// </summary>
        private static string Decrypt(byte[] cipherText, byte[] key, byte[] iv)
        {
            Aes aesAlg = Aes.Create();
            aesAlg.Mode = CipherMode.CBC;

            byte[] correctedKey = new Byte[32];
            Array.Copy(key, 0, correctedKey, 0, 32);

            aesAlg.Key = correctedKey;
            aesAlg.IV = iv;
            // The ciphertext is written through the decryptor, and the plaintext collects in this
            // memory stream.
            MemoryStream ms = new MemoryStream();
            ICryptoTransform Decryptor = aesAlg.CreateDecryptor();
            CryptoStream cryptoStreamEncrypt = new CryptoStream(ms, Decryptor, CryptoStreamMode.Write);

            string strA = string.Empty;
            try
            {
                cryptoStreamEncrypt.Write(cipherText, 0, (int)cipherText.Length);
                // Processes the last block and strips the padding; a wrong key or IV usually shows
                // up here as a CryptographicException, which ProcessDecryption catches.
                cryptoStreamEncrypt.FlushFinalBlock();
                byte[] array = ms.ToArray();
                // Decoding as ASCII turns any byte above 127 into '?'.
                strA = Encoding.ASCII.GetString(array, 0, (int)array.Length);
            }
            finally
            {
                // The finally block closes both streams even when decryption throws.
                ms.Close();
                cryptoStreamEncrypt.Close();
            }
            return strA;
        }

        /// <summary>
        /// Same key rule as Decrypt: the first 32 bytes, with a shorter key throwing. The text is
        /// encoded as ASCII, so a non-ASCII character in the JSON, such as an accented computer
        /// name, is sent as '?'.
        /// </summary>
        public static byte[] Encrypt(string plainText, byte[] key, byte[] iv)
        {
            Aes aesAlg = Aes.Create();
            aesAlg.Mode = CipherMode.CBC;

            byte[] correctedKey = new Byte[32];
            Array.Copy(key, 0, correctedKey, 0, 32);

            aesAlg.Key = correctedKey;
            aesAlg.IV = iv;
            var ms = new MemoryStream();
            ICryptoTransform Encryptor = aesAlg.CreateEncryptor();
            CryptoStream cryptoStreamEncrypt = new CryptoStream(ms, Encryptor, CryptoStreamMode.Write);
            byte[] bytes = Encoding.ASCII.GetBytes(plainText);

            cryptoStreamEncrypt.Write(bytes, 0, (int)bytes.Length);
            // Adds PKCS7 padding, which always rounds up to a whole 16-byte block: 20 bytes of
            // JSON give 32 bytes of ciphertext, and exactly 32 give 48.
            cryptoStreamEncrypt.FlushFinalBlock();
            byte[] array = ms.ToArray();
            ms.Close();
            cryptoStreamEncrypt.Close();
            return array;
        }

        // do a licence check and return the outcome in a struct
        public async Task<LicSubCheck> CheckLicWithMessages()
        {
            //Licence is invalid
            string SubscriptMessage = "Licence invalid";
            // Returned as built so far when the check throws, without any message box.
            LicSubCheck CheckLic = new LicSubCheck();
            try
            {
                // This instance is needed only for Activatelic; CheckLicAndSubscription is called
                // statically.
                LicenceCheck LicCheck = new LicenceCheck();

                CheckLic = LicenceCheck.CheckLicAndSubscription();

                // When the key is invalid the switch is skipped and the message stays "Licence
                // invalid".
                if (CheckLic.ValidLicKey)
                {
                    switch (CheckLic.SubScription)
                    {
                        case IsSubscription.True:
                            // DaysRemaining comes from the local check, not from the website.
                            SubscriptMessage = "Valid licence key and active subscription " + Environment.NewLine + Environment.NewLine + "This is a valid subscription with " + CheckLic.DaysRemaining.ToString() + " days remaining " + Environment.NewLine + Environment.NewLine + " Subscription renewal can be performed on your account at https://accounts.example/peldefen-display-calibration/";
                            break;
                        case IsSubscription.False:
                            SubscriptMessage = "Valid licence key." + Environment.NewLine + Environment.NewLine + "This licence has been purchased for a single workstation use. It does not include a subscription to the central monitoring service";
                            break;
                        // An expired subscription may have been renewed, so the website is asked;
                        // if it reports the licence active, the returned subscription data is
                        // stored locally through UpdateSubscriptionData. The expired text below is
                        // set in every case of this branch.
                        case IsSubscription.Expired:
                            // might be a renewal, check with webiste
                            LicDataServices LicData = new LicDataServices();
                            LicenceMessageData result = await LicData.Islicenseactive();
                   
                            if (result.success=="true")
                            {
                                if(!CheckLic.ValidLicKey)
                                {
                                    var ResultActivate = await LicCheck.Activatelic(result.data.activation_code);
                                }
                                LicenceCheck.UpdateSubscriptionData(result.data);
                                DateTime SubExpires;
                                // If the date text cannot be parsed, SubExpires stays at
                                // DateTime.MinValue; the int cast truncates toward zero, so 2.9
                                // days becomes "2".
                                DateTime.TryParse(result.data.subscription_end,out SubExpires);
                                string DaysLeft = ((int)(SubExpires - DateTime.Now).TotalDays).ToString();
                            }
                            SubscriptMessage = "Subscription expired " + Environment.NewLine + Environment.NewLine + "This subscription has expired please update account to reactivate " + Environment.NewLine + Environment.NewLine + "Subscription renewal can be performed on your account at https://accounts.example/peldefen-display-calibration/";
                            break;
                         // Unverified covers a valid key whose subscription could not be
                         // confirmed, as when the web service is out of reach.
                         case IsSubscription.Unverified:
                            SubscriptMessage = "A valid licence key has been applied. The subscription to the web services are unverifed." + Environment.NewLine + Environment.NewLine + "Please enable web access an try again to verify licence status. " + Environment.NewLine + Environment.NewLine + "Account and licence information can be viewed on your account at https://accounts.example/peldefen-display-calibration/";
                           break;
                    }
                }
 
                // Every path that does not throw shows exactly one message before returning.
                MessageBox.Show(SubscriptMessage, "Licence Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return CheckLic;

            }
            catch (Exception ex)
            {
                // Failures are only logged here; the caller gets CheckLic as the local check left
                // it.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception. DisplayCalibation::buttonCheckLicence_Click Exception occured while checking licence:: " + ex.Message + Environment.NewLine);
                return CheckLic;
            }

        }

    #endregion
    }
}
