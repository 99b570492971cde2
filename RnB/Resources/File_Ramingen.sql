-- Schema of the ramingen data file (.rnbR) at DBVersion 11, in the T-SQL of the upgrade scripts, run through the
-- SQL Server CE stand-in (stubs/SqlServerCe) onto SQLite.
-- Tables and columns follow ORMRAMING's PersistenceInfoProviderCore; the end state of the upgrade
-- scripts in DBManagerRamingenFile (v2 AlgInvoerItem, v3 AlgParticipant, v7 Saved/Kental_ID/KentalInfo/
-- KentalApplied, v8 NCWcalcResultType/JaarPrijspeil, v9 Inflatie (SettingFinancieel.Inflatie dropped),
-- v10 KostenGroepType/Geopend (IsProject dropped), v11 PasswordHash).
-- Cascades: what belongs to one row goes with it. Not on the self-reference of KostenGroep (subgroups
-- are deleted one by one by TaskMuteerData.DeleteFromDb) and not on KostenPeriode.Fase_ID (the periods
-- of a phase are deleted before the phase, TaskMuteerData.DeleteFromDb). KostenPeriode.Fase_ID is checked
-- at commit: a period has no navigator to its phase, so a recursive save of a whole raming (one go, or an
-- import after MarkeerTreeAsNew) may insert a post's periods before the phases of its phasing setting.
-- DEFERRABLE INITIALLY DEFERRED is SQLite's (the stand-in passes it on as written).
-- Make the files: SqlCeEngine("data source=File_Ramingen_Empty.rnbR").CreateDatabase(), then this text without its
-- comment lines as one SqlCeCommand, then SqlCeEngine.Compact (the same for _Default).
PRAGMA page_size = 1024;

CREATE TABLE KostenGroep
(
    KostenGroep_ID          uniqueidentifier    NOT NULL CONSTRAINT PK_KostenGroep PRIMARY KEY,
    -- RnBCommon.enmKostenGroepType: 1 kostengroep, 2 projectEenvoudig, 3 projectComplex.
    KostenGroepType         int                 NOT NULL CONSTRAINT DF_KostenGroep_KostenGroepType DEFAULT 1,
    KostenGroepParent_ID    uniqueidentifier    NULL CONSTRAINT FK_KostenGroep_KostenGroep REFERENCES KostenGroep (KostenGroep_ID),
    Naam                    nvarchar(100)       NOT NULL,
    SortNr                  int                 NOT NULL DEFAULT 0,
    Opmerking               ntext               NULL,
    Saved                   datetime            NOT NULL CONSTRAINT DF_KostenGroep_saved DEFAULT 0,
    Geopend                 datetime            NULL,
    PasswordHash            nvarchar(50)        NULL
);

