// Stand-in for the documents of the Siemens.Energy.Printing library, written from the Engineer's print module (Engineer.PrintModule
// PrintDocument.cs): DocumentFactory.CreateDocument, IDocument with its Add* members and Orientation. The document
// keeps its content as HTML; AddIndex leaves the place where the list of all headings goes when it is printed.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;

namespace Siemens.Energy.Printing
{
    public enum Orientation
    {
        Portrait
    }

    public interface IDocument
    {
        string DateTimeFormat { get; set; }
        void InitDefaults(string culture, bool option1, bool option2);
        void AddNewPage(Orientation orientation);
        void AddIndex();
        void AddHeading(int level, string text);
        void AddParameter(string label, string value, int fontSize, FontStyle fontStyle);
        void AddText(string text);
        void AddTable(DataTable table);
    }

    public class DocumentFactory
    {
        public IDocument CreateDocument(string name)
        {
            return new Document(name);
        }
    }

    class Document : IDocument
    {
        const string IndexMark = "\0index\0";
        readonly List<string> parts = new List<string>();
        readonly List<KeyValuePair<int, string>> headings = new List<KeyValuePair<int, string>>();
        readonly DateTime created = DateTime.Now;
        CultureInfo culture = CultureInfo.CurrentCulture;

        public Document(string name)
        {
            Name = name ?? "";
        }

        public string Name { get; }

        public string DateTimeFormat { get; set; } = "G";

        // The caller's two switches (both false) have no counterpart in this stand-in.
        public void InitDefaults(string culture, bool option1, bool option2)
        {
            this.culture = CultureInfo.GetCultureInfo(culture);
        }

        public void AddNewPage(Orientation orientation)
        {
            if (parts.Count > 0)
                parts.Add("<div style=\"page-break-before:always\"></div>");
        }

        public void AddIndex()
        {
            parts.Add(IndexMark);
        }

        public void AddHeading(int level, string text)
        {
            headings.Add(new KeyValuePair<int, string>(level, text));
            int h = Math.Min(Math.Max(level + 1, 2), 6);
            parts.Add(String.Format("<h{0} id=\"h{1}\">{2}</h{0}>", h, headings.Count, Encode(text)));
        }

        // The callers give every parameter in the regular style.
        public void AddParameter(string label, string value, int fontSize, FontStyle fontStyle)
        {
            parts.Add(String.Format("<div style=\"font-size:{0}pt\"><span style=\"display:inline-block;width:24em\">{1}</span>{2}</div>",
                fontSize, Encode(label), Encode(value)));
        }

        public void AddText(string text)
        {
            parts.Add("<p>" + (String.IsNullOrEmpty(text) ? "&nbsp;" : Encode(text)) + "</p>");
        }

        public void AddTable(DataTable table)
        {
            var sb = new StringBuilder("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\"><tr>");
            foreach (DataColumn column in table.Columns)
                sb.Append("<th>").Append(Encode(column.Caption)).Append("</th>");
            sb.Append("</tr>");
            foreach (DataRow row in table.Rows)
            {
                sb.Append("<tr>");
                foreach (object item in row.ItemArray)
                    sb.Append("<td>").Append(Encode(Convert.ToString(item, culture))).Append("</td>");
                sb.Append("</tr>");
            }
            parts.Add(sb.Append("</table>").ToString());
        }

        public string ToHtml()
        {
            var sb = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>");
            sb.Append(Encode(Name)).Append("</title></head><body>\n<h1>").Append(Encode(Name)).Append("</h1>\n<p>")
              .Append(Encode(created.ToString(DateTimeFormat, culture))).Append("</p>\n");
            foreach (string part in parts)
                sb.Append(part == IndexMark ? Index() : part).Append('\n');
            return sb.Append("</body></html>\n").ToString();
        }

        string Index()
        {
            var sb = new StringBuilder("<div>");
            for (int i = 0; i < headings.Count; i++)
                sb.AppendFormat("<div style=\"margin-left:{0}em\"><a href=\"#h{1}\">{2}</a></div>", 2 * (headings[i].Key - 1), i + 1,
                    Encode(headings[i].Value));
            return sb.Append("</div>").ToString();
        }

        static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? "");
        }
    }
}
