using System.Collections.Generic;
using System.Text;
using ScenarioBuilder.Forms;

namespace ScenarioBuilder.License
{
    /// <summary>
    /// Reads the tokens of a licence key. The native decoder (mainForm.detrv) turns the key into
    /// '&amp;'-separated name=value pairs, which are split the way IniReader.InitLicense splits
    /// its decrypted key. A key the decoder refuses gives no tokens.
    /// </summary>
    public class LicenseKey
    {
        public Dictionary<string, string> getTokenData(string cipherText)
        {
            // detrv writes into caller-allocated buffers, so each gets room for the whole result.
            StringBuilder plainText = new StringBuilder(cipherText.Length + 1024);
            StringBuilder expiryDate = new StringBuilder(256);
            mainForm.detrv(cipherText, plainText, expiryDate);

            Dictionary<string, string> tokens = new Dictionary<string, string>();
            foreach (string pair in plainText.ToString().Split('&'))
            {
                int equalPos = pair.IndexOf('=');
                if (equalPos > 0)
                {
                    tokens[pair.Substring(0, equalPos).ToLower()] = pair.Substring(equalPos + 1);
                }
            }
            return tokens;
        }
    }
}
