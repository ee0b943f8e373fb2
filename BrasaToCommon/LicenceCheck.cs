using System;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Configuration;
using MyConfig = ConfigFileUtils.MyConfig;
using Common = ConfigFileUtils.Common;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BrasaToCommon
{
    // The purpose of this class is to check the licencing and subscription data
    public class LicenceCheck
    {
        // Async method to update config settings from the web async
        public async void CheckWebForLicUpdate()
        {
            LicDataServices CheckLicData = new LicDataServices();
            LicenceMessageData response = await CheckLicData.Islicenseactive();
            if (response.success == "true")
            {
                // Licence data returned from the website, update your config data
                UpdateSubscriptionData(response.data);
                UpdateActivationKey(response.data.activation_code);
            }
        }
        /// <summary>
        /// Reads the stored key and the encrypted subscription record from the mapped config file
        /// and reports whether the key matches this machine and what state the subscription is in.
        /// </summary>
        public static LicSubCheck CheckLicAndSubscription()
        {
            Configuration configs = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = ConfigFileUtils.MyConfig.GetConfigFileName(Globals.ConfigNames.BrasaTo) }, ConfigurationUserLevel.None);
            string Lic_Data = configs.AppSettings.Settings["SubscriptionData"].Value;
            string Lic_Key = configs.AppSettings.Settings["LicenceKey"].Value;
            // Decrypt the subscription data
            Lic_Data = LicDataServices.ProcessDecryption(Lic_Data, Globals.key);
            // Emptiness is tested after decryption, so an encrypted value that decrypts to nothing
            // also counts as no licence data.
            bool LicDataEmpty = Lic_Data.Equals("");
            bool LicKeyEmpty = Lic_Key.Equals("");
            if (LicDataEmpty == true)
            {
                // Licence data (Subscription in config) is empty, write invalids to config
                if (LicDataEmpty == true) UpdateSubscriptionData(default(LicenceData));
                // Return false
                return new LicSubCheck {ValidLicKey = false, SubScription = IsSubscription.False};
            }
                
            LicenceData validationData = JsonConvert.DeserializeObject<LicenceData>(Lic_Data);
            try
            {
                // Check the licencing key first, should be equal to the HWID
                if (CheckLic(Lic_Key) == false) return default(LicSubCheck);
                // Check whether its a subscription key or not
                if (validationData.is_subscription == "false") return new LicSubCheck { ValidLicKey = true, SubScription = IsSubscription.False };
                // Test for the subscription data
                else if (validationData.is_subscription == "true")
                {
                    // Parse the date time into the proper format
                    DateTime.TryParse(validationData.subscription_end, out DateTime dteTestValid);
                    // The cast truncates toward zero. An end date 2.7 days away gives 2, and one
                    // 0.5 days past gives 0, so Expired is only reported from a full day after the
                    // end.
                    int days_left = (int)(dteTestValid - DateTime.Now).TotalDays;
                    if (days_left < 0) return new LicSubCheck { ValidLicKey = true, SubScription = IsSubscription.Expired, DaysRemaining = days_left };
                    return new LicSubCheck { ValidLicKey = true, SubScription = IsSubscription.True, DaysRemaining = days_left };
                }
                configs = null; // To clear the config after reading it. Fixes the locked config file
                return new LicSubCheck { ValidLicKey = true, SubScription = IsSubscription.Unverified };
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error" + Environment.NewLine + "System Message: " + ex.Message, "PeldeFen - Display calibration Subscription Data invalid", MessageBoxButtons.OK, MessageBoxIcon.Error);
                configs = null; // To clear the config after reading it. Fixes the locked config file
                return new LicSubCheck { ValidLicKey = false, SubScription = IsSubscription.Unverified };
            }
        }
        private async Task<LicenceMessageData> UpdateConfigFromWeb()
        {
            // Starts from a failure result so the catch block still has a response to return if
            // the web call throws.
            LicenceMessageData LicData = new LicenceMessageData { success = "false", data = new LicenceData {is_subscription = "true" }, error = default(ErrorResp) };
            try
            {
                // Check licence subscription is active (Will return {is_subscription="true"}) if true
                LicDataServices CheckLic = new LicDataServices();
                LicData = await CheckLic.Islicenseactive();
                // Write the data to the config file
                UpdateSubscriptionData(LicData.data);
                UpdateActivationKey(LicData.data.activation_code);
                return LicData;
            }
            catch (Exception ex) {
                MessageBox.Show("PeldeFen - Error updating subscription from the web. Check you have access to the internet.", "Error" + Environment.NewLine + "System Message: " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return LicData;
            }
        }

        public static bool UpdateActivationKey(string ActivationKey)
        {
            MyConfig configFile = new MyConfig(Globals.ConfigNames.BrasaTo);
            // Regex.IsMatch throws on a null input, so null has to be rejected first.
            if(ActivationKey == null) return false;
            // Only a non-empty string made up solely of hex digits passes. It must then also equal
            // this machine's hash before it is written.
            bool isHexNumber = Regex.IsMatch(ActivationKey, @"\A\b[0-9a-fA-F]+\b\Z");
            if ((isHexNumber == true) && CheckLic(ActivationKey))
            {
                configFile.AddUpdateAppSettings(ConfigConstants.LicenceKey.Key, ActivationKey); 
                configFile = null; // To clear the config after reading it. Fixes the locked config file
                return true;
            }
            return false;
        }
        public static bool UpdateSubscriptionData(LicenceData LicData)
        {
            // The purpose of this function is to ascertain if are subscription data is valid or not
            try
            {
                MyConfig configFile = new MyConfig(Globals.ConfigNames.BrasaTo);
            
                string JSONSubData = JsonConvert.SerializeObject(LicData);
                // Encrypt the data
                string EncryptData = LicDataServices.ProcessEncryption(JSONSubData, Globals.key);
                configFile.AddUpdateAppSettings(ConfigConstants.SubscriptionData.Key, EncryptData);

                // Test the licence key is valid 
                configFile = null; // To clear the config after reading it. Fixes the locked config file
                // The record has already been written at this point. The result only says whether
                // its activation_code matches this machine.
                return (CheckLic(LicData.activation_code));
            }
            catch (Exception ex)
            {
                File.AppendAllText(Common.GetLogFilePath(), "Exception. DisplayCalibation::Activatelic Exception during licence validation. Message " + ex.Message + Environment.NewLine);
                return false;
            }
        }
        // THIS SECTION IS THE TRIAL PERIOD DATA SECTION
        public static int CheckLicTimeTrial()
        {
            MyConfig configFile = new MyConfig(Globals.ConfigNames.BrasaTo);
            try
            {
                int iDaysLeft = 10;
                configFile.LoadAppSetting();
                String sSystemDecrypt = ConfigAppSettings.Decrypt(ConfigAppSettings.InstDate);
                DateTime dateSystemInstalled = DateTime.Parse(sSystemDecrypt);
                
                // The exact 10-day boundary still takes this branch and returns 0, so the result
                // is always between 0 and 10.
                if ((DateTime.Now - dateSystemInstalled).TotalDays <= iDaysLeft)
                {
                    // Example: installed 3.4 days ago gives 10 - 3 = 7 days left.
                    return iDaysLeft - (int)(DateTime.Now - dateSystemInstalled).TotalDays;
                }
                else
                {
                    configFile = null; // To clear the config after reading it. Fixes the locked config file
                    return 0;    // License test period exceed 10 days
                }
            }
            catch (Exception)
            {
                configFile = null; // To clear the config after reading it. Fixes the locked config file
                return 0;
            }
        }

        // DECRYPT THE HASH CODE
        public static bool CheckLic(string Lic)
        {
            String sHashKeyCheck = ReturnSystemHashedID();
            // String.Equals is ordinal and case-sensitive. A key that passes the hex check in a
            // different letter case will not match.
            return (sHashKeyCheck.Equals(Lic));
        }
        
        // BEGIN SECTION FOR ACTIVATING LICENCE KEY
        public async Task<LicenceMessageData> Activatelic(String ActivateCode)
        {
            LicenceMessageData WooData = new LicenceMessageData { success = "false", data = default(LicenceData), error = default(ErrorResp) };
            LicDataServices LicService = new LicDataServices();
            try
            {
                MyConfig configFile = new MyConfig(Globals.ConfigNames.BrasaTo);
                // Counts the hyphens. For example, "ABCD-EFGH-IJKL" has length 14 and 2 hyphens,
                // so it is sent to the web for activation. Any other input is checked locally as
                // an already hashed key.
                int count = ActivateCode.Split('-').Length - 1;
                if (ActivateCode.Length > 12 && count>1)
                {
                    // 3.1.1 This must be an activation code so make async call to the web
                    WooData = await LicService.ActivateLicense(ActivateCode);
                    // If the web gives back no code, the empty string fails the hex check below,
                    // so nothing is written.
                    if (WooData.data.activation_code != null) ActivateCode = WooData.data.activation_code; else ActivateCode = "";
                }
            
                // The error tested will be the activation code.
                bool isHexNumber = Regex.IsMatch(ActivateCode, @"\A\b[0-9a-fA-F]+\b\Z");
                if ((isHexNumber == true) && CheckLic(ActivateCode))
                {
                    // Write the subscription data
                    string SerialSubscriptData = JsonConvert.SerializeObject(new LicenceData { is_subscription = WooData.data.is_subscription });
                    string EncryptedData = LicDataServices.ProcessEncryption(SerialSubscriptData, Globals.key);
                    configFile.AddUpdateAppSettings(ConfigConstants.SubscriptionData.Key, EncryptedData);
                    configFile.AddUpdateAppSettings(ConfigConstants.LicenceKey.Key, ActivateCode);
                    // Here we are returning the website data, just so we can determine if the activation code is correct
                    return WooData;
                }
                return WooData;
            }
            catch (Exception ex)
            {
                File.AppendAllText(Common.GetLogFilePath(), "Exception. DisplayCalibation::Activatelic Exception during licence validation. Message " + ex.Message + Environment.NewLine);
                MessageBox.Show("Exception during licence validation. Message: " + ex.Message);
                return WooData;
            }

        }
        public static string ReturnSystemHashedID()
        {
            // Function returns the hashed version of the currently used system. To be stored in the app.config file
            hwi.Initialise(false);           // We want the UUID code and the HWID code
            String HWID = hwi.HwInfo.MyHardwareID;
            String Hash = KeyGen.CalculateShortHash(HWID);
            return Hash;
        }
        public static string ReturnSystemID()
        {
            // This is used for subscriptions. We should use this HWID
            hwi.Initialise(false); 
            return hwi.HwInfo.MyHardwareID;
        }
        static CommonHardwareInfo hwi = new CommonHardwareInfo();
    }
}
