// Stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel): cells, ranges and their formats, kept
// in memory (see Application.cs).
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A block of cells on a sheet, from (m_r1, m_c1) to (m_r2, m_c2), counted from 1.</summary>
    public class Range
    {
        internal readonly Worksheet m_sheet;
        internal readonly int m_r1, m_c1, m_r2, m_c2;
        private readonly bool m_isKolommen;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, bool isKolommen = false)
        {
            // Out-of-sheet cells throw ArgumentOutOfRangeException in this stub, unlike the Excel
            // interop, which raises a COMException.
            if (r1 < 1 || c1 < 1 || r2 > Worksheet.MaxRij || c2 > Worksheet.MaxKolom)
            {
                throw new ArgumentOutOfRangeException(null, "Cel valt buiten het werkblad.");
            }
            m_sheet = sheet;
            m_r1 = r1; m_c1 = c1; m_r2 = r2; m_c2 = c2;
            m_isKolommen = isKolommen;
        }

        /// <summary>Cells[row, column], counted from this range's first cell; or Range[cell1, cell2], the block spanning
        /// both ranges. Setting gives the cell that value.</summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get => Blok(RowIndex, ColumnIndex);
            set => Blok(RowIndex, ColumnIndex).Value2 = value;
        }

        private Range Blok(object a, object b)
        {
            if (a is Range van)
            {
                var tot = (Range)b;
                return new Range(m_sheet, Math.Min(van.m_r1, tot.m_r1), Math.Min(van.m_c1, tot.m_c1), Math.Max(van.m_r2, tot.m_r2), Math.Max(van.m_c2, tot.m_c2));
            }
            int rij = m_r1 + Convert.ToInt32(a) - 1, kolom = m_c1 + Convert.ToInt32(b) - 1;
            return new Range(m_sheet, rij, kolom, rij, kolom);
        }

        /// <summary>The value of the first cell; null or "" empties it.</summary>
        public object Value2
        {
            // For a range of several cells this stub gives only the first cell's value, unlike
            // Excel, which gives a two-dimensional array of all the cells.
            get => m_sheet.m_waarden.TryGetValue((m_r1, m_c1), out var waarde) ? waarde : null;
            set
            {
                // Only the first cell is set or emptied here, unlike Excel, where setting Value2
                // on a range gives every cell in it that value.
                if (value == null || value as string == string.Empty) m_sheet.m_waarden.Remove((m_r1, m_c1));
                else m_sheet.m_waarden[(m_r1, m_c1)] = value;
            }
        }

        /// <summary>The first cell's value as shown ("" when empty).</summary>
        public object Text => Convert.ToString(Value2);

        public Range EntireRow => new Range(m_sheet, m_r1, 1, m_r2, Worksheet.MaxKolom);
        public Range EntireColumn => new Range(m_sheet, 1, m_c1, Worksheet.MaxRij, m_c2);
        public Range Columns => new Range(m_sheet, m_r1, m_c1, m_r2, m_c2, true);
        /// <summary>The number of columns (of Columns) or of cells.</summary>
        public int Count => m_isKolommen ? m_c2 - m_c1 + 1 : (m_r2 - m_r1 + 1) * (m_c2 - m_c1 + 1);

        public object RowHeight { get => Get(nameof(RowHeight), 12.75); set => Set(nameof(RowHeight), value); }
        public object ColumnWidth { get => Get(nameof(ColumnWidth), 8.43); set => Set(nameof(ColumnWidth), value); }
        public object HorizontalAlignment { set => Set(nameof(HorizontalAlignment), value); }
        public Font Font => new Font(this);
        public Borders Borders => new Borders(this);

        /// <summary>Sets each column's width to its longest text in this range, plus one.</summary>
        public object AutoFit()
        {
            var kolommen = m_sheet.m_waarden.Where(w => w.Key.Rij >= m_r1 && w.Key.Rij <= m_r2 && w.Key.Kolom >= m_c1 && w.Key.Kolom <= m_c2)
                .GroupBy(w => w.Key.Kolom).ToList();
            foreach (var kolom in kolommen)
            {
                new Range(m_sheet, 1, kolom.Key, Worksheet.MaxRij, kolom.Key).ColumnWidth = kolom.Max(w => Convert.ToString(w.Value).Length) + 1.0;
            }
            return true;
        }

        /// <summary>
        /// Nothing is selected in this stub; Excel makes the range the selection.
        /// </summary>
        public object Select() => true;

        public Comment Comment => m_sheet.m_comments.TryGetValue((m_r1, m_c1), out var comment) ? comment : null;

        public Comment AddComment(object Text)
        {
            var comment = new Comment();
            comment.Text(Text, 1, true);
            m_sheet.m_comments[(m_r1, m_c1)] = comment;
            return comment;
        }

        /// <summary>The A1 address, e.g. "A1:N20"; a part is absolute ("$A$1") when its argument is true.</summary>
        public string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
        {
            // An argument left out counts as relative here, unlike Excel, where RowAbsolute and
            // ColumnAbsolute default to true and give "$A$1".
            string rij = RowAbsolute is true ? "$" : "", kolom = ColumnAbsolute is true ? "$" : "";
            string Cel(int r, int c)
            {
                string letters = "";
                for (; c > 0; c = (c - 1) / 26) letters = (char)('A' + (c - 1) % 26) + letters;
                return kolom + letters + rij + r;
            }
            return m_r1 == m_r2 && m_c1 == m_c2 ? Cel(m_r1, m_c1) : Cel(m_r1, m_c1) + ":" + Cel(m_r2, m_c2);
        }

        private object Get(string naam, object standaard)
        {
            for (int i = m_sheet.m_formats.Count - 1; i >= 0; i--)
            {
                var f = m_sheet.m_formats[i];
                if (f.Naam == naam && f.Range.m_r1 <= m_r1 && m_r1 <= f.Range.m_r2 && f.Range.m_c1 <= m_c1 && m_c1 <= f.Range.m_c2) return f.Waarde;
            }
            return standaard;
        }

        internal void Set(string naam, object waarde) => m_sheet.m_formats.Add((this, naam, waarde));
    }

    public class Font
    {
        private readonly Range m_range;
        internal Font(Range range) { m_range = range; }

        public object Name { set => Set(value); }
        public object Size { set => Set(value); }
        public object Bold { set => Set(value); }
        public object Italic { set => Set(value); }
        public object Color { set => Set(value); }

        private void Set(object waarde, [CallerMemberName] string naam = null) => m_range.Set("Font." + naam, waarde);
    }

    public class Borders
    {
        private readonly Range m_range;
        internal Borders(Range range) { m_range = range; }
        public Border this[XlBordersIndex Index] => new Border(m_range, Index);
    }

    public class Border
    {
        private readonly Range m_range;
        private readonly XlBordersIndex m_index;
        internal Border(Range range, XlBordersIndex index) { m_range = range; m_index = index; }

        public object Color { set => m_range.Set(m_index + ".Color", value); }
        public object LineStyle { set => m_range.Set(m_index + ".LineStyle", value); }
    }

    public class Comment
    {
        private string m_tekst = "";
        public Shape Shape { get; } = new Shape();

        /// <summary>Puts <paramref name="Text"/> at position <paramref name="Start"/> (from 1), replacing the rest when
        /// <paramref name="Overwrite"/> is true, else inserting it; gives the whole text.</summary>
        public string Text(object Text, object Start, object Overwrite)
        {
            if (Text is string tekst)
            {
                int i = Math.Min(Math.Max(Start is int start ? start : 1, 1) - 1, m_tekst.Length);
                m_tekst = m_tekst.Substring(0, i) + tekst + (Overwrite is true ? "" : m_tekst.Substring(i));
            }
            return m_tekst;
        }
    }

    public class Shape
    {
        public float Height { get; set; }
    }
}
