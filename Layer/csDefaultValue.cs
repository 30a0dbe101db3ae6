/*
 * Fills rows of ADO.NET data views with neutral starting values, and builds insert-statement
 * templates from a table's columns. SetKontenDefault, SetKontenDefaultRow, SetOpDefault and
 * SetLohnIntDefaultValue write fixed lists of named columns with zero, false or empty text, so
 * each one depends on those exact names existing in the view it is given. SetDvDefault and
 * SetRowVieDefault instead walk the table schema and pick a value by column name first, then by
 * column type. MakeInsertAbfrage and MakeInsertSQL read a table's schema through DataSimple and
 * produce lines of C# assignment text that assemble a column list and a matching value list; the
 * first writes that text to a file, the second returns it.
 */
using OwnFunctions;
using DatenManager;
using System.Windows.Forms;

namespace Layer
{
    /// <summary>
    /// Holds no state of its own; every method works only on the view, row or table name passed in,
    /// so one instance can serve any number of calls.
    /// </summary>
    public class csDefaultValue
    {
        /// <summary>
        /// Resets the row at position currentRow to blank values. The position counts in the view's
        /// sorted and filtered order, not in the table's row order. Every listed column name must
        /// exist in the view's table; a missing name makes the indexer throw, and the columns
        /// already written keep their new values while the rest stay untouched.
        /// </summary>
        public void SetKontenDefault(System.Data.DataView dtvKonten, int mandNr, int currentRow)
        {
                dtvKonten[currentRow]["Sperre"] = false;
                // MandNr is the only value in this method that comes from a parameter; every other
                // column gets a constant.
                dtvKonten[currentRow]["MandNr"] = mandNr;
                dtvKonten[currentRow]["KtoNr"] = 0;
                dtvKonten[currentRow]["Suchwort"] = "";
                dtvKonten[currentRow]["KtoName"] = "";
                dtvKonten[currentRow]["Anrede"] = "";
                dtvKonten[currentRow]["Zusatz"] = "";
                dtvKonten[currentRow]["Straße"] = "";
                dtvKonten[currentRow]["Lkz"] = "";
                dtvKonten[currentRow]["Ort"] = "";
                dtvKonten[currentRow]["Telefon"] = "";
                dtvKonten[currentRow]["Fax"] = "";
                dtvKonten[currentRow]["Handy"] = "";
                dtvKonten[currentRow]["KundenNr"] = "";
                dtvKonten[currentRow]["KdGruppe"] = 0;
                dtvKonten[currentRow]["EMail"] = "";
                dtvKonten[currentRow]["NettoTage"] = 0;
                dtvKonten[currentRow]["Zahlart"] = 0;
                dtvKonten[currentRow]["Bwa1"] = 0;
                dtvKonten[currentRow]["Bwa2"] = 0;
                dtvKonten[currentRow]["Bwa3"] = 0;
                dtvKonten[currentRow]["Bwa4"] = 0;
                dtvKonten[currentRow]["Bwa5"] = 0;
                dtvKonten[currentRow]["Bwa6"] = 0;
                dtvKonten[currentRow]["Bilanz1"] = 0;
                dtvKonten[currentRow]["Bilanz2"] = 0;
                dtvKonten[currentRow]["EBilanz"] = 0;
                dtvKonten[currentRow]["UstvaZeile"] = 0;
                dtvKonten[currentRow]["StSchl"] = 0;
                dtvKonten[currentRow]["SammelBuchung"] = false;
                dtvKonten[currentRow]["BilanzGuvKto"] = "";
                dtvKonten[currentRow]["Planwert1"] = 0;
                dtvKonten[currentRow]["Planwert2"] = 0;
                dtvKonten[currentRow]["FordVerbKto"] = 0;
                dtvKonten[currentRow]["SkontoFälligkeit"] = 0;
                dtvKonten[currentRow]["SkontoProzent"] = 0;
                // BuchungsDatum receives an empty string rather than a date, so this assignment
                // only succeeds where that column accepts a string value. The same holds for
                // LsDtOfSgntr further down.
                dtvKonten[currentRow]["BuchungsDatum"] = "";
                dtvKonten[currentRow]["Kennziffern"] = "";
                dtvKonten[currentRow]["Taxonomie"] = "";
                dtvKonten[currentRow]["BankName"] = "";
                dtvKonten[currentRow]["BankBlz"] = "";
                dtvKonten[currentRow]["BankKto"] = "";
                dtvKonten[currentRow]["IBan"] = "";
                dtvKonten[currentRow]["BicCode"] = "";
                dtvKonten[currentRow]["LsMandId"] = "";
                dtvKonten[currentRow]["LsDtOfSgntr"] = "";
                dtvKonten[currentRow]["AndererEmpfaenger"] = "";
                dtvKonten[currentRow]["Abbuchung"] = false;
                dtvKonten[currentRow]["Einzug"] = false;
                dtvKonten[currentRow]["LastschriftSperre"] = false;
                dtvKonten[currentRow]["MitarbeiterNr"] = 0;
                dtvKonten[currentRow]["MitarbeiterName"] = "";
                dtvKonten[currentRow]["UstIdnr"] = "";
                dtvKonten[currentRow]["OpLimit"] = 0;
                dtvKonten[currentRow]["MahnSperre"] = false;
                dtvKonten[currentRow]["MahnGruppe"] = 0;
                dtvKonten[currentRow]["Sprache"] = 0;
                dtvKonten[currentRow]["SaldenListenNummer"] = 0;
                dtvKonten[currentRow]["BuchungsSperre"] = false;
                dtvKonten[currentRow]["DatevAutomatikKto"] = false;
                dtvKonten[currentRow]["KeineDatev"] = false;
                dtvKonten[currentRow]["Zahltage"] = 0;
                dtvKonten[currentRow]["Konsolidierung"] = false;
                dtvKonten[currentRow]["SerienBrief"] = false;
            dtvKonten[currentRow]["KundenStatus"] = 0;
            dtvKonten[currentRow]["MahnungInEuro"] = false;
                dtvKonten[currentRow]["VerteilungsSperre"] = false;
                dtvKonten[currentRow]["Aufschlag"] = 0;
                dtvKonten[currentRow]["Anlagenkonto"] = false;
                dtvKonten[currentRow]["VstKto"] = 0;
                dtvKonten[currentRow]["UstKto"] = 0;
                dtvKonten[currentRow]["SteuerAusNetto"] = false;
                dtvKonten[currentRow]["NfStSchl"] = 0;
                dtvKonten[currentRow]["KeineNfoBl"] = false;
                dtvKonten[currentRow]["INFO"] = "";
                dtvKonten[currentRow]["KtoNrStBer"] = 0;
                dtvKonten[currentRow]["AuftragsBelastung"] = false;
                dtvKonten[currentRow]["Diverse"] = false;
                dtvKonten[currentRow]["KeineZm"] = false;
                dtvKonten[currentRow]["LsFirst"] = false;
                dtvKonten[currentRow]["DSGVO"] = 0;
                dtvKonten[currentRow]["OpSpiegelKto"] = 0;
            dtvKonten[currentRow]["ZahlungsGruppe"] = 0;
        }

