/*
 * Holds a copy of a .NET string as a zero-terminated UTF-8 block in unmanaged memory, handed to
 * native calls through the Utf8 pointer. The block is allocated by the constructor or assign and
 * released by Dispose or the finalizer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LorleLor {
	internal sealed class EricString : IDisposable {
		private bool wasDisposed = false;
		private IntPtr utf8Buffer = IntPtr.Zero;

		public EricString(string utf16String) {
			if(utf16String != null) {
				byte[] utf8 = Encoding.UTF8.GetBytes(utf16String);
				// One extra byte holds the terminating zero written below; for example "Ä" encodes
				// to 2 bytes, so 3 are allocated.
				this.utf8Buffer = Marshal.AllocHGlobal(utf8.Length + 1);
				Marshal.Copy(utf8, 0, this.utf8Buffer, utf8.Length);
				Marshal.WriteByte(this.utf8Buffer, utf8.Length, 0);
			}
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~EricString() {
			// Passing false marks a finalizer call, but Dispose(bool) frees the block the same way
			// either way.
			Dispose(false);
		}

		/// <summary>
		/// Dispose() calls Dispose(true)
		/// </summary>
		public void Dispose() {
			// Dispose of unmanaged resources.
			Dispose(true);

			// Suppress finalization.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Zeichenkette in UTF-8 kodiert
		/// </summary>
		public IntPtr Utf8 {
			get {
				return this.utf8Buffer;
			}
		}

		private void Dispose(Boolean disposing) {
			if(!wasDisposed) {
				if(this.utf8Buffer != IntPtr.Zero)
					Marshal.FreeHGlobal(this.utf8Buffer);
			}
			wasDisposed = true;
		}

		private void FreeBuffer() {
			if(this.utf8Buffer != IntPtr.Zero) {
				Marshal.FreeHGlobal(this.utf8Buffer);
				this.utf8Buffer = IntPtr.Zero;
			}
		}
		/// <summary>
		/// Frees any previous block first; a null argument leaves Utf8 at IntPtr.Zero.
		/// </summary>
		public void assign(string utf16String) {
			FreeBuffer();
			if(utf16String != null) {
				byte[] utf8 = Encoding.UTF8.GetBytes(utf16String);
				this.utf8Buffer = Marshal.AllocHGlobal(utf8.Length + 1);
				Marshal.Copy(utf8, 0, this.utf8Buffer, utf8.Length);
				Marshal.WriteByte(this.utf8Buffer, utf8.Length, 0);
			}
		}
	}
}
