namespace RnBCommon
{
    // Bedragen als bedragen zijn ingevoerd,
    public enum enmBedragType
    {
        /// <summary>
        /// Kan voorkomen bij het ontvangen van onbetrouwbare data
        /// </summary>
        onbekend,
        /// <summary>
        /// Per eenheid betekent dat handmatig ingevoerde kentallen
        /// of kengetallen zijn gebruikt.
        /// </summary>
        pereenheid,
        /// <summary>
        /// Per eenheid betekent dat handmatig ingevoerde kentallen
        /// of kengetallen zijn gebruikt.
        /// </summary>
        alsPerc,
        /// <summary>
        /// Vastbedrag betekent dat ééntalligheidsbedragen zijn ingevoerd.
        /// </summary>
        vastbedrag
    }

    /// <summary>
    /// Verschillende manieren om het verloop van de tijd aan te geven.
    /// </summary>
    public enum enmFreqType
    {
        /// <summary>
        /// Kan voorkomen bij het ontvangen van niet-waterdichte data-update
        /// </summary>
        onbekend,
        /// <summary>
        /// Eenmalig betekent dat het bedrag uiteindelijk maar één keer
        /// in de periode wordt uitbetaald.
        /// </summary>
        eenmalig,
        /// <summary>
        /// Bijvoorbeeld wanneer een bepaalde techniek om de X aantal jaar uitgevoerd wordt.
        /// </summary>
        jaarperkeer,
        /// <summary>
        /// Bijvoorbeeld wanneer een bepaalde techniek X-aantal keer per jaar uitgevoerd wordt.
        /// </summary>
        keerperjaar
    }


    /// <summary>
    /// Verschillende soorten van notatie voor de duur van een fase
    /// </summary>
    /// <remarks>Dient gezien te worden in wisselwerking met tabel m_Fase.</remarks>
    public enum enmJaarType
    {
        /// <summary>
        /// Kan voorkomen bij het ontvangen van niet-waterdichte data-update
        /// </summary>
        onbekend,
        /// <summary>
        /// Het nazorgjaar-nummer: een 0 naar groter getal[en] - .5-waarden 
        /// tegenkomendee nazorgjaar-waarde: 0, 0.5, 1, 1.5,...
        /// </summary>
        nazorgjaar,
        /// <summary>
        /// Kalenderjaar-nummer: vanaf jaar 0, maar dan 0, 1,...
        /// </summary>
        kalenderjaar,
        /// <summary>
        /// De ewigheid
        /// </summary>
        eeuwigdurend
    }

    /// <summary>
    /// Enumeratieve omschrijvingen van de gekkenstallen van kostengroepen.
    /// Hoger niveau
    /// </summary>
    public enum enmKostenGroepType
    {
        /// <summary>
        /// Summier-groep met invloed op totaal ondergeschikt. Zodoende niet
        /// inheemsch op rapportageniveau (analyseniveau) in het tabelblad
        /// met de fases en kentallen.
        /// </summary>
        kostengroep = 1,
        /// <summary>
        /// Eenvoudige projectgroep zonder virtuele nazorgpeiling dus.
        /// </summary>
        projectEenvoudig,
        /// <summary>
        /// Complexe projectgroep met virtuele nazorgpeiling.
        /// </summary>
        projectComplex,
    }

    /// <summary>
    /// Enumeratieve omschrijvingen van de gekkenstallen van kostenposten.
    /// Lager niveau
    /// </summary>
    public enum enmKostenpostType
    {
        /// <summary>
        /// Standaard rekenmuisje-post. Waar je in rekt.
        /// </summary>
        standaardPost = 0,
        /// <summary>
        /// Aggregatiepost: berekend te kost vanuit een formule in tags...
        /// </summary>
        aggregatiePost = 1,
        /// <summary>
        /// NCW-post: Eentje die op de NCW-server moet worden uitgerekend.
        /// </summary>
        ncwPost = 2
    }

    /// <summary>
    /// Geeft aan of een NCW-post reeds is uitgevoerd in het verleden,
    /// of dat er iets is mission gegaan bij de berekening.
    /// </summary>
    public enum enmNCWcalcResultType
    {
        /// <summary>
        /// Berekening vindt plaats na afloop. Op dat moment niet gelukt.
        /// </summary>
        calculationError = 20,
        /// <summary>
        /// Post certificate heeft eenmaal gecontroleerd kunnen worden en
        /// verwerkt. Niet gelukt.
        /// </summary>
        preCalculationError = 10,
        /// <summary>
        /// Goed verlopen.
        /// </summary>
        calculatieSuccesvol = 1,
        /// <summary>
        /// Certificate nog niet opgehaald.
        /// </summary>
        nognietberekend = 0
    }

