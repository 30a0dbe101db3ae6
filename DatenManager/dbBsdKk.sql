-- Schema of the reference database dbBsdKk.mdb next to Lohn.exe (SocialInsuranceData), created
-- empty as an SQLite file by build/jet.targets.
CREATE TABLE LoKkBetriebsNummern (BNR TEXT PRIMARY KEY, WTL_BNR TEXT, KassenArt TEXT);
CREATE TABLE LoBvBetriebsNummern (BNR INT PRIMARY KEY, KurzBez TEXT, MeldeFilter TEXT, DummyMnr TEXT);
CREATE TABLE LoUv (Bbnr_UV TEXT, Gueltig_Ab TEXT);
CREATE TABLE LoUvAbrWerte (Bbnr_UV TEXT, Gueltig_Ab TEXT);
CREATE TABLE LoVollarbeiterRichtwert (Gueltig_Ab TEXT);
CREATE TABLE LoStaatsangehoerigkeit (LKZ TEXT, Staat TEXT, Schlussel TEXT, Staatsangehoerigkeit TEXT);
CREATE TABLE LoDsbdRechtsForm (
  Pruefstring1 TEXT, SchluesselRF TEXT, SchluesselRFERG TEXT, Plausi TEXT, Hinweis TEXT);
CREATE TABLE LoArbeitsagenturen (AgNr TEXT, Ort TEXT);
CREATE TABLE LoDav (UnId TEXT PRIMARY KEY);
CREATE TABLE LoBeitragssaetzeSv (UnId TEXT PRIMARY KEY);
CREATE TABLE LoRechengroessen (UnId TEXT PRIMARY KEY);
CREATE TABLE LoDsbdNegativListe (UnId TEXT PRIMARY KEY);
CREATE TABLE LoTaetigkeitsSchluesselN (UnId TEXT PRIMARY KEY);
