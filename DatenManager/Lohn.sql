-- Schema of the main database (Lohn.ini [DBPATH] DatenbankPfad), made into an SQLite file by
-- build/jet.targets; it holds no data but the TVersion row. Yes/No columns are BOOLEAN NOT NULL
-- DEFAULT 0, dates are 'yyyy/MM/dd' TEXT, UnId keys are GUID TEXT; INT reads back as Int32,
-- CURRENCY and DECIMAL as Decimal.

CREATE TABLE LoMandanten (
  MandNr INT PRIMARY KEY, MandName TEXT,
  Start BOOLEAN NOT NULL DEFAULT 0, Sperre BOOLEAN NOT NULL DEFAULT 0, SKR INT);

CREATE TABLE LoFirmenAllgemein (
  MandNr INT PRIMARY KEY, Sperre BOOLEAN NOT NULL DEFAULT 0,
  Name TEXT, Strasse TEXT, Ort TEXT, Email TEXT, Finanzamt TEXT, SteuerNr TEXT, SteuerNrAlt TEXT,
  Bundesland INT, BundeslandFi INT, ZertArt TEXT, ZertPath TEXT, ZertPin TEXT, PrivateKey TEXT, Certificate TEXT,
  TransferTicket TEXT, TestMerker TEXT, MonatAbgerechnet INT, AbrechnungsJahr INT,
  ElstamErstAnmeldung TEXT, ElstamMonatsliste TEXT, NamenSortierung BOOLEAN NOT NULL DEFAULT 0);

CREATE TABLE LoDeuvAbsender (
  AbsName TEXT, AbsStrasse TEXT, AbsPlz TEXT, AbsOrt TEXT, AbsTelefon TEXT, AbsEmail TEXT);

CREATE TABLE LoMonatsDatei (MandNr INT, Monat INT, Jahr INT);

CREATE TABLE LoPersAllgemein (
  MandNr INT, PersonalNr INT, Name TEXT, Vorname TEXT, Suchwort TEXT, GeburtsDatum TEXT,
  ArbEintritt TEXT, ArbAustritt TEXT, ArbWiedereintritt TEXT,
  Gesperrt BOOLEAN NOT NULL DEFAULT 0, Unterbrechungen INT,
  PRIMARY KEY (MandNr, PersonalNr));

CREATE TABLE LoPersVerarbDaten (
  MandNr INT, PersonalNr INT, Jahr INT, Monat INT, Sperre BOOLEAN NOT NULL DEFAULT 0,
  IdNr TEXT, Steuerklasse INT, Kinderfaktor DECIMAL(19,4), Faktor DECIMAL(19,4), Religion TEXT,
  FreibetragJahr CURRENCY, FreibetragMonat CURRENCY, HinzuRechBetrag CURRENCY,
  ElstamAn TEXT, ElstamAb TEXT, LstBeschDatum TEXT, StKlWechsel TEXT, PvAnPlus TEXT,
  PkvKvZahlBetrag CURRENCY, PkvPvZahlBetrag CURRENCY, PkvBasisZBetrag CURRENCY, Verworfen TEXT,
  AbrechnungsArt INT, ElstamSperre BOOLEAN NOT NULL DEFAULT 0,
  PRIMARY KEY (MandNr, PersonalNr, Jahr, Monat));

CREATE TABLE LoPersElstam (
  UnId TEXT PRIMARY KEY, MandNr INT, PersonalNr INT, Name TEXT, IdNr TEXT, GeburtsDatum TEXT,
  RefGueltigAb TEXT, ArbEintritt TEXT, ArbAustritt TEXT, HauptArbGeber BOOLEAN NOT NULL DEFAULT 0,
  Dienst INT, AgSteuerNr TEXT, ElstamWerte BOOLEAN NOT NULL DEFAULT 0, ElstamGueltigAb TEXT,
  Steuerklasse INT, KinderFaktor DECIMAL(19,4), ReligionAn TEXT, ReligionEheg TEXT,
  FreiBetragJahr CURRENCY, FreiBetragMonat CURRENCY, HinzuBetragJahr CURRENCY, HinzuBetragMonat CURRENCY,
  Storno BOOLEAN NOT NULL DEFAULT 0, TransferTicket TEXT, AnCodeUndMessage TEXT, AgCodeUndMessage TEXT,
  Datenart TEXT, ErstelltDatenart TEXT, DatenAbholungId TEXT, VerarbeitetAm TEXT,
  Verarbeitet BOOLEAN NOT NULL DEFAULT 0);

CREATE TABLE LoElstam (
  UnId TEXT PRIMARY KEY, MandNr INT, TestMerker BOOLEAN NOT NULL DEFAULT 0, DatenArt TEXT, AgSteuerNr TEXT,
  Storno BOOLEAN NOT NULL DEFAULT 0, ErstelltDatenart TEXT, TransferTicket TEXT, SendenTransferticket TEXT,
  DatenAbholungId TEXT, VerarbeitetAm TEXT, Verarbeitet BOOLEAN NOT NULL DEFAULT 0, Verworfen TEXT);

CREATE TABLE LoElstamId (
  UnId TEXT PRIMARY KEY, ElstamUnId TEXT, DatenAbholungId TEXT, DatenAbholungIdOk BOOLEAN NOT NULL DEFAULT 0,
  SendungVerarbeitet TEXT, Verarbeitet BOOLEAN NOT NULL DEFAULT 0, AgCodeUndMessage TEXT);

