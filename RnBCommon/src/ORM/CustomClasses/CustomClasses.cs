using System;
using System.Collections.Generic;
using System.Text;
using RnBCommon;

namespace ORM.CustomClasses
{
    /// <summary>
    /// Incident die in de CF voorkwam in een bepaald jaar.
    /// </summary>
    public class CashflowIncident
    {
        private double m_nazorgJaar;
        private int m_kalJaar;
        private string m_opmerking;
        private decimal m_prijsPerKeer;
        private decimal m_jaarbedragPPinvoer;
        private int m_aantalKeerInJaar;
        private decimal m_jaarBedragPPaanvangNazorg;
        private decimal m_jaarBedragPPjaarVanUitgave;

        /// <summary>
        /// Prop voor het aantal keer dat de post in dit 'regime' in het desbetreffende 
        /// jaar een invloed op de CF heeft gehad.
        /// </summary>
        public int AantalKeerInJaar
        {
            get { return m_aantalKeerInJaar; }
            set { m_aantalKeerInJaar = value; }
        }

        /// <summary>
        /// >prop voor kalenderjaar-nummer
        /// </summary>
        public int KalJaar
        {
            get { return m_kalJaar; }
            set { m_kalJaar = value; }
        }

        /// <summary>
        /// Prop voor het nazorgjaar waarin het gebeuren plaatsvindt.
        /// </summary>
        public double NazorgJaar
        {
            get { return m_nazorgJaar; }
            set { m_nazorgJaar = value; }
        }

        /// <summary>
        /// Propertie die het jaarbedrag bevat dat de postengroep in kwestie in het bewuste jaar
        /// met zich meeneemt. Let op: hier is rekening gehouden met evt. percentages.
        /// </summary>
        public decimal JaarBedragPPinvoer
        {
            get { return m_jaarbedragPPinvoer; }
            set { m_jaarbedragPPinvoer = value; }
        }

        /// <summary>
        /// Propertie die het jaarbedrag bevat in euro's waarmee dit kostenpostjaar tot stand gekomen is
        /// In TEGENstelling tot de aanvangsnazorg-bedrag dat uitgevoerd wordt in het jaar van invoer...
        /// </summary>
        public decimal JaarBedragPPjaarVanUitgave
        {
            get { return m_jaarBedragPPjaarVanUitgave; }
            set { m_jaarBedragPPjaarVanUitgave = value; }
        }

        /// <summary>
        /// Propertie die het jaarbedrag bevat in euro's op prijspeil van het aanvangsjaar nazorg.
        /// </summary>
        public decimal JaarBedragPPaanvangNazorg
        {
            get { return m_jaarBedragPPaanvangNazorg; }
            set { m_jaarBedragPPaanvangNazorg = value; }
        }

        /// <summary>
        /// Valt de uitgave van deze postgroep in het jaar of is er sprake
        /// van een bedrag dat een jaar eerder of later uitgegeven moest worden.
        /// </summary>
        public bool ValtInNazorgperiode
        {
            get
            {
                if (NazorgJaar < 1d) return false; // <-- er valt geen enkele uitgave in deze post in het nazorgjaar

                return true;
            }
        }

        /// <summary>
        /// Propertie met toelichting bij de incidentpost.
        /// </summary>
        public string Opmerking
        {
            get { return m_opmerking; }
            set { m_opmerking = value; }
        }

        /// <summary>
        /// Humanisering van de betreffende header.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: {1}", NazorgJaar, JaarBedragPPinvoer);
        }
    }

    /// <summary>
    /// Bakje van CashflowIncident-objecten...
    /// </summary>
    public class CashflowIncidentcollectie : List<CashflowIncident>
    {
        /// <summary>
        /// Haalt het incidentobject van een bepaald nazorgjaar op.
        /// </summary>
        public CashflowIncident GetCashflowIncidentByNazorgJaar(double nazorgJaar)
        {
            foreach (CashflowIncident incident in this)
            {
                if (incident.NazorgJaar == nazorgJaar)
                {
                    return incident;
                }
            }

            return null;
        }

        /// <summary>
        /// Levert een humaan-geprezenteerde string op van de inhoud van deze collectie.
        /// </summary>
        public string GetStringList()
        {
            StringBuilder sb = new StringBuilder(this.Count);
            foreach (CashflowIncident incident in this)
            {
                sb.Append(incident.ToString() + Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        ///     Virtueel de andere collectie aan deze toevoegen dat 
        ///     het incidentbedrag per nazorgjaar maakt.
        /// </summary>
        public void SamenvoegenMet(CashflowIncidentcollectie samenvoegCollectie)
        {
            CashflowIncident samenvoegCashflowincident;
            foreach (CashflowIncident thisIncident in samenvoegCollectie)
            {
                samenvoegCashflowincident = GetCashflowIncidentByNazorgJaar(thisIncident.NazorgJaar);

                if (samenvoegCashflowincident == null)
                {
                    // <-- er is nog geen incident in dit nazorgjaar geconstateerd dus toevoegen...
                    this.Add(thisIncident);
                }
                else
                {
                    // <-- er is al een incident in dit nazorgjaar geconstateerd dus samenvoegen...
                    samenvoegCashflowincident.JaarBedragPPinvoer += thisIncident.JaarBedragPPinvoer;
                    samenvoegCashflowincident.JaarBedragPPjaarVanUitgave += thisIncident.JaarBedragPPjaarVanUitgave;
                    samenvoegCashflowincident.JaarBedragPPaanvangNazorg += thisIncident.JaarBedragPPaanvangNazorg;
                }
            }
        }
    }
}
