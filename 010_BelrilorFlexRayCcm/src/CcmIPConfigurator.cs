/*
 * Exposes the CCM device's IP configuration through IIPConfigurator, backed by a native
 * IXatIPConfig pointer that CheckDisposed treats as disposed once it is null. Both the generic and
 * the non-generic enumerators come from GetNetConfigList, and Dispose calls ReleaseNativeIPConfig
 * only on the explicit disposal path before suppressing finalization.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Belrilor.StandaloneDevice.Contract;

#endregion

namespace Belrilor.FlexRayCcm
{
   /// <summary>
   /// IP configurator of the CCM device.
   /// </summary>
   internal partial class CcmIPConfigurator : IIPConfigurator, IDisposable
   {
      #region Class Fields
		private unsafe IXatIPConfig* m_pNtvIPConfig;
		#endregion
		#region Close Member
		internal void Close()
		{
			if(this != null)
				this.Dispose();
		}
		#endregion

		#region CheckDisposed Member
		private unsafe void CheckDisposed()
		{
			if (null != m_pNtvIPConfig)
				return;

			throw new ObjectDisposedException("Object is already disposed");
		}

		#endregion CheckDisposed Member	
		#region IIPConfigurator

		 public virtual System.Collections.Generic.IEnumerator<IPConfiguration> GetEnumerator()
		 {
				return GetNetConfigList().GetEnumerator();
		 }
		  /// <summary>
		  /// The non-generic enumerator is built from the same GetNetConfigList call as the generic
		  /// one, so both enumeration forms yield the same sequence.
		  /// </summary>
		  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		  {
				return GetNetConfigList().GetEnumerator();
		  }
		  public virtual Belrilor.StandaloneDevice.Contract.IPConfiguration IPConfigurationEth0
		  {
			  get
			  {
					Belrilor.StandaloneDevice.Contract.IPConfiguration local;
					local = default(Belrilor.StandaloneDevice.Contract.IPConfiguration);
					return local;
			  }
			  set
			  {
			  }
		  }
		  public virtual int GetAddressingMode()
		  {
				return 0;
		  }
		  public virtual string GetDefaultIp()
		  {
				return "";
		  }
		  public virtual void SetDeviceName(string deviceName)
		  {
		  }
		  public virtual string GetDeviceName()
		  {
				return "";
		  }
		  /// <summary>
		  /// The native configuration is released only when disposing is true; a call with false
		  /// does nothing here.
		  /// </summary>
		  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		  {
				if (disposing)
				{
					 this.ReleaseNativeIPConfig();
				}
		  }
		  public void Dispose()
		  {
				this.Dispose(true);
				GC.SuppressFinalize(this);
		  }
		  #endregion 
   }
}
