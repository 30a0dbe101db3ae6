/*
 * Static WinForms helpers for four jobs: saving and restoring DataGridView column widths as a
 * semicolon list, styling grids from GlobalParam values, colouring a form and its nested controls
 * by control type and Tag, and scaling control positions, sizes and fonts by a step factor.
 * SetFormFarben copies GlobalParam colours into the static fields and then calls
 * SetAllControlsBackColor. That method walks the control tree and also reads some of those fields
 * directly, so the info colours and the blnFarbVerlauf mode depend on an earlier SetFormFarben
 * call. ScaleControlsGrösseÄndern walks the tree the same way and hands each control to
 * ConvertControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DatenManager;

namespace OwnFunctions
{
    public static class ColorInForm
    {
        /// <summary>
        /// Refreshed from GlobalParam on every SetFormFarben call. SetAllControlsBackColor uses
        /// cPanelInfoBc, cLabelInfoBC and cLabelInfoFC directly, so before the first SetFormFarben
        /// these system defaults apply.
        /// </summary>
        private static Color cForm = SystemColors.Control;      //Allgemeine Farben aus den INI-File
        private static Color cGroup = SystemColors.Control;     //Allgemeine Farben aus den INI-File
        private static Color cLabelFC = SystemColors.WindowText;//Allgemeine Farben aus den INI-File
        private static Color cLabelBC = SystemColors.Control;   //Allgemeine Farben aus den INI-File
        private static Color cPanelInfoBc = SystemColors.GradientInactiveCaption;   //Allgemeine Farben aus den INI-File
        private static Color cLabelInfoBC = SystemColors.GradientInactiveCaption;   //Allgemeine Farben aus den INI-File
        private static Color cLabelInfoFC = Color.Black;        //Allgemeine Farben aus den INI-File
        /// <summary>
        /// Set from GlobalParam.FarbVerlauf in SetFormFarben; when true, group boxes, panels and
        /// check boxes get a Transparent back colour instead of the group colour, so the parent's
        /// background shows through.
        /// </summary>
        private static bool blnFarbVerlauf = false;
        #region Functions to get und set any values for settings datagridview rows in sideness
        /// <summary>
        /// Liefert die Spaltenbreiten als durch Semikolon getrennte Liste
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        public static string GetDatagGridViewColumnsWidth(DataGridView dgv)
        {
            string strBreiten = "";
            try
            {
                string strBreite = "";
                // Every width is followed by a semicolon, so two columns of 100 and 50 pixels give
                // "100;50;", with a trailing separator. A grid with no columns gives "".
                for (int i = 0; i < dgv.ColumnCount; i++)
                {
                    strBreite = dgv.Columns[i].Width.ToString();
                    strBreiten = strBreiten + strBreite + ";";
                }
            }
            catch
            {
                // On any exception the widths collected so far are returned, so a partial list is
                // possible.
                return strBreiten;
            }
            return strBreiten;
        }
        /// <summary>
        /// Setzt die Spaltenbreiten aus einer durch Semikolon getrennten Liste
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="strValue"></param>
        public static void SetDatagGridViewColumnsWidth(DataGridView dgv, string strValue)
        {
            try
            {
                // An empty or whitespace list leaves the widths unchanged; a null list throws here
                // and the catch below swallows it, so nothing changes.
                if (strValue.Trim() == "") return;
                int intBreite = 0;
                string[] arrBreiten = strValue.Split(';');
                // Split of "100;50;" yields three entries, the last one empty, so Length - 1
                // equals the column count for a list written by GetDatagGridViewColumnsWidth.
                // Lists with fewer entries are ignored completely, and extra entries are not used.
                if (arrBreiten.Length - 1 >= dgv.ColumnCount)
                {
                    for (int i = 0; i < dgv.ColumnCount; i++)
                    {
                        // Each entry is converted with ClsFunktionen.Val; an exception on any
                        // column stops the loop, and columns already set keep their new widths.
                        intBreite = ClsFunktionen.Val(arrBreiten[i]);
                        dgv.Columns[i].Width = intBreite;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Diese Funktion setzt alle Dgv-Werte in abhängigkeit von globalparam. 
        /// Allerdings nur für einige wichtige Werten
        /// Zukünftig solle jede funktion einzeln angesprochen werden, so kann
        /// festgelegt werden, ob diese überhaupt aufgerufen werden oder nicht.
        /// </summary>
        /// <param name="dgv"></param>
        public static void SetDataGridViewWerte(DataGridView dgv)
        {
            // The Uebersichten/Height setting must be an integer text; it defaults to 18 pixels.
            int rowHeight = Convert.ToInt32(IniFiles.GetSetting("Uebersichten", "Height", "18"));
            // RowTemplate only applies to rows created after this point; existing rows keep their
            // height.
            dgv.RowTemplate.Height = rowHeight;

            // The header style object is changed in place, so the changes apply to the grid's
            // column headers directly.
            DataGridViewCellStyle dcs = dgv.ColumnHeadersDefaultCellStyle;
            dcs.BackColor = GlobalParam.DgvHeaderHinterGrundColor;
            dcs.ForeColor = GlobalParam.DgvHeaderVorderGrundColor;
            // This Font constructor keeps the grid font's family and size and changes only its
            // style.
            dcs.Font = new Font(dgv.Font, GlobalParam.DgvHeaderFontStyle);
            dgv.DefaultCellStyle.Font = new Font(dgv.Font, GlobalParam.DgvCellFontStyle);
            dgv.RowsDefaultCellStyle.BackColor = GlobalParam.DgvErsteZeileColorHinterGrund;
            dgv.AlternatingRowsDefaultCellStyle.BackColor = GlobalParam.DgvZweiteZeileColorHinterGrund;
            dgv.RowsDefaultCellStyle.ForeColor = GlobalParam.DgvErsteZeileColorVorderGrund;
            dgv.AlternatingRowsDefaultCellStyle.ForeColor = GlobalParam.DgvZweiteZeileColorVorderGrund;
            // The row headers use the same border style as the column headers.
            dgv.BorderStyle = GlobalParam.DgvBorderStyle;
            dgv.ColumnHeadersBorderStyle = GlobalParam.DgvHeaderBorderStyle;
            dgv.RowHeadersBorderStyle = GlobalParam.DgvHeaderBorderStyle;
        }
        /// <summary>
        /// Datagridview Color with empty cell-attributes - colaftercell_formatting leads to inconsistency
        /// </summary>
        /// <param name="dg"></param>
        public static void SetDataGridRowsDefaultStyle(DataGridView dg)
        {

            // These are the same four row colours that SetDataGridViewWerte sets. They can be
            // applied again after SetDataGridCellStyle has cleared the row styles.
            dg.RowsDefaultCellStyle.BackColor = GlobalParam.DgvErsteZeileColorHinterGrund;
            dg.AlternatingRowsDefaultCellStyle.BackColor = GlobalParam.DgvZweiteZeileColorHinterGrund;
            dg.RowsDefaultCellStyle.ForeColor = GlobalParam.DgvErsteZeileColorVorderGrund;
            dg.AlternatingRowsDefaultCellStyle.ForeColor = GlobalParam.DgvZweiteZeileColorVorderGrund;

        }
        public static void SetDataGridCellStyle(DataGridView dg, ref int mintLastSelectedColumn, int colIndex, ref string mstrDataFieldName)
        {
            // Row-level default styles take precedence over a column's DefaultCellStyle, so they
            // are cleared first; otherwise the column highlight below would not show.
            dg.RowsDefaultCellStyle = null;
            dg.AlternatingRowsDefaultCellStyle = null;
            // The previously highlighted column is reset to the unselected colours and the
            // caller's ref variable moves to the new column. mintLastSelectedColumn must already
            // be a valid column index.
            if (mintLastSelectedColumn != colIndex)
            {
                dg.Columns[mintLastSelectedColumn].DefaultCellStyle.BackColor = GlobalParam.DgvColumnUnSelectedBackColor;
                dg.Columns[mintLastSelectedColumn].DefaultCellStyle.ForeColor = GlobalParam.DgvColumnUnSelectedForeColor;
                mintLastSelectedColumn = colIndex;
            }

            // The clicked column always gets the selected colours, and its DataPropertyName is
            // passed back to the caller through the ref parameter.
            dg.Columns[colIndex].DefaultCellStyle.BackColor = GlobalParam.DgvColumnSelectedBackColor;
            dg.Columns[colIndex].DefaultCellStyle.ForeColor = GlobalParam.DgvColumnSelectedForeColor;
            mstrDataFieldName = dg.Columns[colIndex].DataPropertyName;
        }
        /// <summary>
        /// modColourGetColourValueFromSettings - for formatting variable
        /// </summary>
        /// <param name="rgbFarben"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static Color GetColourValueFromSettings(string rgbFarben, Color c)
        {
            // Passes both arguments to GlobalParam.GetColorFromRgb and returns its result
            // unchanged.
            return GlobalParam.GetColorFromRgb(rgbFarben, c);
        }

        /// <summary>
        /// Writes the red, green and blue components as decimal numbers separated by semicolons;
        /// for example, pure red gives "255;0;0". Alpha is not included.
        /// </summary>
        public static string RGB(Color c)
        {
            string r = c.R.ToString();
            string g = c.G.ToString();
            string b = c.B.ToString();
            return r + ";" + g + ";" + b;
        }
        #endregion FUNCTIONS ZUR BEARBEITUNG DER DATAGRIDVEIW ZEILEN, INTERN UND EXTERN
        #region FUNCTIONS FÜR FORM-FARBEN EGAL OB NEUAUFBAU ALLER FORMS ODER EINZELNE COMBOBOX AUFMACHEN
        /// <summary>//ModFarbsuch für Frmcbo,Frm, FrmPublic (nicht Frm1);
        /// Sets the colours for Form, including objects 
        /// </summary>
        /// <param name="f"></param>
        public static void SetFormFarben(Form f)
        {
            // The static fields are refreshed on every call, so later changes to GlobalParam take
            // effect the next time a form is coloured.
            cForm = GlobalParam.ColorForm;
            cGroup = GlobalParam.ColorGroup;
            cLabelFC = GlobalParam.ColorLabelForeColor;
            cLabelBC = GlobalParam.ColorLabelBackColor;
            cLabelInfoBC = GlobalParam.ColorInfoLabelBackColor;
            cLabelInfoFC = GlobalParam.ColorInfoLabelForeColor;
            cPanelInfoBc = GlobalParam.ColorInfoPanelBackColor;
            blnFarbVerlauf = GlobalParam.FarbVerlauf;
            // Any exception during colouring is swallowed, and the form keeps whatever colours
            // were already applied.
            try
            {
                    f.BackColor = cForm;
                    SetAllControlsBackColor(f, (cForm), (cGroup), (cLabelFC), (cLabelBC));
            }
            catch
            {
            }
        }
        /// <summary>//ModfarboTherAll
        /// Set all legal controlls. 
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="fC"></param>
        /// <param name="gC"></param>
        /// <param name="labelC_FC"></param>
        /// <param name="labelC_BC"></param>
        public static void SetAllControlsBackColor(Control ctrl, Color fC, Color gC, Color labelC_FC, Color labelC_BC)
        {
            if (ctrl is Form)
            {
                ctrl.BackColor = fC;
            }
            // A control with children has each child coloured by type here. The control itself is
            // handled by the else branch only when it has no children; apart from a Form, a parent
            // is coloured by the loop one level up.
            if (ctrl.HasChildren)
            {
                foreach (Control c in ctrl.Controls)
                {
                    // Tool strips get the toolbar colour and are not descended into.
                    if (c is ToolStrip)
                    {
                        c.BackColor = GlobalParam.ColorToolbarBackColor;
                    }

                    // Group boxes are coloured unless colourChange refuses, and they are always
                    // descended into.
                    if (c is GroupBox)
                    {
                        if (colourChange(c))
                        {
                            if (blnFarbVerlauf)
                            {
                                c.BackColor = Color.Transparent;
                            }
                            else
                                c.BackColor = gC;
                        }
                        // Each recursive call is wrapped so that an exception in one subtree does
                        // not stop the remaining siblings from being coloured.
                        try
                        {
                            SetAllControlsBackColor(c, (fC), (gC), (labelC_FC), (labelC_BC));
                        }
                        catch
                        {
                        }
                    }
                    // Panel rules: no Tag gives the group colour, "PanelInfo" gives the info-panel
                    // colour, any other Tag except "NoChange" gives the group colour, and
                    // blnFarbVerlauf gives Transparent instead.
                    if (c is Panel)
                    {
                        if (colourChange(c))
                        {
                            if (blnFarbVerlauf)
                            {
                                c.BackColor = Color.Transparent;
                            }
                            else if (c.Tag != null)
                            {

                                if (c.Tag.ToString() != "NoChange")
                                {
                                    if (c.Tag.ToString() != "PanelInfo")
                                    {
                                        c.BackColor = gC;
                                    }
                                    else
                                    {
                                        c.BackColor = cPanelInfoBc;
                                    }

                                }

                            }
                            else
                                c.BackColor = gC;
                        }
                        else
                        {
                            // This branch is reached only when colourChange returned false, which
                            // requires a non-null Tag of "NoChange", "PanelAuswahl" or
                            // "PanelRahmen"; "NoChange" matches neither test and keeps its colour.
                            if (c.Tag.ToString() == "PanelAuswahl")
                            {
                                c.BackColor = GlobalParam.ColorAuswahlBackColorFarbe;
                            }
                            if (c.Tag.ToString() == "PanelRahmen")
                            {
                                c.BackColor = GlobalParam.ColorForm;
                            }
                        }
                        try
                        {
                            SetAllControlsBackColor(c, (fC), (gC), (labelC_FC), (labelC_BC));
                        }
                        catch
                        {
                        }
                    }
                    // A TabControl keeps its own colours; only its pages are reached through the
                    // recursion.
                    if (c is TabControl)
                    {
                        try
                        {
                            SetAllControlsBackColor(c, (fC), (gC), (labelC_FC), (labelC_BC));
                        }
                        catch
                        {
                        }
                    }
                    // Tab pages in the loop always get the group colour, whatever their Tag,
                    // before being descended into.
                    if (c is TabPage)
                    {
                        c.BackColor = gC;
                        try
                        {
                            SetAllControlsBackColor(c, (fC), (gC), (labelC_FC), (labelC_BC));
                        }
                        catch
                        {
                        }
                    }
                    // The label fore colour is applied first; a Tag can then override both
                    // colours. A label without a Tag keeps its back colour in this loop.
                    if (c is Label)
                    {
                        if (colourChange(c))
                        {
                            c.ForeColor = labelC_FC;
                        }
                        if (c.Tag != null)
                        {
                            switch (c.Tag.ToString())
                            {
                                case "Transparent":
                                    c.BackColor = Color.Transparent;
                                    break;
                                case "Ueberschrift":
                                    c.BackColor = labelC_BC;
                                    c.ForeColor = GlobalParam.ColorUeberschriftForeColor;
                                    break;
                                case "LabelInfo":
                                    c.BackColor = cLabelInfoBC;
                                    c.ForeColor = cLabelInfoFC;
                                    break;
                                // Any other Tag, such as "PanelInfo" on a label, makes the back
                                // colour Transparent; only "NoChange" keeps it.
                                default:
                                    if (c.Tag.ToString() != "NoChange")
                                    {
                                        c.BackColor = Color.Transparent;
                                    }
                                    break;
                            }
                        }
                    }

                    // A button without a Tag gets the configured button colours; a Tag other than
                    // "ColorIsSet" resets the back colour to the system colour; "ColorIsSet"
                    // leaves the button unchanged.
                    if (c is Button)
                    {
                        if (c.Tag != null)
                        {
                            if (c.Tag.ToString() != "ColorIsSet")
                            {
                                c.BackColor = SystemColors.Control;
                            }
                        }
                        else
                        {
                            c.BackColor = GlobalParam.ColorButtonBackColorFarbe;
                            c.ForeColor = GlobalParam.ColorButtonForeColorFarbe;
                        }
                    }
                    // Check boxes change only when blnFarbVerlauf is set; otherwise they keep
                    // their colours.
                    if (c is CheckBox)
                    {
                        if (blnFarbVerlauf)
                        {
                            c.BackColor = Color.Transparent;
                        }
                    }
                }
            }
            else
            {
                // Same type rules, applied to a control without children that was passed in
                // directly or reached through recursion. A GroupBox or Panel coloured by the loop
                // above can be coloured a second time here with the same result.
                if (ctrl is GroupBox)
                {
                    if (colourChange(ctrl))
                    {
                        if (blnFarbVerlauf)
                        {
                            ctrl.BackColor = Color.Transparent;
                        }
                        else
                            ctrl.BackColor = gC;
                    }
                }
                if (ctrl is Panel)
                {
                    if (colourChange(ctrl))
                    {
                        if (blnFarbVerlauf)
                        {
                            ctrl.BackColor = Color.Transparent;
                        }
                        else if (ctrl.Tag != null)
                        {
                            if (ctrl.Tag.ToString() != "NoChange")
                            {
                                ctrl.BackColor = gC;
                            }

                        }
                        else
                            ctrl.BackColor = gC;
                    }
                    else
                    {
                        // As in the loop, colourChange returned false here, so Tag is one of the
                        // three protected values and cannot be null.
                        if (ctrl.Tag.ToString() == "PanelAuswahl")
                        {
                            ctrl.BackColor = GlobalParam.ColorAuswahlBackColorFarbe;
                        }
                        if (ctrl.Tag.ToString() == "PanelRahmen")
                        {
                            ctrl.BackColor = GlobalParam.ColorForm;
                        }
                    }
                }
                if (ctrl is TabPage)
                {
                    if (ctrl.Tag.ToString() != "NoChange")
                    {
                        ctrl.BackColor = gC;
                    }
                }
                // Unlike in the child loop, a label without a Tag gets a Transparent back colour
                // here, and the "LabelInfo" Tag has no special case.
                if (ctrl is Label)
                {
                    if (colourChange(ctrl))
                    {
                        ctrl.ForeColor = labelC_FC;
                    }
                    if (ctrl.Tag != null)
                    {
                        if (ctrl.Tag.ToString() == "Transparent")
                        {
                            ctrl.BackColor = Color.Transparent;
                        }
                        else if (ctrl.Tag.ToString() == "Ueberschrift")
                        {
                            ctrl.BackColor = labelC_BC;
                            ctrl.ForeColor = GlobalParam.ColorUeberschriftForeColor;
                        }
                        else if (ctrl.Tag.ToString() != "NoChange")
                        {
                            ctrl.BackColor = Color.Transparent;
                        }
                    }
                    else
                    {
                        ctrl.BackColor = Color.Transparent;
                    }
                }
                if (ctrl is Button)
                {
                    if (ctrl.Tag != null)
                    {
                        if (ctrl.Tag.ToString() != "ColorIsSet")
                        {
                            ctrl.BackColor = SystemColors.Control;
                        }
                    }
                    else
                    {
                        ctrl.BackColor = GlobalParam.ColorButtonBackColorFarbe;
                        ctrl.ForeColor = GlobalParam.ColorButtonForeColorFarbe;
                    }
                }
                if (ctrl is CheckBox)
                {
                    if (blnFarbVerlauf)
                    {
                        ctrl.BackColor = Color.Transparent;
                    }
                }
            }

        }
        /// <summary>
        /// colourChange
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        private static bool colourChange(Control ct)
        {
            // A control without a Tag may always be recoloured; the three Tags "NoChange",
            // "PanelAuswahl" and "PanelRahmen" block the general colour rules.
            if (ct.Tag == null) return true;
            if (ct.Tag.ToString() == "NoChange" || ct.Tag.ToString() == "PanelAuswahl" ||
                ct.Tag.ToString() == "PanelRahmen")
            {
                return false;
            }
            return true;
        }
        #endregion
        #region FUNCTIONS FÜR FORMGRÖßE MIT VS.STEUERELEMENTE
        /// <summary>
        /// modScaleValue
        /// </summary>
        /// <param name="iFaktor">vergrößern oder verringern.</param>
        /// <param name="wert"></param>
        /// <returns>Faktor 1 wird auf 110% gesetzt.</returns>
        public static int modScaleValue(int iFaktor, int wert)
        {
            // Each step of iFaktor adds 10%: a positive factor multiplies by 1 + |iFaktor|/10, and
            // a negative one divides by the same amount. For example, 1 and 100 give 110, and -2
            // and 120 give 100. The int cast truncates, so 1 and 15 give 16.
            double a = 0;
            double i = iFaktor;
            double v = wert;
            if (iFaktor == 0) return wert;
            a = 1 + (Math.Abs(i) / 10);
            if (iFaktor > 0)
            {
                return ((int)(v * a));
            }
            else
            {
                return ((int)(v / a));
            }
        }
        /// <summary>//modschlalgrößen.ScaleControlsGrögenÄndern
        /// Skaliert die Steuerelemente, Faktor 1 entspricht 105%.
        /// </summary>
        /// <param name="iFaktor">-> vergrößern oder verringern</param>
        /// <param name="control">-> der zu bearbeitende Control.</param>
        /// <param name="bFensterAuchÄndern">-> sollen auch Fenster verändert werden.</param>
        public static void ScaleControlsGrösseÄndern(int iFaktor, Control control, bool bFensterAuchÄndern)
        {
            // Each step of iFaktor adds 5%: 1 gives n = 1.05 and -2 gives n = 1.1 used as a
            // divisor. A factor of 0 leaves everything unchanged.
            if (iFaktor == 0) return;
            float n = 1 + (Math.Abs(iFaktor) / 20f);
            float v;
            if (control.HasChildren)
            {
                foreach (Control c in control.Controls)
                {
                    // Each child is converted and then descended into with bFensterAuchÄndern set
                    // to false, so only the top-level form is resized.
                    ConvertControl(c, n, iFaktor);
                    ScaleControlsGrösseÄndern(iFaktor, c, false);
                }
            }
            else
            {
                foreach (Control c in control.Controls)
                {
                    ConvertControl(c, n, iFaktor);
                }
            }
            // The form is resized only when it is the control passed in and the caller asked for
            // it. For example, 800 pixels with factor 1 becomes 840; Convert.ToInt32 rounds to the
            // nearest value, so growing and then shrinking by one step may not return the exact
            // original size.
            if (bFensterAuchÄndern && control is Form)
            {
                if (iFaktor > 0)
                {
                    v = (control.Width * n);
                    control.Width = Convert.ToInt32(v);
                    v = (control.Height * n);
                    control.Height = Convert.ToInt32(v);
                }
                else
                {
                    v = (control.Width / n);
                    control.Width = Convert.ToInt32(v);
                    v = (control.Height / n);
                    control.Height = Convert.ToInt32(v);
                }
            }
        }
        /// <summary>
        /// ConverControl
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="n"></param>
        /// <param name="iFaktor"></param>
        private static void ConvertControl(Control obj, float n, int iFaktor)
        {
            // Scales one control's position, size and font by n; n always comes from
            // ScaleControlsGrösseÄndern, and the sign of iFaktor decides whether to multiply or
            // divide.
            float v;
            byte vB;
            float fSchriftGröße = 10;//NUR ZUR INITINALISIERUNG

            // These text-bearing control types get their font multiplied by n here, whatever the
            // sign of iFaktor.
            if (obj is RadioButton || obj is CheckBox || obj is GroupBox || obj is Label
                || obj is TextBox || obj is ComboBox)
            {
                fSchriftGröße = obj.Font.Size;
                fSchriftGröße *= (n);
                obj.Font = new Font(obj.Font.Name, fSchriftGröße, obj.Font.Style);
            }

            if (iFaktor > 0)
            {
                // Each property has its own try block, so a value that fails to convert or assign
                // skips only that property.
                try
                {
                    v = (obj.Top * n);
                    obj.Top = Convert.ToInt32(v);
                }
                catch
                {
                }
                try
                {
                    v = (obj.Left * n);
                    // Only negative results take the extra step with the 75000 offset;
                    // non-negative positions are simply multiplied.
                    if (v < 0)
                    {
                        v = ((v + 75000) * n) - 75000;
                    }
                    obj.Left = Convert.ToInt32(v);
                }
                catch
                {
                }

                try
                {

                    v = (obj.Height * n);
                    obj.Height = Convert.ToInt32(v);
                }
                catch
                {
                }
                // A control anchored to both left and right is stretched by its parent's layout,
                // so its width is left alone.
                try
                {
                    //prüfe Anchor
                    if (!(obj.Anchor.HasFlag(AnchorStyles.Left) && obj.Anchor.HasFlag(AnchorStyles.Right)))
                    {
                        v = (obj.Width * n);
                        obj.Width = Convert.ToInt32(v);
                    }//END OF PRÜFE ANCHOR FLAG
                }
                catch
                {
                }
                // Excludes the types whose font was already scaled above, so their font does not
                // grow twice; Panel and NumericUpDown keep their font in this branch.
                if (!(obj is RadioButton || obj is CheckBox || obj is GroupBox || obj is Label || obj is Panel || obj is NumericUpDown || obj is ComboBox))
                {
                    try
                    {
                        v = (obj.Font.Size * n);
                        vB = Convert.ToByte(v);
                        // The scaled size is used as is, e.g. 8.25 * 1.05 = 8.66; sizes over 255
                        // throw and are skipped by the catch.
                        obj.Font = new Font(obj.Font.Name, v, obj.Font.Style);
                    }
                    catch
                    {
                    }
                }

            }
            else
            {
                // Shrinking mirrors the growth branch, dividing Top, Left, Height and Width by n,
                // with the same negative-position step for Left.
                try
                {
                    v = (obj.Top / n);
                    obj.Top = Convert.ToInt32(v);
                }
                catch
                {
                }
                try
                {
                    v = (obj.Left / n);
                    if (v < 0)
                    {
                        v = ((v + 75000) / n) - 75000;
                    }
                    obj.Left = Convert.ToInt32(v);
                }
                catch
                {
                }
                try
                {
                    v = (obj.Height / n);
                    obj.Height = Convert.ToInt32(v);
                }
                catch
                {
                }
                try
                {
                    // As in the growth branch, controls anchored left and right keep their width.
                    if (!(obj.Anchor.HasFlag(AnchorStyles.Left) && obj.Anchor.HasFlag(AnchorStyles.Right)))
                    {
                        v = (obj.Width / n);
                        obj.Width = Convert.ToInt32(v);
                    }
                }
                catch
                {
                }
                // In this branch every control's font is divided by n, including the types whose
                // font was multiplied by n above.
                try
                {
                    v = (obj.Font.Size / n);
                    vB = Convert.ToByte(v);
                    obj.Font = new Font(obj.Font.Name, v, obj.Font.Style);
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}//End of module
