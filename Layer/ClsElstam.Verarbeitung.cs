/*
 * Writes per-employee ELSTAM rows and processing dates from the current data part, adds a request
 * notice to the report, and works through the mailbox entries in ListPostfachAnfrage. For each
 * selected entry, VerarbeiteID and VerarbeiteAlleID run csOtto to download the reply into the
 * OttoRm folder, then read the file named after the entry's ReferenzId. They evaluate that reply
 * either as a protocol or as a change list, and then send a PostfachBestaetigung through
 * ElstamSend. The methods share instance state: mstrElsterDatenAbholungID holds the ticket of the
 * entry being processed, and mstrElsterDatenAbholungsArt steers entry selection and the report
 * text and is cleared after each evaluated reply. The two database writers each set a DataView
 * filter, edit row b, save, and reset the filter to empty, so the next caller starts from an
 * unfiltered view.
 */
using System.Linq;

namespace Layer
{
    public partial class ClsElstam
    {
        /// <summary>
        /// Writes the ELSTAM row for the employee in data-part row c2 of the current client as a
        /// record without ELSTAM values: tax class, child factor, religions and allowances are set
        /// to zero or empty, and ElstamWerte is false. Only identifying and employment data is
        /// copied from c2. An existing row is overwritten in place; if none matches, a new row is
        /// created first with a new UnId and default values.
        /// </summary>
        private void WritePersElstamAnAbmeldung(bool blnStorno, int c2)
        {
            // b is the row index inside the filtered view. It stays 0 when rows already exist, so
            // only the first matching row is rewritten; otherwise DataViewAddNewRow sets it to the
            // index of the new row.
            int b = 0;
            // Narrows the view to this client and this employee, so the count check and every
            // write below refer to that employee only; for example, client 5 and PersonalNr 17
            // give the filter MandNr = 5 AND PersonalNr = 17.
            clsPersElstam.DataViewFilter("MandNr = " + mintMandNr + " AND PersonalNr = " + mrsDatenteil.GetDataFieldValue("PersonalNr", c2));
            if (clsPersElstam.DataRecordCount() == 0)
            {
                clsPersElstam.DataViewAddNewRow(ref b);
                clsPersElstam.SetDataViewFieldValue("UnId", b, OwnFunctions.ClsFunktionen.GuidNew());
                // Defaults are applied before the assignments below, so a field set in both places
                // ends up with the value written by this method.
                ElstamPersDefaultValues(b);
            }
            clsPersElstam.SetDataViewFieldBoolValue("ElstamWerte", b, false);
            clsPersElstam.SetDataViewFieldValue("ElstamGueltigAb", b, "");
            clsPersElstam.SetDataViewFieldIntValue("MandNr", b, mintMandNr);
            clsPersElstam.SetDataViewFieldIntValue("PersonalNr", b, mrsDatenteil.GetDataFieldIntValue("PersonalNr", c2));
            clsPersElstam.SetDataViewFieldValue("Name", b, mrsDatenteil.GetDataFieldValue("Name", c2));
            clsPersElstam.SetDataViewFieldIntValue("Dienst", b, mrsDatenteil.GetDataFieldIntValue("Dienst", c2));
            // The employer tax number comes from the instance field taxNumber rather than from row
            // c2, so every row written in one run carries the same employer number.
            clsPersElstam.SetDataViewFieldValue("AgSteuerNr", b, taxNumber);
            clsPersElstam.SetDataViewFieldValue("IdNr", b, mrsDatenteil.GetDataFieldValue("IdNr", c2));
            clsPersElstam.SetDataViewFieldValue("GeburtsDatum", b, mrsDatenteil.GetDataFieldValue("GeburtsDatum", c2));
            clsPersElstam.SetDataViewFieldValue("RefGueltigAb", b, mrsDatenteil.GetDataFieldValue("RefGueltigAb", c2));
            clsPersElstam.SetDataViewFieldValue("ArbEintritt", b, mrsDatenteil.GetDataFieldValue("ArbEintritt", c2));
            clsPersElstam.SetDataViewFieldValue("ArbAustritt", b, mrsDatenteil.GetDataFieldValue("ArbAustritt", c2));
            clsPersElstam.SetDataViewFieldBoolValue("HauptArbGeber", b, mrsDatenteil.GetDataFieldBoolValue("HauptArbGeber", c2));
            clsPersElstam.SetDataViewFieldIntValue("Steuerklasse", b, 0);
            clsPersElstam.SetDataViewFieldDecValue("KinderFaktor", b, 0m);
            clsPersElstam.SetDataViewFieldValue("ReligionAn", b, "");
            clsPersElstam.SetDataViewFieldValue("ReligionEheg", b, "");
            clsPersElstam.SetDataViewFieldDecValue("FreiBetragJahr", b, 0m);
            clsPersElstam.SetDataViewFieldDecValue("FreiBetragMonat", b, 0m);
            clsPersElstam.SetDataViewFieldDecValue("HinzuBetragJahr", b, 0m);
            clsPersElstam.SetDataViewFieldDecValue("HinzuBetragMonat", b, 0m);
            // Storno takes the caller's flag as is; TransferTicket and Datenart take the values of
            // the current transfer held in mstrTransferTicket and mstrDatenArt.
            clsPersElstam.SetDataViewFieldBoolValue("Storno", b, blnStorno);
            clsPersElstam.SetDataViewFieldValue("TransferTicket", b, mstrTransferTicket);
            clsPersElstam.SetDataViewFieldValue("AnCodeUndMessage", b, "");
            clsPersElstam.SetDataViewFieldValue("AgCodeUndMessage", b, "");
            clsPersElstam.SetDataViewFieldValue("Datenart", b, mstrDatenArt);
            // ErstelltDatenart gets today's date from DtosToday, while the pickup id,
            // VerarbeitetAm and Verarbeitet are reset so the row carries no processing state.
            clsPersElstam.SetDataViewFieldValue("ErstelltDatenart", b, OwnFunctions.ClsFunktionen.DtosToday());
            clsPersElstam.SetDataViewFieldValue("DatenAbholungId", b, "");
            clsPersElstam.SetDataViewFieldValue("VerarbeitetAm", b, "");
            clsPersElstam.SetDataViewFieldBoolValue("Verarbeitet", b, false);
            // The pending edit on row b is ended before Update writes the changes back.
            clsPersElstam.DataViewEndEdit(b);
            clsPersElstam.Update();
            // Resetting the filter leaves the shared clsPersElstam view unfiltered; without it,
            // later lookups on this object would only see this employee.
            clsPersElstam.DataViewFilter("");
        }



