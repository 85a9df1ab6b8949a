// Stand-in for the ComponentOne WPF report library (C1.WPF.FlexReport, C1.WPF.FlexViewer,
// C1.WPF.Document), which no registry serves. It holds the members SJReport uses: a report is
// loaded by name from a plain XML layout (<Reports><Report Name PaperSize Orientation>
// with TextField, ImageField and FlexChartField elements; Count="n" adds the fields Name01..Namen),
// keeps what the program sets (texts, pictures, chart axes, data rows), writes its texts, a line
// for each chart, to a PDF file on Export, and prints them through WPF.
// A Windows install with the real library replaces this assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using C1.WPF.Document;
using C1.WPF.Document.Export;

namespace C1.WPF.FlexReport
{
    public enum OrientationEnum { Portrait, Landscape }
    public enum BusyStateEnum { Ready = 0 }

    public class Font
    {
        public string Name { get; set; } = "Segoe UI";
    }

    public abstract class Field
    {
        internal C1FlexReport Owner;
        public string Name { get; internal set; }
        public bool Visible { get { return m_visible; } set { m_visible = value; Changed(); } }
        public double Width { get; set; }
        public double Height { get; set; }
        private bool m_visible = true;
        internal void Changed() { if (Owner != null) Owner.OnChanged(); }
        internal abstract string Line();
    }

    public class TextField : Field
    {
        private string m_text = "";
        public Font Font { get; } = new Font();
        public string Text { get { return m_text; } set { m_text = value ?? ""; Changed(); } }
        internal override string Line() { return m_text; }
    }

    public class ImageField : Field
    {
        private object m_picture;
        /// <summary>A file path or the image bytes.</summary>
        public object Picture { get { return m_picture; } set { m_picture = value; Changed(); } }
        internal override string Line() { return m_picture is string ? (string)m_picture : ""; }
    }

    public class ChartAxis
    {
        public string Format { get; set; }
        public double MajorUnit { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public string Title { get; set; }
    }

    public class ChartHeader
    {
        public object Content { get; set; }
    }

    public class FlexChartField : Field
    {
        public ChartAxis AxisX { get; } = new ChartAxis();
        public ChartAxis AxisY { get; } = new ChartAxis();
        public ChartHeader Header { get; } = new ChartHeader();
        /// <summary>The data source the chart draws.</summary>
        public string DataSource { get; internal set; }
        /// <summary>One line: its name, the records of its data source and the axes' value range.</summary>
        internal override string Line()
        {
            return Name + " " + Convert.ToString(Header.Content, CultureInfo.InvariantCulture) + ": " + Owner.Records(DataSource)
                + " records, [" + AxisX.Min + " .. " + AxisX.Max + "] x [" + AxisY.Min + " .. " + AxisY.Max + "]";
        }
    }

    public class FieldCollection : IEnumerable<Field>
    {
        private readonly List<Field> m_list = new List<Field>();
        internal void Add(Field field) { m_list.Add(field); }
        /// <summary>The field of that name, or null.</summary>
        public Field this[string name] { get { return m_list.FirstOrDefault(f => f.Name == name); } }
        public IEnumerator<Field> GetEnumerator() { return m_list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
    }

    public class DataSource
    {
        internal C1FlexReport Owner;
        private object m_recordset;
        /// <summary>The rows: any enumerable of objects, whose public properties are the columns.</summary>
        public object Recordset { get { return m_recordset; } set { m_recordset = value; if (Owner != null) Owner.OnChanged(); } }
    }

    public class ReportLayout
    {
        public PageMediaSizeName PaperSize { get; set; } = PageMediaSizeName.ISOA4;
        public OrientationEnum Orientation { get; set; }
    }

    public class C1FlexReport
    {
        private readonly Dictionary<string, DataSource> m_sources = new Dictionary<string, DataSource>();

        public string ReportName { get; private set; }
        public FieldCollection Fields { get; private set; } = new FieldCollection();
        public ReportLayout Layout { get; private set; } = new ReportLayout();
        public string DataSourceName { get; set; }
        /// <summary>The pages Print and Export produce from the report's lines.</summary>
        public int PageCount { get { return (Lines().Count + PdfFilter.LINES_PAGE - 1) / PdfFilter.LINES_PAGE; } }
        public BusyStateEnum BusyState { get { return BusyStateEnum.Ready; } }

