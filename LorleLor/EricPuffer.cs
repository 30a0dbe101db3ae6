using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LorleLor {
	/// <summary>
	/// Diese Klasse kapselt einen eric-Rückgabepuffer. Sie verwendet IDisposable
	/// sowie einen Destruktor, um sicherzustellen, daß der Puffer freigegeben
	/// wird, wenn er nicht mehr benötigt wird.
	/// </summary>
	class EricPuffer : IDisposable {
		private Eric eric;
		private bool disposed;

		/// <summary>
		/// Der eric-Rückgabepuffer
		/// </summary>
		public IntPtr Handle { get; private set; }

		/// <summary>
		/// Liefert den Inhalt des eric-Rückgabepuffers als C#-String.
		/// </summary>
		public string Inhalt {
			get {
				Int32 laenge = eric.RueckgabepufferLaenge(Handle);
				byte[] buffer = new byte[laenge];
				Marshal.Copy(eric.RueckgabepufferInhalt(Handle), buffer, 0, laenge);
				// The library reports the byte length, so the array is sized exactly to it and
				// decoded as UTF-8; a length of 0 yields an empty string.
				return Encoding.GetEncoding("UTF-8").GetString(buffer);
			}
			private set { }
		}

		/// <summary>
		/// Erstellt eine neue EricPuffer-Instanz
		/// </summary>
		/// <param name="eric">Eric-Wrapper-Instanz</param>
		public EricPuffer(Eric eric) {
			this.eric = eric;
			// The handle is created here and freed only through Dispose or the finalizer.
			this.Handle = eric.RueckgabepufferErzeugen();
		}

		/// <summary>
		/// Gibt den eric-Rückgabepuffer frei.
		/// </summary>
		public void Dispose() {
			if(!this.disposed) {
				// The flag is set before freeing, so a second call, including the finalizer after
				// an explicit Dispose, never frees the handle twice.
				this.disposed = true;
				if(this.eric.RueckgabepufferFreigeben(this.Handle) != eric_fehlercode.ERIC_OK) {
					Console.WriteLine("Fehler beim Freigeben eines Rückgabepuffers");
				}
			}
		}

		/// <summary>
		/// Gibt den eric-Rückgabepuffer frei,
		/// falls das nicht schon von Dispose() erledigt wurde.
		/// </summary>
		~EricPuffer() {
			Dispose();
		}
	}
}
