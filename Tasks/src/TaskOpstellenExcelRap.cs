/*
 * Builds an Excel workbook through COM interop that reports a cost-group tree, optionally with NCW
 * figures per cost item and with one column per reporting year for the budget, plus a second sheet
 * with general settings. Run stores the options and the year range, Validate checks that range,
 * and OnExecute first recalculates NCW and then calls ExportToExcel. ExportToExcel fixes every
 * column index in instance fields before writing, then walks the tree recursively:
 * WriteKostenGroepRij calls itself for subgroups and WriteKostenpostRij for items, and both end in
 * WriteTotalRow. One row counter, passed by ref, carries the current row through all writers. The
 * Excel objects live in fields so CleanUpCOMAll can save, quit and release them in a finally
 * block, even after a failure.
 */
using System;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using RnBCommon;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Tasks
{
    /// <summary>
    /// Deze taak zorgt voor het wegschrijven van de zgn. Excel-bestand met berekeningen
    /// </summary>
    public class TaskOpstellenExcelRap : TaskBase
    {
        /// <summary>
        /// Base font size; title, header and detail rows are sized relative to it (plus 2, plus 1,
        /// minus 1).
        /// </summary>
        private const int DEFAULTFONTSIZE = 9;
        /// <summary>
        /// Full target path. An existing file there is deleted when the export starts, and the
        /// workbook is saved to it in CleanUpCOMAll; when null or empty, Excel is left open and
        /// unsaved instead.
        /// </summary>
        private string m_legalFileName;
        

        /// <summary>
        /// Chooses which of the three cashflow amounts fills the budget cells and which explanation
        /// text appears in the budget header.
        /// </summary>
        private RnBCommon.enmPrijsPeiltype m_prijspeilTypeBegrotingsRap;
        /// <summary>
        /// With zowelNazJrAlsKalJr the NCW part gets two start and two end columns; otherwise one
        /// of each, filled according to this type.
        /// </summary>
        private RnBCommon.enmJaarTypeRapportage m_jaarTypeNCWrap;

        private bool m_includeNCWrap;
        private bool m_includeBegrotingRap;
        
        /// <summary>
        /// 1-based Excel column indexes computed in ExportToExcel before any cell is written; the
        /// writers rely on them and do no bounds checks of their own.
        /// </summary>
        private int m_iColstartJaar1;
        private int m_iColeindjaar1;
        /// <summary>
        /// Null unless both year types are reported; only in that mode are these columns read.
        /// </summary>
        private int? m_iColstartJaar2;
        private int? m_iColeindjaar2;

        /// <summary>
        /// NCW columns in left-to-right order, each the previous plus one, starting after the
        /// end-year column(s). Eerste/LaatsteKental span the whole NCW block,
        /// Eerste/LaatsteBegrotings one column per reporting year; when a part is excluded its
        /// fields stay 0.
        /// </summary>
        private int m_iColkostenPerKeer,
                        m_iColFrequentie,
                        m_iColSamenloop,
                        m_iColNCW,
                        m_iColNCWrel,
                        m_iColLaatsteKentalColumn,
                        m_iColEersteKentalColumn,
                        m_iColEersteBegrotingsColumn,
                        m_iColLaatsteBegrotingsColumn;

        /// <summary>
        /// Inclusive range of nazorg years in the budget report, set in Run only when the budget
        /// report is included.
        /// </summary>
        private int m_jaarBegrotingStart;
        private int m_jaarBegrotingEind;

        private const int IndexEersteDatumkolom = 6;
       
        /// <summary>
        /// Held in fields so CleanUpCOMAll can still reach them after an exception; each object is
        /// released separately.
        /// </summary>
        private Excel.Application m_excelApp = null;
        private Excel.Workbook m_excelBook = null;
        private Excel.Worksheet m_excelSheet = null;
        private Excel.Workbooks m_excelBooks = null;
        
        /// <summary>
        /// Root of the reported tree: its depth fixes the indent columns, and every row's column
        /// follows from its distance to this group.
        /// </summary>
        private ORMRAMING.EntityClasses.KostenGroepEntity m_rappKostengroep;

        public override string TaskDescription
        {
            get
            {
                return "Opstellen rapportage";
            }
        }

        public TaskOpstellenExcelRap(TaskThreadedRunCallbackDeleg callBackMethod, System.Windows.Threading.Dispatcher callingThreadDispatcher) :
            base(true, callBackMethod, callingThreadDispatcher)
        {
            
        }


        /// <summary>
        /// Requires begrotingsNazJaarStart and aantalJaar to have values when includeBegrotingRap
        /// is true, since .Value on a null nullable throws. Returns false when validation or the
        /// export fails.
        /// </summary>
        public bool Run(ORMRAMING.EntityClasses.KostenGroepEntity kostengroep, string file, string dir,
            bool includeNCWrap,
            bool includeBegrotingRap, int? begrotingsNazJaarStart, int? aantalJaar, 
            RnBCommon.enmPrijsPeiltype prijspeilTypeBegrotingsRap,
            RnBCommon.enmJaarTypeRapportage jaarTypeNCWrap)
        {
            m_legalFileName = Path.Combine(dir, RnBCommon.Common.GetLegalFilename(file));
            m_rappKostengroep = kostengroep;

            m_prijspeilTypeBegrotingsRap = prijspeilTypeBegrotingsRap;
            m_jaarTypeNCWrap = jaarTypeNCWrap;

            m_includeNCWrap = includeNCWrap;
            m_includeBegrotingRap = includeBegrotingRap;

            if (m_includeBegrotingRap)
            {
                m_jaarBegrotingStart = begrotingsNazJaarStart.Value;
                // Inclusive end year: start 5 with aantalJaar 30 gives 5 + 30 - 1 = 34, so years 5
                // through 34 are reported.
                m_jaarBegrotingEind = begrotingsNazJaarStart.Value + aantalJaar.Value - 1;
            }
            // Short-circuit: Execute runs only when Validate returns true.
            return Validate() && Execute();
        }

        /// <summary>
        /// Only the budget year range is checked; with the budget report off, validation always
        /// passes.
        /// </summary>
        protected override bool OnValidate(ref string errorTekst)
        {         
            var validated = true;

            if (m_includeBegrotingRap)
            {
                // The first failing check sets the message; the end-year check is reached only for
                // a start year inside the range.
                if (m_jaarBegrotingStart < 1 || m_jaarBegrotingStart > Common.ONEINDIGwaarde)
                {
                    errorTekst = string.Format("Het startjaar (nazorgjaar) dient te liggen tussen {0} en {1}.", 1, Common.ONEINDIGwaarde);
                    validated = false;
                    
                }
                else if (m_jaarBegrotingEind > Common.ONEINDIGwaarde)
                {
                    errorTekst = "Het startjaar plus het aantal rapportagejaren mag niet groter zijn dan " + Common.ONEINDIGwaarde + ".";
                    validated = false;
                }
            }           

            return validated;
        }



        /// <summary>
        /// Progress goes to 10 here, 20 once the layout is computed, 90 after writing and 100 on
        /// success.
        /// </summary>
        protected override bool OnExecute()
        {
            Progress(10);
            ExtraMessage("- Herberekenen NCW", (byte)TaskMsgType.Normal);

            // The NCW calculation runs before exporting, so the NCW texts and totals read from the
            // entities come from a fresh calculation.
            RecalcNCW();
           
            return ExportToExcel();
        }

        /// <summary>
        /// Runs a separate calculation task on the report root, with no callback and no dispatcher
        /// attached.
        /// </summary>
        private void RecalcNCW()
        {
            TaskBerekenenNCW taskberekennenncw = new TaskBerekenenNCW(true, null, null);
            taskberekennenncw.Run(m_rappKostengroep, true, true, null);
        }

        private bool ExportToExcel()
        {
            // The old file is removed first so SaveAs later writes to a free path without a
            // prompt.
            if (m_legalFileName != string.Empty && File.Exists(m_legalFileName))
            {
                File.Delete(m_legalFileName);
            }

            bool validated = false;
            // Placeholder until the sheet exists; set to 1 just before the first write.
            int currentRIJ = -999;
            Progress(20);

            // Columns 1 to iCol_ini - 1 hold the indented names of groups and items; after AutoFit
            // they are set to a fixed narrow width.
            int iCol_ini = m_rappKostengroep.GetSubChildrenDiepte() + 2; //+2 om zodoende 1 lege kolom te hebben tussen de kol. met de kostenposten en de rest

            // Example with iCol_ini 4 and one year type: start 6, end 7, kostenPerKeer 8,
            // Frequentie 9, Samenloop 10, NCW 11, NCWrel 12, leaving column 5 empty. With both
            // year types: start 6 and 7, end 8 and 9, then 10 to 14.
            if (m_includeNCWrap)
            {
                m_iColstartJaar1 = iCol_ini + 2;

                if (m_jaarTypeNCWrap == RnBCommon.enmJaarTypeRapportage.zowelNazJrAlsKalJr)
                {
                    m_iColstartJaar2 = m_iColstartJaar1 + 1;
                    m_iColeindjaar1 = m_iColstartJaar2.Value + 1;
                    m_iColeindjaar2 = m_iColeindjaar1 + 1;
                    m_iColkostenPerKeer = m_iColeindjaar2.Value + 1;
                }
                else
                {
                    m_iColstartJaar2 = null;
                    m_iColeindjaar1 = m_iColstartJaar1 + 1;
                    m_iColeindjaar2 = null;
                    m_iColkostenPerKeer = m_iColeindjaar1 + 1;

                }

                m_iColFrequentie = m_iColkostenPerKeer + 1;
                m_iColSamenloop = m_iColFrequentie + 1;
                m_iColNCW = m_iColSamenloop + 1;
                m_iColNCWrel = m_iColNCW + 1;

                m_iColEersteKentalColumn = m_iColstartJaar1;
                m_iColLaatsteKentalColumn = m_iColNCWrel;
            }

            if (m_includeBegrotingRap)
            {
                if (m_includeNCWrap)
                {
                    // One empty column separates the NCW block from the budget block: with NCWrel
                    // in column 12 the first budget column is 14.
                    m_iColEersteBegrotingsColumn = m_iColLaatsteKentalColumn + 2;
                }
                else
                {
                    // Without the NCW part the budget block starts right after the blank column at
                    // iCol_ini.
                    m_iColEersteBegrotingsColumn = iCol_ini + 1;
                }
                // One column per year: start 3 and end 12 with the first column at 14 give columns
                // 14 to 23.
                m_iColLaatsteBegrotingsColumn = m_iColEersteBegrotingsColumn + m_jaarBegrotingEind - m_jaarBegrotingStart;
            }



            try
            {
                ExtraMessage("- laden Excel", (byte)TaskMsgType.Normal);
                // Starts a new Excel instance; from here on any failure is caught below and
                // CleanUpCOMAll still runs.
                m_excelApp = new Excel.ApplicationClass();

                ExtraMessage("- Excel geladen, versie: {0}", (byte)TaskMsgType.Normal, m_excelApp.Version);

                m_excelBook = null;
                m_excelSheet = null;
                m_excelBooks = null;

                // The Workbooks collection gets its own field so it can be released explicitly.
                m_excelBooks = m_excelApp.Workbooks;
                m_excelBook = m_excelBooks.Add(Missing.Value);
                m_excelApp.DisplayCommentIndicator = Excel.XlCommentDisplayMode.xlCommentIndicatorOnly;
                // Suppresses Excel prompts, such as the confirmation that deleting a sheet would
                // otherwise ask for.
                m_excelApp.DisplayAlerts = false;

                // Without Before or After, Excel inserts the new sheet before the active one, so
                // it becomes the first sheet; the loop below keeps deleting sheet 2 until only
                // this one remains.
                m_excelSheet = (Microsoft.Office.Interop.Excel.Worksheet)m_excelBook.Worksheets.Add(Missing.Value, Missing.Value, Missing.Value, Microsoft.Office.Interop.Excel.XlSheetType.xlWorksheet);
                
                //change the name of workbook's active sheet
                m_excelSheet.Name = "Rapportage berekeningen";                

                // verwijder alle, op 1 na, overige blad(en)
                while (m_excelBook.Worksheets.Count > 1)
                {
                    ((Microsoft.Office.Interop.Excel.Worksheet)m_excelBook.Worksheets[2]).Delete();
                }

                // zet standaard fontnaam/grootte
                m_excelSheet.Cells.Font.Name = "Arial";
                // Applied to all cells before writing, so the per-row sizes set later are relative
                // to this base.
                m_excelSheet.Cells.Font.Size = DEFAULTFONTSIZE;

                currentRIJ = 1;

                // Leaves currentRIJ on the column header row (row 4), which is kept for freezing
                // panes.
                WriteMainHeaderRij(ref currentRIJ);
                int iMainheaderrij = currentRIJ;

                // Starts the recursive walk at the root; afterwards the counter stands on the last
                // row used.
                WriteKostenGroepRij(ref currentRIJ, m_rappKostengroep);

                Progress(90);
                // AutoFit runs after all text is in place; the widths set next override it for the
                // indent columns and, with both parts, the first budget column.
                m_excelSheet.Cells.Columns.AutoFit();
                // Names in these narrow columns spill over into the empty cells to their right, so
                // each deeper level appears one narrow step further in.
                m_excelSheet.Range[m_excelSheet.Cells[1, 1], m_excelSheet.Cells[1, iCol_ini - 1]].EntireColumn.ColumnWidth = 2.45;

                // With both parts, the first budget column shares rows 1 to 3 with the budget
                // title texts, so AutoFit made it wide; it takes the width of the next budget
                // column instead.
                if (m_includeNCWrap && m_includeBegrotingRap) 
                {
                    //ook alle kolommen van de begrotingsrapportage hetzelfde kolombreedte geven
                    m_excelSheet.Cells[1, m_iColEersteBegrotingsColumn].EntireColumn.ColumnWidth = m_excelSheet.Cells[1, m_iColEersteBegrotingsColumn + 1].EntireColumn.ColumnWidth;
                }
              
                // zet de ruit zodat de kopregels en kostenposten zichtbaar blijven bij het scrollen...
                m_excelSheet.Cells[iMainheaderrij + 1, iCol_ini + 1].Select();
                // FreezePanes acts on the active window, so the report sheet must still be active;
                // rows above and columns left of the selected cell stay fixed, e.g. header row 4
                // and iCol_ini 4 freeze rows 1 to 4 and columns 1 to 4.
                m_excelApp.ActiveWindow.FreezePanes = true;
                // ... en zet de selectie weer terug naar eerste cel
                m_excelSheet.Cells[1, 1].Select();

                //zorg dat het afdrukken goed verloopt
                SetAfdrukInstellingen(currentRIJ, m_excelSheet.UsedRange.Columns.Count);

                // Adds the Algemeen sheet and points m_excelSheet at it, so all work on the report
                // sheet has to be done before this call.
                WriteTabAlgemeen();

                // Algemeen was inserted before the report sheet, which is therefore sheet 2;
                // selecting it makes it the sheet shown when the file opens.
                m_excelBook.Worksheets[2].Select(Missing.Value); //door het rapportageblad te selecteren wordt dit getoond bij laden bestand     
                
                validated = true;

                Progress(100);
            }
            catch (Exception ex)
            {
                // Any exception, including the one thrown for an unphased item with several
                // periods, ends the writing here; the message is logged and false is returned.
                validated = false;
                ExtraMessage("Fout bij wegschrijven naar Excel: " + ex.Message, (byte)TaskMsgType.Error);
            }
            finally
            {
                // Always runs, so with a file name set even a partly written workbook is saved,
                // and Excel is released either way.
                CleanUpCOMAll();
            }
            return validated;
        }

        /// <summary>
        /// Starting at iRij, writes three title rows and a column header row, and leaves iRij on
        /// the header row.
        /// </summary>
        private void WriteMainHeaderRij(ref int iRij)
        {

            m_excelSheet.Cells[iRij, 1].EntireRow.Font.Bold = true;
            m_excelSheet.Cells[iRij, 1].EntireRow.Font.Size = DEFAULTFONTSIZE + 2;

            // Column for the budget titles: the first budget column when both parts exist, column
            // 1 when only the budget part exists. With only NCW it stays 0 and is not used.
            int iKol = 0;            
            if (m_includeNCWrap && m_includeBegrotingRap)
            {
                iKol = m_iColEersteBegrotingsColumn;
            }
            else if (!m_includeNCWrap && m_includeBegrotingRap)
            {
                iKol = 1;
            }
            
            // NCW titles always go to column 1, so with both parts the two title blocks sit side
            // by side on the same rows.
            if (m_includeNCWrap)
            {
                m_excelSheet.Cells[iRij, 1] = "Rapportage Netto Contante Waarde (NCW)";
            }
            if (m_includeBegrotingRap)
            {
                m_excelSheet.Cells[iRij, iKol] = "Rapportage Begroting";
            }

            iRij++;
            m_excelSheet.Cells[iRij, 1].EntireRow.Font.Size = DEFAULTFONTSIZE + 1;
            if (m_includeNCWrap)
            {
                m_excelSheet.Cells[iRij, 1] = m_rappKostengroep.Naam;
            }
            if (m_includeBegrotingRap)
            {
                m_excelSheet.Cells[iRij, iKol] = m_rappKostengroep.Naam;
            }

            iRij++;
            m_excelSheet.Cells[iRij, 1].EntireRow.Font.Size = DEFAULTFONTSIZE - 1;
            if (m_includeNCWrap)
            {
                m_excelSheet.Cells[iRij, 1] = "Alle bedragen zijn ex. BTW";
            }
            if (m_includeBegrotingRap)
            {
                m_excelSheet.Cells[iRij, iKol] = GetPrijspeilInfoText();
            }

            iRij++;

            if (m_includeNCWrap)
            {
                // The labels match the columns computed in ExportToExcel; the second start and end
                // columns exist only in this mode.
                if (m_jaarTypeNCWrap == RnBCommon.enmJaarTypeRapportage.zowelNazJrAlsKalJr)
                {
                    m_excelSheet.Cells[iRij, m_iColstartJaar1] = "Start (nzjr)";
                    m_excelSheet.Cells[iRij, m_iColstartJaar2] = "Start (kaljr)";

                    m_excelSheet.Cells[iRij, m_iColeindjaar1] = "Eind (nzjr)";
                    m_excelSheet.Cells[iRij, m_iColeindjaar2] = "Eind (kaljr)";
                }
                else
                {
                    m_excelSheet.Cells[iRij, m_iColstartJaar1] = "Start";
                    m_excelSheet.Cells[iRij, m_iColeindjaar1] = "Eind";
                }

                m_excelSheet.Cells[iRij, m_iColkostenPerKeer] = "Kosten per keer";
                m_excelSheet.Cells[iRij, m_iColFrequentie] = "Frequentie";
                m_excelSheet.Cells[iRij, m_iColSamenloop] = "Samenloop";
                m_excelSheet.Cells[iRij, m_iColNCW] = "NCW (€)";
                m_excelSheet.Cells[iRij, m_iColNCWrel] = "NCW (%)";
            }

            if (m_includeBegrotingRap)
            {               
                try
                {
                    ExtraMessage("Aanmaken kolommen in Excel tbv begrotingsrapportage...", (byte)TaskMsgType.Normal);
                    for (int jaar = m_jaarBegrotingStart; jaar <= m_jaarBegrotingEind; jaar++)
                    {
                        // Same position formula as in WriteBegrotingsKolommen: with start 3 and
                        // first column 14, year 5 goes to column 14 + 5 - 3 = 16.
                        var iKolomIndex = m_iColEersteBegrotingsColumn + jaar - m_jaarBegrotingStart;
                        // Shows the nazorg year and, in brackets, AanvangsjaarNcwcalc + jaar - 1
                        // from the first SettingFinancieel entry: year 3 with AanvangsjaarNcwcalc
                        // A reads "3 (A+2)".
                        m_excelSheet.Cells[iRij, iKolomIndex] = string.Format("{0} ({1})", jaar.ToString(), m_rappKostengroep.SettingFinancieel[0].AanvangsjaarNcwcalc + jaar - 1);
                    }
                }
                catch (Exception ex)
                {
                    // Logged but not rethrown, so the export goes on with the headers written so
                    // far.
                    ExtraMessage("Fout opgetreden bij aanmaken Excel-kolommen: wellicht is het aantal kolommen dat u wilt rapporteren groter dan het aantal dat uw Excelversie ondersteunt. \nIntern foutbericht: " + ex.Message, (byte)TaskMsgType.Error);
                }
                
            }
        }

        /// <summary>
        /// Returns the explanation for the chosen price level; any other enum value yields an empty
        /// string.
        /// </summary>
        private string GetPrijspeilInfoText()
        {
            var sPrijsPeilInfoText = "";
            
                switch (m_prijspeilTypeBegrotingsRap)
                {
                    case RnBCommon.enmPrijsPeiltype.invoer:
                        sPrijsPeilInfoText = "Bedragen zijn gerapporteerd in prijspeil invoer (" + m_rappKostengroep.SettingFinancieel[0].JaarPrijspeil.ToString() + "), ex. BTW";
                        break;
                    case RnBCommon.enmPrijsPeiltype.aanvangnazorg:
                        sPrijsPeilInfoText = "Bedragen zijn gerapporteerd in prijspeil aanvang nazorg (" + m_rappKostengroep.SettingFinancieel[0].AanvangsjaarNcwcalc.ToString() + "), ex. BTW";
                        break;
                    case RnBCommon.enmPrijsPeiltype.jaaruitgave:
                        sPrijsPeilInfoText = "Bedragen zijn gerapporteerd in prijspeil van het jaar van uitgave, ex. BTW";
                        break;
                }
            
            return sPrijsPeilInfoText;
        }

        /// <summary>
        /// Writes the group name row, then its subgroups depth-first, then its own items, then its
        /// total row, and finally moves one row on to leave a blank line. Expects iRij on the last
        /// row used and leaves it on that blank row.
        /// </summary>
        private void WriteKostenGroepRij(ref int iRij, ORMRAMING.EntityClasses.KostenGroepEntity kostenGroep)
        {
            iRij++;
            // The root is at distance 0 and lands in column 1, its subgroups in column 2, and so
            // on.
            int iKol = kostenGroep.GetAfstandTotAanParent(m_rappKostengroep) + 1;

            m_excelSheet.Cells[iRij, 1].EntireRow.Font.Bold = true;
            m_excelSheet.Cells[iRij, iKol] = kostenGroep.Naam;

            // Subgroups and, below, items are sorted with SortOnSortNr before writing, so the
            // sheet follows that order.
            kostenGroep.KostenGroepChildren.SortOnSortNr();
            foreach (var subgroep in kostenGroep.KostenGroepChildren)
            {
                WriteKostenGroepRij(ref iRij, subgroep);
            }

            kostenGroep.KostenPost.SortOnSortNr();
            foreach (var kostenPost in kostenGroep.KostenPost)
            {
                WriteKostenpostRij(ref iRij, (ORMRAMING.EntityClasses.KostenPostEntity)kostenPost);
            }

            // Border and label of the total row start in the group's own column.
            WriteTotalRow(ref iRij, kostenGroep, iKol);
            iRij++;
        }


        /// <summary>
        /// Writes an item one column right of its group. A phased item gets a name row, one row per
        /// period and a subtotal row followed by a half-height blank row; an unphased item gets one
        /// row with its name and figures. Leaves iRij on the last row used.
        /// </summary>
        private void WriteKostenpostRij(ref int iRij, ORMRAMING.EntityClasses.KostenPostEntity kostenPost)
        {
            // Group distance + 2, one column right of the group name written at distance + 1.
            int iKol = kostenPost.KostenGroep.GetAfstandTotAanParent(m_rappKostengroep) + 2;

            if (kostenPost.IsGefaseerd == true)
            {
                // When IsCelGevuld reports true for the current row, a half-height spacer row is
                // added before a phased item.
                if (IsCelGevuld(iRij, iKol) == true)
                {
                    // Trace: after an unphased item iRij is on its row and its name fills this
                    // column, so a spacer is added; after a phased item iRij is on its empty
                    // half-height row, and after a group header the name sits one column left, so
                    // no spacer is added.
                    iRij++;
                    // Halves the height the new blank row already has.
                    m_excelSheet.Cells[iRij, iKol].EntireRow.RowHeight = m_excelSheet.Cells[iRij, iKol].EntireRow.RowHeight / 2;
                }

                iRij++;
                m_excelSheet.Cells[iRij, iKol] = kostenPost.Naam;
            }
            else
            {
                iRij++;

                m_excelSheet.Cells[iRij, iKol] = kostenPost.Naam;
            }

            // Logs the row number with the item so messages can be matched to sheet rows.
            ExtraMessage(string.Format("- wegschrijven rij {0}: {1}", iRij, kostenPost.ToString()), (byte)TaskMsgType.Normal);

            //Kostenpost heeft nog geen periodes
            if (kostenPost.KostenPeriode.Count == 0)
            {
                // Without periods there is nothing to report, so the item ends after its name
                // row.
                WriteNCWkolommen(ref iRij, kostenPost, null);
                return;
            }


            //Kostenpost is niet gefaseerd, dus slechts 1 periode
            if (kostenPost.IsGefaseerd == false)
            {
                // An unphased item must have exactly one period; more throws, which aborts the
                // whole export in ExportToExcel.
                if (kostenPost.KostenPeriode.Count != 1)
                {
                    throw new Exception("Er zijn meer dan 1 kostenperiodes aangetroffen bij kostenpost '" + kostenPost.ToString() + "'. Dit is niet toegestaan.");
                }

                // Name and figures share one row here, while in the phased case the figures go on
                // the period rows.
                WriteNCWkolommen(ref iRij, kostenPost, kostenPost.KostenPeriode[0]);
                WriteBegrotingsKolommen(iRij, kostenPost.KostenPeriode[0]);
            }
            //kostenpost is wel gefaseerd
            else
            {               
                kostenPost.KostenPeriode.SortOnSortNr();
                foreach (var item in kostenPost.KostenPeriode)
                {
                    iRij++;

                    m_excelSheet.Cells[iRij, 1].EntireRow.Font.Italic = true;
                    m_excelSheet.Cells[iRij, 1].EntireRow.Font.Size = DEFAULTFONTSIZE - 1;

                    // Period rows carry the phase name from GetFase in the item's column, in a
                    // smaller italic font.
                    m_excelSheet.Cells[iRij, iKol] = "▪ " + item.GetFase().Naam;

                    WriteNCWkolommen(ref iRij, kostenPost, item);
                    WriteBegrotingsKolommen(iRij, item);
                }

                // The item's subtotal row follows its period rows; one more row is then taken and
                // halved as a separator.
                WriteTotalRow(ref iRij, kostenPost, iKol);
                iRij++;

                m_excelSheet.Cells[iRij, iKol].EntireRow.RowHeight = m_excelSheet.Cells[iRij, iKol].EntireRow.RowHeight / 2;
            }
        }

        /// <summary>
        /// Fills the NCW columns of the current row; returns at once when the NCW part is off or
        /// there is no period. iRij is not changed even though it is passed by ref.
        /// </summary>
        private void WriteNCWkolommen(ref int iRij, ORMRAMING.EntityClasses.KostenPostEntity kostenPost, ORMRAMING.EntityClasses.KostenPeriodeEntity periode)
        {
            if (m_includeNCWrap == false || periode == null)
            {
                return;
            }

            // A type not listed here writes nothing on the row.
            switch ((RnBCommon.enmKostenpostType)kostenPost.KostenpostType)
            {
                case RnBCommon.enmKostenpostType.standaardPost:
                    if (m_jaarTypeNCWrap == RnBCommon.enmJaarTypeRapportage.zowelNazJrAlsKalJr)
                    {
                        m_excelSheet.Cells[iRij, m_iColstartJaar1] = periode.StartjaarTextRap(RnBCommon.enmJaarTypeRapportage.nazorgjaar);
                        m_excelSheet.Cells[iRij, m_iColstartJaar2] = periode.StartjaarTextRap(RnBCommon.enmJaarTypeRapportage.kalenderjaar);
                        // One-off periods get a start year but leave the end column empty.
                        if (periode.FreqType != (int)RnBCommon.enmFreqType.eenmalig)
                        {
                            m_excelSheet.Cells[iRij, m_iColeindjaar1] = periode.EindjaarTextRap(enmJaarTypeRapportage.nazorgjaar);
                            m_excelSheet.Cells[iRij, m_iColeindjaar2] = periode.EindjaarTextRap(enmJaarTypeRapportage.kalenderjaar);
                        }
                    }
                    else
                    {
                        m_excelSheet.Cells[iRij, m_iColstartJaar1] = periode.StartjaarTextRap(m_jaarTypeNCWrap);
                        if (periode.FreqType != (int)RnBCommon.enmFreqType.eenmalig)
                        {
                            m_excelSheet.Cells[iRij, m_iColeindjaar1] = periode.EindjaarTextRap(m_jaarTypeNCWrap);
                        }
                    }
                    m_excelSheet.Cells[iRij, m_iColkostenPerKeer] = periode.PrijsPerKeerText;
                    m_excelSheet.Cells[iRij, m_iColFrequentie] = periode.FrequentieText;
                    m_excelSheet.Cells[iRij, m_iColSamenloop] = periode.KostenPost.SamenloopText;
                    m_excelSheet.Cells[iRij, m_iColNCW] = periode.NCWCalcResultText;
                    m_excelSheet.Cells[iRij, m_iColNCWrel] = periode.NcwCalcResultRelText;

                    // Red NCW text marks a period whose calculation did not succeed; the text
                    // itself is still written.
                    if (periode.NcwCalcResultTypeST != enmNCWcalcResultType.calculatieSuccesvol)
                    {
                        m_excelSheet.Cells[iRij, m_iColNCW].Font.Color = ColorTranslator.ToOle(Color.Red);
                    }
                    break;
                // An aggregation post shows only overlap and NCW figures. The year and cost columns are
                // cleared.
                case RnBCommon.enmKostenpostType.aggregatiePost:
                    if (m_jaarTypeNCWrap == RnBCommon.enmJaarTypeRapportage.zowelNazJrAlsKalJr)
                    {
                        m_excelSheet.Cells[iRij, m_iColstartJaar1] = "";
                        m_excelSheet.Cells[iRij, m_iColstartJaar2] = "";

                        m_excelSheet.Cells[iRij, m_iColeindjaar1] = "";
                        m_excelSheet.Cells[iRij, m_iColeindjaar2] = "";
                    }
                    else
                    {
                        m_excelSheet.Cells[iRij, m_iColstartJaar1] = "";
                        m_excelSheet.Cells[iRij, m_iColeindjaar1] = "";
                    }
                    m_excelSheet.Cells[iRij, m_iColkostenPerKeer] = "";
                    m_excelSheet.Cells[iRij, m_iColFrequentie] = "";
                    m_excelSheet.Cells[iRij, m_iColSamenloop] = periode.KostenPost.SamenloopText;
                    m_excelSheet.Cells[iRij, m_iColNCW] = periode.NCWCalcResultText;
                    m_excelSheet.Cells[iRij, m_iColNCWrel] = periode.NcwCalcResultRelText;

                    if (periode.NcwCalcResultTypeST != enmNCWcalcResultType.calculatieSuccesvol)
                    {
                        m_excelSheet.Cells[iRij, m_iColNCW].Font.Color = ColorTranslator.ToOle(Color.Red);
                    }
                    break;
                // For an NCW post, the NCW figures come from the cost item as a whole, not from the
                // single period.
                case RnBCommon.enmKostenpostType.ncwPost:
                    // Only the first start and end columns are cleared here, whatever the year
                    // type.
                    m_excelSheet.Cells[iRij, m_iColstartJaar1] = "";
                    m_excelSheet.Cells[iRij, m_iColeindjaar1] = "";
                    m_excelSheet.Cells[iRij, m_iColkostenPerKeer] = "";
                    m_excelSheet.Cells[iRij, m_iColFrequentie] = "";
                    m_excelSheet.Cells[iRij, m_iColSamenloop] = periode.KostenPost.SamenloopText;
                    m_excelSheet.Cells[iRij, m_iColNCW] = kostenPost.NCWCalcResultText;
                    m_excelSheet.Cells[iRij, m_iColNCWrel] = kostenPost.NcwCalcResultRelText;

                    if (kostenPost.NcwCalcResultTypeST != enmNCWcalcResultType.calculatieSuccesvol)
                    {
                        m_excelSheet.Cells[iRij, m_iColNCW].Font.Color = ColorTranslator.ToOle(Color.Red);
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes one amount per budget year on row iRij for any INCWResult, so periods, items and
        /// groups share this code. Years without a result or with zero expenditures stay blank.
        /// </summary>
        private void WriteBegrotingsKolommen(int iRij, RnBCommon.INCWResult incwResult)
        {
            if (m_includeBegrotingRap == false)
            {
                return;
            }
          
            for (int jaar = m_jaarBegrotingStart; jaar <= m_jaarBegrotingEind; jaar++)
            {
                decimal bedragInvoerpeil = 0;
                decimal bedragJaarvanUitgave = 0;
                decimal bedragAanvangNzPeil = 0;
                int aantalUitgaven = 0;

                // The three amounts and the count are filled by ref; only the amount matching the
                // chosen price level is shown.
                if (incwResult.GetCashflowTotaal(jaar, ref bedragInvoerpeil, ref bedragJaarvanUitgave, ref bedragAanvangNzPeil, ref aantalUitgaven))
                {
                    if (aantalUitgaven > 0)
                    {
                        Excel.Range rCell = (Excel.Range)m_excelSheet.Cells[iRij, m_iColEersteBegrotingsColumn + jaar - m_jaarBegrotingStart];

                        switch (m_prijspeilTypeBegrotingsRap)
                        {
                            case RnBCommon.enmPrijsPeiltype.invoer:
                                // Written as formatted text, e.g. 1234.5 becomes "€ 1,234.50" with
                                // the separators of the current culture.
                                rCell.Value2 = string.Format("€ {0:#,##0.00}", bedragInvoerpeil);
                                break;
                            case RnBCommon.enmPrijsPeiltype.aanvangnazorg:
                                rCell.Value2 = string.Format("€ {0:#,##0.00}", bedragAanvangNzPeil);
                                break;
                            case RnBCommon.enmPrijsPeiltype.jaaruitgave:
                                rCell.Value2 = string.Format("€ {0:#,##0.00}", bedragJaarvanUitgave);
                                break;
                        }

                        // A note is added when the year total combines several expenditures, e.g.
                        // "Totaal van 3 uitgaven".
                        if (aantalUitgaven > 1)
                        {
                            AddComment(string.Format("Totaal van {0} uitgaven", aantalUitgaven), rCell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a total row below iRij and leaves iRij on it; the label goes in kolomIndex, the
        /// column of the item or group.
        /// </summary>
        private void WriteTotalRow(ref int iRij, RnBCommon.INCWResult incwResult, int kolomIndex)
        {
            iRij++;
            // The top border runs to whichever part ends further right; with NCW off the kental
            // column is 0 and the last budget column wins, and the other way round.
            var iKol = Math.Max(m_iColLaatsteKentalColumn, m_iColLaatsteBegrotingsColumn);
            var border = m_excelSheet.Range[m_excelSheet.Cells[iRij, kolomIndex], m_excelSheet.Cells[iRij, iKol]].Borders[Excel.XlBordersIndex.xlEdgeTop];
            border.Color = ColorTranslator.ToOle(System.Drawing.Color.Black);

            if (incwResult is ORMRAMING.EntityClasses.KostenPostEntity)
            {
                border.LineStyle = Excel.XlLineStyle.xlContinuous;
                m_excelSheet.Cells[iRij, kolomIndex] = "subtotaal";
                m_excelSheet.Cells[iRij, 1].EntireRow.Font.Size = DEFAULTFONTSIZE - 1;
                m_excelSheet.Cells[iRij, 1].EntireRow.Font.Bold = true;
            }
            else if (incwResult is ORMRAMING.EntityClasses.KostenGroepEntity)
            {
                // A project group gets a double border and "TOTAAL"; any other group a single
                // border and its own name.
                if (((ORMRAMING.EntityClasses.KostenGroepEntity)incwResult).IsProject == true)
                {
                    
                    border.LineStyle = Excel.XlLineStyle.xlDouble;
                    m_excelSheet.Cells[iRij, kolomIndex] = "TOTAAL";
                    m_excelSheet.Cells[iRij, 1].EntireRow.Font.Bold = true;
                }
                else
                {
                    border.LineStyle = Excel.XlLineStyle.xlContinuous;
                    m_excelSheet.Cells[iRij, kolomIndex] = "SUBTOTAAL " + ((ORMRAMING.EntityClasses.KostenGroepEntity)incwResult).Naam;
                    m_excelSheet.Cells[iRij, 1].EntireRow.Font.Bold = false;
                }
            }

            if (m_includeNCWrap)
            {
                // Groups and items supply their own aggregated NCW texts through the interface.
                m_excelSheet.Cells[iRij, m_iColNCW] = incwResult.NCWCalcResultText;
                m_excelSheet.Cells[iRij, m_iColNCWrel] = incwResult.NcwCalcResultRelText;

                if (incwResult.NcwCalcResultTypeST != enmNCWcalcResultType.calculatieSuccesvol)
                {
                    m_excelSheet.Cells[iRij, m_iColNCW].Font.Color = ColorTranslator.ToOle(Color.Red);
                }
            }


            // Budget totals come from the same GetCashflowTotaal call, here on the group or item.
            WriteBegrotingsKolommen(iRij, incwResult);            
        }

        /// <summary>
        /// True when the cell shows any text.
        /// </summary>
        private bool IsCelGevuld(int iRij, int iKol)
        {
            //bij blanco cel wordt een lege string gegeven
            return m_excelSheet.Cells[iRij, iKol].Text.ToString() != string.Empty;
        }

        /// <summary>
        /// Reuses an existing note on the cell rather than adding a second one.
        /// </summary>
        private void AddComment(string text, Excel.Range range)
        {

            if (range.Comment == null)
            {
                range.AddComment(text);
            }
            else
            {
                range.Comment.Text(text, 1000, false);
            }

            // Fixed height of 25 points keeps the note small.
            range.Comment.Shape.Height = 25;

        }

        /// <summary>
        /// Sets 75% zoom and limits the print area to rows 1 to iRij and columns 1 to ikol.
        /// </summary>
        private void SetAfdrukInstellingen(int iRij, int ikol)
        {
            m_excelSheet.PageSetup.Zoom = 75;
 
            Excel.Range afdrukGebied = m_excelSheet.Range[m_excelSheet.Cells[1, 1], m_excelSheet.Cells[iRij, ikol]];
            // PrintArea takes the range as an A1-style address string.
            m_excelSheet.PageSetup.PrintArea = afdrukGebied.get_Address(null, null, Excel.XlReferenceStyle.xlA1, null, null);
           
        }

       
        /// <summary>
        /// Without a file name Excel is made visible and handed to the user, unsaved and still
        /// running; with one, the workbook is saved and Excel quits. In both cases the held
        /// references are released, children before the application.
        /// </summary>
        private void CleanUpCOMAll()
        {
            ExtraMessage("- export afronden ", (byte)TaskMsgType.Normal);

            // Excel did not start: there is nothing to save or release.
            if (m_excelApp == null) { return; }

            if (m_legalFileName == null || m_legalFileName == string.Empty)
            {
                // niet opslaan, en het Excelbestand achter laten
                m_excelApp.Visible = true;
                m_excelApp.UserControl = true;
                
                CleanUpCOM(m_excelSheet);
                CleanUpCOM(m_excelBook);
                CleanUpCOM(m_excelBooks);
                CleanUpCOM(m_excelApp);
            }
            else
            {
                // Without a workbook there is nothing to save; Excel is still quit below.
                if (m_excelBook != null)
                {
                    // Saved in exclusive access mode; with DisplayAlerts off, no prompt appears.
                    m_excelBook.SaveAs(m_legalFileName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Excel.XlSaveAsAccessMode.xlExclusive, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                    ExtraMessage("Opgeslagen : " + m_legalFileName, (byte)TaskMsgType.Normal);
                }

                //i have to release every object that i have created.
                CleanUpCOM(m_excelSheet);              
                CleanUpCOM(m_excelBook);
                CleanUpCOM(m_excelBooks);

                // Quit comes before releasing the application object, so the instance can end once
                // the last reference is gone.
                m_excelApp.Quit();
                CleanUpCOM(m_excelApp);
            }            
        }

        /// <summary>
        /// Forces collection and finalization twice to clear leftover runtime wrappers, then drops
        /// the COM reference count to zero; any error while releasing is ignored.
        /// </summary>
        private void CleanUpCOM(object o)
        {
            if (o != null)
            {

                try
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    Marshal.FinalReleaseComObject(o);
                }
                catch { }
                finally
                {
                    o = null;
                }
            }
        }



        private void WriteTabAlgemeen()
        {
             // Inserted before the report sheet; from here on m_excelSheet refers to this new
             // sheet.
             m_excelSheet = (Microsoft.Office.Interop.Excel.Worksheet)m_excelBook.Worksheets.Add(m_excelSheet, Missing.Value, Missing.Value, Microsoft.Office.Interop.Excel.XlSheetType.xlWorksheet);

            //change the name of workbook's active sheet
            m_excelSheet.Name = "Algemeen";

            // zet standaard fontnaam/grootte
            m_excelSheet.Cells.Font.Name = "Arial";
            m_excelSheet.Cells.Font.Size = DEFAULTFONTSIZE;

            int iRij = 1;

            m_excelSheet.Cells[iRij, 1].EntireRow.Font.Bold = true;
            m_excelSheet.Cells[iRij, 1].EntireRow.Font.Size = DEFAULTFONTSIZE + 2;
            // The post-increment writes to row 1 and then moves to row 2.
            m_excelSheet.Cells[iRij++, 1] = "R&B Rekenmodel";
            
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            m_excelSheet.Cells[iRij, 1] =  "Softwareversie";
            // Only the major and minor parts of the executing assembly version are shown, e.g.
            // 2.3.
            m_excelSheet.Cells[iRij++, 2] = version.Major + "." + version.Minor;


            // Leaves a blank row between the version and the raming data.
            iRij++;
            m_excelSheet.Cells[iRij, 1] = "Raming";
            m_excelSheet.Cells[iRij++, 2] = m_rappKostengroep.Naam;

            m_excelSheet.Cells[iRij, 1] = "Export gegenereerd d.d.: ";
            // Local time in a day-month-year pattern.
            m_excelSheet.Cells[iRij++, 2] = DateTime.Now.ToString("d-MMM-yy HH:mm");

            m_excelSheet.Cells[iRij, 1] = "Aanvangsjaar nazorg";
            m_excelSheet.Cells[iRij++, 2] = string.Format("{0:0}", m_rappKostengroep.GetSettingFinancieel().AanvangsjaarNcwcalc);

            m_excelSheet.Cells[iRij, 1] = "Prijspeil ingevoerde bedragen";
            m_excelSheet.Cells[iRij++, 2] = string.Format("{0:0}", m_rappKostengroep.GetSettingFinancieel().JaarPrijspeil);

            m_excelSheet.Cells[iRij, 1] = "Rente";
            // Rente is stored as a fraction: 0.035 gives "3.50%".
            m_excelSheet.Cells[iRij++, 2] = string.Format("{0:0.00}%", m_rappKostengroep.GetSettingFinancieel().Rente * 100);

            m_excelSheet.Cells[iRij, 1] = "Inflatie";

            // Sorted ascending by KalJaarVanaf so rates are listed from the earliest start year;
            // the first rate shares the row with the "Inflatie" label.
            m_rappKostengroep.GetSettingFinancieel().Inflatie.Sort(ORMRAMING.HelperClasses.InflatieFields.KalJaarVanaf.FieldIndex, System.ComponentModel.ListSortDirection.Ascending);

            foreach (ORMRAMING.EntityClasses.InflatieEntity inflatie in m_rappKostengroep.GetSettingFinancieel().Inflatie)
            {
                m_excelSheet.Cells[iRij++, 2] = string.Format("vanaf {0:0}: {1:0.00}%", inflatie.KalJaarVanaf, inflatie.InflatiePerc);
            }

            m_excelSheet.Cells.Columns.AutoFit();
            // Left alignment is applied to all cells after AutoFit.
            m_excelSheet.Cells.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;

        }
    }
}