        /// <summary>
        /// Writes the same columns with the same constants as SetKontenDefault, in the same order.
        /// It works on a row view the caller already holds, so no view or row index is needed, and
        /// changes made through drv land in that row directly.
        /// </summary>
        public void SetKontenDefaultRow(System.Data.DataRowView drv, int mandNr, int ktoNr)
        {
            drv["Sperre"] = false;
            drv["MandNr"] = mandNr;
            drv["KtoNr"] = 0;
            drv["Suchwort"] = "";
            drv["KtoName"] = "";
            drv["Anrede"] = "";
            drv["Zusatz"] = "";
            drv["Straße"] = "";
            drv["Lkz"] = "";
            drv["Ort"] = "";
            drv["Telefon"] = "";
            drv["Fax"] = "";
            drv["Handy"] = "";
            drv["KundenNr"] = "";
            drv["KdGruppe"] = 0;
            drv["EMail"] = "";
            drv["NettoTage"] = 0;
            drv["Zahlart"] = 0;
            drv["Bwa1"] = 0;
            drv["Bwa2"] = 0;
            drv["Bwa3"] = 0;
            drv["Bwa4"] = 0;
            drv["Bwa5"] = 0;
            drv["Bwa6"] = 0;
            drv["Bilanz1"] = 0;
            drv["Bilanz2"] = 0;
            drv["EBilanz"] = 0;
            drv["UstvaZeile"] = 0;
            drv["StSchl"] = 0;
            drv["SammelBuchung"] = false;
            drv["BilanzGuvKto"] = "";
            drv["Planwert1"] = 0;
            drv["Planwert2"] = 0;
            drv["FordVerbKto"] = 0;
            drv["SkontoFälligkeit"] = 0;
            drv["SkontoProzent"] = 0;
            drv["BuchungsDatum"] = "";
            drv["Kennziffern"] = "";
            drv["Taxonomie"] = "";
            drv["BankName"] = "";
            drv["BankBlz"] = "";
            drv["BankKto"] = "";
            drv["IBan"] = "";
            drv["BicCode"] = "";
            drv["LsMandId"] = "";
            drv["LsDtOfSgntr"] = "";
            drv["AndererEmpfaenger"] = "";
            drv["Abbuchung"] = false;
            drv["Einzug"] = false;
            drv["LastschriftSperre"] = false;
            drv["MitarbeiterNr"] = 0;
            drv["MitarbeiterName"] = "";
            drv["UstIdnr"] = "";
            drv["OpLimit"] = 0;
            drv["MahnSperre"] = false;
            drv["MahnGruppe"] = 0;
            drv["Sprache"] = 0;
            drv["SaldenListenNummer"] = 0;
            drv["BuchungsSperre"] = false;
            drv["DatevAutomatikKto"] = false;
            drv["KeineDatev"] = false;
            drv["Zahltage"] = 0;
            drv["Konsolidierung"] = false;
            drv["SerienBrief"] = false;
            drv["KundenStatus"] = 0;
            drv["MahnungInEuro"] = false;
            drv["VerteilungsSperre"] = false;
            drv["Aufschlag"] = 0;
            drv["Anlagenkonto"] = false;
            drv["VstKto"] = 0;
            drv["UstKto"] = 0;
            drv["SteuerAusNetto"] = false;
            drv["NfStSchl"] = 0;
            drv["KeineNfoBl"] = false;
            drv["INFO"] = "";
            drv["KtoNrStBer"] = 0;
            drv["AuftragsBelastung"] = false;
            drv["Diverse"] = false;
            drv["KeineZm"] = false;
            drv["LsFirst"] = false;
            drv["DSGVO"] = 0;
            drv["OpSpiegelKto"] = 0;
            drv["ZahlungsGruppe"] = 0;
        }

