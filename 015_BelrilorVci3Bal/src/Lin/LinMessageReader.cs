using System;
using Belrilor.Vci3.Bal;
using System.Runtime.InteropServices;

namespace Belrilor.Vci3.Bal.Lin
{
	/// <summary>Implements the <see cref="ILinMessageReader"/> interface.</summary>

	internal partial class LinMessageReader : ILinMessageReader
	{
		/// <summary>Dispose the current instance and free up resources.</summary>
		private void DisposeManaged()
		{
			Cleanup();
		}

		/// <summary>Dispose the current instance and free up resources.</summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Cleanup runs only on explicit disposal; with a false argument nothing is released
			// here.
			if (disposing)
			{
				DisposeManaged();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Cleanup has already run, so the runtime need not finalize this instance.
			GC.SuppressFinalize(this);
		}
		
		/// <summary>Pointer to the instance of the lin receive fifo object.</summary>
		unsafe IFifoReader* m_pRxFifo;
	}
}
