using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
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
            string title = ShowHtml(richTextHelp, File.ReadAllText(file));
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
            box.Clear();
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
                    else if (!skip && text.Length > 0)
                    {
                        if (!pre && (box.TextLength == 0 || box.Text.EndsWith("\n")))
                        {
                            text = text.TrimStart();
                        }
                        FontStyle style = (bold > 0 || heading > 0 ? FontStyle.Bold : FontStyle.Regular)
                            | (italic > 0 ? FontStyle.Italic : FontStyle.Regular) | (link > 0 ? FontStyle.Underline : FontStyle.Regular);
                        float size = heading > 0 ? box.Font.Size + 2 * (4 - Math.Min(heading, 3)) : box.Font.Size;
                        Append(box, text, new Font(pre ? FontFamily.GenericMonospace : box.Font.FontFamily, size, style), link > 0 ? Color.Blue : box.ForeColor);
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
                    case "pre": pre = step > 0; NewLine(box, 1); break;
                    case "h1": case "h2": case "h3": case "h4": case "h5": case "h6":
                        heading = step > 0 ? name[1] - '0' : 0;
                        NewLine(box, 2);
                        break;
                    case "br": Append(box, "\n", box.Font, box.ForeColor); break;
                    case "p": case "div": case "table": NewLine(box, 2); break;
                    case "tr": case "hr": NewLine(box, 1); break;
                    case "td": case "th": if (step > 0) Append(box, "  ", box.Font, box.ForeColor); break;
                    case "ul": case "ol":
                        if (step > 0) lists.Push(name == "ol" ? 1 : 0);
                        else if (lists.Count > 0) lists.Pop();
                        NewLine(box, 1);
                        break;
                    case "li":
                        if (step > 0)
                        {
                            NewLine(box, 1);
                            int number = lists.Count > 0 ? lists.Pop() : 0;
                            Append(box, new string(' ', 4 * Math.Max(lists.Count, 0)) + (number > 0 ? number + ". " : "\u2022 "), box.Font, box.ForeColor);
                            lists.Push(number > 0 ? number + 1 : 0);
                        }
                        break;
                }
            }
            box.Select(0, 0);
            return title;
        }

        /// <summary>
        /// Ends the current line and leaves lines - 1 empty lines, counting those already there.
        /// </summary>
        private static void NewLine(RichTextBox box, int lines)
        {
            if (box.TextLength == 0)
            {
                return;
            }
            string text = box.Text;
            int have = text.Length - text.TrimEnd('\n').Length;
            if (have < lines)
            {
                Append(box, new string('\n', lines - have), box.Font, box.ForeColor);
            }
        }

        private static void Append(RichTextBox box, string text, Font font, Color color)
        {
            int start = box.TextLength;
            box.AppendText(text);
            box.Select(start, box.TextLength - start);
            box.SelectionFont = font;
            box.SelectionColor = color;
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
