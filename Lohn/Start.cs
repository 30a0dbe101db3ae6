/*
 * Starts the payroll tool and opens one dialog, chosen by a command-line keyword, for a chosen
 * client number. Main reads the arguments, loads settings from the INI file next to the
 * executable, builds the Jet OLE DB connection string and opens the database. After the database
 * opens it picks the client, reads the display and print settings, and then shows the dialog. Many
 * values are kept in static GlobalParam fields, so the order of steps matters: the dealer flag has
 * to be set before LohnParameter runs, and IniPath has to be set before any INI read. If the
 * database fails to open, a data-directory form is shown instead and the user is asked to restart.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using CommonForms;
using Layer;
using OwnFunctions;
using DatenManager;
using System.Reflection;
using GlobalParam = OwnFunctions.GlobalParam;

namespace Lohn
{
    static class Start
  {
    private static readonly string EXE = Assembly.GetExecutingAssembly().GetName().Name;
    [STAThread]
    static void Main(string[] args)
    {
      int intMandant = 0;
            string command = "";
            string[] arr_mandant;
           

            // args[0] is the command keyword and args[1] is a semicolon list whose first entry is
            // the client number, so "ELSTAM_ANM 3;abc" gives command ELSTAM_ANM and client 3. If
            // only a command is given, intMandant stays 0 and the stored global client is used
            // later.
            if (args.Count() > 0)
            {
                command = args[0];
                if (args.Length > 1)
                {
                    arr_mandant = args[1].Split(';');
                    intMandant = ClsFunktionen.Val(arr_mandant[0]);
                }
            }
            else
            {
                // With no arguments the tool falls back to data retrieval for client 1.
                // LohnParameter below assigns DeuvTest again from its own check.
                command = "ELSTAM_DATENABH";
                intMandant = 1;
                GlobalParam.DeuvTest = true;
            }

      GlobalParam.ProgVersion = typeof(Start).Assembly.GetName().Version.ToString();
      Open open = new Open();
      string connStr = "";
      GlobalParam.ApplicationPath = Application.StartupPath;
      // IniPath has to be set before the GetSetting calls that follow, because every later
      // settings read uses this file.
      IniFiles.IniPath = System.Windows.Forms.Application.StartupPath + "\\Lohn.ini";
      string DbPath = IniFiles.GetSetting("DBPATH", "DatenbankPfad", null);
      string Dbprovider = IniFiles.GetSetting("DBPROVIDER", "DatenProvider", null);
      GlobalParam.ApplicationPath = Application.StartupPath;
      GlobalParam.Dealer = 0;
      GlobalParam.UserName = SystemInformation.ComputerName;

            // Hier prüfen ob der Rechner DUIFKO.DAT vorhanden ist
            if (File.Exists(Application.StartupPath + "\\DUIFKO.DAT"))
      {
        GlobalParam.Dealer = 1;
      }
      else
      {
        GlobalParam.Dealer = 0;
      }
      LohnParameter();
      ClsFunktionen.InitPdfDruckSettings();

      connStr = ConnectionString(Dbprovider, DbPath);
      GlobalParam.ConnectionString = connStr;
      // DatenManager keeps its own SQL flag, which is only assigned when a connection string
      // exists. The ClsFunktionen flag below is always assigned, and it is false for an empty
      // string.
      if (!string.IsNullOrEmpty(connStr))
      {
        DatenManager.GlobalParam.SqlServer = ConnectionIsSQL(connStr);
      }
      ClsFunktionen.SqlServer = ConnectionIsSQL(connStr);

      if (open.OpenDatei(connStr))
      {
        // Clients are loaded only after the database is open. A client number above 0 from the
        // command line overrides the stored global client.
        csMandanten.OpenMandanten(GlobalParam.CodeMandanten);
        if (intMandant > 0)
        {
          GlobalParam.MandNr = intMandant;
        }
        else
        {
          GlobalParam.MandNr = csMandanten.GetGlobalMandNr();
        }
        GlobalParam.DataBasePfad = OpenDataBase.DataBasePfad();
        // Window scaling, colours and print settings are read only on a successful open, before
        // the grid defaults and the text box focus colour are applied.
        LeseIniDatei();

        GlobalParam.InitDatagridValues();

        TextBoxValidation.SetTbBackColor(GlobalParam.ColorTextBoxFocsFarbe);

        // Each case opens one modal dialog. An unknown keyword matches no case, so Main returns
        // and the program ends without showing a form. The Dienst values and ElstamUmmeldungArt
        // are passed unchanged to the dialogs.
        switch (command)
        {
          case "LSTBPROT":
            ElsterLstbProt frm = new ElsterLstbProt();
            frm.ShowDialog();
            break;
          case "ELSTAM_ANM":
            ElstamAnAbmeldung frm0 = new ElstamAnAbmeldung();
            frm0.Dienst = 3;
            frm0.ShowDialog();
            break;
          case "ELSTAM_ABM":
            ElstamAnAbmeldung frm1 = new ElstamAnAbmeldung();
            frm1.Dienst = 4;
            frm1.ShowDialog();
            break;
          case "ELSTAM_DATENABH":
            ElstamDatenabholung frm2 = new ElstamDatenabholung();
            frm2.ShowDialog();
            break;
          case "ELSTAM_MONATSLISTE":
                        ElstamAnforderungen frm3 = new ElstamAnforderungen();
                        frm3.Dienst = 5;
            frm3.ShowDialog();
            break;
          case "ELSTAM_BRUTTOLISTE":
                        ElstamAnforderungen frm4 = new ElstamAnforderungen();
                        frm4.Dienst = 6;
                        frm4.ShowDialog();
            break;
          case "ELSTAM_UMMELDEN_ART_0":
            ElstamAnAbmeldung frm5 = new ElstamAnAbmeldung();
            frm5.Dienst = 2;
            frm5.ElstamUmmeldungArt = 0;
            frm5.ShowDialog();
            break;
          case "ELSTAM_UMMELDEN_ART_1":
            ElstamAnAbmeldung frm6 = new ElstamAnAbmeldung();
            frm6.Dienst = 2;
            frm6.ElstamUmmeldungArt = 1;
            frm6.ShowDialog();
            break;
                    case "ELSTERMOCK":
                        ElstamMock frme = new ElstamMock();
                        frme.ShowDialog();
                        break;

                }
      }
      else 
      {
        // On failure the open error is shown, and then the data-directory form runs its own
        // message loop. When that form closes, the user is told to restart, because the new
        // connection string is not used in this run.
        MessageBox.Show(open.OpenConnectionFehler.ToString());
        Application.Run(new CommonForms.Datenverzeichnis());
        connStr = GlobalParam.ConnectionString;
        MessageBox.Show("Bitte das Programm neu starten!");
        open.CloseConnection();
      }
    }
    /// <summary>
    /// Reads the FensterScale, SchnellStart, FarbenSettings and PdfDruckVerwaltung sections.
    /// Colours are passed as "R;G;B" strings to the GlobalParam setters. Convert.ToInt32 and
    /// Single.Parse throw if an entry is not numeric, so hand-edited INI values must stay plain
    /// integers or numbers.
    /// </summary>
    private static void LeseIniDatei()
    {
      GlobalParam.ScaleAuswertungen = Convert.ToInt32(IniFiles.GetSetting("FensterScale", "Auswertungen", "0")); ;
      GlobalParam.ScaleErfassung = Convert.ToInt32(IniFiles.GetSetting("FensterScale", "Erfassungen", "0"));
      GlobalParam.ScaleGrid = Convert.ToInt32(IniFiles.GetSetting("FensterScale", "Grid", "0"));
      GlobalParam.ScaleStammDaten = Convert.ToInt32(IniFiles.GetSetting("FensterScale", "Stammdaten", "0"));
      GlobalParam.SchnellStartProg = IniFiles.GetSetting("SchnellStart", "Programme", "1:2:3:4:5:6:8:9:0:0:0:0:0:0:0");
      GlobalParam.SetColorSchnellStartHG(IniFiles.GetSetting("SchnellStart", "HintergrundFarbe", "217;217;217"));
      GlobalParam.SetColorSchnellStartAusw(IniFiles.GetSetting("SchnellStart", "ProgrammAuswahlFarbe", "201;201;228"));
      GlobalParam.SetColorSchnellStartProgramme(IniFiles.GetSetting("SchnellStart", "ProgrammFarbe", "255;255;255"));
      GlobalParam.SetColorMandantenSchnellStart(IniFiles.GetSetting("SchnellStart", "MandantFarbe", "201;201;228"));
      GlobalParam.SetColorInfoSchnellStart(IniFiles.GetSetting("SchnellStart", "MandantFarbe", "201;201;228"));

      GlobalParam.SchnellBtBreite = Convert.ToInt32(IniFiles.GetSetting("SchnellStart", "BtBreite", "120"));
      GlobalParam.SchnellBtHöhe = Convert.ToInt32(IniFiles.GetSetting("SchnellStart", "BtHoehe", "120"));

      // Flags count as on only when the INI value is exactly "1". A missing key uses the default
      // given as the third argument.
      if (IniFiles.GetSetting("SchnellStart", "Mandanten", "1") == "1")
      {
        GlobalParam.MandantenSchnellStart = true;
      }
      else
      {
        GlobalParam.MandantenSchnellStart = false;
      }
      if (IniFiles.GetSetting("SchnellStart", "Info", "1") == "1")
      {
        GlobalParam.InfoSchnellStart = true;
      }
      else
      {
        GlobalParam.InfoSchnellStart = false;
      }

      GlobalParam.SetFormBackColor(IniFiles.GetSetting("FarbenSettings", "FormBackColor", "248;248;248"));
      GlobalParam.SetGropupBackColor(IniFiles.GetSetting("FarbenSettings", "GroupBoxBackColor", "230;230;230"));
      GlobalParam.SetLabelForeColor(IniFiles.GetSetting("FarbenSettings", "LabelForeColor", "40;0;64"));

      GlobalParam.SetTextBoxFocusBackColor(IniFiles.GetSetting("FarbenSettings", "TextBoxFocusBackColor", "255;254;224"));
      GlobalParam.SetFarbVerlauf(IniFiles.GetSetting("FarbenSettings", "FarbVerlauf", "0"));
      GlobalParam.SetToolbarBackColor(IniFiles.GetSetting("FarbenSettings", "ToolbarBackColor", "224;224;224"));
      GlobalParam.SetUeberschriftForeColor(IniFiles.GetSetting("FarbenSettings", "UeberschriftForeColor", "64;0;64"));
      GlobalParam.SetUeberschriftBackColor(IniFiles.GetSetting("FarbenSettings", "UeberschriftBackColor", "224;224;244"));
      GlobalParam.SetLabelBackColor(IniFiles.GetSetting("FarbenSettings", "LabelBackColor", "224; 224; 244"));
      GlobalParam.SetButtonBackColor(IniFiles.GetSetting("FarbenSettings", "ButtonBackColor", "185;185;255"));
      GlobalParam.SetButtonForeColor(IniFiles.GetSetting("FarbenSettings", "ButtonForeColor", "0;0;0"));
      GlobalParam.SetColorLineDruck(IniFiles.GetSetting("PdfDruckVerwaltung", "LinienFarbe", ""));

      GlobalParam.SetColorAuswahlBackColor(IniFiles.GetSetting("FarbenSettings", "AuswahlBackColor", "209;209;209"));


      // The grid border styles are fixed here and are not read from the INI file.
      GlobalParam.DgvHeaderBorderStyle = DataGridViewHeaderBorderStyle.Raised;
      GlobalParam.DgvCellBorderStyle = DataGridViewCellBorderStyle.Raised;
      if (IniFiles.GetSetting("Schnellstart", "SchnellStartLeiste", "1") == "1")
      {
        GlobalParam.SchnellStartleiste = true;
      }
      else
      {
        GlobalParam.SchnellStartleiste = false;
      }
      if (IniFiles.GetSetting("PdfDruckVerwaltung", "PdfInputBox", "1") == "1")
      {
        ClsFunktionen.PdfInputBox = true;
      }
      else
      {
        ClsFunktionen.PdfInputBox = false;
      }
      /*
                 * PDF Druck Drucker auswahl
               * Individuell
               * Siehe oben nichts zu tuen
               Standard
               * Der Standarddrucker muss ausgelöst werden in GlobalParam.PrinterDeviceName = "Standard Drucker"
               * Fix
               * Entweder den Drucker in der LOHN.INI Datei bei iundividuell den Drucker als per Click eingebeb oder in den Programm 
               * drUcker-Verwaltung in den feld Drucker-Name. Dieser gilt dann nur für den Programmstart. wird im Lohn.INI gepeichert 
               * [PdfDruckVerwaltung]
               * Standard=0
               * Fix=0
               * Individuell=1
               * PrinterDeviceName=
               * 
               */
      SetPrinterDeviceName();
      GlobalParam.DruckLineWidth = Single.Parse(IniFiles.GetSetting("PdfDruckVerwaltung", "LinienDichte", "2").ToString());
    }
    /// <summary>
    /// The first option set to "1" wins, checked in the order Individuell, Standard, Fix.
    /// Individuell defaults to "1", so a missing section gives an empty printer name. Standard
    /// takes the system default printer from a new PrintDocument. Fix takes the name stored under
    /// PrinterDeviceName. If none is "1", the previous value stays.
    /// </summary>
    private static void SetPrinterDeviceName()
    {
      if (IniFiles.GetSetting("PdfDruckVerwaltung", "Individuell", "1") == "1")
      {
        GlobalParam.PrinterDeciveName = "";
      }
      else if (IniFiles.GetSetting("PdfDruckVerwaltung", "Standard", "0") == "1")
      {
        System.Drawing.Printing.PrintDocument print = new System.Drawing.Printing.PrintDocument();
        GlobalParam.PrinterDeciveName = print.PrinterSettings.PrinterName;
      }
      else if (IniFiles.GetSetting("PdfDruckVerwaltung", "Fix", "0") == "1")
      {
        GlobalParam.PrinterDeciveName = IniFiles.GetSetting("PdfDruckVerwaltung", "PrinterDeviceName", "");
      }
    }
    /// <summary>
    /// Returns true only when the first "Initial Catalog=" segment names something other than an
    /// .mdb file. For example, "Initial Catalog=Payroll" gives true and "Initial
    /// Catalog=C:\\data\\x.mdb" gives false. Strings without that key, such as the Jet string built
    /// below, give false.
    /// </summary>
    private static bool ConnectionIsSQL(string connectionString)
    {
      if (!string.IsNullOrEmpty(connectionString))
      {
        string[] cns = connectionString.Split(';');
        if (cns.Count() > 0)
        {
          for (int i = 0; i < cns.Count(); i++)
          {
            if (cns[i].IndexOf("Initial Catalog=") >= 0)
            {
              // The catalog value is trimmed and lowercased before the search, so ".MDB" also
              // counts. A positive InStr result means the text was found.
              if (ClsFunktionen.InStr(cns[i].Replace("Initial Catalog=", "").Trim().ToLower(), ".mdb") > 0)
                return false;
              else
                return true;
            }
          }

        }
        return false;
      }
      return false;
    }
    /// <summary>
    /// Sets the test flag from ModProgErsteller and then picks the product and module identifiers
    /// by dealer flag. Outside test mode, the module identifier gets the first three characters of
    /// appRevsion appended.
    /// </summary>
    static void LohnParameter()
    {
      if (ClsFunktionen.ModProgErsteller())
      {
        GlobalParam.DeuvTest = true;
      }
      else
      {
        GlobalParam.DeuvTest = false;
      }
      if (GlobalParam.Dealer == 0)
      {
        GlobalParam.gstrProdId = "<PRODUCT_ID>";
        if (GlobalParam.DeuvTest)
        {
          GlobalParam.gstrModId = "<TEST_MODULE_ID>";
        }
        else
        {
          GlobalParam.gstrModId = "<MODULE_ID_PREFIX>" + ClsFunktionen.Mid(GlobalParam.appRevsion, 1, 3);
        }
      }
      else
      {
        GlobalParam.gstrProdId = "<DEALER_PRODUCT_ID>";
        GlobalParam.gstrModId = "<DEALER_MODULE_ID_PREFIX>" + ClsFunktionen.Mid(GlobalParam.appRevsion, 1, 3);
      }
     

      // AktiveAn is only assigned when the value is "1".
      if (IniFiles.GetSetting("Settings", "AktiveAn", "0") == "1")
      {
        GlobalParam.AktiveAn = true;
      }
      if (IniFiles.GetSetting("Settings", "DakotaStartCheck", "0") == "1")
      {
        GlobalParam.DakotaStartCheck = true;
      }
      else
      {
        GlobalParam.DakotaStartCheck = false;
      }
      if (IniFiles.GetSetting("Settings", "F1Hinweis", "1") == "1")
      {
        GlobalParam.F1Hinweis = true;
      }
      else
      {
        GlobalParam.F1Hinweis = false;
      }
      

        // This flag is set unconditionally and is not read from the INI file.
        GlobalParam.SteuerVersionAb20220601 = true;

        }
        /// <summary>
        /// Provider and path are inserted verbatim from the INI values, so a null setting becomes
        /// an empty part of the string. Empty passwords and the Jet engine options are fixed text.
        /// The result has no "Initial Catalog" key, which is why ConnectionIsSQL returns false for
        /// it.
        /// </summary>
        internal static string ConnectionString(string strDbProvider, string strDbPath)
    {
      return "Provider=" + strDbProvider + ";User ID=Admin;Data Source=" + strDbPath + ";Mode=Share Deny None;" +
               "Extended Properties= " +
               "'';" +
               "Jet OLEDB:System database=" +
               "'';" +
               "Jet OLEDB:Registry Path=" +
               "'';" +
               "Jet OLEDB:Database Password=" +
               "'';" +
               "Jet OLEDB:Engine Type=5;" +
               "Jet OLEDB:Database Locking Mode=1;" +
               "Jet OLEDB:Global Partial Bulk Ops=2;" +
               "Jet OLEDB:Global Bulk Transactions=1;" +
               "Jet OLEDB:New Database Password=" +
               "'';" +
               "Jet OLEDB:Create System Database=False;" +
               "Jet OLEDB:Encrypt Database=False;" +
               "Jet OLEDB:Don't Copy Locale on Compact=False;" +
               "Jet OLEDB:Compact Without Replica Repair=False;" +
               "Jet OLEDB:SFP=False;";
    }
  }
}