        /// <summary>
        /// Stores an ELSTAM start or end date in the existing processing-data row of the employee
        /// in data-part row c2 for client intMandNr, depending on mstrDatenArt. If the employee has
        /// no processing-data row, nothing is created or changed.
        /// </summary>
        private void WriteInVerarbeitungsDaten(int intMandNr, int c2)
        {
            int b = 0;
            // Unlike WritePersElstamAnAbmeldung, the PersonalNr is read as an integer here before
            // it goes into the filter text.
            PersonProcessingData.DataViewFilter("MandNr = " + intMandNr + " AND PersonalNr = " + mrsDatenteil.GetDataFieldIntValue("PersonalNr", c2));
            if (PersonProcessingData.DataRecordCount() > 0)
            {
                // For DUeAnmelden and DUeUmmelden, ElstamAn takes RefGueltigAb; for DUeAbmelden,
                // ElstamAb takes ArbAustritt. With any other mstrDatenArt no field changes, but
                // EndEdit and Update still run.
                switch (mstrDatenArt)
                {
                    case "DUeAnmelden":
                    case "DUeUmmelden":
                        PersonProcessingData.SetDataViewFieldValue("ElstamAn", b, mrsDatenteil.GetDataFieldValue("RefGueltigAb", c2));
                        break;
                    case "DUeAbmelden":
                        PersonProcessingData.SetDataViewFieldValue("ElstamAb", b, mrsDatenteil.GetDataFieldValue("ArbAustritt", c2));
                        break;
                }
                // Only row 0 of the filtered view is written, so if several rows match, the others
                // keep their dates.
                PersonProcessingData.DataViewEndEdit(b);
                PersonProcessingData.Update();
            }
            // The filter is reset on both paths, including when no row was found.
            PersonProcessingData.DataViewFilter("");
        }

        /// <summary>
        /// Adds to the report, through drCol, a block naming the requested pickup type, the
        /// employer tax number and the received ticket, followed by a hint that depends on
        /// mstrElsterDatenAbholungsArt. The y position b only increases from line to line, and
        /// every line is drawn left-aligned at x = 1.0.
        /// </summary>
        private void SchreibeInProtokoll(string strArt)
        {
            float b = 0f;
            // The block starts 0.4 below mdblUntererRand, and GenugPlatz receives b by reference
            // and may replace it before 0.9 is added for the first line. With mdblUntererRand =
            // 5.0 and b unchanged by GenugPlatz, the two heading lines land at 6.3 and 6.7.
            b = mdblUntererRand + 0.4f;
            GenugPlatz(ref b);
            b += 0.9f;
            // The two heading lines use a bold variant of the current Fart.
            currentFont = new System.Drawing.Font(Fart, System.Drawing.FontStyle.Bold);
            drCol.AddTextObjekt(currentFont, System.Drawing.Brushes.Black, mstrElsterDatenAbholungsArt + " für Arbeitgeber mit der Steuernummer: " + taxNumber + " angefragt.", 1.0F, b, "L");
            b += 0.4f;
            drCol.AddTextObjekt(currentFont, System.Drawing.Brushes.Black, "erhaltenes Ticket: " + mstrTransferTicket, 1.0F, b, "L");
            currentFont = new System.Drawing.Font(Fart, System.Drawing.FontStyle.Regular);
            // Fart is a shared field, so switching it to Arial 8 here also changes the base font
            // for any text drawn after this method returns.
            Fart = new System.Drawing.Font("Arial", 8.0F);
            currentFont = new System.Drawing.Font(Fart, System.Drawing.FontStyle.Regular);
            // The comparison uses the upper-cased value, so Monatsliste matches in any letter
            // case, and every other value, including an empty one, takes the default text.
            // Continuing the example, Monatsliste lines go to 7.5 and 7.9 in bold, and other types
            // go to 7.1 and 7.5 in regular.
            switch (OwnFunctions.ClsFunktionen.UCase(mstrElsterDatenAbholungsArt))
            {
                case "MONATSLISTE":
                    b += 0.8f;
                    currentFont = new System.Drawing.Font(Fart, System.Drawing.FontStyle.Bold);
                    drCol.AddTextObjekt(currentFont, System.Drawing.Brushes.Black, "Falls ELSTAM-Merkmale vom Finanzamt zurückgemeldet wurden:", 1.0F, b, "L");
                    b += 0.4f;
                    drCol.AddTextObjekt(currentFont, System.Drawing.Brushes.Black, "Die Änderungen finden Sie auf den folgenden Seiten.", 1.0F, b, "L");
                    break;
                default:
                    b += 0.4f;
                    drCol.AddTextObjekt(currentFont, System.Drawing.Brushes.Black, "Holen Sie unter diesem Ticket in den nächsten Tagen die Daten ab.", 1.0F, b, "L");
                    b += 0.4f;
                    drCol.AddTextObjekt(currentFont, System.Drawing.Brushes.Black, "Dies kann unter dem Punkt ELSTAM/Datenabholung  in der Start-Info oder unter dem Menuepunkt ELSTER/ELSTAM/Datenabholung erfolgen.", 1.0F, b, "L");
                    break;
            }
        }