CREATE TABLE KostenPost
(
    KostenPost_ID           uniqueidentifier    NOT NULL CONSTRAINT PK_KostenPost PRIMARY KEY,
    KostenGroep_ID          uniqueidentifier    NOT NULL CONSTRAINT FK_KostenPost_KostenGroep REFERENCES KostenGroep (KostenGroep_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    Naam                    nvarchar(100)       NOT NULL,
    IsGefaseerd             bit                 NOT NULL DEFAULT 0,
    SortNr                  int                 NOT NULL,
    Opmerking               ntext               NULL,
    -- RnBCommon.enmKostenpostType: 0 standaardPost, 1 aggregatiePost, 2 ncwPost.
    KostenpostType          int                 NOT NULL,
    NCWinvoer               money               NULL,
    Samenloop               real                NOT NULL DEFAULT 0,
    Saved                   datetime            NOT NULL CONSTRAINT DF_KostenPost_saved DEFAULT 0
);

CREATE TABLE SettingFasering
(
    SettingFasering_ID      uniqueidentifier    NOT NULL CONSTRAINT PK_SettingFasering PRIMARY KEY,
    KostenGroep_ID          uniqueidentifier    NOT NULL CONSTRAINT FK_SettingFasering_KostenGroep REFERENCES KostenGroep (KostenGroep_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    -- RnBCommon.enmFaseringsType: 1 concreet, 2 virtueel, 3 ongefaseerd.
    FaseringOptie           int                 NOT NULL,
    Opmerking               ntext               NULL
);

CREATE TABLE Fase
(
    Fase_ID                 uniqueidentifier    NOT NULL CONSTRAINT PK_Fase PRIMARY KEY,
    SettingFasering_ID      uniqueidentifier    NOT NULL CONSTRAINT FK_Fase_SettingFasering REFERENCES SettingFasering (SettingFasering_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    Naam                    nvarchar(100)       NOT NULL,
    -- Years; -1 is an everlasting phase (Common.EEUWIGDURENDE_FASE).
    Duur                    int                 NOT NULL,
    SortNr                  int                 NOT NULL
);

CREATE TABLE KostenPeriode
(
    KostenPeriode_ID        uniqueidentifier    NOT NULL CONSTRAINT PK_KostenPeriode PRIMARY KEY,
    KostenPost_ID           uniqueidentifier    NOT NULL CONSTRAINT FK_KostenPeriode_KostenPost REFERENCES KostenPost (KostenPost_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    Fase_ID                 uniqueidentifier    NULL CONSTRAINT FK_KostenPeriode_Fase REFERENCES Fase (Fase_ID) DEFERRABLE INITIALLY DEFERRED,
    StartjaarType           int                 NOT NULL,
    Startjaar               int                 NULL,
    EindJaarType            int                 NOT NULL,
    Eindjaar                int                 NULL,
    FreqType                int                 NOT NULL,
    FreqValue               int                 NULL,
    BedragType              int                 NOT NULL,
    BedragEuro              money               NULL,
    BedragAantal            real                NULL,
    BedragEenheid           nvarchar(50)        NULL,
    NCWcalcResult           money               NOT NULL DEFAULT 0,
    AggregatieFormule       ntext               NULL,
    Opmerking               ntext               NULL,
    Saved                   datetime            NOT NULL CONSTRAINT DF_KostenPeriode_saved DEFAULT 0,
    -- A kental in a kentallen file (another file), so no foreign key.
    Kental_ID               uniqueidentifier    NULL,
    KentalInfo              ntext               NULL,
    KentalApplied           datetime            NULL,
    -- RnBCommon.enmNCWcalcResultType: 0 nognietberekend, 1 calculatieSuccesvol, 10/20 errors.
    NCWcalcResultType       int                 NOT NULL DEFAULT 0
);

CREATE TABLE SettingFinancieel
(
    SettingFinancieel_ID    uniqueidentifier    NOT NULL CONSTRAINT PK_SettingFinancieel PRIMARY KEY,
    Rente                   real                NOT NULL,
    AanvangsjaarNCWcalc     int                 NOT NULL,
    KostenGroep_ID          uniqueidentifier    NOT NULL CONSTRAINT FK_SettingFinancieel_KostenGroep REFERENCES KostenGroep (KostenGroep_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    Opmerking               ntext               NULL,
    JaarPrijspeil           int                 NOT NULL DEFAULT 0
);

CREATE TABLE Inflatie
(
    Inflatie_ID             uniqueidentifier    NOT NULL CONSTRAINT PK_Inflatie PRIMARY KEY,
    SettingFinancieel_ID    uniqueidentifier    NOT NULL CONSTRAINT FK_Inflatie_SettingFinancieel REFERENCES SettingFinancieel (SettingFinancieel_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    KalJaarVanaf            int                 NOT NULL,
    InflatiePerc            real                NOT NULL
);
CREATE UNIQUE INDEX IX_Inflatie_UniqueJaar ON Inflatie (SettingFinancieel_ID, KalJaarVanaf);

CREATE TABLE SettingAlgemeen
(
    SettingAlgemeen_ID      uniqueidentifier    NOT NULL CONSTRAINT PK_SettingAlgemeen PRIMARY KEY,
    KostenGroep_ID          uniqueidentifier    NOT NULL CONSTRAINT FK_SettingAlgemeen_KostenGroep REFERENCES KostenGroep (KostenGroep_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    LocatieNaam             nvarchar(250)       NULL,
    GlobisCode              nvarchar(100)       NULL,
    Opmerking               ntext               NULL
);

CREATE TABLE AlgInvoerItem
(
    AlgInvoerItem_ID        uniqueidentifier    NOT NULL CONSTRAINT PK_AlgInvoerItem PRIMARY KEY,
    SettingAlgemeen_ID      uniqueidentifier    NOT NULL CONSTRAINT FK_AlgInvoerItem_SettingAlgemeen REFERENCES SettingAlgemeen (SettingAlgemeen_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    Sleutel                 nvarchar(100)       NOT NULL,
    Waarde                  ntext               NOT NULL
);

CREATE TABLE AlgParticipant
(
    AlgParticipant_ID       uniqueidentifier    NOT NULL CONSTRAINT PK_AlgParticipant PRIMARY KEY,
    SettingAlgemeen_ID      uniqueidentifier    NOT NULL CONSTRAINT FK_AlgParticipant_SettingAlgemeen REFERENCES SettingAlgemeen (SettingAlgemeen_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    Rol                     nvarchar(100)       NOT NULL DEFAULT '',
    Naam                    nvarchar(100)       NOT NULL DEFAULT '',
    Cp                      nvarchar(100)       NULL,
    Tel                     nvarchar(30)        NULL,
    Email                   nvarchar(150)       NULL,
    Adres                   ntext               NULL,
    Referentiecode          ntext               NULL,
    Dossiernr               ntext               NULL
);

CREATE TABLE RnBSetting
(
    RnBKey                  nvarchar(50)        NOT NULL CONSTRAINT PK_RnBSetting PRIMARY KEY,
    RnBValue                nvarchar(50)        NOT NULL
);

-- Read by DBManagerBase: the schema version, and the lowest program version (Major.Minor.Build) that
-- may open the file; the program is 1.0.0.0.
INSERT INTO RnBSetting (RnBKey, RnBValue) VALUES ('DBVersion', '11');
INSERT INTO RnBSetting (RnBKey, RnBValue) VALUES ('MinAppVersion', '1.0.0');
