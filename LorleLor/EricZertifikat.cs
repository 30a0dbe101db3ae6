/*
 * Opens a certificate handle from a file and packs it, with the PIN as a UTF-8 pointer, into the
 * encryption parameter structure that EricVorgang passes on when sending. Dispose or the finalizer
 * closes the handle once, and HoleEigenschaften queries the certificate's properties through the
 * handle and PIN.
 */
using System;

namespace LorleLor {
	internal class EricZertifikat: IDisposable {
		private Eric eric;
		private EricString utf8Pin = new EricString(null);
		private eric_verschluesselungs_parameter verschluesselung = new eric_verschluesselungs_parameter();
		private string pfad;
		private string pin;
		private bool disposed;

		public string Pfad {
			get { return pfad; }
		}

		public string Pin {
			get { return pin; }
		}

		public uint Handle {
			get { return verschluesselung.zertfikatHandle; }
		}

		public eric_verschluesselungs_parameter VerschluesselungsParameter {
			get { return verschluesselung; }
		}

		public EricZertifikat(Eric eric, string pin, string pfad) {
			uint zertifikathandle = 0;
			uint zertifikattyp = 0;
			Eric.PruefeFehler(eric.GetHandleToCertificate(out zertifikathandle, out zertifikattyp, pfad), "EricGetHandleToCertificate (\"" + pfad + "\")");

			this.eric = eric;
			// The string "_NULL" stands for no value, giving an empty path and a null PIN; with a
			// null PIN, utf8Pin stays empty, so the pin field below becomes IntPtr.Zero.
			this.pfad = pfad == "_NULL" ? "" : pfad;
			this.pin = pin == "_NULL" ? null : pin;
			if(this.pin != null) {
				utf8Pin.assign(this.pin);
			}
			verschluesselung.version = 3;
			verschluesselung.pin = utf8Pin.Utf8;
			verschluesselung.zertfikatHandle = zertifikathandle;
		}
		~EricZertifikat() {
			Dispose();
		}

		public void Dispose() {
			if(!disposed) {
				disposed = true;
				if(verschluesselung.zertfikatHandle != 0) {
					// The handle is set to 0 only when closing succeeds.
					if(Eric.PruefeFehler(eric.CloseHandleToCertificate(verschluesselung.zertfikatHandle), "EricCloseHandleToCertificate"))
						verschluesselung.zertfikatHandle = 0;
				}
			}
		}

		public string HoleEigenschaften() {
			String xml;
			Eric.PruefeFehler(eric.HoleZertifikatEigenschaften(Handle, pin, out xml), "EricHoleZertifikatEigenschaften");
			return xml;
		}
	}
}
