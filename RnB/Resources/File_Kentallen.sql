-- Schema of the kentallen data file (.rnbK) at DBVersion 5, for SQLite (the SQL Server CE stand-in).
-- Tables and columns follow ORMKENTALLEN's PersistenceInfoProviderCore; the end state of the upgrade
-- scripts in DBManagerKentallenFile (v2 Saved, v3 JaarPrijspeil/Omstandigheden, v4 Bron, v5 PasswordHash).
-- Text compares without regard to case, as in SQL Server CE; its "datetime DEFAULT 0" is 1900-01-01.
-- The NOT NULL int/bit columns default to 0: the program inserts rows without some of them
-- (TaskMuteerData.AddKentalGroep gives a new list no SortNr, the IPO import sets only some flags).
-- Make the files:  sqlite3 File_Kentallen_Empty.rnbK < File_Kentallen.sql   (the same for _Default)
PRAGMA page_size = 1024;
PRAGMA foreign_keys = ON;

CREATE TABLE KentalGroep
(
    KentalGroep_ID          uniqueidentifier    NOT NULL CONSTRAINT PK_KentalGroep PRIMARY KEY,
    Naam                    nvarchar(100)       NOT NULL COLLATE NOCASE,
    IsProject               bit                 NOT NULL DEFAULT 0,
    -- A subgroup points at its parent; no cascade on the self-reference (a cycle), subgroups are
    -- deleted by KentalGroepEntity.DeleteCascadingRecursive.
    KentalGroepParent_ID    uniqueidentifier    NULL CONSTRAINT FK_KentalGroep_KentalGroep REFERENCES KentalGroep (KentalGroep_ID),
    SortNr                  int                 NOT NULL DEFAULT 0,
    Opmerking               ntext               NULL COLLATE NOCASE,
    Saved                   datetime            NOT NULL CONSTRAINT DF_KentalGroep_saved DEFAULT '1900-01-01 00:00:00',
    JaarPrijspeil           int                 NULL,
    Bron                    nvarchar(50)        NULL COLLATE NOCASE,
    PasswordHash            nvarchar(50)        NULL COLLATE NOCASE
);

CREATE TABLE Kental
(
    Kental_ID               uniqueidentifier    NOT NULL CONSTRAINT PK_Kental PRIMARY KEY,
    KentalGroep_ID          uniqueidentifier    NOT NULL CONSTRAINT FK_Kental_KentalGroep REFERENCES KentalGroep (KentalGroep_ID) ON UPDATE CASCADE ON DELETE CASCADE,
    StartjaarTypeMin        int                 NOT NULL DEFAULT 0,
    StartjaarMin            int                 NULL,
    EindJaarTypeMin         int                 NOT NULL DEFAULT 0,
    EindjaarMin             int                 NULL,
    FreqTypeMin             int                 NOT NULL DEFAULT 0,
    FreqValueMin            int                 NULL,
    BedragTypeMin           int                 NOT NULL DEFAULT 0,
    BedragEuroMin           money               NULL,
    BedragEenheidMin        nvarchar(50)        NULL COLLATE NOCASE,
    BedragAantalMin         real                NULL,
    StartjaarTypeMax        int                 NOT NULL DEFAULT 0,
    StartjaarMax            int                 NULL,
    EindJaarTypeMax         int                 NOT NULL DEFAULT 0,
    EindjaarMax             int                 NULL,
    FreqTypeMax             int                 NOT NULL DEFAULT 0,
    FreqValueMax            int                 NULL,
    BedragTypeMax           int                 NOT NULL DEFAULT 0,
    BedragEuroMax           money               NULL,
    BedragEenheidMax        nvarchar(50)        NULL COLLATE NOCASE,
    BedragAantalMax         real                NULL,
    Naam                    nvarchar(100)       NOT NULL COLLATE NOCASE,
    Opmerking               ntext               NULL COLLATE NOCASE,
    SortNr                  int                 NOT NULL DEFAULT 0,
    HasFrequentieMin        bit                 NOT NULL DEFAULT 0,
    HasFrequentieMax        bit                 NOT NULL DEFAULT 0,
    HasKostenPerKeerMin     bit                 NOT NULL DEFAULT 0,
    HasKostenPerKeerMax     bit                 NOT NULL DEFAULT 0,
    HasStartjaarMin         bit                 NOT NULL DEFAULT 0,
    HasStartjaarMax         bit                 NOT NULL DEFAULT 0,
    HasEindjaarMin          bit                 NOT NULL DEFAULT 0,
    HasEindjaarMax          bit                 NOT NULL DEFAULT 0,
    Saved                   datetime            NOT NULL CONSTRAINT DF_Kental_saved DEFAULT '1900-01-01 00:00:00',
    Omstandigheden          ntext               NULL COLLATE NOCASE,
    Bron                    nvarchar(50)        NULL COLLATE NOCASE
);

CREATE TABLE RnBSetting
(
    RnBKey                  nvarchar(50)        NOT NULL COLLATE NOCASE CONSTRAINT PK_RnBSetting PRIMARY KEY,
    RnBValue                nvarchar(50)        NOT NULL COLLATE NOCASE
);

-- Read by DBManagerBase: the schema version, and the lowest program version (Major.Minor.Build) that
-- may open the file; the program is 1.0.0.0.
INSERT INTO RnBSetting (RnBKey, RnBValue) VALUES ('DBVersion', '5');
INSERT INTO RnBSetting (RnBKey, RnBValue) VALUES ('MinAppVersion', '1.0.0');