CREATE TABLE LoPersElstamKvPv (UnId TEXT PRIMARY KEY);
CREATE TABLE LoPersElstamGueltigAb (UnId TEXT PRIMARY KEY);
CREATE TABLE LoPersElstamKvPvGueltigAb (UnId TEXT PRIMARY KEY);

CREATE TABLE LoLstBescheinigung (
  UnId TEXT PRIMARY KEY, MandNr INT, PersonalNr INT, Jahr INT, AnzahlU INT, TransferTicket TEXT, RefKmId TEXT,
  Anrede TEXT, Name TEXT, Strasse TEXT, Ort TEXT, ETin TEXT, IdNr TEXT, GebDatum TEXT,
  StKl TEXT, ZKF TEXT, Freibetrag TEXT, Hinzu TEXT, Religion TEXT, Tabelle TEXT, Grossbuchstaben TEXT,
  AGS TEXT, AgName TEXT, AgStrasse TEXT, AgOrt TEXT, StartDatum TEXT, EndeDatum TEXT,
  VbErsterBezug TEXT, FiAmt TEXT, FiAmtNr TEXT, Wert TEXT, WertName TEXT, FreierText TEXT,
  Brutto CURRENCY, Lst CURRENCY, Solz CURRENCY, Kst1 CURRENCY, Kst2 CURRENCY, Versorg CURRENCY,
  StPflAbfindung CURRENCY, LstAbf CURRENCY, SolzAbf CURRENCY, Kist1Abf CURRENCY, Kist2Abf CURRENCY,
  NettoKug CURRENCY, StFrWegeGeld CURRENCY, FahrtZuschussWA CURRENCY, StFrPensZuschuss CURRENCY,
  StPflAbfindungVoll CURRENCY, VerpflegZuschuss CURRENCY, StFrHaushZuschuss CURRENCY,
  RvAG CURRENCY, RvAN CURRENCY, RvAGBv CURRENCY, RvAnBv CURRENCY, KvAn CURRENCY, PvAn CURRENCY, AvAn CURRENCY,
  PKvKvPv CURRENCY, ZuschussSv CURRENCY, Sv CURRENCY, BemgrLageVB CURRENCY, VbSZ CURRENCY,
  AnWiBau CURRENCY, ArbAngKammer CURRENCY, AgZuschussKv CURRENCY, AgZuschussPKv CURRENCY, AgZuschussPv CURRENCY,
  Storno BOOLEAN NOT NULL DEFAULT 0);

CREATE TABLE LoLstBeschErg (
  UnId TEXT PRIMARY KEY, MandNr INT, PersonalNr INT, TransferTicket TEXT,
  Name TEXT, Wert CURRENCY, TextBez TEXT, Uebermittelt TEXT);

CREATE TABLE TVersion (
  UnId TEXT PRIMARY KEY, Abgeschlossen BOOLEAN NOT NULL DEFAULT 0,
  AbschlGrund TEXT, AbschlUser TEXT, OpenUser TEXT);
-- Open.DatenbankIstAbgeschlossen and DatenbankAbschliessen keep the lock state in the first row.
INSERT INTO TVersion (UnId, Abgeschlossen) VALUES ('{00000000-0000-0000-0000-000000000001}', 0);

CREATE TABLE LoAdminUser (BenutzerNr INT, Benutzer TEXT, MenuePunkt TEXT, Recht INT);
-- The start sets no user, so user 0 works; right 15 on L.10 lets it check and send ELStAM data.
INSERT INTO LoAdminUser (BenutzerNr, Benutzer, MenuePunkt, Recht) VALUES (0, 'Admin', 'L.10', 15);
CREATE TABLE LbArbeitsZeit (MandNr INT, AztTabNr INT, MonatsStd DOUBLE);
CREATE TABLE LoNamenszusatz (Namenszusatz TEXT);
CREATE TABLE LoVorsatzwort (Vorsatzwort TEXT);
CREATE TABLE LoStaatsangehoerigkeit (LKZ TEXT, Staat TEXT, Schlussel TEXT, Staatsangehoerigkeit TEXT);
CREATE TABLE LoKrankEinzugsStellen (Nr INT, Name TEXT);
CREATE TABLE LoAbteilungen (MandNr INT, Abteilung TEXT);
CREATE TABLE LoKrankenkassen (
  MandNr INT, Monat INT, KkNr INT, KkBez TEXT, Inaktiv BOOLEAN NOT NULL DEFAULT 0, KkArt INT);
CREATE TABLE LoBanken (MandNr INT, BankNr INT, Name TEXT);
CREATE TABLE LoKostenstellen (MandNr INT, KstNr INT, KstBez TEXT);
CREATE TABLE LbBaustellen (MandNr INT, BaustNr INT, Suchwort TEXT);
CREATE TABLE LoLohnarten (
  MandNr INT, LohnartNr INT, LohnartBez TEXT, Aktiv BOOLEAN NOT NULL DEFAULT 0,
  BerechnungsArt INT, UnRegelmEntgelt BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE LoBgUv (MandNr INT, BgNr INT, Bezeichnung TEXT, BetriebsNr TEXT, InAktiv BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE LbBgGefahrenklassen (
  UnId TEXT PRIMARY KEY, MandNr INT, Gefahrenklasse TEXT, Bezeichnung TEXT, Gueltig_Bis TEXT,
  InAktiv BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE LoDsbdRechtsForm (
  Pruefstring1 TEXT, SchluesselRF TEXT, SchluesselRFERG TEXT, Plausi TEXT, Hinweis TEXT);
CREATE TABLE LoTaetigkeitsSchluesselN (UnId TEXT PRIMARY KEY);