        /// <summary>
        /// Follows the pattern of SetKontenDefault for the row at view position currentRow: MandNr
        /// comes from the caller and everything else becomes zero, false or empty text. The
        /// date-named columns, such as ZahlungsDatum, FälligkeitsDatum, MahnDatum and ErfDatum, are
        /// all given empty strings, so they must accept text values.
        /// </summary>
        public void SetOpDefault(System.Data.DataView dtv, int mandNr, int currentRow)
        {
            dtv[currentRow]["Sperre"] = false;
            dtv[currentRow]["MandNr"] = mandNr;
            dtv[currentRow]["BearbNr"] = 0;
            dtv[currentRow]["LfdNr"] = 0;
            dtv[currentRow]["ZahlungsDatum"] = "";
            dtv[currentRow]["KtoNr"] = 0;
            dtv[currentRow]["RgNr"] = "";
            dtv[currentRow]["Umsatz"] = 0;
            dtv[currentRow]["VerrUmsatz"] = 0;
            dtv[currentRow]["BuchungsDatum"] = "";
            dtv[currentRow]["FälligkeitsDatum"] = "";
            dtv[currentRow]["GegenKto"] = "";
            dtv[currentRow]["BuchungsText"] = "";
            dtv[currentRow]["BelegNr"] = "";
            dtv[currentRow]["RestBetrag"] = false;
            dtv[currentRow]["MahnSperre"] = false;
            dtv[currentRow]["ZahlungsSperre"] = false;
            dtv[currentRow]["KostenTräger"] = "";
            dtv[currentRow]["RechOderZahlung"] = "";
            dtv[currentRow]["MahnDatum"] = "";
            dtv[currentRow]["TaxiText"] = "";
            dtv[currentRow]["Info"] = "";
            dtv[currentRow]["NextMahnung"] = "";
            dtv[currentRow]["ProvBemerkung"] = "";
            dtv[currentRow]["PeriodenDatum"] = "";
            dtv[currentRow]["BankName"] = "";
            dtv[currentRow]["WiederVorlage"] = "";
            dtv[currentRow]["VorText"] = "";
            dtv[currentRow]["Aufgeteilt"] = false;
            dtv[currentRow]["DruckErfolgt"] = false;
            dtv[currentRow]["OpBezahlt"] = false;
            dtv[currentRow]["EuroChange"] = false;
            dtv[currentRow]["ZeIntErfolgt"] = false;
            dtv[currentRow]["ZaSt"] = false;
            dtv[currentRow]["AuftragsNr"] = false;
            dtv[currentRow]["VerrDatum"] = "";
            dtv[currentRow]["ErfDatum"] = "";
            dtv[currentRow]["Storno"] = false;
            dtv[currentRow]["MahnStufe"] = 0;
            dtv[currentRow]["ZahlungsArt"] = 0;
            dtv[currentRow]["SkontoProz"] = 0;
            dtv[currentRow]["SkontoTage"] = 0;
            dtv[currentRow]["StSchl"] = 0;
            dtv[currentRow]["Währung"] = 0;
            dtv[currentRow]["MitarbeiterNr"] = 0;
            dtv[currentRow]["WährungsBetrag"] = 0;
            dtv[currentRow]["ZahlungsGruppe"] = 0;
            dtv[currentRow]["ProvAbzug"] = 0;
            dtv[currentRow]["NochZuZahlen"] = 0;
            dtv[currentRow]["Skontierbar"] = 0;
            dtv[currentRow]["Skonto"] =0;
            dtv[currentRow]["StatusKz"] = 0;
            dtv[currentRow]["ZVorgang"] = 0;
            dtv[currentRow]["RatenModell"] = 0;
            dtv[currentRow]["UmsatzVorVerr"] = 0;
        }

