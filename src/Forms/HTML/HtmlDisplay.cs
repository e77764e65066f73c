using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms.HTML
{
    /// <summary>
    /// Shows the HTML help page of an action when it is added. The page is drawn as formatted
    /// text (headings, bold, italic, links, lists), which needs no web browser. "Do not show this
    /// again" sets the ini key the caller names (donotopen_&lt;type&gt;) to 1.
    /// </summary>
    public partial class HtmlDisplay : XtraForm
    {
        private string m_iniKey;
        private string m_file;

        /// <summary>
        /// htmlFile: the page, absolute or relative to the install folder; width and height: the
        /// window size the action asks for (0 keeps the default).
        /// </summary>
        public HtmlDisplay(string htmlFile, string iniKey, int width, int height)
        {
            m_iniKey = iniKey;
            InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
            if (width > 0 && height > 0)
            {
                Size = new Size(width, height);
            }
            string file = htmlFile.Replace('\\', Path.DirectorySeparatorChar);
            if (!Path.IsPathRooted(file))
            {
                file = Path.Combine(FileManager.s_initialCurrentPath, file.TrimStart(Path.DirectorySeparatorChar));
            }
            m_file = file;
        }

        /// <summary>
        /// The page is drawn once the box exists (Mono's box keeps no formatting before).
        /// </summary>
        private void HtmlDisplay_Load(object sender, EventArgs e)
        {
            string title = ShowHtml(richTextHelp, File.ReadAllText(m_file));
            if (title.Length > 0)
            {
                Text = title;
            }
        }

        /// <summary>
        /// Writes the page into the box as formatted text and returns its title ("" when none).
        /// Scripts, styles and unknown tags are left out.
        /// </summary>
        public static string ShowHtml(RichTextBox box, string html)
        {
            RtfWriter rtf = new RtfWriter(box.Font);
            string title = "";
            int bold = 0, italic = 0, link = 0, heading = 0;
            bool skip = false, inTitle = false, pre = false;
            Stack<int> lists = new Stack<int>();
            foreach (string part in Regex.Split(html, "(<[^>]*>)"))
            {
                Match tag = Regex.Match(part, @"^<(/?)([a-zA-Z0-9]+)");
                if (!tag.Success)
                {
                    string text = WebUtility.HtmlDecode(pre ? part : Regex.Replace(part, @"\s+", " "));
                    if (inTitle)
                    {
                        title += text.Trim();
                    }
                    else if (!skip)
                    {
                        float size = heading > 0 ? box.Font.Size + 2 * (4 - Math.Min(heading, 3)) : box.Font.Size;
                        rtf.Text(pre ? text : (rtf.AtLineStart ? text.TrimStart() : text), size, bold > 0 || heading > 0, italic > 0, link > 0, pre);
                    }
                    continue;
                }
                int step = tag.Groups[1].Value.Length > 0 ? -1 : 1;
                string name = tag.Groups[2].Value.ToLower();
                switch (name)
                {
                    case "b": case "strong": bold += step; break;
                    case "i": case "em": italic += step; break;
                    case "a": link += step; break;
                    case "title": inTitle = step > 0; break;
                    case "script": case "style": case "head": skip = step > 0; break;
                    case "pre": pre = step > 0; rtf.EndLines(1); break;
                    case "h1": case "h2": case "h3": case "h4": case "h5": case "h6":
                        heading = step > 0 ? name[1] - '0' : 0;
                        rtf.EndLines(2);
                        break;
                    case "br": rtf.EndLines(rtf.AtLineStart ? 2 : 1); break;
                    case "p": case "div": case "table": rtf.EndLines(2); break;
                    case "tr": case "hr": rtf.EndLines(1); break;
                    case "td": case "th": if (step > 0) rtf.Text("  ", box.Font.Size, false, false, false, false); break;
                    case "ul": case "ol":
                        if (step > 0) lists.Push(name == "ol" ? 1 : 0);
                        else if (lists.Count > 0) lists.Pop();
                        rtf.EndLines(1);
                        break;
                    case "li":
                        if (step > 0)
                        {
                            rtf.EndLines(1);
                            int number = lists.Count > 0 ? lists.Pop() : 0;
                            rtf.Text(new string(' ', 4 * lists.Count) + (number > 0 ? number + ". " : "\u2022 "), box.Font.Size, false, false, false, false);
                            lists.Push(number > 0 ? number + 1 : 0);
                        }
                        break;
                }
            }
            box.Rtf = rtf.ToString();
            return title;
        }

        /// <summary>
        /// Builds the rich text: runs of text in a size and style, and line ends.
        /// </summary>
        private class RtfWriter
        {
            private StringBuilder m_rtf = new StringBuilder();
            private int m_lineEnds = -1;

            public RtfWriter(Font font)
            {
                m_rtf.Append(@"{\rtf1\ansi\deff0{\fonttbl{\f0 " + font.FontFamily.Name + @";}{\f1 " + FontFamily.GenericMonospace.Name + @";}}{\colortbl;\red0\green0\blue255;}");
            }

            /// <summary>
            /// True before the first text and after a line end.
            /// </summary>
            public bool AtLineStart
            {
                get { return m_lineEnds != 0; }
            }

            public void Text(string text, float size, bool bold, bool italic, bool link, bool monospace)
            {
                if (text.Length == 0)
                {
                    return;
                }
                m_rtf.Append("{" + (monospace ? @"\f1" : @"\f0") + @"\fs" + (int)(size * 2) + (bold ? @"\b" : "") + (italic ? @"\i" : "") + (link ? @"\ul\cf1" : "") + " ");
                foreach (char c in text)
                {
                    if (c == '\\' || c == '{' || c == '}')
                    {
                        m_rtf.Append('\\').Append(c);
                    }
                    else if (c == '\n')
                    {
                        m_rtf.Append(@"\par ");
                    }
                    else if (c > 127)
                    {
                        m_rtf.Append(@"\u" + (int)c + "?");
                    }
                    else
                    {
                        m_rtf.Append(c);
                    }
                }
                m_rtf.Append("}");
                m_lineEnds = text.EndsWith("\n") ? 1 : 0;
            }

            /// <summary>
            /// Ends the current line and leaves lines - 1 empty lines, counting the line ends
            /// already written; nothing before the first text.
            /// </summary>
            public void EndLines(int lines)
            {
                while (m_lineEnds >= 0 && m_lineEnds < lines)
                {
                    m_rtf.Append(@"\par ");
                    m_lineEnds++;
                }
            }

            public override string ToString()
            {
                return m_rtf + "}";
            }
        }

        /// <summary>
        /// Remembers "do not show again" in the ini before the window goes.
        /// </summary>
        private void HtmlDisplay_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (checkDoNotShow.Checked)
            {
                IniReader ini = Singleton.s_singleton.GetMainForm().m_scenarioBuilderIni;
                ini.SetValue(m_iniKey, "1");
                ini.Write();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
