/*
 * Imports the active items of one IPO checklist from an Access database into the kental tree under
 * the IPO checklist root group. Each row is matched to an existing kental by its Bron key, built
 * from the checklist id and the item id. A match is cleared and refilled; with no match a new
 * kental is created in the group found by object category and rubric. Cost, start year, end year,
 * frequency and notes are mapped from the row, and every kental is saved on its own. After the
 * connection closes, leaf groups without any kental get a marker note. Run must set the fields
 * before Validate and Execute read them.
 */
using System;
using System.Data.OleDb;
using RnBCommon;
using ORMKENTALLEN.EntityClasses;

namespace Tasks
{
	public class TaskImportIPOChecklist : TaskBase
	{
		/// <summary>
		/// Root group of the checklist. Its children are object category groups, and their children
		/// are rubric groups, as FindGroep walks them.
		/// </summary>
		private KentalGroepEntity m_ipoChecklistBasiskentallenlijst;
		private string m_mdbFile;
		/// <summary>
		/// Filters the query and forms the first part of every Bron key.
		/// </summary>
		private int m_checklist_ID;

		public bool Run(KentalGroepEntity ipoChecklistBasiskentallenlijst, string mdbFile, int checklist_ID)
		{
			// set overload of execute
			SetRunMethodOverload(1);

			// fill local vars
			m_checklist_ID = checklist_ID;
			// Validate reads this group, so it must be set before the Validate call below.
			m_ipoChecklistBasiskentallenlijst = ipoChecklistBasiskentallenlijst;
			m_mdbFile = mdbFile;

			// validate and execute 
			return Validate() && Execute();
		}

		// -------------------------------------------------------------------------

		#region Taken-interface methods

		public override string TaskDescription
		{
			get { return "TaskImportIPOChecklist"; }
		}

		protected override bool OnValidate(ref string errorTekst)
		{
			// The group's id must equal the common constant for the 2008 v1 checklist.
			if (m_ipoChecklistBasiskentallenlijst.KentalGroepId.ToString() != Common.BASISKENTALLENLIJST_IPO2008_v1)
			{
				errorTekst = "Dit is niet de IPO-checklist 2008 v1";
			}

			// Succeeds only when errorTekst is empty on return, so a non-empty text passed in also
			// fails validation.
			return errorTekst == "";
		}

