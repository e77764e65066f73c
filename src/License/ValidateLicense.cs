/*
 * Reads a license file, takes the token dictionary from its KEY= line, and checks the tokens
 * against this machine and today's date. The constructor runs the whole check once. It stores the
 * first failing result in Result, or a success with an empty message. The product checks fill
 * isForScenario and isForAWPlayer separately and have no effect on Result. Each check method
 * catches its own exceptions and returns them as a failure message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ScenarioBuilder.License 
{
    /// <summary>
    /// Holds the outcome of one check. Both properties are set only in the constructor, and failure
    /// messages are worded for display.
    /// </summary>
    public class ValidateResult
    {
        public bool Success { get; private set; }
        public string Message { get; private set; }

        public ValidateResult(bool success, string message)
        {
            this.Success = success;
            this.Message = message;
        }
    }

    public class ValidateLicense
    {
        private string licenseFile;
        public ValidateResult Result { get; private set; }
        /// <summary>
        /// These stay null when the file has no KEY= line, because validateLicense returns before
        /// it reaches the code that sets them.
        /// </summary>
        public ValidateResult isForScenario { get; private set; }
        public ValidateResult isForAWPlayer { get; private set; }

        public ValidateLicense(string file)
        {
            this.licenseFile = file;
            // Validation happens only here, so checking again after the file, the clock or the
            // network changes needs a new instance.
            Result = validateLicense(licenseFile);
        }

        private Dictionary<string, string> getTokensData(string cipherText)
        {
            LicenseKey lk = new LicenseKey();
            return lk.getTokenData(cipherText);
        }

        private string getCipherText(string licenseFile) 
        {
            // NOKEY marks every failure to get a key: an unreadable file, no KEY= line, or a read
            // error.
            string line = "NOKEY";

            try 
            {
                TextReader tr = new StreamReader(licenseFile);

                // Reads until the first line that starts with KEY=. If the file ends first,
                // ReadLine returns null, StartsWith throws, and the catch returns NOKEY.
                do { 
                    line = tr.ReadLine();
                } while (!line.StartsWith("KEY=", StringComparison.Ordinal));

                tr.Close();

                if (line.Substring(0, 4) != "KEY=") 
                {
                    return "NOKEY";
                }
                else
                {
                    return line.Substring(4);
                }
            }
            catch
            {
                return "NOKEY";
            }
        }

        private ValidateResult validateLicense(string licenseFile) 
        {
            string cipherText = getCipherText(licenseFile);

            // Only the marker value stops here; an empty key after KEY= goes on to token parsing.
            if (cipherText == "NOKEY")
            {
                return new ValidateResult(false, "Invalid License File");
            }
            else 
            {
                Dictionary<string, string> tokens = getTokensData(cipherText);

                // Each token key used below must exist in the dictionary. A missing key makes the
                // indexer throw KeyNotFoundException, which this method does not catch, so it
                // passes out of the constructor.
                isForScenario = __validateScenarioBuilder(tokens["products"]);
                isForAWPlayer = __validateAWPlayer(tokens["products"]);

                // All checks run before any result is looked at, so each one queries DNS or the
                // clock even when an earlier check has already failed.
                ValidateResult hostname = __validateHostName(tokens["hostname"]);
                ValidateResult ipaddress = __validateIPAddress(tokens["ipaddress"]);
                ValidateResult startdate = __validateStartDate(tokens["startdate"]);
                ValidateResult enddate = __validateEndDate(tokens["enddate"]);
                ValidateResult version = __validateVersion(tokens["version"]);

                // Host name and IP address are alternatives: the license passes this stage if
                // either one matches. When both fail, the host name message is returned.
                if (!hostname.Success && !ipaddress.Success)
                {
                    if (!hostname.Success) 
                    {
                        return hostname;
                    }
                    else
                    {
                        return ipaddress;
                    }
                }

                // The remaining checks run in a fixed order (start date, end date, version), and
                // the first failure is returned.
                if (!startdate.Success)
                {
                    return startdate;
                }

                if (!enddate.Success) 
                {
                    return enddate;
                }

                if (!version.Success)
                {
                    return version;
                }

                return new ValidateResult(true, "");
            }           
        }

        private ValidateResult __validateIPAddress(string ipAddress)
        {
            try 
            {
                // Compares the text form of each address of the local host, so the token must be
                // written exactly as IPAddress.ToString produces it.
                IPAddress[] ad = Dns.GetHostAddresses(Dns.GetHostName());

                foreach(IPAddress i in ad) 
                {
                    if (i.ToString() == ipAddress)
                    {
                        return new ValidateResult(true, "");
                    }
                }

                return new ValidateResult(false, "Your license is for IP Address: " + ipAddress);
            }
            catch
            {
                return new ValidateResult(false, "Error in IP Address validation.");
            }
         }

        private ValidateResult __validateHostName(string hostname)
        {
            try 
            {
                string thisHostname = Dns.GetHostName();

                // This is an exact, case-sensitive comparison with the name from Dns.GetHostName.
                if (hostname != thisHostname)
                {
                    return new ValidateResult(false, "Your license is for " + hostname + ". This machine host name is " + thisHostname);
                }

                return new ValidateResult(true, "");
            } 
            catch
            {
                return new ValidateResult(false, "Error in host name validation.");
            }       
        }

        private ValidateResult __validateVersion(string version)
        {
            try 
            {
                // An empty version token fails with its own message before any comparison is made.
                if (version == "")
                {
                    return new ValidateResult(false, "Could not find version information.");
                }

                string versionToCheck = version;
                string validVersion = "7.5";

                // This is a case-insensitive string comparison against 7.5, not a numeric one.
                // "7.5" gives 0 and "8.0" gives a positive result, so both pass; "7.0" gives a
                // negative result and fails.
                int res = string.Compare(versionToCheck, validVersion, true);

                if (res >= 0)
                {
                    return new ValidateResult(true, "");
                }
                else
                {
                     return new ValidateResult(false, "Your license version " + version + " is not valid for version " + validVersion.ToString());
                }       
            }
            catch
            {
                return new ValidateResult(false, "Error in version number validation. This license is for version " + version);
            }
        }

        private ValidateResult __validateStartDate(string startdate)
        {
            try
            {
                // DateTime.Parse uses the current culture, so the token must be in a date format
                // this machine accepts; a value it cannot parse ends in the catch.
                DateTime startDate = DateTime.Parse(startdate);
                // Only the dates are compared, so the license is active from the start day itself;
                // a start date of today passes.
                if (startDate.Date.CompareTo(DateTime.Today.Date) <= 0)
                {
                    return new ValidateResult(true, "");
                }
                else
                {
                    return new ValidateResult(false, "Your license will be active on: " + startdate);
                }
            }
            catch
            {
                return new ValidateResult(false, "Error in start date validation.");
            }
        }

        private ValidateResult __validateEndDate(string endDate)
        {
            try
            {
                // "none" in any letter case means the license has no expiry.
                if (endDate.ToLower() == "none")
                {
                    return new ValidateResult(true, "");
                } 

                DateTime expirationDate = DateTime.Parse(endDate);

                // The end day is inclusive: a license ending today still passes, and it fails from
                // the next day on.
                if (expirationDate.Date.CompareTo(DateTime.Today.Date) >= 0)
                {
                    return new ValidateResult(true, "");
                }
                else
                {
                    return new ValidateResult(false, "Your license expired on: " + endDate);
                }
            }
            catch
            {
                return new ValidateResult(false, "Error in expired date validation.");
            }
        }

        private ValidateResult __validateScenarioBuilder(string products)
        {
            try
            {
                // This is a case-sensitive substring test on the raw products token; a null token
                // throws and is reported through the catch.
                if (products.Contains("scenariobuilder"))
                {
                    return new ValidateResult(true, "");
                }
                else
                {
                    return new ValidateResult(false, "This license does not support Scenario Builder.");
                }
            }
            catch
            {
                return new ValidateResult(false, "Error in Scenario Builder validation.");
            }
        }

        private ValidateResult __validateAWPlayer(string products)
        {
            try
            {
                // This is the same substring test as the Scenario Builder check, here looking for
                // awplayer.
                if (products.Contains("awplayer"))
                {
                    return new ValidateResult(true, "");
                }
                else
                {
                    return new ValidateResult(false, "This license does not support AWPlayer.");
                }
            }
            catch
            {
                return new ValidateResult(false, "Error in AWPlayer validation.");
            }
        }
    }
}