        /// <summary>
        /// Processes the mailbox entries in ListPostfachAnfrage that belong to the current request.
        /// It returns true when every processed entry was handled, or when the list is empty during
        /// a monthly list run and the request is then marked processed. strElsterXML is overwritten
        /// first with the downloaded reply and then with the confirmation response.
        /// </summary>
        public bool VerarbeiteID(string strElsterXML, bool blnMonatsListe = false)
        {
            // isOk collects failures during the loop, while blnOK is the returned value and is set
            // to true only by the final decision block.
            bool isOk = false;
            // This flag limits the argument-less AktualisiereAnfrageNachIDinElstam call to the
            // first processed entry.
            bool blnDurchlaufMindestensEinmalPostfachInhalt = false;
            bool blnKeinenPostfachInhalt = false;
            bool blnOK = false;
            // Becomes true once an entry belonging to this request has been found; it gates both
            // the processing loop and the success case.
            bool blnDurchlaufRcLiveDb = false;
            string strRc = "";
            string strErrorMessage = "";
            string strLstProtErrorMessage = "";
            string strLogFilePath = "";
            string strOttoErg = "";
            int intLetzterIndex = 0;
            int intStart = 0;
            
            isOk = true;
            
            mstrElsterDatenAbholungID = "";
            
            // Replies fetched by csOtto go into the OttoRm folder under DataBasePfadOnly, which is
            // created when missing so the download has a target.
            strLogFilePath = OwnFunctions.GlobalParam.DataBasePfadOnly + "OttoRm";
            
            if (!OwnFunctions.ClsFunktionen.DirectoryExists(strLogFilePath))
            {
                OwnFunctions.ClsFunktionen.DirectoryCreate(strLogFilePath);
            }

            // -1 marks that no entry was selected; the branches below replace it only when the
            // list has entries.
            intLetzterIndex = -1;
            
            // The message box blocks until the user closes it, before any work starts.
            System.Windows.Forms.MessageBox.Show("Starte verarbeite ID");
            ClsAllgLohnFunktionen.ModLogDatei("Starte Verarbeite ID");
            // An empty list counts as no content only during a monthly list run; otherwise the
            // call ends in the not-yet-processed outcome.
            if (ListPostfachAnfrage.Count == 0)
            {
                if (blnMonatsListe)
                {
                    blnKeinenPostfachInhalt = true;
                }
            }
            else if (mstrElsterDatenAbholungsArt == "Monatsliste" || mstrElsterDatenAbholungsArt == "Bruttoliste")
            {
                // For Monatsliste and Bruttoliste, an entry with the current employer tax number,
                // or with the old number mstrONR_Alt when that is not empty, marks the request as
                // delivered. The empty check stops an unset mstrONR_Alt from matching entries with
                // an empty AgSteuerNr. intLetzterIndex is set to Count - 1 either way.
                for (int i = 0, loopTo = ListPostfachAnfrage.Count - 1; i <= loopTo; i++)
                {
                    if (taxNumber == ListPostfachAnfrage[i].AgSteuerNr)
                    {
                        blnDurchlaufRcLiveDb = true;
                        break;
                    }
                    else if (mstrONR_Alt != "" && mstrONR_Alt == ListPostfachAnfrage[i].AgSteuerNr)
                    {
                        blnDurchlaufRcLiveDb = true;
                        break;
                    }
                }
                intLetzterIndex = ListPostfachAnfrage.Count() - 1;
                if (blnDurchlaufRcLiveDb)
                {
                    ClsAllgLohnFunktionen.ModLogDatei("Breitstellung(en) gefunden");
                }
                else
                {
                    ClsAllgLohnFunktionen.ModLogDatei("keine Breitstellung(en) gefunden");
                }
            }
            else
            {
                // For other pickup types, the entry is found by ticket:
                // mstrDatenAbholungTransferTicket must equal its LieferTicket or its
                // Anforderungsticket, and the first match becomes intLetzterIndex. With tickets A,
                // B and C and a stored ticket B, intLetzterIndex becomes 1.
                for (int i = 0, loopTo = ListPostfachAnfrage.Count - 1; i <= loopTo; i++)
                {
                    if (mstrDatenAbholungTransferTicket == ListPostfachAnfrage[i].LieferTicket || mstrDatenAbholungTransferTicket == ListPostfachAnfrage[i].Anforderungsticket)
                    {
                        intLetzterIndex = i;
                        blnDurchlaufRcLiveDb = true;
                        break;
                    }
                }
                if (blnDurchlaufRcLiveDb)
                {
                    ClsAllgLohnFunktionen.ModLogDatei("Bereitstellung(en) gefunden");
                }
                else
                {
                    ClsAllgLohnFunktionen.ModLogDatei("keine Breitstellung(en) gefunden");
                }
            }

            if (blnDurchlaufRcLiveDb)
            {
                // Texts reach the display through shared fields: mstrDescribeProgress or
                // mstrDescribeStatus is set just before each Describe_ call, and the same pattern
                // runs through the loop.
                mstrDescribeProgress = "Verarbeitung Rückmeldetickets gestartet";
                Describe_Progress();
                // In a monthly list run the loop covers entries 0 through intLetzterIndex;
                // otherwise it covers intLetzterIndex alone. So for Monatsliste without
                // blnMonatsListe, only the last entry is processed: with 3 entries, i runs from 2
                // to 2.
                if (blnMonatsListe)
                {
                    intStart = 0;
                }
                else
                {
                    intStart = intLetzterIndex;
                }
                for (int i = intStart, loopTo1 = intLetzterIndex; i <= loopTo1; i++)
                {
                    // In a monthly list run, entries for which AgSteuerNrFound returns false are
                    // skipped by advancing i inside the for loop. Once i reaches the list count
                    // the outer loop ends, so AgSteuerNrFound is never called with an index past
                    // the end.
                    if(blnMonatsListe)
                    {
                        while(!AgSteuerNrFound(i))
                        {
                            i += 1;
                            if(i >= ListPostfachAnfrage.Count)
                            {
                                break;
                            }
                        }
                        if (i >= ListPostfachAnfrage.Count)
                        {
                            break;
                        }
                    }
                    ClsAllgLohnFunktionen.ModLogDatei("Starte Verarbeite ID");
                    mstrDescribeStatus = "Bearbeite ID " + ListPostfachAnfrage[i].ReferenzId;
                    Describe_Status();
                    mstrDescribeProgress = mstrDescribeStatus;
                    Describe_Progress();
                    ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);
                    // The delivery ticket is preferred, and the request ticket is used when
                    // LieferTicket is empty. The value stays in the field after the loop, where
                    // the final block checks it.
                    mstrElsterDatenAbholungID = ListPostfachAnfrage[i].LieferTicket;
                    if (mstrElsterDatenAbholungID == "")
                    {
                        mstrElsterDatenAbholungID = ListPostfachAnfrage[i].Anforderungsticket;
                    }
                    if (!blnDurchlaufMindestensEinmalPostfachInhalt)
                    {
                        AktualisiereAnfrageNachIDinElstam();
                    }
                    blnDurchlaufMindestensEinmalPostfachInhalt = true;
                    if (mstrElsterDatenAbholungID != "")
                    {
                        // AktualisiereInElstamID is called with 1 before the download, and with 3
                        // only after the confirmation has been acknowledged.
                        AktualisiereInElstamID(1, mstrElsterDatenAbholungID);
                    }

                    mstrDescribeStatus = "Beginne Versand ID über csOtto " + ListPostfachAnfrage[i].ReferenzId;
                    Describe_Status();
                    mstrDescribeProgress = mstrDescribeStatus;
                    Describe_Progress();
                    ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);
                    // All csOtto settings are assigned before StarteOtto. UnId is the entry's
                    // ReferenzId, which also names the result file checked below.
                    LorleLor.csOtto.LogPath = OwnFunctions.GlobalParam.ApplicationPath;
                    LorleLor.csOtto.ZertPath = mstrZertPfad;
                    LorleLor.csOtto.ZertPin = mstrZertPin;
                    LorleLor.csOtto.UnId = ListPostfachAnfrage[i].ReferenzId;
                    LorleLor.csOtto.DownloadPath = strLogFilePath;
                    LorleLor.csOtto.StarteOtto();
                    
                    // With ReferenzId 123, the expected file is OttoRm\123.txt under
                    // DataBasePfadOnly.
                    strOttoErg =strLogFilePath + "\\" + ListPostfachAnfrage[i].ReferenzId + ".txt";
                    
                    if(OwnFunctions.ClsFunktionen.FileExistsCheck(strOttoErg))
                    {
                        mstrDescribeStatus = "Rückgabdatei für die UnId gefunden: " + ListPostfachAnfrage[i].ReferenzId;
                        Describe_Status();
                    }
                    else
                    {
                        mstrDescribeStatus = "Keine Rückgabdatei für die UnId gefunden: " + ListPostfachAnfrage[i].ReferenzId;
                        Describe_Status();
                        // A missing result file ends the whole loop, so later entries are not
                        // processed in this call, and the call fails.
                        isOk = false;
                        break;
                    }
                    mstrDescribeProgress = mstrDescribeStatus;
                    Describe_Progress();
                    ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);

