// Stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program that can't be
// had here, so workbooks, sheets and cells are kept in memory, with only the members Tasks.TaskOpstellenExcelRap uses.
// Workbook.SaveAs writes the cell values as tab-separated UTF-8 text to the named file, whatever its extension:
// per sheet, in sheet order, a line "[<sheet name>]", then one line per row from row 1 to the last row with a
// value, holding the cells from column 1 to the last filled cell of that row (Range.Text), separated by tabs; tabs
// and line breaks inside a value become spaces. Formatting, comments and print settings stay in memory only.
// Indexers give `dynamic`, as embedded interop types do, so a caller needs a reference to Microsoft.CSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCommentDisplayMode { xlCommentIndicatorOnly }
    public enum XlSheetType { xlWorksheet }
    public enum XlSaveAsAccessMode { xlExclusive }
    public enum XlReferenceStyle { xlA1 }
    public enum XlHAlign { xlHAlignLeft }
    public enum XlBordersIndex { xlEdgeTop }
    public enum XlLineStyle { xlContinuous, xlDouble }

    /// <summary>The Excel program; each instance holds its own workbooks in memory.</summary>
    public class Application
    {
        public string Version => "0 (stand-in)";
        public Workbooks Workbooks { get; } = new Workbooks();
        public XlCommentDisplayMode DisplayCommentIndicator { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public Window ActiveWindow { get; } = new Window();
        public bool Visible { get; set; }
        public bool UserControl { get; set; }
        /// <summary>Nothing to end: the workbooks are only in memory.</summary>
        public void Quit() { }
    }

    public class ApplicationClass : Application { }

    public class Window
    {
        public bool FreezePanes { get; set; }
    }

    public class Workbooks
    {
        public Workbook Add(object Template) => new Workbook();
    }

    public class Workbook
    {
        public Sheets Worksheets { get; }

        /// <summary>A new workbook has one empty sheet.</summary>
        public Workbook()
        {
            Worksheets = new Sheets();
            Worksheets.Add(null, null, null, XlSheetType.xlWorksheet);
        }

        /// <summary>Writes the sheets as text (see the top of this file); an existing file is overwritten.</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            var tekst = new StringBuilder();
            foreach (var sheet in Worksheets.m_sheets)
            {
                sheet.WriteText(tekst);
            }
            File.WriteAllText((string)Filename, tekst.ToString());
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> m_sheets = new List<Worksheet>();
        internal Worksheet m_active;
        private int m_aantalGemaakt;

        public int Count => m_sheets.Count;

        /// <summary>A sheet by its number (from 1).</summary>
        public dynamic this[object Index] => m_sheets[Convert.ToInt32(Index) - 1];

        /// <summary>Adds a sheet before <paramref name="Before"/>, or else before the active sheet; the new sheet
        /// becomes the active one.</summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            var sheet = new Worksheet(this, "Sheet" + ++m_aantalGemaakt);
            int index = Before is Worksheet voor ? m_sheets.IndexOf(voor) : Math.Max(0, m_sheets.IndexOf(m_active));
            m_sheets.Insert(index, sheet);
            m_active = sheet;
            return sheet;
        }
    }

    public class Worksheet
    {
        internal const int MaxRij = 1048576, MaxKolom = 16384;
        internal readonly Sheets m_sheets;
        internal readonly Dictionary<(int Rij, int Kolom), object> m_waarden = new Dictionary<(int, int), object>();
        internal readonly Dictionary<(int Rij, int Kolom), Comment> m_comments = new Dictionary<(int, int), Comment>();
        /// <summary>Formats in the order they were set: the last one whose range holds a cell applies to it.</summary>
        internal readonly List<(Range Range, string Naam, object Waarde)> m_formats = new List<(Range, string, object)>();

        internal Worksheet(Sheets sheets, string name)
        {
            m_sheets = sheets;
            Name = name;
        }

        public string Name { get; set; }
        public Range Cells => new Range(this, 1, 1, MaxRij, MaxKolom);
        /// <summary>Range[cell1, cell2]: the indexer of Range.</summary>
        public Range Range => Cells;
        public PageSetup PageSetup { get; } = new PageSetup();

        /// <summary>The block from the first to the last cell holding a value (A1 on an empty sheet).</summary>
        public Range UsedRange => m_waarden.Count == 0 ? new Range(this, 1, 1, 1, 1)
            : new Range(this, m_waarden.Keys.Min(k => k.Rij), m_waarden.Keys.Min(k => k.Kolom), m_waarden.Keys.Max(k => k.Rij), m_waarden.Keys.Max(k => k.Kolom));

        public void Delete()
        {
            m_sheets.m_sheets.Remove(this);
            if (m_sheets.m_active == this)
            {
                m_sheets.m_active = m_sheets.m_sheets.FirstOrDefault();
            }
        }

        public object Select(object Replace)
        {
            m_sheets.m_active = this;
            return true;
        }

        internal void WriteText(StringBuilder tekst)
        {
            tekst.AppendLine("[" + Name + "]");
            int rijen = m_waarden.Count == 0 ? 0 : m_waarden.Keys.Max(k => k.Rij);
            for (int rij = 1; rij <= rijen; rij++)
            {
                int kolommen = m_waarden.Keys.Where(k => k.Rij == rij).Select(k => k.Kolom).DefaultIfEmpty(0).Max();
                tekst.AppendLine(string.Join("\t", Enumerable.Range(1, kolommen).Select(kolom =>
                    ((string)new Range(this, rij, kolom, rij, kolom).Text).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' '))));
            }
        }
    }

    public class PageSetup
    {
        public object Zoom { get; set; }
        public string PrintArea { get; set; }
    }
}
