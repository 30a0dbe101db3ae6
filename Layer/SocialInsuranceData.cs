/*
 * Loads reference tables from the dbBsdKk.mdb Access file in the application folder into shared
 * static DataSimple wrappers, and answers lookups against them. OpenBsdKkMdb is the entry point:
 * it checks that the file exists, lets SetTmpDataBase open the OLE DB connection and build the
 * connection string, then runs the Open methods. Each Open method gives its wrapper the shared
 * dmTmp and tmpDM objects and runs one SELECT. Lookup methods set a row filter on a wrapper's view
 * and read fields from row 0, so they need the loads first and they change shared filter state.
 * CommitTrans commits every loaded wrapper and detaches the temporary database from it.
 */
using System;
using System.Data.Sql;
using System.Data.SqlTypes;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DatenManager;
using OwnFunctions;

namespace Layer
{
    public static class SocialInsuranceData
    {
        /// <summary>
        /// dmTmp and tmpDM are handed to the wrappers by the Open methods, so those tables share
        /// one data object and one temporary Access connection; AccessMdb is set before any
        /// connection is opened.
        /// </summary>
        private static Data dmTmp = new Data();
        private static DataTranscation dmTrans = new DataTranscation();
        private static OpenTmpDataBase tmpDM = new OpenTmpDataBase() { AccessMdb = true };
        private static DataTable dtKkBnr = new DataTable();
        /// <summary>
        /// dvKkBnr is separate from KkBnrDataSet's own view: SetDvKkBnr replaces it, and WLT_NR
        /// filters it.
        /// </summary>
        private static DataView dvKkBnr = new DataView();
        public static DataSimple dsTaetig = new DataSimple();
        public static DataSimple KkBnrDataSet = new DataSimple();
        public static DataSimple BvBnrDataSet = new DataSimple();
        public static DataSimple dsRechtsForm = new DataSimple();
        public static DataSimple dsNegativListe = new DataSimple();
        public static DataSimple dsArbAgenturen = new DataSimple();
        public static DataSimple dsBeitragsSatzSv = new DataSimple();
        public static DataSimple dsRechenGroessen = new DataSimple();
        public static DataSimple dsStaaten = new DataSimple();
        public static DataSimple AccidentInsuranceDataSet = new DataSimple();
        public static DataSimple dsUvAbrWerte = new DataSimple();
        public static DataSimple BvDataSet = new DataSimple();
        public static DataSimple dsRichtWert = new DataSimple();
        public static DataSimple DavDataSet = new DataSimple();
        private static DataTable dtTaetig = new DataTable();
        private static DataView dvTaetig = new DataView();
        private static DataTable dtBvBnr = new DataTable();
        private static DataView dvBvBnr = new DataView();
        private static DataTable dtRechtsForm = new DataTable();
        public static DataView dvRechtsForm = new DataView();
        private static DataTable dtNegativListe = new DataTable();
        private static DataView dvNegativListe = new DataView();
        public static DataTable EmploymentAgencyTable = new DataTable();
        public static DataView EmploymentAgencyView = new DataView();
        private static int mintRechtsFormCount = 0;

        public static int RechtsFormCount
        {
            get
            {
                return mintRechtsFormCount;
            }
        }

        private static string mstrDsbKkConn = "";
        /// <summary>
        /// The same path is used for the existence check, for opening the connection and for
        /// deriving mstrDsbKkConn.
        /// </summary>
        private static string path = OwnFunctions.GlobalParam.ApplicationPath + "\\dbBsdKk.mdb";
        /// <summary>
        /// Set by OpenBsdKkMdb from the LoKkBetriebsNummern load: true only when that table
        /// returned at least one row. It stays false when the file is missing or an exception stops
        /// the loads.
        /// </summary>
        private static Boolean mblnOpenBnrDatei = false;
        public static Boolean OpenBnrDatei
        {
            get
            {
                return mblnOpenBnrDatei;
            }
        }
        /// <summary>
        /// Set by OpenTaetigkSchl when its table has rows; CommitTrans reads it to decide whether
        /// dsTaetig is committed too.
        /// </summary>
        private static Boolean mblnOpenTaetig = false;

        /// <summary>
        /// Has to run before the Open methods, because each of them passes mstrDsbKkConn as its
        /// connection string. A fresh DataTranscation is created on every call and is given the
        /// reopened tmpDM.
        /// </summary>
        public static void SetTmpDataBase()
        {
            dmTrans = new DataTranscation();
            tmpDM.OpenOledbConnection(path);                         
            mstrDsbKkConn = tmpDM.GetConnStringFromPath(path);
            dmTrans.SetTmpDatabase = tmpDM;
        }