        /// <summary>
        /// Blanks the row at view position c. Unlike the other fixed setters, it sets MandNr to the
        /// constant 0 instead of taking it from a parameter.
        /// </summary>
        public void SetLohnIntDefaultValue(System.Data.DataView dv, int c)
        {
            dv[c]["Sperre"] = false;
            // UnID is the only column here whose value is produced by a call,
            // ClsFunktionen.GetGUID. Because it is written on every call, resetting an existing
            // row also replaces its UnID.
            dv[c]["UnID"] = ClsFunktionen.GetGUID();
            dv[c]["MandNr"] = 0;
            dv[c]["DANWENDER"] = 0;
            dv[c]["NAME1"] = "";
            dv[c]["NAME2"] = "";
            dv[c]["NAME3"] = "";
            dv[c]["STRASSE"] = "";
            dv[c]["STRASSE"] = "";
            dv[c]["ORT"] = "";
            dv[c]["DSATZ"] = 0;
            dv[c]["DDATUM"] = "";
            dv[c]["DPERIODE"] = 0;
            dv[c]["DRGNR"] = "";
            dv[c]["DBEL"] = "";
            dv[c]["DSTSCHL"] = 0;
            dv[c]["DUMSATZ"] = 0;
            dv[c]["DUMSSH"] = "";
            dv[c]["DSKONTO"] =0;
            dv[c]["DKTOSACH"] = 0;
            dv[c]["DKTOPERS"] = 0;
            dv[c]["DKSTELLE"] = 0;
            dv[c]["DKTRAEGER"] = 0;
            dv[c]["DTEXT"] = "";
            dv[c]["DWAEHRUNG"] = 0;
            dv[c]["VALUTA"] = 0;
            dv[c]["DKST_BEZ"] = "";
            dv[c]["DKST_ART"] = "";
            dv[c]["DKTR_BEZ"] = "";
            dv[c]["DKTR_ART"] = "";
            dv[c]["DKSTSAMM"] = 0;
            dv[c]["DKTRSAMM"] = 0;
            dv[c]["DARBNR"] = 0;
            dv[c]["DKOSTPER"] = 0;
            dv[c]["DKOSTTAG"] = 0;
            dv[c]["DKOSTLFNR"] = 0;
            dv[c]["SKONTOFLG"] = 0;
            dv[c]["SKONTOPRZ"] = 0;
            dv[c]["SUCHWORT"] = "";
            dv[c]["LAND"] = "";
        }

