/*
 * Shared helpers: a case-insensitive string comparer, number parsing with fallback values, passing
 * text and a key to native encode and decode entry points, file name checks and a case-insensitive
 * replace. The name checks are layered: the full-path overload of IsValidFileName splits on
 * backslashes and sends each piece to the single-name overload, which removes a .bmp extension and
 * then tests every character with isValidString.
 */
namespace ScenarioBuilder.Utils
{
    using System.Linq;
    /// <summary>
    /// Equality and hashing both go through ToLower, so strings that differ only in letter case are
    /// equal and hash alike.
    /// </summary>
    public class MyStringComparer : System.Collections.Generic.IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            if (x.ToLower() == y.ToLower())
            {
                return true;
            }
            return false;
        }

        public int GetHashCode(string obj)
        {
            return obj.ToLower().GetHashCode();
        }
    }
    class BelmetoUtils
    {
        [System.Runtime.InteropServices.DllImport("scenariobuilder.dll", EntryPoint = "encode", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern void encode(string intext, string key, System.Text.StringBuilder outtext);
        [System.Runtime.InteropServices.DllImport("scenariobuilder.dll", EntryPoint = "decode", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern void decode(string intext, string key, System.Text.StringBuilder outtext);

        /// <summary>
        /// Returns valueonerror for empty or non-numeric text: ParseToInt("12a", -1) gives -1 and
        /// ParseToInt("42", -1) gives 42.
        /// </summary>
        public static int ParseToInt(string str, int valueonerror)
        {
            if (str.Length == 0)
            {
                return valueonerror;
            }
            else
            {
                int retval;
                return int.TryParse(str, out retval) ? retval : valueonerror;
            }
        }
        /// <summary>
        /// Parses with the current culture, so the decimal separator follows the machine's
        /// settings; empty or unparsable text gives valueonerror.
        /// </summary>
        public static float ParseToFloat(string str, float valueonerror)
        {
            if (str.Length == 0)
            {
                return valueonerror;
            }
            else
            {
                float retval;
                return float.TryParse(str, out retval) ? retval : valueonerror;
            }
        }
        /// <summary>
        /// The native encode writes into a buffer whose capacity is four characters per input
        /// character plus four, for example 44 for a 10-character input, and whatever it wrote is
        /// returned.
        /// </summary>
        public static string Encrypt(string intext, string key)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(intext.Length * 4 + 4);
            encode(intext, key, sb);
            return sb.ToString();
        }
        public static string Decrypt(string intext, string key)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(intext.Length * 4 + 4);
            decode(intext, key, sb);
            return sb.ToString();
        }
    }


    class Misc
    {
        /// <summary>
        /// Null or empty is invalid; otherwise every character must be a letter, a digit or one of
        /// . - _ space ( ). So "map (2).bmp" passes and "a/b" fails on the slash.
        /// </summary>
        public static bool isValidString(string inputStr)
        {
            if (string.IsNullOrEmpty(inputStr))
            {
                return false;
            }

            for (int i = 0; i < inputStr.Length; i++)
            {
                if (!(
                      char.IsLetter(inputStr[i]) 
                      || char.IsNumber(inputStr[i]) 
                      || inputStr[i] == '.'
                      || inputStr[i] == '-'
                      || inputStr[i] == '_'
                      || inputStr[i] == ' '
                      || inputStr[i] == '('
                      || inputStr[i] == ')'
                      ))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// With validateFullPath, C:\maps\a.bmp splits into C:, maps and a.bmp; the drive piece is
        /// skipped, maps is checked as it is, and a.bmp is checked with its last four characters
        /// cut. An empty piece, as from a doubled backslash, fails because isValidString rejects
        /// empty text.
        /// </summary>
        public static bool IsValidFileName(string filename,bool validateFullPath)
        {
            if (validateFullPath)
            {
                string[] splittedpath = filename.Split('\\');

                foreach (string path in splittedpath)
                {
                    if (FileManager.HasExtension(path,".bmp") || FileManager.HasExtension(path,".csv") || FileManager.HasExtension(path,".xml"))
                    {
                        if (!IsValidFileName(path.Substring(0, path.Length-4)))
                        {
                            return false;
                        }
                    }
                    else if ((path.Length == 2 && path.Contains(":")) || path == @"\\")
                    {
                        continue;
                    }
                    else
                    {
                        if (!IsValidFileName(path))
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                return IsValidFileName(filename);
            }

            return true;

        }

        /// <summary>
        /// Keeps only the text after the last backslash when that backslash is past index 0,
        /// removes a .bmp extension, and checks the rest; a backslash at index 0 stays in the name
        /// and then fails the character check.
        /// </summary>
        public static bool IsValidFileName(string filename)
        {
            string onlyfilename = filename;
            string nameToCheck = filename;

            int slashindex = filename.LastIndexOf("\\");
                

            if (slashindex > 0)
            {
                onlyfilename = filename.Substring(slashindex + 1);
            }

            if (FileManager.HasExtension(onlyfilename,".bmp"))
            {
                nameToCheck = onlyfilename.Substring(0, onlyfilename.Length - 4);
            }

            return isValidString(nameToCheck);
        }

        /// <summary>
        /// Replaces every occurrence of pattern, found ignoring case through ToUpper, with
        /// replacement, copying the unmatched text from original so its case is kept: ("Map.BMP",
        /// ".bmp", ".xml") gives "Map.xml". With no match, original itself is returned.
        /// </summary>
        public static string StringReplaceEx(string original,string pattern,string replacement)
        {
            int count = 0, position0 = 0, position1 = 0;
            // Extra room assumes at most original.Length / pattern.Length matches, each growing by
            // the difference in length; it is zero when replacement is not longer.
            int inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length) ;
            char[] chars = new char[original.Length + System.Math.Max(0, inc)];

            string upperString = original.ToUpper();
            string upperPattern = pattern.ToUpper();

            while( (count = upperString.IndexOf(upperPattern, position0)) != -1 )
            {
                  for(int i=position0; i < count; ++i) chars[position1++] = original[i];
                  for(int i=0; i < replacement.Length; ++i) chars[position1++] = replacement[i];
                  position0 = count + pattern.Length;
            }
            
            if (position0 == 0)
            {
                return original;
            }
            for (int i = position0; i < original.Length; ++i)
            {
                chars[position1++] = original[i];
            }
            return new string(chars, 0, position1);
        }
    }

}