                    // The whole file is read as text. An empty file skips evaluation and
                    // confirmation and fails the call, but unlike a missing file it does not stop
                    // the loop.
                    strElsterXML = System.IO.File.ReadAllText(strOttoErg);
                    if (strElsterXML != "")
                    {
                        mstrDescribeStatus = "Lese Antwort aus";
                        Describe_Status();
                        mstrDescribeProgress = mstrDescribeStatus;
                        Describe_Progress();
                        // ElsterRc is taken from every non-empty reply, so after the loop it
                        // reflects the last reply evaluated.
                        ElsterRc = clsElstamFunc.ModGetRcFromTransfer2(strElsterXML);
                        ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);
                        // KmArt LStB or LSTMitteilung sends the reply through protocol evaluation;
                        // any other kind goes to GetÄnderungsListenInhalt.
                        if (ListPostfachAnfrage[i].KmArt == "LStB" || ListPostfachAnfrage[i].KmArt == "LSTMitteilung")
                        {
                            ClsAllgLohnFunktionen.ModLogDatei("Erhaltenes LSTB-Protokoll XML: " + OwnFunctions.ClsFunktionen.CrLf() + strElsterXML);
                            mlngLstProtRc = clsElstamFunc.ModGetRcFromLstProtAntwort(strElsterXML, ref strRc, ref strLstProtErrorMessage);
                            // A non-negative return code keeps the reply XML in
                            // mstrElstamLstbProtXml. A negative code only shows
                            // strLstProtErrorMessage and leaves isOk unchanged, so the
                            // confirmation is still sent.
                            if (this.mlngLstProtRc >= 0)
                            {
                                mstrDescribeStatus = "Rückmeldung vom Finanzamt erhalten";
                                Describe_Status();
                                mstrDescribeStatus = mlngLstProtRc.ToString("0") + " " + strRc;
                                Describe_Status();
                                mstrDescribeProgress = mstrDescribeStatus;
                                Describe_Progress();
                                mstrElstamLstbProtXml = strElsterXML;
                            }

                            else
                            {
                                mstrDescribeStatus = "Fehler beim Holen des Protokolls";
                                Describe_Status();
                                mstrDescribeStatus = strLstProtErrorMessage;
                                Describe_Status();
                                mstrDescribeProgress = mstrDescribeStatus;
                                Describe_Progress();
                            }
                        }
                        else
                        {
                            mstrDescribeStatus = "Hole Änderungslisteninhalt";
                            Describe_Status();
                            mstrDescribeStatus = strLstProtErrorMessage;
                            Describe_Status();
                            mstrDescribeProgress = "Hole Änderungslisteninhalt";
                            Describe_Progress();
                            GetÄnderungsListenInhalt(strElsterXML);
                        }
                        ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);
                        mstrDescribeStatus = "Schreibe in ELSTAM-Datenbank";
                        Describe_Status();