    /// <summary>
    /// Verschillende manieren om het verloop van de tijd aan te geven die worden gebruikt bij rapportage.
    /// </summary>
    public enum enmJaarTypeRapportage
    {
        /// <summary>
        /// het nazorgjaar-nummer: een 0 naar groter getal[en] - .5-waarden 
        /// tegenkomendee nazorgjaar-waarde: 0, 0.5, 1, 1.5,...
        /// </summary>
        nazorgjaar = 1,
        /// <summary>
        /// Kalenderjaar-nummer: vanaf jaar 0, maar dan 0, 1,...
        /// </summary>
        kalenderjaar,
        /// <summary>
        /// .. in meerdere delen... wat de gebruiker wil.
        /// </summary>
        zowelNazJrAlsKalJr,
        /// <summary>
        /// Alle jaren..
        /// </summary>
        conformInvoer
    }

    /// <summary>
    /// Enumeratieve opsomming van de manier van wijze waarop een kostengroep
    /// wordt opgedeeld (gefaseerd of niet)
    /// </summary>
    public enum enmFaseringsType
    {
        /// <summary>
        /// Zou niet mogen!!
        /// </summary>
        onbekend,
        /// <summary>
        /// Bij deze kring (types sequentiële en cummulatieve) moet je
        /// handmatig de 
        /// fases invullen vanaf een bepaald tijdstip, relatief ten
        /// opzichte van het nazorgjaartje waarin de investering in deze kring, 
        /// is gedaan c.q. vanaf het kalenderjaartje.
        /// </summary>
        concreet,
        /// <summary>
        /// In deze faseringstype kring (type recurrente fases) Er worden 
        /// geen aanvangsfases gehandmatigt ingevuld; 
        /// Alles wordt automatisch uitgerekend uitgaande
        /// van de cyclustijd van deze kring en de eerste jaarst(is enkel van
        /// toepassing bij kentallen/kostengroep/projectdth zijnde rekening-relevant).
        /// </summary>
        virtueel,
        /// <summary>
        /// Simpele groepjes van postjes. Geen fases...
        /// </summary>
        ongefaseerd
    }

    /// <summary>
    /// De manier waarop een bedrag wordt beinvloed door het nomineel-correctieprocedé
    /// [zie m_kental]
    /// </summary>
    public enum enmPrijsPeiltype
    {
        /// <summary>
        /// Invoerpeil
        /// </summary>
        invoer,
        /// <summary>
        /// Aanvang nazorgpeiling
        /// </summary>
        aanvangnazorg,
        /// <summary>
        /// Jaar uitgave
        /// </summary>
        jaaruitgave
    }

    public enum enmEditActie
    {
        // Deze enumeratie wordt gebruikt in verband met interactie met het menu met een aantal bewerkingsopdrachten op de structuurboom.

        /// <summary>
        /// Huidige object opslaan naar db
        /// </summary>
        save,

        /// <summary>
        /// Huidig object laten refreshen vanuit de db
        /// </summary>
        undo,

        /// <summary>
        /// Huidig object wissen
        /// </summary>
        delete,

        /// <summary>
        /// Huidig object naar RP/RK kopieren
        /// </summary>
        copy,

        /// <summary>
        /// Huidig object tijdelijk wissen en in RP opslaan
        /// </summary>
        cut,

        /// <summary>
        /// RP/RK object in de structuurboom plakken op de huidige locatie
        /// </summary>
        paste,

        /// <summary>
        /// Huidige object toevoegen aan de STRUCTUUR en in de db opslaan.
        /// </summary>
        add
    }

    /// <summary>
    /// Soort melding die een taak aan de gebruikersmelder doorgeeft (TaskBase.ExtraMessage); de
    /// nummers zijn die van de kleuren in de melder.
    /// </summary>
    public enum TaskMsgType : byte
    {
        /// <summary>
        /// Gewone melding (zwart).
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Waarschuwing (oranje).
        /// </summary>
        Warning = 1,
        /// <summary>
        /// Fout (rood).
        /// </summary>
        Error = 2,
        /// <summary>
        /// Detailregel (grijs), zoals een item in de boom dat niet opgeslagen kan worden.
        /// </summary>
        TreeItemNietOpslaanbaar = 3
    }
}
