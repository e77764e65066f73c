/*
 * Builds a component summary (icon, title, XML file name, description, command type) from the
 * attributes of the first commandcontainer start tag in an XML file, without parsing the document.
 * Both the file constructor and Read go through ReadComponentInfo. There, ReadXmlNodeText streams
 * the file only up to that tag's '>', and ExtractValue cuts each attribute value out of the tag
 * text. ToString falls back to the file name when the title is empty.
 */
using System;
using System.Linq;
using System.IO;

namespace ScenarioBuilder.DataTypes
{
    public class BriefComponentInfo
    {
        public string icon;
        public string title;
        /// <summary>
        /// Only the file name, without its directory, when set by ReadComponentInfo.
        /// </summary>
        public string xmlFile;
        public string description;
        public string CommandType;
        public BriefComponentInfo(string icon, string title, string xmlFile, string description, string commandType)
        {
            this.icon = icon;
            this.title = title;
            this.xmlFile = xmlFile;
            this.description = description;
            this.CommandType = commandType;
            
        }
        public override string ToString()
        {
            if(!string.IsNullOrEmpty(title))
                return title;
            return Path.GetFileNameWithoutExtension(xmlFile);
        }
        public BriefComponentInfo(string file)
        {
            ReadComponentInfo(file); 
        }
        public static BriefComponentInfo Read(string file)
        {
            return new BriefComponentInfo(file);
        }
        public void ReadComponentInfo(string file)
        {
            // Empty when the tag is missing; every ExtractValue below then returns "" and only
            // xmlFile gets a value.
            string txt = ReadXmlNodeText(file, "commandcontainer");
          
            icon = ExtractValue(txt, "image");
            title = ExtractValue(txt, "name");
            xmlFile = Path.GetFileName(file);
            CommandType = ExtractValue(txt, "type");
            description = ExtractValue(txt, "description");
            
        }
        private string ExtractValue(string nodeText, string attributeName)
        {
            // The leading space keeps "name" from matching inside an attribute such as "typename".
            // E.g. in ' name="Click" type="ui"', iStart moves past the opening quote and the value
            // runs to the next quote, giving Click.
            string pattern = " " + attributeName + "=\"";
            int iStart = nodeText.IndexOf(pattern);
            if (iStart < 0) return "";
            iStart += pattern.Count();
            int end = nodeText.IndexOf('"', iStart);
            if (end < 0) return "";
            return nodeText.Substring(iStart, end - iStart);

        }
        /// <summary>
        /// Reads one character at a time until the '&gt;' after the opening tag, so only the head
        /// of a large file is read. Returns "" if the tag is never found.
        /// </summary>
        private string ReadXmlNodeText(string filePath, string nodeName)
        {
            using (StreamReader reader = new StreamReader(filePath))
            {
                string pattern = "<" + nodeName + " ";
                int patternLength = pattern.Count();
           
                int read = 1;
                char[] buf = new char[2];
                string txt = "";
                int startpos = -1;
                int length = 0;

                while ((read = reader.Read(buf, 0, read)) > 0)
                {
                    txt += buf[0];
                    if (startpos < 0)
                    {
                        // The whole text is searched again for each character until the tag
                        // appears; the character that completes the pattern skips the '>' test.
                        startpos = (txt).IndexOf(pattern);
                        continue;
                    }
                    if (buf[0] == '>')
                        break;
                    length++;
                }
                if (startpos < 0)
                {
                    return "";
                }
                // Runs from the tag's '<' through its '>'; if the file ends before a '>', it is
                // the rest of the file.
                return txt.Substring(startpos);
            }
        }
    }
}   