        internal event EventHandler Changed;
        internal void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

        /// <summary>The data source named by DataSourceName.</summary>
        public DataSource DataSource
        {
            get
            {
                string name = DataSourceName ?? "";
                DataSource source;
                if (!m_sources.TryGetValue(name, out source)) m_sources[name] = source = new DataSource { Owner = this };
                return source;
            }
        }

        /// <summary>Loads the report of that name from a layout stream.</summary>
        public void Load(Stream stream, string reportName)
        {
            XElement report = XDocument.Load(stream).Root.Elements("Report").FirstOrDefault(r => (string)r.Attribute("Name") == reportName);
            if (report == null) throw new ArgumentException("No report named " + reportName, nameof(reportName));

            ReportName = reportName;
            Fields = new FieldCollection();
            m_sources.Clear();
            Layout = new ReportLayout
            {
                PaperSize = (PageMediaSizeName)Enum.Parse(typeof(PageMediaSizeName), (string)report.Attribute("PaperSize") ?? "ISOA4"),
                Orientation = (OrientationEnum)Enum.Parse(typeof(OrientationEnum), (string)report.Attribute("Orientation") ?? "Portrait"),
            };
            foreach (XElement e in report.Elements())
            {
                int count = (int?)e.Attribute("Count") ?? 0;
                string name = (string)e.Attribute("Name");
                for (int i = count == 0 ? 0 : 1; i <= count; i++)
                {
                    Field field = e.Name == "TextField" ? new TextField() : e.Name == "ImageField" ? (Field)new ImageField()
                                : new FlexChartField { DataSource = (string)e.Attribute("DataSource") };
                    field.Name = count == 0 ? name : name + i.ToString("00");
                    field.Width = (double?)e.Attribute("Width") ?? 0;
                    field.Height = (double?)e.Attribute("Height") ?? 0;
                    field.Visible = (bool?)e.Attribute("Visible") ?? true;
                    field.Owner = this;
                    Fields.Add(field);
                }
            }
            OnChanged();
        }

        /// <summary>Nothing to lay out ahead: the pages follow the lines (PageCount).</summary>
        public void Render() { }

        /// <summary>The rows of the named data source.</summary>
        internal int Records(string name)
        {
            DataSource source;
            return name != null && m_sources.TryGetValue(name, out source) && source.Recordset is IEnumerable ? ((IEnumerable)source.Recordset).Cast<object>().Count() : 0;
        }

        /// <summary>The report's visible texts, one line a field.</summary>
        public List<string> Lines()
        {
            var lines = new List<string> { ReportName ?? "" };
            foreach (Field f in Fields)
            {
                if (!f.Visible) continue;
                string text = f.Line();
                if (text.Length > 0) lines.Add(text);
            }
            return lines;
        }

        public void RenderToFilter(PdfFilter filter)
        {
            // Render does nothing in this stub, unlike the library, whose Render lays out the
            // report's pages. The PDF here holds only the visible field texts, one line each.
            Render();
            filter.Write(Lines());
        }

        public void Export(PdfFilter filter)
        {
            // Only text lines are exported here: a chart becomes one summary line and an image
            // becomes its path or nothing. The library exports the laid-out report with its
            // pictures and charts drawn.
            filter.Write(Lines());
        }

        /// <summary>Prints the report's texts to the options' print queue.</summary>
        public void Print(C1PrintOptions options)
        {
            var doc = new FixedDocument();
            List<string> lines = Lines();
            int from = options.OutputRange == null ? 1 : options.OutputRange.From, page = 0;
            for (int i = 0; i < lines.Count; i += PdfFilter.LINES_PAGE)
            {
                if (++page < from || (options.OutputRange != null && page > options.OutputRange.To)) continue;
                var panel = new StackPanel { Margin = new Thickness(48) };
                foreach (string line in lines.Skip(i).Take(PdfFilter.LINES_PAGE)) panel.Children.Add(new TextBlock { Text = line });
                // Each page is A4 portrait in device-independent units (793.7 x 1122.5 at 96 per
                // inch), whatever Layout holds, whereas the library prints pages in the report's
                // own paper size and orientation.
                var content = new FixedPage { Width = 793.7, Height = 1122.5 };
                content.Children.Add(panel);
                doc.Pages.Add(new PageContent { Child = content });
            }
            PrintQueue queue = options.PrintQueue ?? LocalPrintServer.GetDefaultPrintQueue();
            PrintQueue.CreateXpsDocumentWriter(queue).Write(doc, options.PrintTicket ?? queue.DefaultPrintTicket);
        }
    }
}

namespace C1.WPF.FlexViewer
{
    using C1.WPF.FlexReport;

