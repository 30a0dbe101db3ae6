using System;

namespace LorleLor {
	/// <summary>
	/// Holds the input data, an optional certificate handle and the PDF name for one filing
	/// process; Dispose discards the data and the callbacks but does not close the certificate.
	/// </summary>
	class EricVorgang : IDisposable {
		private Eric eric;
		private CallbackHandler callbacks;

		private string xmlDaten;

		private uint zertifikat;
		private string zertifikatPin;
		private bool habeZertifikat = false;

		private string pdfDateiName;

		private bool disposed = false;

		/// <summary>
		/// Erstellt eine Instanz der Klasse Vorgang.
		/// </summary>
		/// <param name="eric">Ein Objekt des Typs eric, das für den Aufrauf der
		/// eric-Funktionen benutzt wird.</param>
		public EricVorgang(Eric eric) {
			this.eric = eric;
			callbacks = new CallbackHandler(eric);
		}

		/// <summary>
		/// Gibt die Ressourcen des Vorgangs frei, falls das nicht schon
		/// von Dispose() erledigt wurde.
		/// </summary>
		~EricVorgang() {
			Dispose();
		}

		/// <summary>
		/// Verwirft die Eingabedaten und gibt die Callbacks des Vorgangs frei.
		/// </summary>
		public void Dispose() {
			if(!disposed) {
				disposed = true;
				xmlDaten = null;
				callbacks.Dispose();
				callbacks = null;
			}
		}

		/// <summary>
		/// Bindet ein Zertifikat an den Vorgang. Die Zertifikatsdatei muß eine
		/// *.pfx- oder *.p12-Datei sein. Falls das Zertifikat PIN-geschützt ist,
		/// muß auch die PIN angegeben werden. Das Zertifikat muss vom Aufrufer
		/// mit SchliesseZertifikat freigegeben werden.
		/// </summary>
		/// <param name="dateiname">Name der Zertifikatsdatei</param>
		/// <param name="pin">PIN des Zertifikats</param>
		public void SetzeZertifikat(string dateiname, string pin) {
			// Closing first keeps an earlier handle from staying open when a new certificate is
			// bound.
			SchliesseZertifikat();

			uint zertifikatstyp;
			// Only a successful call marks the certificate as loaded and stores the PIN.
			if(Eric.PruefeFehler(this.eric.GetHandleToCertificate(out this.zertifikat, out zertifikatstyp, dateiname), "EricGetHandleToCertificate")) {
				habeZertifikat = true;
				// "_NULL" is the marker for no PIN and is stored as null.
				if(pin == "_NULL") {
					zertifikatPin = null;
				}
				else {
					zertifikatPin = pin;
				}
			}
		}

		/// <summary>
		/// Schließt das Zertifikat. Falls kein Zertifikat geladen ist,
		/// passiert nichts.
		/// </summary>
		public void SchliesseZertifikat() {
			if(!habeZertifikat)
				return;

			// State is reset only when closing succeeds, so after a failed close the handle is
			// kept for another attempt.
			if(Eric.PruefeFehler(this.eric.CloseHandleToCertificate(this.zertifikat), "EricCloseHandleToCertificate")) {
				habeZertifikat = false;
				zertifikatPin = null;
				zertifikat = 0;
			}
		}

		/// <summary>
		/// Liefert die Zertifikatseigenschaften
		/// </summary>
		/// <returns>Zertifikatseigenschaften als XML-Ausgabedokument</returns>
		public string HoleZertifikatEigenschaften() {
			if(!habeZertifikat)
				throw new Ausnahme("Das Zertifikat wurde nicht geladen");
			string xml;
			Eric.PruefeFehler(this.eric.HoleZertifikatEigenschaften(this.zertifikat, this.zertifikatPin, out xml), "EricHoleZertifikatEigenschaften");
			return xml;
		}

		/// <summary>
		/// Übernimmt die Eingabedaten des Vorgangs.
		/// </summary>
		/// <param name="datensatzDatei">Eingabedaten</param>
		public void LeseDatensatz(string datensatzDatei) {
			// The argument is stored as-is and later passed to the library as the XML data.
			xmlDaten = datensatzDatei;
		}

		/// <summary>
		/// Validiert die Eingabedaten, ohne sie zu versenden. Auf Wunsch wird
		/// dabei ein Druckprotokoll als Vorschau erstellt.
		/// </summary>
		/// <param name="datenartVersion">Datenart und Version des Vorgangs.
		/// Beispiel: EinkommensteuerErklaerung_2014.</param>
		/// <param name="zertifikat">Wird bei der Validierung nicht verwendet</param>
		/// <param name="rueckgabeXml">XML mit Meldungen, die bei der Bearbeitung aufgelaufen sind</param>
		/// <param name="serverAntwortXml">Antwort des Servers im XML-Format</param>
		/// <param name="druck">True, wenn ein Druckprotokoll erstellt werden soll</param>
		/// <returns>ERIC_OK oder ein eric-Fehlercode</returns>
		public eric_fehlercode Validiere(string datenartVersion, EricZertifikat zertifikat, out string rueckgabeXml, out string serverAntwortXml, bool druck, ref uint transferHandle, bool hatTransferhandle) {
			// Null is passed instead of the certificate, so no encryption parameters reach the
			// library while validating.
			return Bearbeite(datenartVersion, null, out rueckgabeXml, out serverAntwortXml, false, druck, ref transferHandle, hatTransferhandle);
		}