        /// <summary>
        /// Scans the group's kentallen in order and returns the first whose Bron equals
        /// "checklistId-itemId", for example "12-345" for checklist 12 and item 345, or null when
        /// none matches.
        /// </summary>
        private KentalEntity FindKental(KentalGroepEntity parentGroep, string clItemId)
        {
            foreach (KentalEntity kental in parentGroep.Kental)
            {
                if (kental.Bron == (m_checklist_ID.ToString() + "-" + clItemId))
                {
                    return kental;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds a category child whose Bron equals objectCatId, then a child of that category
        /// whose Bron is the category and rubric joined by an underscore, for example "3_7". It
        /// keeps searching later categories with the same Bron and returns null when none matches.
        /// </summary>
        private KentalGroepEntity FindGroep(string objectCatId, string rubriekId)
        {
            foreach (KentalGroepEntity objCatGroep in m_ipoChecklistBasiskentallenlijst.KentalGroepChildren)
            {
                if (objCatGroep.Bron == objectCatId)
                {
                    foreach (KentalGroepEntity ctGroep in objCatGroep.KentalGroepChildren)
                    {
                        if (ctGroep.Bron == objectCatId + "_" + rubriekId)
                        {
                            return ctGroep;
                        }
                    }
                }
            }
            return null;
        }

		protected override bool OnExecute()
		{
            // The Jet provider is only available as a 32-bit driver, so a 64-bit process stops
            // here, before any connection is made.
            if (RnBCommon.Common.ProcessIs64Bit)
            {
                throw new Exception("Microsoft.Jet.OLEDB.4.0 heeft geen 64bit-driver. Selecteer RnB (de exe, niet deze tasks-dll).\n\n Naar propertypage, tab Build: Zet platform op 'x86'). Wel daarna terugzetten naar 'Any CPU'!!");
            }

            // The file path is wrapped in double quotes inside the connection string.
            OleDbConnection conn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=""" + m_mdbFile + @"""");
			conn.Open();
			try
			{
            OleDbCommand cmdChecklistItems = new OleDbCommand(@"
            SELECT * FROM tblClItem 
            WHERE intCL_REF = ? 
            AND blnActief = true 
            ", conn);
            // OleDb binds "?" placeholders by position, not by name, so the order of added
            // parameters must match the query.
            cmdChecklistItems.Parameters.AddWithValue("@intCL_REF", m_checklist_ID);

			OleDbDataReader rdrChecklistItems = cmdChecklistItems.ExecuteReader();
			while (rdrChecklistItems.Read())
            {
                // An item whose category and rubric have no group stops the whole import.
                // Kentallen saved for earlier rows stay saved, because each row is saved on its
                // own.
                var kentalGroep = this.FindGroep(rdrChecklistItems["bytObjectCat_REF"].ToString(), rdrChecklistItems["bytRubriek_REF"].ToString());
                if (kentalGroep == null)
                {
                    throw new Exception("Groep niet gevonden!?!?");
                }
				// The same "checklistId-itemId" key is written into Bron for new kentallen, so a
				// repeat import finds them again.
				KentalEntity kental = FindKental(kentalGroep, rdrChecklistItems["lngCLitem_ID"].ToString());
                if (kental == null)
                {
                    // the entity in the rnb-db has not been found {matching the checklist unique-id}, so it must be new: create new
                    kental = new KentalEntity();
                    kental.KentalId = Guid.NewGuid();
                    kental.Bron = m_checklist_ID.ToString() + "-" + rdrChecklistItems["lngCLitem_ID"].ToString();
                    kental.KentalGroepId = kentalGroep.KentalGroepId;
                    kentalGroep.Kental.Add(kental);
                }
                else
                {
                    // the entity in the rnb-db has been found {matching the checklist unique-id}, so it must be existing; clear contents that need to be refreshed:
                    kental.Opmerking = "";
                    kental.Omstandigheden = "";
                    kental.HasEindjaarMax = false;
                    kental.HasEindjaarMin = false;
                    kental.HasFrequentieMax = false;
                    kental.HasFrequentieMin = false;
                    kental.HasKostenPerKeerMax = false;
                    kental.HasKostenPerKeerMin = false;
                    kental.HasStartjaarMax = false;
                    kental.HasStartjaarMin = false;
                }

                // BEDRAGEN MIN ----------------------------
				enmBedragType? bedragTypeMin = GetBedragtype((byte)rdrChecklistItems["bytOptieKosten"]);
                kental.BedragTypeMin = (int)bedragTypeMin;
                if (rdrChecklistItems["sngAantalMIN"] != DBNull.Value)
                {
                    kental.BedragAantalMin = (float?)rdrChecklistItems["sngAantalMIN"];
                }
                else
                {
                    kental.BedragAantalMin = null;
                }

                if (rdrChecklistItems["strEenheid"] != DBNull.Value)
                {
                    kental.BedragEenheidMin = rdrChecklistItems["strEenheid"].ToString();
                }
                else
                {
                    kental.BedragEenheidMin = null;
                }

                // Only the price column that belongs to the cost type is read, so a null in that
                // column leaves the euro amount null.
                kental.BedragEuroMin = null; // euro-min- en max-bedragen worden initieel altijd gecleared
                switch (bedragTypeMin)
                {
                    case enmBedragType.pereenheid:
                        if (rdrChecklistItems["sngPrijsPEmin"] != DBNull.Value)
                        {
                            // The column holds a single-precision value, which is unboxed as float
                            // before it is converted to decimal.
                            kental.BedragEuroMin = (decimal)((float)rdrChecklistItems["sngPrijsPEmin"]);
                        }
                        break;

                    case enmBedragType.alsPerc:
                        if (rdrChecklistItems["sngKostenInvestMIN"] != DBNull.Value)
                        {
                            kental.BedragEuroMin = (decimal)((float)rdrChecklistItems["sngKostenInvestMIN"]);
                        }
                        break;

                    case enmBedragType.vastbedrag:
                        if (rdrChecklistItems["sngKostenTotaalMIN"] != DBNull.Value)
                        {
                            kental.BedragEuroMin = (decimal)((float)rdrChecklistItems["sngKostenTotaalMIN"]);
                        }
                        break;

                    default:
                        throw new NotImplementedException();
                }
                // The minimum cost bound counts as present when either the quantity or the euro
                // amount is set.
                kental.HasKostenPerKeerMin = kental.BedragAantalMin != null || kental.BedragEuroMin != null;


                // bedragen MAX ----------------------------
                kental.BedragTypeMax = (int)bedragTypeMin;
                if (rdrChecklistItems["sngAantalMAX"] != DBNull.Value)
                {
                    kental.BedragAantalMax = (float?)rdrChecklistItems["sngAantalMAX"];
                }
                else
                {
                    kental.BedragAantalMax = null;
                }

                
                if (rdrChecklistItems["strEenheid"] != DBNull.Value)
                {
                    // Both bounds share the single unit column, so the max unit copies the min
                    // unit.
                    kental.BedragEenheidMax = kental.BedragEenheidMin;
                }
                else
                {
                    kental.BedragEenheidMax = null;
                }
                
                kental.BedragEuroMax = null;// euro-min- en max-bedragen worden initieel altijd gecleared

                switch (bedragTypeMin)
                {
                    case enmBedragType.pereenheid:
                        if (rdrChecklistItems["sngPrijsPEmax"] != DBNull.Value)
                        {
                            kental.BedragEuroMax = (decimal)((float)rdrChecklistItems["sngPrijsPEmax"]);
                        }
                        break;

                    case enmBedragType.alsPerc:
                        if (rdrChecklistItems["sngKostenInvestMAX"] != DBNull.Value)
                        {
                            kental.BedragEuroMax = (decimal)((float)rdrChecklistItems["sngKostenInvestMAX"]);
                        }
                        break;

                    case enmBedragType.vastbedrag:
                        if (rdrChecklistItems["sngKostenTotaalMAX"] != DBNull.Value)
                        {
                            kental.BedragEuroMax = (decimal)((float)rdrChecklistItems["sngKostenTotaalMAX"]);
                        }
                        break;

                    default:
                        throw new NotImplementedException();
                }
                kental.HasKostenPerKeerMax = kental.BedragAantalMax != null || kental.BedragEuroMax != null;


                // STARTJAAR ----------------------------                
                if (rdrChecklistItems["intStartJaar"] == DBNull.Value)
                {
                    kental.StartjaarTypeMin = (int)enmJaarType.nazorgjaar;
                    kental.StartjaarTypeMax = (int)enmJaarType.nazorgjaar;
                }
                else
                {
                    kental.HasStartjaarMin = true;
                    kental.StartjaarTypeMin = (int)enmJaarType.nazorgjaar;
                    // The column holds a 16-bit integer, so it is unboxed as short before it is
                    // widened to int.
                    kental.StartjaarMin = (int)(short)rdrChecklistItems["intStartJaar"];
                    kental.StartjaarTypeMax = kental.StartjaarTypeMin;
                    if ((byte)rdrChecklistItems["bytStartBA"] == 1)
                    {
                        // own checklist: starting in same year as covering top layer
                        kental.Opmerking += "- Startjaar is tov aanleg bovenafdichting;\n";
                    }
                    // When an earlier start is allowed, no maximum start year is set. Otherwise
                    // the maximum is fixed at the minimum year.
                    if ((bool)rdrChecklistItems["blnStartjaarEerderMag"])
                    {
                        kental.HasStartjaarMax = false;
                    }
                    else
                    {
                        kental.HasStartjaarMax = true;
                        kental.StartjaarMax = kental.StartjaarMin;
                    }
                }

                // EINDJAAR ----------------------------
                kental.HasEindjaarMin = true;
                // An unknown end option code throws in GetJaartype.
                kental.EindJaarTypeMin = (int)GetJaartype((byte)rdrChecklistItems["bytOptieEind"]);
                if (rdrChecklistItems["intEindJaar"] == DBNull.Value)
                {
                    kental.EindjaarMin = null;
                    // With no end year, the min bound only counts as present when the type is
                    // eeuwigdurend, which needs no year. Every other type is marked as having no
                    // end year.
                    if ((enmJaarType)kental.EindJaarTypeMin != enmJaarType.eeuwigdurend)
                    {
                        kental.HasEindjaarMin = false;
                    }
                }
                else
                {
                    kental.EindjaarMin = (int)(short)rdrChecklistItems["intEindJaar"];
                }
                // The maximum end year mirrors the minimum in every respect, including a missing
                // year.
                kental.HasEindjaarMax = kental.HasEindjaarMin;
                kental.EindJaarTypeMax = kental.EindJaarTypeMin;
                kental.EindjaarMax = kental.EindjaarMin;
                if ((byte)rdrChecklistItems["bytEindBA"] == 1)
                {
                    // own checklist: eindjaar in same year as covering top layer
                    kental.Opmerking += "- Eindjaar is tov aanleg bovenafdichting;\n";
                }


                // FREQUENTIE ----------------------------
				enmFreqType ft = enmFreqType.eenmalig;
                // Both types start as eenmalig and are replaced only for bounds that are present
                // below.
                kental.FreqTypeMin = (int)ft;
                kental.FreqTypeMax = (int)ft;
                // The frequency type is read from bytOptieFreq only when at least one frequency
                // bound is present. Otherwise the item stays eenmalig and GetFreqtype is never
                // called, so an unmapped code there does no harm.
                if ((rdrChecklistItems["sngFreqXMin"] != DBNull.Value) || (rdrChecklistItems["sngFreqXMax"] != DBNull.Value))
                {
                    ft = GetFreqtype((byte)rdrChecklistItems["bytOptieFreq"]);
                }

                // A value of zero counts the same as a missing value.
                if ((rdrChecklistItems["sngFreqXMin"] != DBNull.Value) && (rdrChecklistItems["sngFreqXMin"].ToString() != "0"))
                {
                    // For jaarperkeer the min and max swap: a smaller number of years means more
                    // frequent, so the checklist minimum goes into FreqValueMax and its maximum
                    // into FreqValueMin.
                    if (ft == enmFreqType.jaarperkeer)
                    {
                        kental.FreqTypeMax = (int)ft;
                        // The float-to-int conversion drops any fraction, so 2.5 becomes 2. With
                        // jaarperkeer, a checklist min of 5 and max of 10 years give FreqValueMax
                        // 5 and FreqValueMin 10.
                        kental.FreqValueMax = (int?)(float?)rdrChecklistItems["sngFreqXMin"];
                        kental.HasFrequentieMax = true;
                    }
                    else
                    {
                        kental.FreqTypeMin = (int)ft;
                        kental.FreqValueMin = (int?)(float?)rdrChecklistItems["sngFreqXMin"];
                        kental.HasFrequentieMin = true;
                    }
                }
                else
                {
                    // When the bound is absent, the slot this column would have filled is set to
                    // null, which also clears a value from an earlier import.
                    if (ft == enmFreqType.jaarperkeer)
                    {
                        kental.FreqValueMax = null;
                    }
                    else
                    {
                        kental.FreqValueMin = null;
                    }

                }
                if ((rdrChecklistItems["sngFreqXMax"] != DBNull.Value) && (rdrChecklistItems["sngFreqXMax"].ToString() != "0"))
                {
                    if (ft == enmFreqType.jaarperkeer)
                    {
                        kental.FreqTypeMin = (int)ft;
                        kental.FreqValueMin = (int?)(float?)rdrChecklistItems["sngFreqXMax"];
                        kental.HasFrequentieMin = true;
                    }
                    else
                    {
                        kental.FreqTypeMax = (int)ft;
                        kental.FreqValueMax = (int?)(float?)rdrChecklistItems["sngFreqXMax"];
                        kental.HasFrequentieMax = true;
                    }
                }
                else
                {
                    if (ft == enmFreqType.jaarperkeer)
                    {
                        kental.FreqValueMin = null;
                    }
                    else
                    {
                        kental.FreqValueMax = null;
                    }
                }
                
                
                // overig ----------------------------
                kental.Naam = rdrChecklistItems["strVoorz"].ToString() + ": " + rdrChecklistItems["strOmschrijving"].ToString();
                
                // A null sort number becomes 0.
                kental.SortNr = rdrChecklistItems["intSortNr"] != DBNull.Value ? (short)rdrChecklistItems["intSortNr"] : 0;
                
                if ((bool)rdrChecklistItems["blnIsCombinatiePost"])
                {
                    kental.Opmerking += "- Dit is een post/activiteit die in combinatie met andere posten/activiteiten kan worden samengenomen;\n";
                }                

                if (rdrChecklistItems["strToelichting"] != DBNull.Value)
                {
                    kental.Opmerking += "- " + rdrChecklistItems["strToelichting"].ToString() + ";\n";
                }
                
                if (rdrChecklistItems["strRefDeelonderz"] != DBNull.Value)
                {
                    kental.Omstandigheden += "- IPO-Checklist referentiedocument: " + rdrChecklistItems["strRefDeelonderz"].ToString() + ";\n";
                }

                // Progress message for each item, shown before the save.
                ExtraMessage("Bezig met " + kental.Naam + " (checklistitemID " + rdrChecklistItems["lngCLitem_ID"].ToString() + ")", (byte)TaskMsgType.Normal);
                kental.Save();
			}
			}
			finally
			{
				// Also after an exception in the loop, so the file is not left open.
				conn.Close();
				conn.Dispose();
			}

            // check for groups that are not represented by any kentallen:
            MarkeerLegeGroepen(m_ipoChecklistBasiskentallenlijst);

			return true;
		}
        /// <summary>
        /// Maps the checklist frequency codes 1 to 3; any other code throws
        /// NotImplementedException.
        /// </summary>
        private enmFreqType GetFreqtype(int clOptieFreqType)
        {
            switch (clOptieFreqType)
            {
                case 1:
                    return enmFreqType.keerperjaar; // i.e. iedere keer
                case 2:
                    return enmFreqType.eenmalig;   // i.e. eenmalige post
                case 3:
                    return enmFreqType.jaarperkeer;  // i.e. per X jaar
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Codes 1 and 2 both map to nazorgjaar, code 3 to eeuwigdurend, and any other code throws.
        /// </summary>
        private enmJaarType GetJaartype(int clOptieStartEind)
        {
            switch (clOptieStartEind)
            {
                case 1:
                    return enmJaarType.nazorgjaar;  // i.e. op basis van afsluiten baggercontract
                case 2:
                    return enmJaarType.nazorgjaar;  // i.e. op basis van maand afsluiten baggercontract
                case 3:
                    return enmJaarType.eeuwigdurend;     // i.e. stopt niet
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Code 1 is a percentage, 2 a fixed amount and 3 a price per unit; any other code throws.
        /// </summary>
        private enmBedragType GetBedragtype(int clOptieKosten)
        {
            switch (clOptieKosten)
            {
                case 1:
                    return enmBedragType.alsPerc; 
                case 2:
                    return enmBedragType.vastbedrag;
                case 3:
                    return enmBedragType.pereenheid;  
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Recurses depth-first through every child group. Groups that have child groups are never
        /// marked themselves.
        /// </summary>
        private void MarkeerLegeGroepen(KentalGroepEntity groep)
        {
            string lgMarker = "De checklist bevat geen kentallen voor deze kentalgroep.";
            // Only groups with no child groups and no kentallen get the marker, and only when the
            // text differs, so a repeat import does not save unchanged groups.
            if (groep.KentalGroepChildren.Count == 0 && groep.Kental.Count == 0 && groep.Opmerking != lgMarker)
            {
                groep.Opmerking = lgMarker;
                groep.Save();
            }
            foreach (KentalGroepEntity subGroep in groep.KentalGroepChildren)
            {
                MarkeerLegeGroepen(subGroep);
            }
        }

        #endregion
	}
}
