/*
 * Declares one download operation that receives a device configuration, a standalone configuration
 * and a logger.
 */
using Belrilor.Logging;
using Belrilor.StandaloneConfig;
using Belrilor.StandaloneDevice.Contract;

namespace Belrilor.StandaloneDownload
{
  public interface IStandaloneDownload
  {
    void Download(
      StandaloneDeviceConfig deviceConfig,
      IStandaloneConfig sc,
      ILogger logger);
  }
}
