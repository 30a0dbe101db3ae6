/*
 * Builds the item list behind a combo box: each Class_Init_ method fills the instance's single
 * DataTable and wraps it in a DataView. Query-based methods run SQL through the DatenManager.Data
 * object, replace the table with the result and append one extra row such as "0 - keine".
 * Fixed-list methods instead add two columns to the existing table and insert rows coded here in
 * order. Callers run one init method on an instance, then read the result through GetDataTable,
 * GetDataView and DataViewCount, and may resort or search it with TableSort and DataViewSearchRow.
 * The dt and dv fields are the shared state: the init methods overwrite them and the other methods
 * read them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DatenManager;
using static OwnFunctions.ClsFunktionen;
namespace Layer
{
    /// <summary>
    /// An instance holds one list at a time. Fixed-list methods call Columns.Add, which throws a
    /// DuplicateNameException if the column name already exists, so each of them works once on a
    /// fresh instance. ArtDerArbeit, ArDesAusfalls and WagAusfStd return early instead when rows
    /// exist. Benutzer reuses its column after the first call. Query-based methods swap in a new
    /// table, so they can be rerun.
    /// </summary>
    public class CsDataCombo
    {
        /// <summary>
        /// Returns the table itself, not a copy, so rows a caller adds or edits here also appear in
        /// the view built over it.
        /// </summary>
        public DataTable GetDataTable()
        {
            return dt;
        }
        /// <summary>
        /// Before any init method runs, this is the DataView created with the field, which has no
        /// table behind it.
        /// </summary>
        public DataView GetDataView()
        {
            return dv;
        }
        /// <summary>
        /// The count includes the extra row the query-based init methods append, so a query
        /// returning three records gives 4.
        /// </summary>
        public int DataViewCount()
        {
            return dv.Count;
        }
        /// <summary>
        /// Sorts the view in place by one column, appending ASC or DESC to the name. If the name is
        /// not a column of the table, the Sort setter throws. The catch then shows the message in a
        /// box whose caption is ToString(), which here is the type name Layer.CsDataCombo.
        /// </summary>
        public void TableSort(string FieldName, bool Desc)
        {
            try
            {
                if (Desc)
                {
                    dv.Sort = FieldName + " DESC";
                }
                else
                {
                    dv.Sort = FieldName + " ASC";
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, ToString());
            }
        }
        /// <summary>
        /// Finds the view index of the first row whose strSearchField matches suchText. It filters
        /// the table with Select, ordered by that field, takes the first hit's value and looks it
        /// up with dv.Find. Find searches on the view's current sort key, so the index only means a
        /// row with that value when dv is sorted on strSearchField. Returns -1 for an empty field
        /// name or when Find has no match, and 0 when any step throws.
        /// </summary>
        public int DataViewSearchRow(string strSearchField, string suchText, bool exact = false, bool isLike = false)
        {
            if (string.IsNullOrEmpty(strSearchField))
            {
                return -1;
            }
            // Null becomes empty text, and each single quote is doubled so it stays inside the
            // quoted filter literal: a'b becomes a''b.
            string suchWert = (suchText ?? "").Replace("'", "''");
            string strFilter;
            // isLike wins over exact when both are set. LIKE '%text%' matches the text anywhere,
            // and exact uses equality. The default >= keeps every value at or after the text in
            // sort order: with values Adam, Berg and Cole and suchText B, the filter keeps Berg
            // and Cole, and Berg comes first.
            if (isLike)
            {
                strFilter = string.Format(strSearchField + " LIKE '%" + suchWert + "%'");
            }
            else if (exact)
            {
                strFilter = string.Format(strSearchField + " = '" + suchWert + "'");
            }
            else
            {
                strFilter = string.Format(strSearchField + " >= '" + suchWert + "'");
            }
            int intCurrentRow = 0;
            try
            {
                DataRow[] drFoundRows;
                // Select sorts the hits by the searched field, so element 0 holds the smallest
                // matching value. The filter runs on the table, not on the view.
                drFoundRows = dt.Select(strFilter, strSearchField);
                // When nothing matches, drFoundRows is an empty array, reading element 0 throws an
                // IndexOutOfRangeException, and the method returns 0 from the catch.
                if (drFoundRows != null)
                {
                    // Find returns the position in dv of the row whose sort key equals the value,
                    // or -1 if there is none. A view with no Sort set makes Find throw, which also
                    // ends in the catch.
                    intCurrentRow = dv.Find(drFoundRows[0][strSearchField]);
                }

                return intCurrentRow;
            }
            catch (Exception e)
            {
                string tmpStr = e.Message;
                return 0;
            }
        }
        /// <summary>
        /// Returns the same BindingSource instance on every call for the lifetime of the object.
        /// </summary>
        public BindingSource GetBindingSource()
        {
            return bdS;
        }
        /// <summary>
        /// Builds the ArbAgentur list from the in-memory set SocialInsuranceData.dsArbAgenturen
        /// instead of a query. The bound value comes from AgNr and the display text from that set's
        /// cboListField.
        /// </summary>
        public bool Class_Init_ArbAgenturen()
        {
            // Columns.Add with only a name creates string columns, so the 0 stored below is held
            // as the text "0" and every bound value reads back as a string.
            dt.Columns.Add("cboBoundColumn");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["cboBoundColumn"] = 0;
            dr["cboListField"] = "  - keine ArbAgentur";
            dt.Rows.Add(dr);
            dr = null;
            DataSimple dsTmp = SocialInsuranceData.dsArbAgenturen;
            // Row 0 here is the fixed "keine ArbAgentur" entry; every agency follows it.
            for (int i = 0; i < dsTmp.DataRecordCount(); i++)
            {
                dr = dt.NewRow();
                // Values are read by field name and record index. The loop runs DataRecordCount()
                // times, so an empty set leaves only the "keine ArbAgentur" row.
                dr["cboBoundColumn"] = dsTmp.GetDataFieldValue("AgNr", i);
                dr["cboListField"] = dsTmp.GetDataFieldValue("cboListField", i);
                dt.Rows.Add(dr);
                dr = null;
            }
            // No sort is set, so the view shows insertion order: the fixed row first, then the
            // set's records in their own order.
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Lists the LbArbeitsZeit tables of one mandNr. The display text is AztTabNr, then ' -
        /// Monatsstd: ', then MonatsStd, with both numbers passed through ListFieldFormat, whose
        /// output depends on the SqlServer flag.
        /// </summary>
        public bool Class_Init_ArbZeitTabelle(int mandNr)
        {
            string cboListFieldSql;
            string strSql;
            string strOrderBy;
            string strMSQL;
            strMSQL = ListFieldFormat("MonatsStd", DatenManager.GlobalParam.SqlServer);
            // For example, table 3 with 40 monthly hours reads as the formatted 3, then " -
            // Monatsstd: ", then the formatted 40.
            cboListFieldSql = "(" + ListFieldFormat("AztTabNr", DatenManager.GlobalParam.SqlServer) + " + ' - Monatsstd: ' + " + strMSQL + ") as cboListField";

            DataTable dt = new DataTable();
            strOrderBy = " ORDER BY AztTabNr";
            strSql = "SELECT AztTabNr," + cboListFieldSql + " FROM LbArbeitsZeit";
            // mandNr is an int, so concatenating it puts only digits into the WHERE clause.
            strSql += " WHERE MandNr = " + mandNr + strOrderBy;
            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            int count = dataView.Count;
            // The query result becomes the instance table. The local dt shadows the field, which
            // is why the following lines write this.dt.
            this.dt = dt;
            // The extra row is appended after the query rows with key 0 and text "0 - keine",
            // filling both selected columns.
            DataRow dr = this.dt.NewRow();
            dr["AztTabNr"] = 0;
            dr["cboListField"] = "0 - keine";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            // The view sort, not insertion order, decides where the appended 0 row appears. With
            // stored numbers above 0, it sorts to the top.
            dv.Sort = "AztTabNr";
            return true;
        }
        /// <summary>
        /// The query has no WHERE clause, so every row of LoMandanten is listed. blnSuchwort puts
        /// the name first in the display text and sorts by MandName; otherwise the formatted number
        /// comes first and the sort is on MandNr.
        /// </summary>
        public bool Class_Init_Mandanten(int mandNr, bool blnSuchwort = false)
        {
            string cboListFieldSql;
            string strSql;
            string orderBy;
            cboListFieldSql = ListFieldMandantenDatei(blnSuchwort);
            DataTable dt = new DataTable();

            if (blnSuchwort)
                orderBy = " ORDER BY MandName";
            else
                orderBy = " ORDER BY MandNr";

            strSql = "SELECT MandNr,MandName," + cboListFieldSql + " FROM LoMandanten ";
            strSql += orderBy;

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            int count = dataView.Count;
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["MandNr"] = 0;
            // MandName is set to empty text so that, under the name sort, this row sorts ahead of
            // any non-empty name.
            dr["MandName"] = "";
            dr["cboListField"] = "0 - keine";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            if (blnSuchwort)
                dv.Sort = "MandName";
            else
                dv.Sort = "MandNr";

            return true;
        }
        /// <summary>
        /// Fixed month list: the "0 - Monat" row, then months 1 to 12 with text i + " - " +
        /// ModMonat(i, false). For i = 3 the text is "3 - " followed by what ModMonat returns for
        /// 3.
        /// </summary>
        public bool Class_Init_Monat(bool mitNr = true)
        {
            string cboListField;
            dt.Columns.Add("Monat");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Monat"] = 0;
            dr["cboListField"] = "0 - Monat";
            dt.Rows.Add(dr);
            dr = null;
            for (int i = 1; i <= 12; i++)
            {
                dr = dt.NewRow();
                // The "0" format writes the plain integer with no padding, so 10 gives "10".
                cboListField = i.ToString("0") + " - " + ModMonat(i, false);
                dr["Monat"] = i;
                dr["cboListField"] = cboListField;
                dt.Rows.Add(dr);
                dr = null;
            }
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Year list from lastJahr - anzJahre to lastJahr inclusive, so the default anzJahre = 10
        /// yields 11 years plus the leading 0 row. If YearNow() returns Y and inklNextYear is set,
        /// lastJahr is Y + 1 and the years run from Y - 9 to Y + 1. A negative anzJahre makes
        /// firstJahr exceed lastJahr, and the loop adds nothing.
        /// </summary>
        public bool Class_Init_Jahr(int anzJahre = 10, bool inklNextYear = false)
        {
            int lastJahr;
            int firstJahr;
            string cboListField;
            dt.Columns.Add("Jahr");
            dt.Columns.Add("cboListField");
            lastJahr = YearNow();
            if (inklNextYear)
                lastJahr = lastJahr + 1;
            firstJahr = lastJahr - anzJahre;
            DataRow dr = dt.NewRow();
            dr["Jahr"] = 0;
            dr["cboListField"] = "0";
            dt.Rows.Add(dr);
            dr = null;
            for (int i = firstJahr; i <= lastJahr; i++)
            {
                dr = dt.NewRow();
                cboListField = i.ToString("0");
                dr["Jahr"] = i;
                dr["cboListField"] = cboListField;
                dt.Rows.Add(dr);
                dr = null;
            }
            // No sort is set and Jahr is a string column, so the list stays in insertion order: 0,
            // then ascending years.
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// SELECT * loads every column of LoNamenszusatz. The extra row only sets Namenszusatz to
        /// empty text, and its other columns stay null.
        /// </summary>
        public bool Class_Init_NamensZusatz()
        {
            string strSql;
            DataTable dt = new DataTable();

            strSql = "SELECT * FROM LoNamenszusatz ORDER By Namenszusatz";

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["Namenszusatz"] = "";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            // The sort names NamensZusatz while the column is Namenszusatz. Column lookup by name
            // falls back to a case-insensitive match when exactly one column fits, so the sort
            // resolves. Empty text sorts before other values, so the blank row leads.
            dv.Sort = "NamensZusatz ASC";
            return true;
        }
        /// <summary>
        /// blnLkzSort chooses between code-first and name-first display text. Only the code-first
        /// variant drops rows with an empty LKZ. The view sort follows the chosen order, and the
        /// extra row, with all three columns set to empty text, sorts before any non-empty value.
        /// </summary>
        public bool Class_Init_LKZ(bool blnLkzSort)
        {
            string strSql;
            DataTable dt = new DataTable();

            if (blnLkzSort)
            {
                strSql = "SELECT LKZ,Staat,(LKZ + ' '+ Staat) as cboListField FROM LoStaatsangehoerigkeit WHERE LKZ <> '' ORDER By LKZ";
            }
            else
            {
                strSql = "SELECT LKZ,Staat,(Staat + ' '+ LKZ) as cboListField FROM LoStaatsangehoerigkeit ORDER By Staat";
            }
            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["LKZ"] = "";
            dr["Staat"] = "";
            dr["cboListField"] = "";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            if (blnLkzSort)
                dv.Sort = "LKZ ASC";
            else
                dv.Sort = "Staat ASC";
            return true;
        }
        /// <summary>
        /// Lists LoStaatsangehoerigkeit keyed on Schlussel, displayed as Staatsangehoerigkeit (
        /// Schlussel ) Staat. For the values X, 123 and Y the text is "X ( 123 ) Y".
        /// </summary>
        public bool Class_Init_StaatenSchl()
        {
            string strSql;
            DataTable dt = new DataTable();

            strSql = "SELECT Schlussel,Staatsangehoerigkeit,(Staatsangehoerigkeit + ' ( ' + Schlussel + ' ) ' + Staat) as cboListField FROM LoStaatsangehoerigkeit ORDER BY " +
                     "Staatsangehoerigkeit";

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["Schlussel"] = "";
            dr["Staatsangehoerigkeit"] = "";
            dr["cboListField"] = "";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };

            dv.Sort = "Staatsangehoerigkeit ASC";
            return true;
        }
        /// <summary>
        /// The query reads only Staat, with no ORDER BY, so the view sort on Staat sets the order
        /// and the blank row comes first. Every table row becomes an entry, so a Staat stored more
        /// than once appears more than once.
        /// </summary>
        public bool Class_Init_Staat()
        {
            string strSql;
            DataTable dt = new DataTable();

            strSql = "SELECT Staat FROM LoStaatsangehoerigkeit";

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["Staat"] = "";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "Staat ASC";
            return true;
        }
        /// <summary>
        /// Same shape as Class_Init_NamensZusatz, over LoVorsatzwort: all columns loaded, a blank
        /// row added, and the view sorted ascending on Vorsatzwort.
        /// </summary>
        public bool Class_Init_Vorsatzwort()
        {
            string strSql;
            DataTable dt = new DataTable();

            strSql = "SELECT * FROM LoVorsatzwort ORDER By Vorsatzwort";

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["Vorsatzwort"] = "";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "Vorsatzwort ASC";
            return true;
        }
        /// <summary>
        /// Fixed keys 0 to 9. Key 0 shows "0 - kein", and 1 to 9 show the bare number.
        /// </summary>
        public bool Class_Init_AbrKreis()
        {
            dt.Columns.Add("cboBoundColumn");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["cboBoundColumn"] = 0;
            dr["cboListField"] = "0 - kein";
            dt.Rows.Add(dr);
            dr = null;
            for (int i = 1; i <= 9; i++)
            {
                dr = dt.NewRow();
                dr["cboBoundColumn"] = i;
                dr["cboListField"] = i.ToString("0");
                dt.Rows.Add(dr);
                dr = null;
            }
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Fixed codes 0 to 9. Two rows carry Nr 5: one with empty text and one with the line about
        /// reasons reset at the month change, placed ahead of codes 6 to 9. A lookup of the value 5
        /// therefore meets two rows.
        /// </summary>
        public bool Class_Init_AbrEnde()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "0 - Firma wird weiterhin abgerechnet";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "1 - Unternehmen wird komplett eingestellt";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "2 - Systemwechsel - Ende der Abrechnung mit diesem Programm";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "3 - Ende aller Beschäftigungsverhältnisse";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            dr = dt.NewRow();
            dr["Nr"] = 4;
            dr["cboListField"] = "4 - Insolvenz des Unternehmens";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            dr = dt.NewRow();
            dr["Nr"] = 5;
            dr["cboListField"] = "";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            dr = dt.NewRow();
            dr["Nr"] = 5;
            dr["cboListField"] = "folgende Gründe werden mit dem Monatswechsel zurückgesetzt";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            dr = dt.NewRow();
            dr["Nr"] = 6;
            dr["cboListField"] = "6 - Änderung der formellen Zuständigkeit - Wechsel des Unfallversicherungsträgers";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            dr = dt.NewRow();
            dr["Nr"] = 7;
            dr["cboListField"] = "7 - Unternehmerwechsel";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            dr = dt.NewRow();
            dr["Nr"] = 8;
            dr["cboListField"] = "8 - Änderung bei einer meldenden Stelle";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
			dr = dt.NewRow();
			dr["Nr"] = 9;
			dr["cboListField"] = "9 - Wechsel der Mitgliedsnummer";
			dt.Rows.Add(dr);
			dv = new DataView(dt);
			return true;
        }
        /// <summary>
        /// Two fixed rows shown with the letters A and B. The stored values are the numbers 0 and
        /// 1, not the letters.
        /// </summary>
        public bool Class_Init_Aktiv()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "A - aktiver Betrieb";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "B - Vollstängige Einstellung der Betriebstätigkeit";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Two fixed rows, 0 for Frau and 1 for Herr. This list has no "none" entry.
        /// </summary>
        public bool Class_Init_Anrede()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "Frau";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "Herr";
            dt.Rows.Add(dr);
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Key 0 is "0 - kein", and keys 1 to 16 each name one Bundesland. The keys follow the
        /// order written here, with Berlin at 11, and no view sort is set, so the display keeps
        /// that order.
        /// </summary>
        public bool Class_Init_Bundesland()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "0 - kein";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "Baden-Württemberg";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "Bayern";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "Bremen";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 4;
            dr["cboListField"] = "Hamburg";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 5;
            dr["cboListField"] = "Hessen";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 6;
            dr["cboListField"] = "Niedersachsen";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 7;
            dr["cboListField"] = "Nordrhein-Westfalen";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 8;
            dr["cboListField"] = "Rheinland-Pfalz";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 9;
            dr["cboListField"] = "Saarland";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 10;
            dr["cboListField"] = "Schleswig-Holstein";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 11;
            dr["cboListField"] = "Berlin";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 12;
            dr["cboListField"] = "Brandenburg";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 13;
            dr["cboListField"] = "Mecklenburg-Vorpommern";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 14;
            dr["cboListField"] = "Sachsen-Anhalt";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 15;
            dr["cboListField"] = "Sachsen";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 16;
            dr["cboListField"] = "Thüringen";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 6. Each text starts with its key, so the display shows the stored value, with
        /// 0 as "keine Zuordnung".
        /// </summary>
        public bool Class_Init_EinsatzWechsel()
        {
            dt.Columns.Add("cboBoundColumn");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["cboBoundColumn"] = 0;
            dr["cboListField"] = "0 - keine Zuordnung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 1;
            dr["cboListField"] = "1 - mit eigenem PKW";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 2;
            dr["cboListField"] = "2 - mit öffentlichem VM";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 3;
            dr["cboListField"] = "3 -mit Firmenwagen";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 4;
            dr["cboListField"] = "4 - in Sammelbef. vom Firmensitz";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 5;
            dr["cboListField"] = "5 -in Sammelbef. vom Wohnort";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 6;
            dr["cboListField"] = "6 - als Mitfahrer";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Two rows in the column PfandKz with keys 0 and 1. Class_Init_PfandKz uses the same
        /// column name and keys with different texts.
        /// </summary>
        public bool Class_Init_Pfändung()
        {
            dt.Columns.Add("PfandKz");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["PfandKz"] = 0;
            dr["cboListField"] = "0 - keine Pfändung/Unterhalt für den AN";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["PfandKz"] = 1;
            dr["cboListField"] = "1 - Pfändungs-/Unterhaltsbzug für den AN";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 5. The code in parentheses at the end of each text, such as A09 or B01, is
        /// display only; the stored value is the key.
        /// </summary>
        public bool Class_Init_UvFrei()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "keine Besonderheiten";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "Beitrag zur UV als KOPFPAUSCHALE (A09)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "Entsparung von ausschl. svpfl. Wertguthaben (B01)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "keine UV wegen Auslandbeschäftigung(B02)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 4;
            dr["cboListField"] = "Freiheit in der UV gemäß SGB VII (B03)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 5;
            dr["cboListField"] = "Sonstige Sachverhalte die kein UV Entgelt erfordern(B09)";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 4, with 0 as "keine Besonderheiten". No view sort is set, so the insertion
        /// order is the key order.
        /// </summary>
        public bool Class_Init_UvStdErm()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "keine Besonderheiten";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "nur Std aus Stundenlestlegung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "festgelegte Std + erfasste Std.";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "Std = Betrag/Stundensatz 1";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 4;
            dr["cboListField"] = "Vollarbeiterrichtwert";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 12 in insertion order. 0 is "keine Arbeitszeitänderung", 11 is "Sonstiges",
        /// and 12 follows it as the last entry.
        /// </summary>
        public bool Class_Init_ArbZtAenderung()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "keine Arbeitszeitänderung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "Unterhalt";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "ATZ - wenn Aufstockung gezahlt wird";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "Wechsel Arbeit/Freizeit bei Flexi";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 4;
            dr["cboListField"] = "Elternzeit";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 5;
            dr["cboListField"] = "Pflegezeit";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 6;
            dr["cboListField"] = "Vollzeit auf Teilzeit";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 7;
            dr["cboListField"] = "Änderung innerhalb Teilzeit";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 8;
            dr["cboListField"] = "Änderung Teilzeit auf Vollzeit";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 9;
            dr["cboListField"] = "Familienpflegezeit und Nachpflegephase";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 10;
            dr["cboListField"] = "Änderung innerhalb der Vollzeit";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 11;
            dr["cboListField"] = "Sonstiges";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 12;
            dr["cboListField"] = "Betreuungs-/Begleitzeit § 3 Abs.5 PflegeZG";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 4. 0 defers to the company master ("lt. Firmenstamm"), and 1 to 4 name day one
        /// to day four, with 4 marked as the maximum.
        /// </summary>
        public bool Class_Init_EAU()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "lt. Firmenstamm";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "am gleichen Tag";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "am nächsten Tag (2.Tag)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "am übernächsten Tag (3.Tag)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 4;
            dr["cboListField"] = "am 4. Tag (Maximum)";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 3. Only 1 to 3 carry a number prefix in their text.
        /// </summary>
        public bool Class_Init_EntgeltArt()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "keine Festlegung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "1 - Stundenlohn";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "2 - Monatslohn";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "3 - Sonstiges (Akkord/Stücklohn)";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 2. 0 defers to the Bundesland, while 1 and 2 fix West or Ost.
        /// </summary>
        public bool Class_Init_RechtsKreis()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "lt. Bundesland";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "Rechtskreis West";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "Rechtskreis Ost";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Lists every LoKrankEinzugsStellen row, with no MandNr filter, as formatted Nr + " - " +
        /// Name. It then appends "0 - keine Einzugsstelle" and sorts the view on Nr, so the 0 row
        /// leads when the stored numbers are positive.
        /// </summary>
        public bool Class_Init_RZ()
        {
            string strSql;
            string cboListFieldSql;
            string strOrderBy;

            cboListFieldSql = "(" + ListFieldFormat("Nr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + Name) as cboListField";
            DataTable dt = new DataTable();
            strOrderBy = " ORDER BY Nr";
            strSql = "SELECT Nr,Name," + cboListFieldSql + " FROM LoKrankEinzugsStellen";
            strSql += strOrderBy;

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "0 - keine Einzugsstelle";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "Nr";
            return true;
        }
        /// <summary>
        /// Keys 0 to 3. 0 is "nicht ausgeschlossen", and 1 to 3 name where the exclusion comes
        /// from.
        /// </summary>
        public bool Class_Init_FreistAuschl()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "nicht ausgeschlossen";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "1 - Tarifvertrag";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "2 - Betriebsvereinbarung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "3 - Arbeitsvertrag";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 7. 0 is "keine SFN", 1 is the full determination, and 2 to 7 each limit it to
        /// the surcharge named in the text.
        /// </summary>
        public bool Class_Init_SFN()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "keine SFN";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "SoFeiNacht Ermittlung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "nur Nachtzuschlag";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "nur SF - Zuschlag";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 4;
            dr["cboListField"] = "nur S - Zuschlag";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 5;
            dr["cboListField"] = "nur F - Zuschlag";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 6;
            dr["cboListField"] = "nur S/N - Zuschlag";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 7;
            dr["cboListField"] = "nur F/N - Zuschlag";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Two rows in the column PfandKz, shared with Class_Init_Pfändung: 0 for Pfändung and 1
        /// for Unterhalt.
        /// </summary>
        public bool Class_Init_PfandKz()
        {
            dt.Columns.Add("PfandKz");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["PfandKz"] = 0;
            dr["cboListField"] = "Pfändung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["PfandKz"] = 1;
            dr["cboListField"] = "Unterhalt";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 3, with 0 as "keine Auswahl".
        /// </summary>
        public bool Class_Init_InsoKz()
        {
            dt.Columns.Add("Nr");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["Nr"] = 0;
            dr["cboListField"] = "keine Auswahl";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 1;
            dr["cboListField"] = "Mandant ist die alte in Insolvenz gegangene Firma";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 2;
            dr["cboListField"] = "Mandant ist Nachfolgefirma mit den weiterbeschäftigten  Mitarbeitern";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["Nr"] = 3;
            dr["cboListField"] = "Mandant ist Nachfolgefirma mit den freigestellten Mitarbeitern";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Keys 0 to 5 in cboBoundColumn. Key 0 has empty text, so the first entry shows blank.
        /// </summary>
        public bool Class_Init_Inso()
        {
            dt.Columns.Add("cboBoundColumn");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["cboBoundColumn"] = 0;
            dr["cboListField"] = "";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 1;
            dr["cboListField"] = "AN weiterbeschäftigt (in neuer Firma)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 2;
            dr["cboListField"] = "AN in Insolv. widerruflich freigestellt";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 3;
            dr["cboListField"] = "scheidet zum Zeitpunkt aus";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 4;
            dr["cboListField"] = "AN in Insolv.unwiderruflich freigestellt";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = 5;
            dr["cboListField"] = "Freist. bei Ablehnung mangels Masse";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Lists the Abteilung values of one mandNr in a single string column: first "keine
        /// Zuordnung", then each non-empty Abteilung from LoAbteilungen in name order. The stored
        /// value is the display text itself, so the first row's value is that text, not 0.
        /// </summary>
        public bool Class_Init_Abteilungen(int mandNr, bool blnSuchwort = false, bool blnAlle = true)
        {
            // Query rows are copied into the instance table rather than replacing it, so this
            // method adds a column to dt and, like the fixed lists, works once per instance.
            dt.Columns.Add("Abteilung");
            DataRow dr = dt.NewRow();
            dr["Abteilung"] = "keine Zuordnung";
            dt.Rows.Add(dr);
            dr = null;
            DataTable dtAbteilungen = new DataTable();
            DataView dataView = new DataView();
            dtAbteilungen = dM.GetDataTable("SELECT Abteilung FROM LoAbteilungen WHERE MandNr = " + mandNr + " AND Abteilung <> '' ORDER BY Abteilung", false);
            dataView = new DataView(dtAbteilungen);
            if (dataView.Count > 0)
            {
                // Rows are copied in the order of the query's ORDER BY, because no sort is set on
                // this view.
                for (int i = 0; i < dataView.Count; i++)
                {
                    dr = this.dt.NewRow();
                    dr["Abteilung"] = dataView[i]["Abteilung"].ToString();
                    this.dt.Rows.Add(dr);
                    dr = null;
                }
            }
            int colCount = this.dt.Columns.Count;
            // No sort is set, so "keine Zuordnung" stays first.
            dv = new DataView(this.dt);

            return true;
        }
        /// <summary>
        /// Employee list. With strFromValue empty, it queries LoPersAllgemein for mandNr. Otherwise
        /// strFromValue supplies the FROM part and any conditions, mandNr is not added, and
        /// fieldsErg, if given, inserts extra select columns before the display column. PersonalNr
        /// is table-qualified in that branch so it stays unambiguous when strFromValue names
        /// several tables.
        /// </summary>
        public bool Class_Init_Personal(int mandNr, bool blnSuchwort = false, bool blnAlle = true, string strFromValue = "", string fieldsErg = "")
        {
            string cboListFieldSql;
            string strSql;
            cboListFieldSql = ListFieldPersDatei(blnSuchwort, strFromValue);
            DataTable dt = new DataTable();

            if (strFromValue == "")
            {
                strSql = "SELECT PersonalNr,Suchwort,";
                strSql += cboListFieldSql;
                strSql += " FROM LoPersAllgemein";
                strSql += " WHERE MandNr  = " + mandNr;
            }
            else
            {
                if (fieldsErg != "")
                    strSql = "SELECT LoPersAllgemein.PersonalNr,Suchwort," + fieldsErg + "," + cboListFieldSql + " " + strFromValue;
                else
                    strSql = "SELECT LoPersAllgemein.PersonalNr,Suchwort," + cboListFieldSql + " " + strFromValue;
            }

            // With blnAlle false, the text from ClsAllgLohnFunktionen.ModAktiveAnSQLErgaenzung is
            // appended at the very end: after the WHERE clause, or after whatever strFromValue
            // ends with.
            if (!blnAlle)
            {
                strSql += ClsAllgLohnFunktionen.ModAktiveAnSQLErgaenzung();
            }
            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            // The extra row, "0 - kein Konto", has PersonalNr 0 and an empty Suchwort. It
            // therefore sorts first under either sort when numbers are positive and names are
            // non-empty.
            DataRow dr = this.dt.NewRow();
            dr["PersonalNr"] = 0;
            dr["Suchwort"] = "";
            dr["cboListField"] = "0 - kein Konto";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            if (blnSuchwort)
                dv.Sort = "Suchwort";
            else
                dv.Sort = "PersonalNr";
            return true;
        }
        /// <summary>
        /// Lists the LoKrankenkassen rows of mandNr with Monat = 0. strWhereErg is appended right
        /// after that condition, so it must start with its own connector, such as " AND".
        /// blnNurAkive adds Inaktiv = 0, and any intKkArt above 0 adds KkArt = 12 whatever its
        /// value. blnNamenSort changes only the display text; the ORDER BY and the view sort stay
        /// on KkNr.
        /// </summary>
        public bool Class_Init_Kk(int mandNr, bool blnNurAkive = false, bool blnNamenSort = false, int intKkArt = 0, string strWhereErg = "")
        {
            string cboListFieldSql;
            string strSql;
            string strOrderBy;

            if (blnNamenSort)
                cboListFieldSql = "KkBez + ' - ' + (" + ListFieldFormat("KkNr", DatenManager.GlobalParam.SqlServer) + ") as cboListField";
            else
                cboListFieldSql = "(" + ListFieldFormat("KkNr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + KkBez) as cboListField";
            DataTable dt = new DataTable();

            strOrderBy = " ORDER BY KkNr";

            strSql = "SELECT KkNr,KkBez," + cboListFieldSql + " FROM LoKrankenkassen";
            strSql += " WHERE MandNr  = " + mandNr + " AND Monat = 0" + strWhereErg;
            if (blnNurAkive)
            {
                strSql += " AND Inaktiv = 0";
            }
            if (intKkArt > 0)
            {
                strSql += " AND KkArt = 12";
            }
            strSql += strOrderBy;

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["KkNr"] = 0;
            dr["cboListField"] = "0 - keine Krankenkasse";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "KkNr";
            return true;
        }
        /// <summary>
        /// Banks of one mandNr, shown as formatted BankNr + " - " + Name, with "0 - keine Bank"
        /// added and the view sorted on BankNr.
        /// </summary>
        public bool Class_Init_Banken(int mandNr)
        {
            string cboListFieldSql;
            string strSql;
            string strOrderBy;

            cboListFieldSql = "(" + ListFieldFormat("BankNr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + Name) as cboListField";
            DataTable dt = new DataTable();
            strOrderBy = " ORDER BY BankNr";
            strSql = "SELECT BankNr,Name," + cboListFieldSql + " FROM LoBanken";
            strSql += " WHERE MandNr  = " + mandNr;
            strSql += strOrderBy;

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["BankNr"] = 0;
            dr["cboListField"] = "0 - keine Bank";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "BankNr";
            return true;
        }
        /// <summary>
        /// LoKostenstellen rows of one mandNr, shown as formatted KstNr + " - " + KstBez, with "0 -
        /// keine Kst" added and the view sorted on KstNr.
        /// </summary>
        public bool Class_Init_Kst(int mandNr)
        {
            string cboListFieldSql;
            string strSql;
            string strOrderBy;

            cboListFieldSql = "(" + ListFieldFormat("KstNr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + KstBez) as cboListField";
            DataTable dt = new DataTable();
            strOrderBy = " ORDER BY KstNr";
            strSql = "SELECT KstNr,KstBez," + cboListFieldSql + " FROM LoKostenstellen";
            strSql += " WHERE MandNr  = " + mandNr;
            strSql += strOrderBy;

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["KstNr"] = 0;
            dr["cboListField"] = "0 - keine Kst";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "KstNr";
            return true;
        }
        /// <summary>
        /// Lists the LbBaustellen rows of mandNr as formatted BaustNr + " - " + Suchwort.
        /// nachSuwort picks the SQL ORDER BY, and the view is then sorted on BaustNr.
        /// </summary>
        public bool Class_Init_Bst(int mandNr, bool nachSuwort = false)
        {
            string cboListFieldSql;
            string strSql;
            string strOrderBy;

            cboListFieldSql = "(" + ListFieldFormat("BaustNr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + Suchwort) as cboListField";
            DataTable dt = new DataTable();

            if (nachSuwort)
                strOrderBy = " ORDER BY Suchwort";
            else
                strOrderBy = " ORDER BY BaustNr";

            strSql = "SELECT BaustNr,Suchwort," + cboListFieldSql + " FROM LbBaustellen";
            // BaustNr > 0 keeps any stored 0 out of the result, so the appended 0 row is the only
            // one with that key.
            strSql += " WHERE MandNr  = " + mandNr + " AND BaustNr > 0";
            strSql += strOrderBy;

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["BaustNr"] = 0;
            dr["cboListField"] = "0 - keine";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "BaustNr";
            return true;
        }
        /// <summary>
        /// LoLohnarten rows of one mandNr. nurAktive adds the condition that AKTIV equals what
        /// GlobalParam.BoolTrue() returns. strWhere is appended unchanged before the ORDER BY, so
        /// it needs its own leading " AND".
        /// </summary>
        public bool Class_Init_Lohnarten(int mandNr, bool nurAktive = false, string strWhere = "")
        {
            string cboListFieldSql;
            string strSql;
            string strOrderBy;

            cboListFieldSql = "(" + ListFieldFormat("LohnartNr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + LohnartBez) as cboListField";
            DataTable dt = new DataTable();

            strOrderBy = " ORDER BY LohnartNr";

            strSql = "SELECT LohnartNr,LohnartBez," + cboListFieldSql + " FROM LoLohnarten";
            strSql += " WHERE MandNr  = " + mandNr;
            if (nurAktive)
                strSql += " AND AKTIV = " + DatenManager.GlobalParam.BoolTrue();
            if (strWhere != "")
                strSql += strWhere;
            strSql += strOrderBy;

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["LohnartNr"] = 0;
            dr["cboListField"] = "0 - keine Lohnart";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "LohnartNr";
            return true;
        }
        /// <summary>
        /// Like Class_Init_Lohnarten, but limited to BerechnungsArt 1, 15 or 18 and to
        /// UnRegelmEntgelt equal to BoolFalse(). The two branches differ only in that nurAktive
        /// also requires Aktiv equal to BoolTrue().
        /// </summary>
        public bool Class_Init_LohnartenFestLa(int mandNr, bool nurAktive)
        {
            string cboListFieldSql;
            string strSql;
            string strOrderBy;

            cboListFieldSql = "(" + ListFieldFormat("LohnartNr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + LohnartBez) as cboListField";
            DataTable dt = new DataTable();

            strOrderBy = " ORDER BY LohnartNr";

            strSql = "SELECT LohnartNr,LohnartBez," + cboListFieldSql + " FROM LoLohnarten";
            strSql += " WHERE MandNr  = " + mandNr;
            if (nurAktive)
                strSql = strSql + " AND (BerechnungsArt = 1 OR BerechnungsArt = 15 OR BerechnungsArt = 18) AND Aktiv = " + DatenManager.GlobalParam.BoolTrue() + " AND UnRegelmEntgelt = " + DatenManager.GlobalParam.BoolFalse();
            else
                strSql += " AND (BerechnungsArt = 1 OR BerechnungsArt = 15 OR BerechnungsArt = 18) AND UnRegelmEntgelt = " + DatenManager.GlobalParam.BoolFalse();
            strSql += strOrderBy;

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["LohnartNr"] = 0;
            dr["cboListField"] = "0 - keine Lohnart";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "LohnartNr";
            return true;
        }
        /// <summary>
        /// Text codes F, GL, HA, HI, T and ZG, with an empty code first as "keine Auswahl" and a
        /// fully blank row last.
        /// </summary>
        public bool Class_Init_ArtDerArbeit()
        {
            // The guard checks rows only, so a second call returns at once and keeps the first
            // list. It also returns when another init method has already filled dt.
            if (dt.Rows.Count > 0)
                return true;
            dt.Columns.Add("cboBoundColumn");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr["cboBoundColumn"] = "";
            dr["cboListField"] = "keine Auswahl";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "F";
            dr["cboListField"] = "F - besonders frostempfindl. Arbeiten";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "GL";
            dr["cboListField"] = "GL - Garten- u. Landschaftsbau";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "HA";
            dr["cboListField"] = "HA - Hochbau/Aussen-/Dacharb.";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "HI";
            dr["cboListField"] = "HI - Hochbau/Innenarbeiten";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "T";
            dr["cboListField"] = "T - Tiefbauarbeiten";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "ZG";
            dr["cboListField"] = "ZG - Zimmerer-/Gerüstbauarb.";
            dt.Rows.Add(dr);
            dr = null;
            // This last row has the same empty value as the first row, so selecting by the value
            // "" can match either row.
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "";
            dr["cboListField"] = "";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Single-letter codes A to X, skipping E, each text starting with its letter, after an
        /// empty code shown as " - keine Auswahl". Returns at once when dt already has rows.
        /// </summary>
        public bool Class_Init_ArDesAusfalls()
        {
            if (dt.Rows.Count > 0)
                return true;
            dt.Columns.Add("cboBoundColumn");
            dt.Columns.Add("cboListField");
            // This first NewRow is replaced before it is added. NewRow alone does not put a row
            // into the table, so only the next row enters it.
            DataRow dr = dt.NewRow();
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "";
            dr["cboListField"] = " - keine Auswahl";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "A";
            dr["cboListField"] = "A - SKUG(WAG) krank Arb.amt";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "B";
            dr["cboListField"] = "B - SKUG(WAG) krank Kkasse";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "C";
            dr["cboListField"] = "C - Unfallkrank";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "D";
            dr["cboListField"] = "D - Feiertag in KUG";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "F";
            dr["cboListField"] = "F - Feiertag";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "G";
            dr["cboListField"] = "G - wie K)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "H";
            dr["cboListField"] = "H - Sonderurlaub";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "I";
            dr["cboListField"] = "I - bezahlte Freistellung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "J";
            dr["cboListField"] = "J - unbezahlte Freistellung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "K";
            dr["cboListField"] = "K - Krank";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "L";
            dr["cboListField"] = "L - Lohnausgleich";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "M";
            dr["cboListField"] = "M - Fehlstd./ Fiktivstd.KUG";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "N";
            dr["cboListField"] = "N - Krankengeldbezug";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "O";
            dr["cboListField"] = "O - unbez. Urlaub";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "P";
            dr["cboListField"] = "P - Dach-Kug";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "Q";
            dr["cboListField"] = "Q - Kug NACH Kündigung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "R";
            dr["cboListField"] = "R - Kurzarbeit (KEIN SKUG)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "S";
            dr["cboListField"] = "S - Winterausfall (SKUG)";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "T";
            dr["cboListField"] = "T - Wartetag ohne Lfz-Erst.";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "U";
            dr["cboListField"] = "U - Urlaub";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "V";
            dr["cboListField"] = "V - KUG krank Arb.amt";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "W";
            dr["cboListField"] = "W - KUG krank Kkasse";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "X";
            dr["cboListField"] = "X - bez.Ausfallstd.o.WiGeld";
            dt.Rows.Add(dr);
            dr = null;

            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// Reason codes F, H, N, R, S, ST, V, FO and W after an empty code "kein Grund". Rows stay
        /// in insertion order, not alphabetical. Returns at once when dt already has rows.
        /// </summary>
        public bool Class_Init_WagAusfStd()
        {
            if (dt.Rows.Count > 0)
                return true;
            dt.Columns.Add("cboBoundColumn");
            dt.Columns.Add("cboListField");
            DataRow dr = dt.NewRow();
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "";
            dr["cboListField"] = "kein Grund";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "F";
            dr["cboListField"] = "F - Frost";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "H";
            dr["cboListField"] = "H - Hitze";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "N";
            dr["cboListField"] = "N - Nebel";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "R";
            dr["cboListField"] = "R - Regen";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "S";
            dr["cboListField"] = "S - Schnee";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "ST";
            dr["cboListField"] = "ST - Sturm";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "V";
            dr["cboListField"] = "V - Verschlammung";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "FO";
            dr["cboListField"] = "FO - Folgewirkungen";
            dt.Rows.Add(dr);
            dr = null;
            dr = dt.NewRow();
            dr["cboBoundColumn"] = "W";
            dr["cboListField"] = "W - wirtschaftl.";
            dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(dt);
            return true;
        }
        /// <summary>
        /// LoBgUv rows of mandNr, shown as formatted BgNr + " - " + Bezeichnung. With blnAlle
        /// false, only rows whose InAktiv equals BoolFalse() are kept. The row "0 - keine UV" is
        /// added and the view is sorted on BgNr.
        /// </summary>
        public bool Class_Init_BG(int mandNr, bool blnAlle = true)
        {
            string cboListFieldSql;
            string strSql;
            string strOrderBy;

            cboListFieldSql = "(" + ListFieldFormat("BgNr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + Bezeichnung) as cboListField";
            DataTable dt = new DataTable();
            strOrderBy = " ORDER BY BgNr";
            strSql = "SELECT BgNr,Bezeichnung," + cboListFieldSql + " FROM LoBgUv";
            strSql += " WHERE MandNr  = " + mandNr;
            if (!blnAlle)
                strSql += " AND InAktiv = " + DatenManager.GlobalParam.BoolFalse();
            strSql += strOrderBy;

            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["BgNr"] = 0;
            dr["cboListField"] = "0 - keine UV";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            dv.Sort = "BgNr";
            return true;
        }
        /// <summary>
        /// Builds the display column expression for employee lists: Suchwort first with
        /// nachSuchwort, else the formatted number first. When strFromValue is given, the number is
        /// written as LoPersAllgemein.PersonalNr. For example, nachSuchwort false with no FROM text
        /// yields "(" + formatted PersonalNr + " + ' - ' + Suchwort) as cboListField".
        /// </summary>
        private string ListFieldPersDatei(bool nachSuchwort, string strFromValue = "")
        {
            string fieldName;
            string fieldAlias;
            if (strFromValue != "")
                fieldName = "LoPersAllgemein.PersonalNr";
            else
                fieldName = "PersonalNr";
            if (nachSuchwort)
                fieldAlias = "Suchwort + ' - ' + (" + ListFieldFormat(fieldName, DatenManager.GlobalParam.SqlServer) + ") as cboListField";
            else
                fieldAlias = "(" + ListFieldFormat(fieldName, DatenManager.GlobalParam.SqlServer) + " + ' - ' + Suchwort) as cboListField";
            return fieldAlias;
        }
        /// <summary>
        /// Same pattern for LoMandanten: MandName first with nachSuchwort, else the formatted
        /// MandNr first, both aliased as cboListField.
        /// </summary>
        private string ListFieldMandantenDatei(bool nachSuchwort)
        {
            string fieldAlias;
            if (nachSuchwort)
                fieldAlias = "MandName + ' - ' + (" + ListFieldFormat("MandNr", DatenManager.GlobalParam.SqlServer) + ") as cboListField";
            else
                fieldAlias = "(" + ListFieldFormat("MandNr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + MandName) as cboListField";
            return fieldAlias;
        }
        private string ListFieldBgDatei()
        {
            return "(" + ListFieldFormat("BgNr", DatenManager.GlobalParam.SqlServer) + " + ' - ' + Bezeichnung" + " + ' - ' + BetriebsNr) as cboListField";
        }
        /// <summary>
        /// Lists users as plain text in a single column, so value and display are the same string.
        /// It can run repeatedly. blnLeer selects an empty first entry instead of "keine Auswahl
        /// getroffen".
        /// </summary>
        public bool Class_Init_Benutzer(bool blnLeer = false)
        {
            // ComboBox mit den vorhandenen Benutzern füllen
            if (dt.Columns.Count == 0)
            {
                dt.Columns.Add("cboListField");
            }
            else
            {
                // Clear removes the rows but keeps the column, so a rerun does not add the column
                // a second time.
                dt.Clear();
            }
            DataRow dr = dt.NewRow();
            if (blnLeer)
            {
                dr["cboListField"] = "";
            }
            else
            {
                dr["cboListField"] = "keine Auswahl getroffen";
            }
            dt.Rows.Add(dr);
            dr = null;

            // vorhandene Benutzer aus Tabelle LoAdminUser holen und anzeigen
            DataTable dtBenutzer = new DataTable();
            DataView dataView = new DataView();
            string strSql = "SELECT Benutzer FROM LoAdminUser";
            dtBenutzer = dM.GetDataTable(strSql, false);
            dataView = new DataView(dtBenutzer);
            int lRecCount;
            lRecCount = dataView.Count;
            if (lRecCount > 0)
            {
                // The sort is set before the loop so that dataView[i] walks the users in name
                // order; the query itself has no ORDER BY.
                dataView.Sort = "Benutzer";
                for (int i = 0; i < lRecCount; i++)
                {
                    dr = this.dt.NewRow();
                    dr["cboListField"] = dataView[i]["Benutzer"].ToString();
                    this.dt.Rows.Add(dr);
                    dr = null;
                }
            }
            dv = new DataView(this.dt);
            return true;
        }
        /// <summary>
        /// Employee list whose SQL comes whole from ClsAllgLohnFunktionen.ModGetPersSQL. The result
        /// must contain PersonalNr, Suchwort and cboListField, because the extra row writes all
        /// three and setting a missing column throws. With blnSuchwort the text is " - keine" and
        /// the view sorts by Suchwort, then PersonalNr, so equal names are ordered by number.
        /// </summary>
        public bool Class_Init_PersCbo(int mandNr, bool blnSuchwort, bool blnNotGesperrt = false, string strListField = "PersonalNr,Suchwort")
        {
            string strSql = ClsAllgLohnFunktionen.ModGetPersSQL(strListField, blnSuchwort, mandNr, blnNotGesperrt);
            DataTable dt = new DataTable();
            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["PersonalNr"] = 0;
            dr["Suchwort"] = "";
            if (!blnSuchwort)
            {
                dr["cboListField"] = "0 - keine";
            }
            else
            {
                dr["cboListField"] = " - keine";
            }
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView()
            {
                Table = this.dt
            };
            if (blnSuchwort)
                dv.Sort = "Suchwort,PersonalNr";
            else
                dv.Sort = "PersonalNr";

            return true;
        }
        /// <summary>
        /// Lists the LbBgGefahrenklassen rows of mandNr, keyed by UnId, with the text
        /// Gefahrenklasse + " - " + Bezeichnung, then appends a "0 - keine Zuordnung" row.
        /// </summary>
        public bool Class_Init_GefKl(int mandNr, bool blnRueck = false)
        {
            // blnRueck - Rückrechnung ohne Beschränkung auf aktive Gefahrenklassen
            string strSql;
            if (!blnRueck)
            {
                strSql = "SELECT UnId,Gefahrenklasse, (Gefahrenklasse + ' - ' + Bezeichnung) as cboListField FROM LbBgGefahrenklassen ";
                // Gueltig_Bis is compared as text with the string from DtosToday(). An empty
                // Gueltig_Bis counts as still valid, and InAktiv must be 0.
                strSql = strSql + " WHERE MandNr = " + mandNr + " AND (Gueltig_Bis = '' OR Gueltig_Bis >= '" + DtosToday() + "') AND InAktiv = 0 ORDER BY Gefahrenklasse ";
            }
            else
            {
                strSql = "SELECT UnId,Gefahrenklasse, (Gefahrenklasse + ' - ' + Bezeichnung) as cboListField FROM LbBgGefahrenklassen ";
                strSql = strSql + " WHERE MandNr = " + mandNr + " ORDER BY Gefahrenklasse";
            }
            DataTable dt = new DataTable();
            dt = dM.GetDataTable(strSql, false);
            DataView dataView = new DataView(dt);
            int lRecCount;
            lRecCount = dataView.Count;
            this.dt = dt;
            DataRow dr = this.dt.NewRow();
            dr["UnId"] = "{00000000-0000-0000-0000-000000000000}";
            dr["cboListField"] = "0 - keine Zuordnung";
            this.dt.Rows.Add(dr);
            dr = null;
            dv = new DataView(this.dt);
            // The sort names GefahrenKlasse while the column is Gefahrenklasse; the
            // case-insensitive column lookup resolves it because exactly one column matches.
            dv.Sort = "GefahrenKlasse";
            return true;
        }
        /// <summary>
        /// The one table behind the list. It starts with no columns; fixed-list methods add columns
        /// to it, and query-based methods replace it.
        /// </summary>
        private DataTable dt = new DataTable();
        /// <summary>
        /// The view callers read. It starts with no table, and each init method assigns a new view
        /// over dt.
        /// </summary>
        private DataView dv = new DataView();
        /// <summary>
        /// Data access object that every query-based init method calls through GetDataTable.
        /// </summary>
        private DatenManager.Data dM = new DatenManager.Data();
        /// <summary>
        /// Created once per instance and handed out by GetBindingSource.
        /// </summary>
        private readonly BindingSource bdS = new BindingSource();
        private readonly bool sqlServer = DatenManager.GlobalParam.SqlServer;
    }
    
}