		/// <summary>
		/// Validiert die Eingabedaten und sendet sie an den Server.
		/// </summary>
		/// <param name="datenartVersion">Datenart und Version des Vorgangs.
		/// Beispiel: EinkommensteuerErklaerung_2014.</param>
		/// <param name="zertifikat">Die zu verwendenden Zertifikatsdaten</param>
		/// <param name="rueckgabeXml">XML mit Meldungen, die bei der Bearbeitung aufgelaufen sind</param>
		/// <param name="serverAntwortXml">Antwort des Servers im XML-Format</param>
		/// <param name="druck">True, wenn ein Druckprotokoll erstellt werden soll</param>
		/// <returns>ERIC_OK oder ein eric-Fehlercode</returns>
		public eric_fehlercode Sende(string datenartVersion, EricZertifikat zertifikat, out string rueckgabeXml, out string serverAntwortXml, bool druck, ref uint transferHandle, bool hatTransferhandle) {
			return Bearbeite(datenartVersion, zertifikat, out rueckgabeXml, out serverAntwortXml, true, druck, ref transferHandle, hatTransferhandle);
		}

		/// <summary>
		/// Erzeugt einen Transferheader für die übergebenen XML-Daten.
		/// </summary>
		/// <param name="datenart">Datenart</param>
		/// <param name="verfahren">Verfahren</param>
		/// <param name="versionClient">Version des aufrufenden Programms.</param>
		/// <param name="publicKey">Öffentlicher RSA-Schlüssel des aufrufenden Programms</param>
		/// <param name="rueckgabeXml">XML mit Meldungen, die bei der Bearbeitung aufgelaufen sind</param>		
		/// <returns>ERIC_OK oder ein eric-Fehlercode</returns>
		public eric_fehlercode ErzeugeTransferheader(string xmlDaten, string verfahren, string datenart, string vorgang, string testmerker, string herstellerId, string datenLieferant, string versionClient, string publicKey, out string rueckgabeXml) {
			return eric.CreateTH(xmlDaten, verfahren, datenart, vorgang, testmerker, herstellerId, datenLieferant, versionClient, publicKey, out rueckgabeXml);
		}

		/// <summary>
		/// Liefert vorhandene Pflichtfelder (Felder die leer sind, die aber belegt werden müssen, z.B. BIC/IBAN)
		/// </summary>
		public eric_fehlercode CheckEricXml(string xmlDaten, string datenart, ref string fehlertext) {
			return this.eric.CheckEricXml(xmlDaten, datenart, ref fehlertext);
		}

		private eric_fehlercode Bearbeite(string datenartVersion, EricZertifikat zertifikat, out string rueckgabeXml, out string serverAntwortXml, bool sende, bool drucken, ref uint transferHandle, bool setzeTransferHandle) {
			uint druckVorschau = 0;
			// A print preview applies only when validating without sending.
			if(!sende & drucken)
				druckVorschau = 1;
			eric_druck_parameter druckParameter = HoleDruckeinstellungen(pdfDateiName, druckVorschau);

			// 2 is always set, 4 when sending, 32 when printing: validate only gives 2, validate
			// with print gives 34, a send gives 6, and a send with print gives 38.
			uint bearbeiteFlags = 2;
			if(sende) {
				bearbeiteFlags |= 4;
				if(drucken)
					bearbeiteFlags |= 32;
			}
			else if(drucken) {
				bearbeiteFlags |= 32;
			}

			// Achtung! eric.EricBearbeiteVorgang aktiviert die Zertifikatsdatei neu!
			habeZertifikat = sende;

			// Encryption parameters are passed only for a certificate object with a nonzero
			// handle, otherwise null.
			return this.eric.BearbeiteVorgang(xmlDaten, datenartVersion, bearbeiteFlags, druckParameter, zertifikat != null && zertifikat.Handle != 0 ? zertifikat.VerschluesselungsParameter : null, ref transferHandle, out rueckgabeXml, out serverAntwortXml, setzeTransferHandle);
		}

		/// <summary>
		/// Version 4 layout with duplex off and no footer or PDF callback; pdfName stays null
		/// unless PdfDateiName was set.
		/// </summary>
		private static eric_druck_parameter HoleDruckeinstellungen(string pdfDateiName, uint druckVorschau) {
			return new eric_druck_parameter {
				version = 4,
				vorschau = druckVorschau,
				duplexDruck = 0,
				pdfName = pdfDateiName,
				fussText = IntPtr.Zero,
				pdfCallback = IntPtr.Zero,
				pdfCallbackBenutzerdaten = IntPtr.Zero
			};
		}

		public string PdfDateiName {
			set {
				pdfDateiName = value;
			}
		}

		/// <summary>
		/// Lets callers override the loaded flag that SchliesseZertifikat and
		/// HoleZertifikatEigenschaften check.
		/// </summary>
		public bool HabeZertifikat {
			set {
				habeZertifikat = value;
			}
		}
	}
}