        /// <summary>
        /// Sets every column of the row at view position currentRow, so it suits any table without
        /// a fixed column list. Special column names are checked before data types, which means a
        /// string column called unid gets a GuidNew value rather than empty text.
        /// </summary>
        public void SetDvDefault(System.Data.DataView dtv, int currentRow, bool genericUnId = false)
        {
            // Index c addresses both the schema column and the row field; the two stay aligned
            // because both come from dtv.Table.
            for (int c = 0; c < dtv.Table.Columns.Count; c++)
            {
                System.Type colType = dtv.Table.Columns[c].DataType;

                // The name is lowered once, so the checks below ignore case; UnID, UNID and unid
                // all match "unid".
                string strCol = dtv.Table.Columns[c].ColumnName.ToLower();
                if (strCol.ToLower()=="unid") // Prüfe, ob es sich um ein  GUID-Feld handelt
                {
                    // For example, a String unid column with genericUnId false gets a value from
                    // ClsFunktionen.GuidNew. An Int64 unid, or any unid when genericUnId is true,
                    // keeps whatever the row already holds.
                    if (!colType.Equals(typeof(System.Int64)) && !genericUnId) // Prüfe, ob der Datentyp ≠ SERIAL ist
                    {
                        dtv[currentRow][c] = ClsFunktionen.GuidNew();
                    }
                }
                else if(strCol == "gefklunid"|| strCol == "meldeid"|| strCol == "unidoriginal"|| strCol == "meldestempel")
                {
                    //default null guid
                    dtv[currentRow][c] = "{00000000-0000-0000-0000-000000000000}";
                }
                else if (strCol.ToLower() == "gefklunId")
                {
                    dtv[currentRow][c] = "{ 00000000 - 0000 - 0000 - 0000 - 000000000000}";
                }
                else if (colType == System.Type.GetType("System.Byte"))
                {
                    // Type.GetType with a full framework name returns the same Type object as
                    // typeof, so the equality checks match each numeric kind from Byte to Decimal
                    // exactly. Types that are not listed, such as DateTime or Guid, fall through
                    // to the final else.
                    dtv[currentRow][c] = 0;
                }
                else if (colType == System.Type.GetType("System.SByte"))
                {
                    dtv[currentRow][c] = 0;
                }
                else if (colType == System.Type.GetType("System.Int16"))
                {
                    dtv[currentRow][c] = 0;
                }
                else if (colType == System.Type.GetType("System.Int32"))
                {
                    dtv[currentRow][c] = 0;
                }
                else if (colType == System.Type.GetType("System.Int64"))
                {
                    dtv[currentRow][c] = 0;
                }
                else if (colType == System.Type.GetType("System.Double"))
                {
                    dtv[currentRow][c] = 0;
                }
                else if (colType == System.Type.GetType("System.Decimal"))
                {
                    dtv[currentRow][c] = 0;
                }
                else if (colType == System.Type.GetType("System.String"))
                {
                   
                        dtv[currentRow][c] = "";
                }
                else if (colType == System.Type.GetType("System.Boolean"))
                {
                    dtv[currentRow][c] = 0;
                }
                else
                {
                    // For any other column type, the row first tries an empty string and then 0.
                    // Only if both assignments throw does it show the column name in a message
                    // box; it then moves on to the next column, and that column keeps its previous
                    // value.
                    try
                    {
                        dtv[currentRow][c] = "";
                    }
                    catch
                    {
                        try
                        {
                            dtv[currentRow][c] = 0;
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("Fehler bei " + dtv.Table.Columns[c].ColumnName.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same name-then-type defaulting as SetDvDefault to a row view the caller
        /// holds. The column list comes from dtv and fields are addressed by index c, so drv must
        /// share dtv's table or at least its column order. In contrast to SetDvDefault, a column
        /// named text keeps its current value, there is no genericUnId switch, so a non-Int64 unid
        /// always gets GuidNew, and the extra GUID-like names get no special case.
        /// </summary>
        public void SetRowVieDefault(System.Data.DataRowView drv, System.Data.DataView dtv)
        {
            for (int c = 0; c < dtv.Table.Columns.Count; c++)
            {
                System.Type colType = dtv.Table.Columns[c].DataType;

                string strCol = dtv.Table.Columns[c].ColumnName.ToLower();
                if (strCol == "text")
                {
                    //use default(string) and leave it
                }
                else if (strCol.ToLower() == "unid") // Prüfe, ob es sich um ein  GUID-Feld handelt
                {
                    if (!colType.Equals(typeof(System.Int64))) // Prüfe, ob der Datentyp ≠ SERIAL ist
                    {
                        drv[c] = OwnFunctions.ClsFunktionen.GuidNew();
                    }
                }
                else if (colType == System.Type.GetType("System.Byte"))
                {
                    drv[c] = 0;
                }
                else if (colType == System.Type.GetType("System.SByte"))
                {
                    drv[c] = 0;
                }
                else if (colType == System.Type.GetType("System.Int16"))
                {
                    drv[c] = 0;
                }
                else if (colType == System.Type.GetType("System.Int32"))
                {
                    drv[c] = 0;
                }
                else if (colType == System.Type.GetType("System.Int64"))
                {
                    drv[c] = 0;
                }
                else if (colType == System.Type.GetType("System.Double"))
                {
                    drv[c] = 0;
                }
                else if (colType == System.Type.GetType("System.Decimal"))
                {
                    drv[c] = 0;
                }
                else if (colType == System.Type.GetType("System.String"))
                {

                    drv[c] = "";
                }
                else if (colType == System.Type.GetType("System.Boolean"))
                {
                    drv[c] = 0;
                }
                else
                {
                    // Uses the same fallback as SetDvDefault: try empty text, then 0, then name
                    // the column in a message box and continue.
                    try
                    {
                        drv[c] = "";
                    }
                    catch
                    {
                        try
                        {
                            drv[c] = 0;
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("Fehler bei " + dtv.Table.Columns[c].ColumnName.ToString());
                        }
                    }
                }
            }
        }


        /// <summary>
        /// For every column of tableName, builds a pair of C# source lines: one that assembles the
        /// insert column list in strFieldsAuflistung and one that assembles a matching default
        /// value list in strSqlValue. The text is written to a file named InsertSQL_ followed by
        /// the table name, with no extension, in GlobalParam.DataBasePfadOnly.
        /// </summary>
        public void MakeInsertAbfrage(string tableName, bool genericUnId, int mandNr = 1)
        {
            // This is the separator written after each column name. It changes to a closing
            // parenthesis on the last column, so the generated list ends like (A,B,C).
            string strTrenner = ",";
            string strFeldPrefix = "";
            string strWertPrefix = "";
            // Stays true only until the first column is handled. The first pair of lines uses =
            // and opens the parenthesis, and every later pair uses += so the generated code keeps
            // appending.
            bool neueListe = true;
            // Zahlenfolge marks numeric columns and Boolean marks Boolean columns; together they
            // decide whether the generated default is 0 or an empty SQL string ''.
            bool Zahlenfolge = false;
            bool Boolean = false;
            bool last = false;
            DataSimple DataSimple = new DataSimple();
            // A double quote, used to wrap each generated piece so it reads as a C# string
            // literal.
            char c = '"';
            // Only the column schema of the result is used; the rows selected by mandNr are never
            // read.
            DataSimple.Open("SELECT * FROM " + tableName + " WHERE MandNr = " + mandNr, "", false, false, "");
            System.Data.DataView sm = DataSimple.DataView();
            string fieldList = "";
            string sqlValueList = "";
            string str = "";
            for (int i = 0; i < sm.Table.Columns.Count; i++)
            {
                // Example with the three columns MandNr (Int32), Name (String) and Sperre
                // (Boolean): the output lines are strFieldsAuflistung = "(MandNr," and strSqlValue
                // = "(0,", then strFieldsAuflistung += "Name," and strSqlValue += "'',", then
                // strFieldsAuflistung += "Sperre)" and strSqlValue += "0)".
                if (i == sm.Table.Columns.Count - 1)
                {
                    strTrenner = ")";
                    last = true;
                }
                    System.Type type = sm.Table.Columns[i].DataType;
                    System.Data.DataColumn dataCol = sm.Table.Columns[i];
                    string colname = dataCol.ColumnName;
                    if (neueListe)
                    {
                        strFeldPrefix = "strFieldsAuflistung = " + c + "(";
                        strWertPrefix = "strSqlValue = " + c + "(";
                        neueListe = false;

                    }
                    else
                    {
                        strFeldPrefix = "strFieldsAuflistung += " + c;
                        strWertPrefix = "strSqlValue += " + c;
                    }
                    if (colname.ToLower() == "unid")  // Wird vom Server beim Insert verwaltet
                    {
                        if (type.Equals(typeof(System.Int64)) && !genericUnId)  // SERIAL Nummer, wird aber nicht in der Tabelle 
                        {
                            {
                                // An Int64 unid without genericUnId stays in the column list and
                                // is given the value 0.
                                fieldList = strFeldPrefix + dataCol.ColumnName + strTrenner + c;
                                sqlValueList = strWertPrefix + "0," + c;
                            }
                        }
                        else
                        {
                            // A non-Int64 unid gets a GuidNew value written into the generated
                            // text as a quoted literal, so each run of this method produces a
                            // different constant. With genericUnId set, the unid column is left
                            // out of both lists, whatever its type.
                            if (!genericUnId)
                            {
                                    fieldList = strFeldPrefix + dataCol.ColumnName + strTrenner + c;
                                    sqlValueList = strWertPrefix + "'" + ClsFunktionen.GuidNew() + "'" + strTrenner + c;
                            }
                            else
                            {
                                fieldList = "";
                                sqlValueList = "";
                            }
                        }
                    }
                    else
                    {
                        // The flags are reset for each column so that a numeric or Boolean
                        // previous column does not carry over to this one.
                        Zahlenfolge = false;
                        Boolean = false;
                        fieldList = strFeldPrefix + dataCol.ColumnName + strTrenner + c;
                        // Types outside this chain, such as DateTime, leave both flags false. They
                        // are therefore given an empty string value, just like text columns.
                        if (dataCol.DataType == System.Type.GetType("System.Byte"))
                        {
                            Zahlenfolge = true;
                        }
                        else if (dataCol.DataType == System.Type.GetType("System.SByte"))
                        {
                            Zahlenfolge = true;
                        }
                        else if (dataCol.DataType == System.Type.GetType("System.Int16"))
                        {
                            Zahlenfolge = true;
                        }
                        else if (dataCol.DataType == System.Type.GetType("System.Int32"))
                        {
                            Zahlenfolge = true;
                        }
                        else if (dataCol.DataType == System.Type.GetType("System.Int64"))
                        {
                            Zahlenfolge = true;
                        }
                        else if (dataCol.DataType == System.Type.GetType("System.Double"))
                        {
                            Zahlenfolge = true;
                        }
                        else if (dataCol.DataType == System.Type.GetType("System.Decimal"))
                        {
                            Zahlenfolge = true;
                        }
                        else if (dataCol.DataType == System.Type.GetType("System.String"))
                        {
                            Zahlenfolge = false;
                        }
                        else if (dataCol.DataType == System.Type.GetType("System.Boolean"))
                        {
                            Boolean = true;
                        }


                        // On the last column the value closes the list with ) instead of a comma,
                        // matching strTrenner on the field side.
                        if (last)
                        {
                            if (!Zahlenfolge && !Boolean)
                            {
                                sqlValueList = strWertPrefix + "'')" + c;
                            }
                            else if (Boolean)
                            {
                                sqlValueList = strWertPrefix + "0)" + c;

                            }
                            else
                                sqlValueList = strWertPrefix + "0)" + c;
                        }
                        else
                        {
                            if (!Zahlenfolge && !Boolean)
                            {
                                sqlValueList = strWertPrefix + "''," + c;
                            }
                            else if(Boolean)
                            {
                                sqlValueList = strWertPrefix + "0," + c;
                            }
                            else
                               sqlValueList = strWertPrefix + "0," + c;
                        }

                    }

                    // Each column appends its field line followed by ClsFunktionen.VbCrLf(1) and
                    // its value line followed by ClsFunktionen.CrLf(2), so the two lines for one
                    // column stay adjacent in the output.
                    str = str + fieldList + ClsFunktionen.VbCrLf(1);
                    str = str + sqlValueList + ClsFunktionen.CrLf(2);
            }


            // A StreamWriter opened with only a path replaces any existing file. The using block
            // closes the file even if WriteLine throws.
            using (System.IO.StreamWriter f = new System.IO.StreamWriter(OwnFunctions.GlobalParam.DataBasePfadOnly + "InsertSQL_" + tableName))
            {
                f.WriteLine(str);
            }
        }

        /// <summary>
        /// Runs the same schema query and builds the same text as MakeInsertAbfrage, with GuidNew
        /// producing new unid values on each call. It returns the text to the caller instead of
        /// writing a file.
        /// </summary>
        public string MakeInsertSQL(string tableName, bool genericUnId, int mandNr = 1)
        {
            string strTrenner = ",";
            string strFeldPrefix = "";
            string strWertPrefix = "";
            bool neueListe = true;
            bool Zahlenfolge = false;
            bool Boolean = false;
            bool last = false;
            DataSimple DataSimple = new DataSimple();
            char c = '"';
            DataSimple.Open("SELECT * FROM " + tableName + " WHERE MandNr = " + mandNr, "", false, false, "");
            System.Data.DataView sm = DataSimple.DataView();
            string fieldList = "";
            string sqlValueList = "";
            string str = "";
            for (int i = 0; i < sm.Table.Columns.Count; i++)
            {
                if (i == sm.Table.Columns.Count - 1)
                {
                    strTrenner = ")";
                    last = true;
                }
                System.Type type = sm.Table.Columns[i].DataType;
                System.Data.DataColumn dataCol = sm.Table.Columns[i];
                string colname = dataCol.ColumnName;
                if (neueListe)
                {
                    strFeldPrefix = "strFieldsAuflistung = " + c + "(";
                    strWertPrefix = "strSqlValue = " + c + "(";
                    neueListe = false;

                }
                else
                {
                    strFeldPrefix = "strFieldsAuflistung += " + c;
                    strWertPrefix = "strSqlValue += " + c;
                }
                if (colname.ToLower() == "unid")  // Wird vom Server beim Insert verwaltet
                {
                    if (type.Equals(typeof(System.Int64)) && !genericUnId)  // SERIAL Nummer, wird aber nicht in der Tabelle 
                    {
                        {
                            fieldList = strFeldPrefix + dataCol.ColumnName + strTrenner + c;
                            sqlValueList = strWertPrefix + "0," + c;
                        }
                    }
                    else
                    {
                        if (!genericUnId)
                        {
                            fieldList = strFeldPrefix + dataCol.ColumnName + strTrenner + c;
                            sqlValueList = strWertPrefix + "'" + ClsFunktionen.GuidNew() + "'" + strTrenner + c;
                        }
                        else
                        {
                            fieldList = "";
                            sqlValueList = "";
                        }
                    }
                    
                }
                else
                {
                    Zahlenfolge = false;
                    Boolean = false;
                    fieldList = strFeldPrefix + dataCol.ColumnName + strTrenner + c;
                    if (dataCol.DataType == System.Type.GetType("System.Byte"))
                    {
                        Zahlenfolge = true;
                    }
                    else if (dataCol.DataType == System.Type.GetType("System.SByte"))
                    {
                        Zahlenfolge = true;
                    }
                    else if (dataCol.DataType == System.Type.GetType("System.Int16"))
                    {
                        Zahlenfolge = true;
                    }
                    else if (dataCol.DataType == System.Type.GetType("System.Int32"))
                    {
                        Zahlenfolge = true;
                    }
                    else if (dataCol.DataType == System.Type.GetType("System.Int64"))
                    {
                        Zahlenfolge = true;
                    }
                    else if (dataCol.DataType == System.Type.GetType("System.Double"))
                    {
                        Zahlenfolge = true;
                    }
                    else if (dataCol.DataType == System.Type.GetType("System.Decimal"))
                    {
                        Zahlenfolge = true;
                    }
                    else if (dataCol.DataType == System.Type.GetType("System.String"))
                    {
                        Zahlenfolge = false;
                    }
                    else if (dataCol.DataType == System.Type.GetType("System.Boolean"))
                    {
                        Boolean = true;
                    }


                    if (last)
                    {
                        if (!Zahlenfolge && !Boolean)
                        {
                            sqlValueList = strWertPrefix + "'')" + c;
                        }
                        else if (Boolean)
                        {
                            sqlValueList = strWertPrefix + "0)" + c;

                        }
                        else
                            sqlValueList = strWertPrefix + "0)" + c;
                    }
                    else
                    {
                        if (!Zahlenfolge && !Boolean)
                        {
                            sqlValueList = strWertPrefix + "''," + c;
                        }
                        else if (Boolean)
                        {
                            sqlValueList = strWertPrefix + "0," + c;
                        }
                        else
                            sqlValueList = strWertPrefix + "0," + c;
                    }
                    
                }

                str = str + fieldList + ClsFunktionen.VbCrLf(1);
                str = str + sqlValueList + ClsFunktionen.CrLf(2);
            }
            // Returns an empty string when the schema has no columns, because the loop never runs.
            return str;
        }
    }
}
