-- Schema of the help manual LohnHdb.mdb next to Lohn.exe (CsHandbuch): one page per InUnId, the
-- page text as RTF in InInhalt. Created empty as an SQLite file by build/jet.targets.
CREATE TABLE TInhalt (InUnId TEXT PRIMARY KEY, InInhalt TEXT);
