/*
 * Declares a two-valued sampling choice and a set of operation-mode flags that can be combined.
 */
namespace Belrilor.Can {
   public enum BusSampling {
      Single = 0,
      Triple = 1
   }

   [System.Flags]
   [System.Serializable]
   
   public enum CanOperationModes {
      /// <summary>
      /// Every other value is a distinct power of two, so modes combine with bitwise OR.
      /// </summary>
      None = 0,
      Standard = 1,
      Extended = 2,
      LowSpeed = 4,
      ListenOnly = 8,
      ErrorFrames = 16,
      BusOffRecovery = 32
   }
}