                        // strErrorMessage and strElsterXML are emptied so they receive only what
                        // the confirmation send returns; the confirmation itself is built from the
                        // entry's Id.
                        strErrorMessage = "";
                        strElsterXML = "";
                        string strXml = MakeDatenTeilBestaetigung(ListPostfachAnfrage[i].Id);
                        // Clearing mstrElsterDatenAbholungsArt means a later SchreibeInProtokoll
                        // call takes its default text.
                        mstrElsterDatenAbholungsArt = "";
                        mstrDescribeStatus = "Senden Bestätigung der Verarbeitung gestartet";
                        Describe_Status();
                        // The data type and version are set on ericErstell right before ElstamSend
                        // sends strXml.
                        ericErstell.Datenart = "PostfachBestaetigung";
                        ericErstell.DatenartVersion = "PostfachBestaetigung_31";
                        mstrDescribeProgress = "Bestätige den Versand";
                        Describe_Progress();
                        ClsAllgLohnFunktionen.ModLogDatei("Senden der Verarbeitungsbestätigung - PostfachBestaetigung_31");
                        // A failed send, or an error text from GetRcAusBestätigungsXML, sets isOk
                        // to false, but the loop goes on with the next entry.
                        if (ElstamSend(ref strErrorMessage, strXml, ref strElsterXML))
                        {
                            strErrorMessage = "";
                            GetRcAusBestätigungsXML(strElsterXML, ref strErrorMessage);
                            if (strErrorMessage == "")
                            {
                                // For entries with an empty Id, the AktualisiereInElstamID call is
                                // skipped, even though the confirmation was acknowledged.
                                if(ListPostfachAnfrage[i].Id != "")
                                {
                                    AktualisiereInElstamID(3, mstrElsterDatenAbholungID, "", "", true);
                                }

                                mstrDescribeStatus = "Senden Bestätigung vom Finanzamt quittiert";
                                Describe_Status();
                                mstrDescribeProgress = mstrDescribeStatus;
                                Describe_Progress();
                            }
                            else
                            {
                                mstrDescribeStatus = "Fehler bei Bestätigung der Verarbeitung ";
                                Describe_Status();
                                mstrDescribeProgress = mstrDescribeStatus;
                                Describe_Progress();
                                isOk = false;
                            }
                        }
                        else
                        {
                            isOk = false;
                        }
                    }
                    else
                    {
                        isOk = false;
                    }
                }
            }

            // & evaluates both operands. The test passes only when at least one entry was selected
            // and no processed entry failed.
            if (isOk & blnDurchlaufRcLiveDb)
            {
                if (blnDurchlaufRcLiveDb)
                {
                    // mstrElsterDatenAbholungID still holds the ticket of the last processed
                    // entry, and the request is updated only when that ticket is not empty.
                    if (mstrElsterDatenAbholungID != "")
                    {
                        AktualisiereAnfrageNachIDinElstam(true, false);
                    }
                    blnOK = true;
                }
                else
                {
                    blnOK = false;
                    strErrorMessage = "Transfertickt nicht bei Rückgabe vom Elster-Server nicht dabei";
                }
            }
            else if (blnKeinenPostfachInhalt)
            {
                // Reached only when the list was empty during a monthly list run, because
                // blnKeinenPostfachInhalt is never set once entries exist; the request is marked
                // processed and the call succeeds.
                mstrDescribeStatus = "Keine Daten für den Arbeitgeber vorhanden.";
                Describe_Status();
                System.Windows.Forms.MessageBox.Show("Es sind keine Rückmelde-Daten für der Arbeitgerber vorhanden. Die Anfrage wird deshalb als verarbeitet markiert.", "ELSTAM-Versand", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                mstrElstamHinweis = "Ihre Anfrage wurde bearbeitet, es wurde(n) 0 Element(e) gefunden.";
                AktualisiereAnfrageNachIDinElstam(true, false);
                blnOK = true;
            }
            else
            {
                // Every other outcome ends here with false: no matching entry, an empty list
                // outside a monthly run, a missing or empty result file, or a failed confirmation.
                // For example, with two entries where only the second confirmation fails, the user
                // sees this message although the first entry was confirmed.
                mstrDescribeStatus = "Daten wurden noch nicht verarbeitet";
                Describe_Status();
                System.Windows.Forms.MessageBox.Show("Die Daten wurden noch nicht verarbeitet - bitte versuchen Sie es zu einem späteren Zeitpunkt erneut", "ELSTAM-Versand", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                mstrElstamHinweis = " Keine Id geliefert - Die Daten wurden noch nicht verarbeitet";
            }
            return blnOK;
        }

        /// <summary>
        /// Processes every entry in ListPostfachAnfrage, whatever its tax number or ticket, with
        /// the same download, evaluation and confirmation steps as VerarbeiteID. Here each entry
        /// updates the request before its download and, once its confirmation is acknowledged and
        /// its Id is not empty, marks the request processed at once. blnMonatsListe only matters
        /// when the list is empty.
        /// </summary>
        public bool VerarbeiteAlleID(string strElsterXML, bool blnMonatsListe = false)
        {
            bool isOk = false;
            bool blnKeinenPostfachInhalt = false;
            bool blnOK = false;
            bool blnDurchlaufMindestensEinmalRcLiveDb = false;
            string strRc = "";
            string strErrorMessage = "";
            string strLstProtErrorMessage = "";
            string strLogFilePath = "";
            string strOttoErg = "";
            
            isOk = true;
            

            mstrElsterDatenAbholungID = "";
            
            strLogFilePath = OwnFunctions.GlobalParam.DataBasePfadOnly + "OttoRm";
            
            if (!OwnFunctions.ClsFunktionen.DirectoryExists(strLogFilePath))
            {
                OwnFunctions.ClsFunktionen.DirectoryCreate(strLogFilePath);
            }
            
            System.Windows.Forms.MessageBox.Show("Starte verarbeite ID");
            ClsAllgLohnFunktionen.ModLogDatei("Starte Verarbeite ID");

            blnDurchlaufMindestensEinmalRcLiveDb = false;
            if (ListPostfachAnfrage.Count == 0)
            {
                if (blnMonatsListe)
                {
                    blnKeinenPostfachInhalt = true;
                }
            }
            else
            {
                // Any non-empty list counts as delivered; no entry is filtered out.
                blnDurchlaufMindestensEinmalRcLiveDb = true;
            }
            
            if (blnDurchlaufMindestensEinmalRcLiveDb)
            {
                mstrDescribeProgress = "Verarbeitung Rückmeldetickets gestartet";
                Describe_Progress();

                ClsAllgLohnFunktionen.ModLogDatei("Starte Verarbeite ID");

                // i runs from 0 to Count - 1, so with 3 entries it takes 0, 1 and 2, unless a
                // missing result file ends the loop early.
                for(int i = 0, loopTo = ListPostfachAnfrage.Count() - 1; i<= loopTo; i++)
                {
                    ClsAllgLohnFunktionen.ModLogDatei("Starte Verarbeite ID:" + ListPostfachAnfrage[i].ReferenzId);
                    mstrDescribeStatus = "Bearbeite ID " + ListPostfachAnfrage[i].ReferenzId;
                    Describe_Status();
                    mstrDescribeProgress = mstrDescribeStatus;
                    Describe_Progress();
                    ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);
                    
                    //lieferTicket/anforderungsticket
                    mstrElsterDatenAbholungID = ListPostfachAnfrage[i].LieferTicket;
                    if (mstrElsterDatenAbholungID == "")
                    {
                        mstrElsterDatenAbholungID = ListPostfachAnfrage[i].Anforderungsticket;
                    }
                    
                    ClsAllgLohnFunktionen.ModLogDatei("Abholung ID: " + mstrElsterDatenAbholungID);
                    
                    // Called for every entry here, whereas VerarbeiteID calls it only before the
                    // first processed entry.
                    AktualisiereAnfrageNachIDinElstam();
                    
                    if (mstrElsterDatenAbholungID != "")
                    {
                        AktualisiereInElstamID(1, mstrElsterDatenAbholungID);
                    }

                    mstrDescribeStatus = "Beginne Versand ID über csOtto " + ListPostfachAnfrage[i].ReferenzId;
                    Describe_Status();
                    mstrDescribeProgress = mstrDescribeStatus;
                    Describe_Progress();
                    ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);
                    LorleLor.csOtto.LogPath = OwnFunctions.GlobalParam.ApplicationPath;
                    LorleLor.csOtto.ZertPath = mstrZertPfad;
                    LorleLor.csOtto.ZertPin = mstrZertPin;
                    LorleLor.csOtto.UnId = ListPostfachAnfrage[i].ReferenzId;
                    LorleLor.csOtto.DownloadPath = strLogFilePath;
                    LorleLor.csOtto.StarteOtto();
                    
                    strOttoErg =strLogFilePath + "\\" + ListPostfachAnfrage[i].ReferenzId + ".txt";
                    
                    if(OwnFunctions.ClsFunktionen.FileExistsCheck(strOttoErg))
                    {
                        mstrDescribeStatus = "Rückgabdatei für die UnId gefunden: " + ListPostfachAnfrage[i].ReferenzId;
                        Describe_Status();
                    }
                    else
                    {
                        mstrDescribeStatus = "Keine Rückgabdatei für die UnId gefunden: " + ListPostfachAnfrage[i].ReferenzId;
                        Describe_Status();
                        // As in VerarbeiteID, a missing result file ends the loop for all
                        // remaining entries, and the call fails.
                        isOk = false;
                        break;
                    }
                    mstrDescribeProgress = mstrDescribeStatus;
                    Describe_Progress();
                    ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);
                    
                    strElsterXML = System.IO.File.ReadAllText(strOttoErg);

                    if (strElsterXML != "")
                    {
                        mstrDescribeStatus = "Lese Antwort aus";
                        Describe_Status();
                        mstrDescribeProgress = mstrDescribeStatus;
                        Describe_Progress();
                        ElsterRc = clsElstamFunc.ModGetRcFromTransfer2(strElsterXML);
                        ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);
                        if (ListPostfachAnfrage[i].KmArt == "LStB" || ListPostfachAnfrage[i].KmArt == "LSTMitteilung")
                        {
                            ClsAllgLohnFunktionen.ModLogDatei("Erhaltenes LSTB-Protokoll XML: " + OwnFunctions.ClsFunktionen.CrLf() + strElsterXML);
                            mlngLstProtRc = clsElstamFunc.ModGetRcFromLstProtAntwort(strElsterXML, ref strRc, ref strLstProtErrorMessage);
                            if (this.mlngLstProtRc >= 0)
                            {
                                mstrDescribeStatus = "Rückmeldung vom Finanzamt erhalten";
                                Describe_Status();
                                mstrDescribeStatus = mlngLstProtRc.ToString("0") + " " + strRc;
                                Describe_Status();
                                mstrDescribeProgress = mstrDescribeStatus;
                                Describe_Progress();
                                mstrElstamLstbProtXml = strElsterXML;
                            }

                            else
                            {
                                mstrDescribeStatus = "Fehler beim Holen des Protokolls";
                                Describe_Status();
                                mstrDescribeStatus = strLstProtErrorMessage;
                                Describe_Status();
                                mstrDescribeProgress = mstrDescribeStatus;
                                Describe_Progress();
                            }
                        }
                        else
                        {
                            mstrDescribeStatus = "Hole Änderungslisteninhalt";
                            Describe_Status();
                            mstrDescribeStatus = strLstProtErrorMessage;
                            Describe_Status();
                            mstrDescribeProgress = "Hole Änderungslisteninhalt";
                            Describe_Progress();
                            
                            // Passes the ticket and the result file path along with the XML,
                            // unlike the one-argument call in VerarbeiteID.
                            GetÄnderungsListenInhalt(strElsterXML, mstrElsterDatenAbholungID, strOttoErg);
                        }
                        ClsAllgLohnFunktionen.ModLogDatei(mstrDescribeStatus);

                        mstrDescribeStatus = "Schreibe in ELSTAM-Datenbank";
                        Describe_Status();

                        strErrorMessage = "";
                        strElsterXML = "";
                        string strXml = MakeDatenTeilBestaetigung(ListPostfachAnfrage[i].Id);
                        mstrElsterDatenAbholungsArt = "";
                        mstrDescribeStatus = "Senden Bestätigung der Verarbeitung gestartet";
                        Describe_Status();
                        ericErstell.Datenart = "PostfachBestaetigung";
                        ericErstell.DatenartVersion = "PostfachBestaetigung_31";
                        mstrDescribeProgress = "Bestätige den Versand";
                        Describe_Progress();
                        ClsAllgLohnFunktionen.ModLogDatei("Senden der Verarbeitungsbestätigung - PostfachBestaetigung_31");
                        if (ElstamSend(ref strErrorMessage, strXml, ref strElsterXML))
                        {
                            strErrorMessage = "";
                            GetRcAusBestätigungsXML(strElsterXML, ref strErrorMessage);
                            if (strErrorMessage == "")
                            {
                                if(ListPostfachAnfrage[i].Id != "")
                                {
                                    // Both updates happen per entry, so entries confirmed before a
                                    // later failure stay recorded.
                                    AktualisiereInElstamID(3, mstrElsterDatenAbholungID, "", "", true);
                                    AktualisiereAnfrageNachIDinElstam(true, false);
                                }

                                mstrDescribeStatus = "Senden Bestätigung vom Finanzamt quittiert";
                                Describe_Status();
                                mstrDescribeProgress = mstrDescribeStatus;
                                Describe_Progress();
                            }
                            else
                            {
                                mstrDescribeStatus = "Fehler bei Bestätigung der Verarbeitung ";
                                Describe_Status();
                                mstrDescribeProgress = mstrDescribeStatus;
                                Describe_Progress();
                                isOk = false;
                            }
                        }
                        else
                        {
                            isOk = false;
                        }
                    }
                    else
                    {
                        isOk = false;
                    }
                }
            }

            // Same decision as in VerarbeiteID; the AktualisiereAnfrageNachIDinElstam(true, false)
            // call below repeats the per-entry update for the last ticket.
            if (isOk & blnDurchlaufMindestensEinmalRcLiveDb)
            {
                if (blnDurchlaufMindestensEinmalRcLiveDb)
                {
                    if (mstrElsterDatenAbholungID != "")
                    {
                        AktualisiereAnfrageNachIDinElstam(true, false);
                    }

                    blnOK = true;
                }
                else
                {
                    blnOK = false;
                    strErrorMessage = "Transfertickt nicht bei Rückgabe vom Elster-Server nicht dabei";
                }
            }
            else if (blnKeinenPostfachInhalt)
            {
                mstrDescribeStatus = "Keine Daten für den Arbeitgeber vorhanden.";
                Describe_Status();
                System.Windows.Forms.MessageBox.Show("Es sind keine Rückmelde-Daten für der Arbeitgerber vorhanden. Die Anfrage wird deshalb als verarbeitet markiert.", "ELSTAM-Versand", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                mstrElstamHinweis = "Ihre Anfrage wurde bearbeitet, es wurde(n) 0 Element(e) gefunden.";
                AktualisiereAnfrageNachIDinElstam(true, false);
                blnOK = true;
            }
            else
            {
                // This text also covers an empty list outside a monthly run, where no replies
                // arrived for the certificate.
                mstrDescribeStatus = "Daten wurden noch nicht verarbeitet bzw. es wurde zu Ihrem Zertifikat keine Rückmeldung geschickt";
                Describe_Status();
                System.Windows.Forms.MessageBox.Show("Die Daten wurden noch nicht verarbeitet - bitte versuchen Sie es zu einem späteren Zeitpunkt erneut", "ELSTAM-Versand", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                mstrElstamHinweis = " Keine Rückmeldungen für das Zertifikat geliefert - Die Daten wurden noch nicht verarbeitet";
            }
            return blnOK;
        }

        /// <summary>
        /// Returns true when mailbox entry c belongs to the current employer: its AgSteuerNr equals
        /// taxNumber, or equals mstrONR_Alt when that is not empty. c must be a valid index into
        /// ListPostfachAnfrage.
        /// </summary>
        private bool ElstamFuerMandantGeliefert(int c)
        {
            bool b = false;
            if (taxNumber == ListPostfachAnfrage[c].AgSteuerNr)
            {
                b = true;
            }
            else if(mstrONR_Alt != "" && mstrONR_Alt == ListPostfachAnfrage[c].AgSteuerNr)
            {
                // With taxNumber 1111 and mstrONR_Alt 2222, an entry with 2222 gives true. With
                // mstrONR_Alt empty, an entry with an empty AgSteuerNr gives true only if
                // taxNumber is also empty.
                b = true;
            }
            return b;
        }
    }
}