    public enum FlexViewerZoomMode { Custom = 0, PageWidth = 1, WholePage = 2, PageHeight = 3 }

    /// <summary>Shows the report's texts, scaled by ZoomFactor.</summary>
    public class C1FlexViewerPane : ContentControl, INotifyPropertyChanged
    {
        private object m_source;
        private double m_zoom = 1.0;
        private FlexViewerZoomMode m_mode = FlexViewerZoomMode.Custom;
        private readonly TextBlock m_text = new TextBlock { Margin = new Thickness(24) };
        private bool m_pending;

        public event PropertyChangedEventHandler PropertyChanged;

        public C1FlexViewerPane()
        {
            Content = new ScrollViewer { Content = m_text, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, Background = Brushes.White };
        }

        public object DocumentSource
        {
            get { return m_source; }
            set
            {
                var old = m_source as C1FlexReport;
                if (old != null) old.Changed -= Report_Changed;
                m_source = value;
                var report = value as C1FlexReport;
                if (report != null) report.Changed += Report_Changed;
                Show();
            }
        }

        public double ZoomFactor
        {
            get { return m_zoom; }
            set { if (value <= 0 || value == m_zoom) return; m_zoom = value; m_text.LayoutTransform = new ScaleTransform(value, value); Raise("ZoomFactor"); }
        }

        public FlexViewerZoomMode ZoomMode
        {
            get { return m_mode; }
            set { if (value == m_mode) return; m_mode = value; Raise("ZoomMode"); }
        }

        private void Raise(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>A rebuild sets hundreds of fields; the text is shown once, after them.</summary>
        private void Report_Changed(object sender, EventArgs e)
        {
            if (m_pending) return;
            m_pending = true;
            Dispatcher.BeginInvoke(new Action(Show));
        }

        private void Show()
        {
            m_pending = false;
            var report = m_source as C1FlexReport;
            m_text.Text = report == null ? "" : string.Join("\n", report.Lines().Take(400));
        }
    }
}

namespace C1.WPF.Document
{
    public class OutputRange
    {
        public OutputRange(int from, int to) { From = from; To = to; }
        public int From { get; }
        public int To { get; }
    }

    public class C1PrintOptions
    {
        public string PrintJobName { get; set; }
        public PrintQueue PrintQueue { get; set; }
        public PrintTicket PrintTicket { get; set; }
        public OutputRange OutputRange { get; set; }
    }
}

namespace C1.WPF.Document.Export
{
    /// <summary>Writes lines of text as a plain PDF file (Helvetica; characters outside Latin-1 as '?').</summary>
    public class PdfFilter
    {
        internal const int LINES_PAGE = 60;

        public string FileName { get; set; }

        internal void Write(List<string> lines)
        {
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            var kids = new List<string>();
            for (int i = 0; i == 0 || i < lines.Count; i += LINES_PAGE)
            {
                var text = new StringBuilder("BT /F1 9 Tf 40 800 Td 12 TL\n");
                foreach (string line in lines.Skip(i).Take(LINES_PAGE)) text.Append('(').Append(Escape(line)).Append(") '\n");
                text.Append("ET");
                objects.Add("<< /Length " + Latin1.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objects.Count + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";

            using (var stream = new FileStream(FileName, FileMode.Create, FileAccess.Write))
            {
                var offsets = new List<long>();
                Put(stream, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(stream.Position);
                    Put(stream, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = stream.Position;
                var table = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets) table.Append(offset.ToString("0000000000")).Append(" 00000 n \n");
                table.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                Put(stream, table.ToString());
            }
        }

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private static void Put(Stream stream, string text)
        {
            byte[] bytes = Latin1.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string Escape(string line)
        {
            var sb = new StringBuilder();
            // Characters above 255 are written as '?', so Japanese or Russian texts come out as
            // question marks, unlike the library's PDF export, which writes such text with the
            // fonts it needs.
            foreach (char c in line) sb.Append(c == '(' || c == ')' || c == '\\' ? "\\" + c : c > 255 ? "?" : c.ToString());
            return sb.ToString();
        }
    }
}