        public static DataSimple GetDataViewArbAg()
        {
            return dsArbAgenturen;
        }

        public static DataView GetDataViewTaetig()
        {
            return dvTaetig;
        }

        /// <summary>
        /// Returns true when the file exists and no load throws. Only the health-insurance number
        /// load affects state (mblnOpenBnrDatei); the other loaders' results are discarded, so
        /// empty tables do not make this return false. fehler is written only on failure.
        /// </summary>
        public static Boolean OpenBsdKkMdb(ref string fehler)
        {
            try
            {
                if (ClsFunktionen.FileExistsCheck(path))
                {
                    SetTmpDataBase();
                    // The only loader result that is kept; the calls below run in a fixed order
                    // after the connection exists.
                    mblnOpenBnrDatei = OpenKkBetriebsNummern();                    

                    OpenBvBetriebsNummern();
                    OpenRechtsForm();
                    OpenNegativListe();
                    OpenArbAgenturen();
                    OpenBeitrSatzSv();
                    OpenRechenGroessen();
                    OpenStaaten();
                    OpenDav();
                    OpenUv();
                    OpenUvAbrWerte();
                    OpenRichtWert();                   
                    return true;
                }
                else
                {
                    fehler = "dbBsdKk-Dateí nicht gefunden - mit dem Programmierbüro in Verbindung setzen";                    
                    return false;
                }
            }
            catch (Exception ex)
            {
                fehler = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Loads the whole LoKkBetriebsNummern table and reports whether it has at least one row.
        /// </summary>
        private static Boolean OpenKkBetriebsNummern()
        {
            KkBnrDataSet.SetDmData = dmTmp;
            KkBnrDataSet.SetTmpDatabase = tmpDM;
            // The same five-argument Open pattern is used by every loader here; only the SQL and
            // the second argument differ between them.
            KkBnrDataSet.Open("SELECT * FROM LoKkBetriebsNummern", "", true, true, mstrDsbKkConn);
            if (KkBnrDataSet.DataRecordCount() > 0)
            {
                return true;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true whatever the row count, unlike the BNR, legal-form and negative-list
        /// loaders.
        /// </summary>
        private static Boolean OpenDav()
        {
            DavDataSet.SetDmData = dmTmp;
            DavDataSet.SetTmpDatabase = tmpDM;
            DavDataSet.Open("SELECT * FROM LoDav","", true, true, mstrDsbKkConn);
            return true;
        }

        /// <summary>
        /// Reads the same table as OpenBvBetriebsNummern, but unordered and into BvDataSet, so
        /// filters on BvBnrDataSet do not affect it.
        /// </summary>
        private static Boolean OpenBv()
        {
            BvDataSet.SetDmData = dmTmp;
            BvDataSet.SetTmpDatabase = tmpDM;
            BvDataSet.Open("SELECT * FROM LoBvBetriebsNummern", "", true, true, mstrDsbKkConn);            
            return true;
        }

        private static Boolean OpenUv()
        {
            AccidentInsuranceDataSet.SetDmData = dmTmp;
            AccidentInsuranceDataSet.SetTmpDatabase = tmpDM;
            // Sorted by Bbnr_UV and then Gueltig_Ab, so the rows for each number run in ascending
            // valid-from order.
            AccidentInsuranceDataSet.Open("SELECT * FROM LoUv ORDER BY Bbnr_UV,Gueltig_Ab","",true,true,mstrDsbKkConn);       
            return true;
        }

        private static Boolean OpenRichtWert()
        {
            dsRichtWert.SetDmData = dmTmp;
            dsRichtWert.SetTmpDatabase = tmpDM;
            // Descending Gueltig_Ab puts the latest valid-from row first, at index 0.
            dsRichtWert.Open("SELECT * FROM LoVollarbeiterRichtwert ORDER BY Gueltig_Ab DESC","",true,true,mstrDsbKkConn);
            return true;
        }

        private static Boolean OpenUvAbrWerte()
        {
            dsUvAbrWerte.SetDmData = dmTmp;
            dsUvAbrWerte.SetTmpDatabase = tmpDM;
            // Same ordering as the accident insurance table: grouped by Bbnr_UV, oldest Gueltig_Ab
            // first within each group.
            dsUvAbrWerte.Open("SELECT * FROM LoUvAbrWerte ORDER BY Bbnr_UV,Gueltig_Ab","",true,true,mstrDsbKkConn);            
            return true;
        }

        /// <summary>
        /// Public so that callers can reload the contribution rates later; like the other public
        /// loaders it returns true whatever the row count.
        /// </summary>
        public static Boolean OpenBeitrSatzSv()
        {
            dsBeitragsSatzSv.SetDmData = dmTmp;
            dsBeitragsSatzSv.SetTmpDatabase = tmpDM;            
            dsBeitragsSatzSv.Open("SELECT * FROM LoBeitragssaetzeSv", "",true, true, mstrDsbKkConn);            
            return true;
        }

        public static DataSimple GetBeitrSatzSV()
        {
            return dsBeitragsSatzSv;
        }
        
        public static Boolean OpenRechenGroessen()
        {
            dsRechenGroessen.SetDmData = dmTmp;
            dsRechenGroessen.SetTmpDatabase = tmpDM;
            dsRechenGroessen.Open("SELECT * FROM LoRechengroessen","",true,true,mstrDsbKkConn);           
            return true;
        }

        public static Boolean OpenStaaten()
        {
            dsStaaten.SetDmData = dmTmp;
            dsStaaten.SetTmpDatabase = tmpDM;
            // The only loader that passes a non-empty second argument ("LKZ") to Open.
            dsStaaten.Open("SELECT * FROM LoStaatsangehoerigkeit","LKZ",true,true,mstrDsbKkConn);            
            return true;
        }

        public static DataSimple GetRechengroessen()
        {
            return dsRechenGroessen;
        }

        /// <summary>
        /// Ordered by Pruefstring1 so DataViewGetRowRechtsForm indexes rows in that order.
        /// RechtsFormCheck does not use this wrapper and queries the table itself.
        /// </summary>
        private static Boolean OpenRechtsForm()
        {
            dsRechtsForm.SetDmData = dmTmp;
            dsRechtsForm.SetTmpDatabase = tmpDM;
            dsRechtsForm.Open("SELECT * FROM LoDsbdRechtsForm Order By Pruefstring1", "", true, true, mstrDsbKkConn);
            
            if (dsRechtsForm.DataRecordCount() > 0)
            {
                return true;

            }
            else
            { 
                    return false;
            }
        }

        private static Boolean OpenArbAgenturen()
        {
            dsArbAgenturen.SetDmData = dmTmp;
            dsArbAgenturen.SetTmpDatabase = tmpDM;
            
            // cboListField is built in the query by Access string concatenation; for example, Ort
            // "Nord" and AgNr "123" give "Nord - 123".
            dsArbAgenturen.Open("SELECT AgNr, Ort, (Ort + ' - ' + AgNr) as cboListField FROM LoArbeitsagenturen", "", true, true, mstrDsbKkConn);
            int ok = dsArbAgenturen.DataRecordCount();

            return true;
        }

        /// <summary>
        /// Reports whether the negative list has at least one row.
        /// </summary>
        private static Boolean OpenNegativListe()
        {
            // Negativliste lesen
            dsNegativListe.SetDmData = dmTmp;
            dsNegativListe.SetTmpDatabase = tmpDM;
            dsNegativListe.Open("SELECT * FROM LoDsbdNegativListe" ,"", true, true, mstrDsbKkConn);

            if (dsNegativListe.DataRecordCount() > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sorted by KurzBez; MeldeFilterOK, DummyMnr and GetDvBnr all work on this wrapper's view.
        /// </summary>
        private static Boolean OpenBvBetriebsNummern()
        {
            BvBnrDataSet.SetDmData = dmTmp;
            BvBnrDataSet.SetTmpDatabase = tmpDM;
            BvBnrDataSet.Open("SELECT * FROM LoBvBetriebsNummern ORDER By KurzBez","", true, true, mstrDsbKkConn);  
            if (BvBnrDataSet.DataRecordCount()  > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Formats lngBNR with Str_mit_nullen to length 8 and filters on it unquoted. MeldeFilter
        /// of the first matching row is a comma list that is compared entry by entry with
        /// intMeldeGrund. For example, "10,30,50" with reason 30 matches the second entry and
        /// returns true; 40 returns false. If no row matches, the result is false. The filter stays
        /// set until BnrDvUnFilter clears it.
        /// </summary>
        public static Boolean MeldeFilterOK(int lngBNR, int intMeldeGrund)
        {
            string strBnr = ClsFunktionen.Str_mit_nullen(lngBNR, 8);
            string[] werte;
            BvBnrDataSet.DataViewFilter("BNR = " + strBnr);
            if (BvBnrDataSet.DataRecordCount()  > 0)
            {
                werte = BvBnrDataSet.GetDataFieldValue("MeldeFilter", 0).Split(new char[] { ','});
                for (int i = 0; i < werte.Length; i++)
                {
                    if (intMeldeGrund == ClsFunktionen.Val(werte[i]))
                    {
                        return true;
                    }
                }                
            }
            return false;

        }

        /// <summary>
        /// bnr is inserted into the filter expression as given. Returns DummyMnr of the first
        /// matching row, or an empty string when no row matches. The filter remains on BvBnrDataSet
        /// afterwards.
        /// </summary>
        public static string DummyMnr(string bnr)
        {
            BvBnrDataSet.DataViewFilter("BNR = " + bnr);
            if (BvBnrDataSet.DataRecordCount()  > 0)
            {
                return BvBnrDataSet.GetDataFieldValue("DummyMnr",0);                
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Loaded on demand rather than by OpenBsdKkMdb, so mstrDsbKkConn must already be set. Only
        /// a non-empty result sets mblnOpenTaetig, which adds dsTaetig to CommitTrans.
        /// </summary>
        public static bool OpenTaetigkSchl()
        {
            dsTaetig.SetDmData = dmTmp;
            dsTaetig.Open("SELECT * FROM LoTaetigkeitsSchluesselN", "", false, true, mstrDsbKkConn);
            if(dsTaetig.DataRecordCount() > 0)
            {
                mblnOpenTaetig = true;

                return true;
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// Removes every row of the activity-key table through dsTaetig's SQL_Command, using the
        /// Access form DELETE *.
        /// </summary>
        public static void DeleteTaetigkeitsSchl()
        {
            dsTaetig.SQL_Command("DELETE * FROM LoTaetigkeitsSchluesselN", false);
        }

        /// <summary>
        /// Filters dvKkBnr with BNR as a quoted string and returns WTL_BNR only when exactly one
        /// row matches. With zero rows or with duplicates it returns an empty string, and the
        /// filter stays applied.
        /// </summary>
        public static string WLT_NR(string strBNR)
        {
            dvKkBnr.RowFilter = "BNR = '" + strBNR + "'";
            if (dvKkBnr.Count == 1)
            {
                return dvKkBnr[0]["WTL_BNR"].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// The caller supplies the whole filter expression. On a match, KassenArt and WTL_BNR of
        /// the first row go into the ref parameters; without a match they are left unchanged. Both
        /// branches clear the filter, so KkBnrDataSet's view is unfiltered afterwards.
        /// </summary>
        public static Boolean StelleBnrBereit(string strFilter, ref string strKassenArt, ref string strRzBnr)
        {            
            KkBnrDataSet.DataViewFilter(strFilter);

            if(KkBnrDataSet.DataRecordCount() > 0)
            {
                strKassenArt = KkBnrDataSet.GetDataFieldValue("KassenArt", 0);
                strRzBnr = KkBnrDataSet.GetDataFieldValue("WTL_BNR", 0);
                
                KkBnrDataSet.DataViewFilter("");
                return true;
            }
            else
            {
                KkBnrDataSet.DataViewFilter("");
                return false;
            }
            
        }

        /// <summary>
        /// Clears the filter that MeldeFilterOK and DummyMnr leave on BvBnrDataSet.
        /// </summary>
        public static void BnrDvUnFilter(string strBNR)
        {
            BvBnrDataSet.DataViewFilter("");
        }

        /// <summary>
        /// Index c refers to dsRechtsForm's view, which is in Pruefstring1 order.
        /// </summary>
        public static DataRowView DataViewGetRowRechtsForm(int c)
        {
            return dsRechtsForm.DataViewGetRow(c);
        }

        /// <summary>
        /// Looks up the legal form through a private DataSimple rather than dsRechtsForm, and fills
        /// the key outputs from the first matching row. If Plausi is "J", rows with the firm-name
        /// hint require one of the comma-separated forms to appear in the name. Other rows check
        /// the shape of the name and return the table's hint. An unknown form returns false with a
        /// message.
        /// </summary>
        public static Boolean RechtsFormCheck(string strRechtsForm, string strName, ref string strHinweis, ref Boolean blnPlausi, ref string strSchluesselRF, ref string strSchluesselRFERG)
        {
            DataSimple dvRechtsForm2 = new DataSimple();
            int positionm = 0;
            int positionLeer = 0;
            int c = 0;
            string[] strRechtsForms;
            
            // Rückgabe Informativer Grund wenn Fehler aufgetreten ist
            strHinweis = "";
            // Rückgabe Wert ob Rechtsform eine Plausiprüfung benötigt
            blnPlausi = false;
            // Rückgabewert ob Rechtsform Fehlerfrei ist falls plausiprüfung durchgeführt werden muss
            Boolean blnResult = true;
            // Single quotes are doubled so that the value stays inside the SQL literal; for
            // example, O'X becomes 'O''X'. A null form is searched as an empty string.
            dvRechtsForm2.Open("SELECT * FROM LoDsbdRechtsform WHERE Pruefstring1 = '" + (strRechtsForm ?? "").Replace("'", "''") +"'", "", false, false, "");
            strSchluesselRF = "";
            strSchluesselRFERG = "";
            if (dvRechtsForm2.DataRecordCount() > 0)
            {
                strSchluesselRF = dvRechtsForm2.GetDataFieldValue("SchluesselRF", c);
                    strSchluesselRFERG = dvRechtsForm2.GetDataFieldValue("SchluesselRFERG", c);
                if (dvRechtsForm2.GetDataFieldValue("Plausi", c) == "J")
                {
                    blnPlausi = true;

                    // Wichtiger test ob welche Rechtsform dei check haben möchte
                    strName = ClsFunktionen.LCase(strName);
                    strRechtsForm = ClsFunktionen.LCase(strRechtsForm);

                    // Only a row whose Hinweis equals this exact text triggers the name check;
                    // other Plausi rows fall to the else branch and return true.
                    if (dvRechtsForm2.GetDataFieldValue("Hinweis", c) == "die Firmierung muss eine Angabe zur Rechtsform enthalten")
                    {                        
                        // Both strings were lowercased first, so the match ignores case. Each
                        // comma-separated alternative is searched in the name, and the first hit
                        // returns true. For example, form "gmbh,ug" and name "Muster GmbH" give
                        // "muster gmbh", which contains "gmbh".
                        strRechtsForms = strRechtsForm.Split(new char[] { ',' });

                        foreach (var s in strRechtsForms)
                        {                            
                            strRechtsForm = s;
                            if (ClsFunktionen.InStr(strName, strRechtsForm, 0,true) == 0)
                            {
                                strHinweis = "Rechtsform ist nicht in Namen nicht enthalten - dies muss der Fall sein";
                                blnResult = false;
                            }
                            else
                            {
                                blnResult = true;
                                dvRechtsForm2.Dispose();
                                return blnResult;
                            }
                        }

                        // Reached only when no alternative was found; strHinweis then holds the
                        // message from the last miss.
                        blnResult = false;
                    }
                    else
                    {
                       blnResult = true;
                    }
                }
                else
                {
                    // Without Plausi, the table's hint is returned with a "Hinweis: " prefix.
                    // Names that are blank or contain no space skip the shape test and return
                    // true.
                    blnPlausi = false;
                    strHinweis = "Hinweis: " + dvRechtsForm2.GetDataFieldValue("Hinweis", c);
                    if (ClsFunktionen.Trim(strName) != "")
                    {
                        // The first space found by InStr in the trimmed name splits it; the pieces
                        // taken with Mid before and after that position must each be longer than
                        // one character.
                        positionLeer = ClsFunktionen.InStr(ClsFunktionen.Trim(strName), " ",0,true);
                        if (positionLeer > 0)
                        {
                            if (ClsFunktionen.Mid(strName, 1, positionLeer).Length > 1)
                            {
                                if (ClsFunktionen.Mid(strName, positionLeer + 1, 0).Length > 1)
                                {
                                    // On success the hint is cut back to the bare prefix, dropping
                                    // the table text.
                                    strHinweis = "Hinweis: ";
                                    blnResult = true;
                                    dvRechtsForm2.Dispose();
                                    return blnResult;
                                }
                                else
                                {
                                    strHinweis = "Es müssen mindestens zwei Zeichenketten von jeweils mindestens zwei Buchstaben im Namen enthalten sein";
                                    blnResult = false;
                                    dvRechtsForm2.Dispose();
                                    return blnResult;
                                }

                            }
                            else
                            {
                                strHinweis = "Es müssen mindestens zwei Zeichenketten von jeweils mindestens zwei Buchstaben im Namen enthalten sein";
                                blnResult = false;
                                dvRechtsForm2.Dispose();
                                return blnResult;
                            }
                            
                        }
                    }
                    blnResult = true;
                }
            }
            else
            {
                // Covers a form with no row in LoDsbdRechtsform.
                strHinweis = "Rechtsform nicht in der Tabelle gefunden - bitte mit dem Programmersteller in Verbindung setzen";
                blnResult = false;
            }
            // The temporary wrapper is disposed before each return, including the early returns
            // above.
            dvRechtsForm2.Dispose();
            return blnResult;
        }

        /// <summary>
        /// These getters return the wrappers' current views and tables, so a filter left by a
        /// lookup method is visible to the caller.
        /// </summary>
        public static DataView GetDvBnr()
        {
            return BvBnrDataSet.DataView();
        }

        public static DataView GetDvKkBnr()
        {
            return KkBnrDataSet.DataView();
        }

        /// <summary>
        /// Replaces the view that WLT_NR filters; WLT_NR only finds rows after a caller has set it
        /// here.
        /// </summary>
        public static void SetDvKkBnr(DataView dv)
        {
            dvKkBnr = dv;
        }

        public static void SetDtKkBnr(DataTable dt)
        {
            dtKkBnr = dt;
        }

        public static DataTable GetDtArbAg()
        {
            return dsArbAgenturen.DataTable();
        }

        public static DataTable GetDtBnr()
        {
            return BvBnrDataSet.DataTable();
        }

        public static DataTable GetDtKkBnr()
        {
            return KkBnrDataSet.DataTable();
        }

        public static DataView GetDvArbAg()
        {
            return dsArbAgenturen.DataView();
        }

        /// <summary>
        /// Writes pending changes of the BV number table through Update(false) and passes its
        /// result on.
        /// </summary>
        public static Boolean UpdateDtBvBnr()
        {
            if (BvBnrDataSet.Update(false))
            {
                return true;
            }
            else
            {
                
                return false;
            }
        }

        /// <summary>
        /// Same as UpdateDtBvBnr, for the health-insurance number table.
        /// </summary>
        public static Boolean UpdateDtKkBnr()
        {
            if(KkBnrDataSet.Update(false))
            {
                return true;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// All thirteen wrappers from the Access file are committed before any of them is detached
        /// from tmpDM. An Open method has to set the temporary database on a wrapper again before
        /// it is reused.
        /// </summary>
        public static void CommitTrans()
        {
            BvBnrDataSet.CommitTransaktion();
            KkBnrDataSet.CommitTransaktion();
            dsRechtsForm.CommitTransaktion();
            dsNegativListe.CommitTransaktion();
            dsArbAgenturen.CommitTransaktion();
            dsBeitragsSatzSv.CommitTransaktion();
            dsRechenGroessen.CommitTransaktion();
            dsStaaten.CommitTransaktion();
            AccidentInsuranceDataSet.CommitTransaktion();
            dsUvAbrWerte.CommitTransaktion();
            BvDataSet.CommitTransaktion();
            dsRichtWert.CommitTransaktion();
            DavDataSet.CommitTransaktion();

            BvBnrDataSet.SetTmpDataBaseNull();
            KkBnrDataSet.SetTmpDataBaseNull();
            dsRechtsForm.SetTmpDataBaseNull();
            dsNegativListe.SetTmpDataBaseNull();
            dsArbAgenturen.SetTmpDataBaseNull();
            dsBeitragsSatzSv.SetTmpDataBaseNull();
            dsRechenGroessen.SetTmpDataBaseNull();
            dsStaaten.SetTmpDataBaseNull();
            AccidentInsuranceDataSet.SetTmpDataBaseNull();
            dsUvAbrWerte.SetTmpDataBaseNull();
            BvDataSet.SetTmpDataBaseNull();
            dsRichtWert.SetTmpDataBaseNull();
            DavDataSet.SetTmpDataBaseNull();            

            // dsTaetig is included only after OpenTaetigkSchl loaded rows.
            if(mblnOpenTaetig == true)
            {
                dsTaetig.CommitTransaktion();
                dsTaetig.SetTmpDataBaseNull();
            }
        }
    }
}
