/*
 * Keeps name=value settings from a text file in a dictionary with lower-case keys. Init loads the
 * file, GetValue and SetValue read and change entries, and Write merges the changes back into the
 * file, keeping unrelated lines where they were. InitLicense replaces the loaded settings with
 * pairs decoded from the "key" entry, so settings read before it are gone afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ScenarioBuilder.Utils
{
    public class IniReader
    {
        /// <summary>
        /// Keys are always stored in lower case; Init seeds loglevel with "info" before reading the
        /// file.
        /// </summary>
        readonly Dictionary<string, string> m_values = new Dictionary<string, string>();
        string m_filename;
        /// <summary>
        /// Rewrites the file in place. A line whose key is stored is written as key=value with the
        /// stored value, a hotkey line is dropped unless a hotkey value is stored, and all other
        /// lines stay as they are. Stored keys not found in the file are appended. Example: lines
        /// "A = 1", "hotkey=x", "#note" with a=2 and b=3 stored (loglevel aside) become "a=2",
        /// "#note", "b=3".
        /// </summary>
        public void Write()
        {
            var updatedList = new List<string>();
            StreamReader sr = File.OpenText(m_filename);
            string s = sr.ReadLine();
            // An empty file only brings up a message box; the method still goes on and writes the
            // stored values.
            if (s == null)
            {
                TopMostMessageBox.Show("ScenarioBuilder can't read its configuration file.\n" +
                    "Make sure ScenarioBuilder.ini file exists and it is accessible",
                    "Fatal Error!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            var updatedKeys = new List<string>();
            while (s != null)
            {
                int indx = s.IndexOf('=');
                if (indx > 0)
                {
                    String key = s.Substring(0, indx).ToLower().Trim();
                    if (m_values.ContainsKey(key))
                    {
                        updatedList.Add(key + "=" + m_values[key]);
                        updatedKeys.Add(key);
                    }
                    else if(key != "hotkey") // override old hotkey
                    {
                        updatedList.Add(s);
                    }
                }else
                {
                    updatedList.Add(s);
                }
                s = sr.ReadLine();
            }
            sr.Close();
            var keys = new List<string>(m_values.Keys);
            foreach (var key in keys)
            {
                if(!updatedKeys.Contains(key))
                {
                    updatedList.Add(key + "=" + m_values[key]);
                }
            }
            StreamWriter sw = new StreamWriter(m_filename);
            foreach (var line in updatedList)
            {
                sw.WriteLine(line);
            }
            sw.Flush();
            sw.Close();
        }
        /// <summary>
        /// Add throws if loglevel is already present, so Init runs once per instance. The key is
        /// the trimmed, lower-cased text before the first '=' and the value is the trimmed rest.
        /// Lines without '=' or starting with it are skipped, later duplicates win, and hotkey
        /// lines are ignored; " LogLevel = debug " gives loglevel=debug.
        /// </summary>
        public void Init(String filename)
        {
            m_filename = filename;
            m_values.Add("loglevel", "info");

            StreamReader sr = File.OpenText(filename);
            String s = sr.ReadLine();

            while (s != null)
            {
                int indx = s.IndexOf('=');
                if (indx > 0)
                {
                    String key = s.Substring(0, indx).ToLower().Trim();
                    String value = s.Substring(indx + 1).Trim();
                    if (key != "hotkey") // override old hotkey
                    {
                        m_values[key] = value;
                    }
                }
                s = sr.ReadLine();
            }
            sr.Close();
        }
        /// <summary>
        /// Throws KeyNotFoundException if no "key" entry was loaded. The decoded text is split on
        /// '&amp;', and each part with a name before its first '=' is added under the lower-cased
        /// name; Add throws if a name repeats.
        /// </summary>
        public void InitLicense()
        {
            String encryptedValue;
            encryptedValue = m_values["key"];
            m_values.Clear();
            String license = BelmetoUtils.Decrypt(encryptedValue, "");
            String[] pairs = license.Split(new char[] { '&' });
            foreach (String pair in pairs)
            {
                var equalPos = pair.IndexOf('=');
                if (equalPos > 0)
                {
                    String key_ = pair.Substring(0, equalPos);
                    String value = pair.Substring(equalPos + 1);
                    m_values.Add(key_.ToLower(), value);
                }
            }
        }
        public void SetValue(String key, String value)
        {
            m_values[key.ToLower()] = value;
        }
        /// <summary>
        /// Lookup ignores case; a missing key gives an empty string, not null.
        /// </summary>
        public String GetValue(String key)
        {
            if (m_values.ContainsKey(key.ToLower()))
                return m_values[key.ToLower()];
            return "";
        }
    }
}
