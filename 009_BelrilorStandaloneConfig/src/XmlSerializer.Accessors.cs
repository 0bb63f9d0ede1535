/*
 * Single-statement static wrappers that the XmlSerializer uses to read and write members of
 * configuration objects, XML nodes and text values through parameters typed as object. Each
 * wrapper casts its argument to one class or interface and then does one property read, property
 * write, conversion or forwarding call. A wrong runtime type therefore raises InvalidCastException
 * inside the wrapper, and in the getters and setters a null object raises NullReferenceException
 * on member access. Getters chain by passing one result into the next, as in controller to
 * Settings to Timing to StandardTiming to TimeSegment1, and the XmlConvert helpers then turn the
 * leaf values into text. Every method is marked NoInlining, so the JIT keeps each one as its own
 * call frame.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;

namespace Belrilor.StandaloneConfig
{
  /// <summary>
  /// This class handles the serialization of a standalone configuration.
  /// </summary>
  public partial class XmlSerializer
  {
    /// <summary>
    /// Returns the description as object, so a caller that needs text must cast it back; a null
    /// description is passed through as null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetApplicationDescription(object application) {
      return ((StandaloneApplication)application).Description;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetOriginToolName(object origin) {
      return ((ApplicationOrigin)origin).ToolName;
    }

    /// <summary>
    /// The result is read as object here but written back through SetOriginToolVersion as Version,
    /// so a value read from one origin can be stored on another.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetOriginToolVersion(object origin) {
      return ((ApplicationOrigin)origin).ToolVersion;
    }

    /// <summary>
    /// Returns the DateTime struct itself rather than object, so it is not boxed; its Kind is kept,
    /// and any time-zone handling is left to the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static DateTime GetOriginTimeStamp(object origin) {
      return ((ApplicationOrigin)origin).TimeStamp;
    }

    /// <summary>
    /// Returns the invariant culture as object so callers can pass it wherever an IFormatProvider
    /// is needed; formatting then ignores the machine's regional settings, so 1.5 stays "1.5"
    /// rather than becoming "1,5".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetInvariantCulture() {
      return CultureInfo.InvariantCulture;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetRuntimeLicenseName(object license) {
      return ((RuntimeLicense)license).Name;
    }

    /// <summary>
    /// The flags come back as a raw uint, and nothing here interprets the bits.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static uint GetRuntimeLicenseFlags(object license) {
      return ((RuntimeLicense)license).Flags;
    }

    /// <summary>
    /// Accepts any object whose runtime type is FieldBusController or derives from it; the
    /// bus-type, number and enabled wrappers below share this cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetControllerBusName(object fieldBusController) {
      return ((FieldBusController)fieldBusController).BusName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetControllerBusType(object fieldBusController) {
      return ((FieldBusController)fieldBusController).BusType;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static uint GetControllerNumber(object fieldBusController) {
      return ((FieldBusController)fieldBusController).Number;
    }

    /// <summary>
    /// Uses the string == operator, which compares characters ordinally and case-sensitively, so
    /// "CAN" and "can" differ. Two nulls compare equal, and a non-string argument throws
    /// InvalidCastException before any comparison.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static bool StringsEqual(object left, object right) {
      return (string)left == (string)right;
    }

    /// <summary>
    /// Passes both arguments to uZ87dsvKZB unchanged. This wrapper does no cast or check of its
    /// own, and the same holds for the other CallHelper methods.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void CallHelperA(object first, object second) {
      uZ87dsvKZB(first, second);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void CallHelperB(object first, object second) {
      Ael7guEhJa(first, second);
    }

    /// <summary>
    /// Resolves a RuntimeTypeHandle, such as one taken from a typeof expression, to its Type; a
    /// default handle yields null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) {
      return Type.GetTypeFromHandle(handle);
    }

    /// <summary>
    /// Casts only the format string. For example, format "{0}-{1}" with "CAN" and 2 gives "CAN-2".
    /// A null format throws ArgumentNullException, and a placeholder index above 1 throws
    /// FormatException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object FormatString(object format, object arg0, object arg1) {
      return string.Format((string)format, arg0, arg1);
    }

    /// <summary>
    /// The cast requires a FlexRayController, so passing another FieldBusController subclass here
    /// throws.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetFlexRayIniFilePath(object flexRayController) {
      return ((FlexRayController)flexRayController).IniFilePath;
    }

    /// <summary>
    /// The enum comes back unboxed, so the caller can switch on it directly.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static EtherCatControllerType GetEtherCatControllerType(object etherCatController) {
      return ((EtherCatController)etherCatController).Type;
    }

    /// <summary>
    /// The bitrate is a ushort, so it cannot exceed 65535; a value such as 19200 fits.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static ushort GetLinBitrate(object linController) {
      return ((LinController)linController).Bitrate;
    }

    /// <summary>
    /// Starts the CAN settings chain. The getters that follow cast this result to ICanFdSettings,
    /// and then cast its Timing to ICanFdBitTiming.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetCanControllerSettings(object controller) {
      return ((CanController)controller).Settings;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static CanOperationModes GetOperationMode(object fdSettings) {
      return ((ICanFdSettings)fdSettings).OperationMode;
    }

    /// <summary>
    /// The operation mode is passed as a typed enum, so it reaches qVL7DD2rUx without boxing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void CallHelperC(CanOperationModes operationMode, object target) {
      qVL7DD2rUx(operationMode, target);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static TimeSpan GetBusOffRecoveryTimeout(object fdSettings) {
      return ((ICanFdSettings)fdSettings).BusOffRecoveryTimeout;
    }

    /// <summary>
    /// Produces an xs:duration string rather than TimeSpan.ToString output. For example, 90 seconds
    /// becomes "PT1M30S", 100 milliseconds becomes "PT0.1S", and zero becomes "PT0S".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object TimeSpanToXmlString(TimeSpan value) {
      return XmlConvert.ToString(value);
    }

    /// <summary>
    /// The result is fed to the ICanFdBitTiming getters below; an object that does not implement
    /// that interface fails in those getters, not here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetFdTiming(object fdSettings) {
      return ((ICanFdSettings)fdSettings).Timing;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static TimeSpan GetAutoDetectTimeout(object fdBitTiming) {
      return ((ICanFdBitTiming)fdBitTiming).AutoDetectTimeout;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static bool GetFlexibleDataRateEnabled(object fdBitTiming) {
      return ((ICanFdBitTiming)fdBitTiming).FlexibleDataRateEnabled;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void CallHelperD(object first, object second) {
      P5R7lELxSP(first, second);
    }

    /// <summary>
    /// This flag is separate from AutoDetectTimeout; the two are read and written by different
    /// wrappers.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static bool GetAutoDetectEnabled(object fdBitTiming) {
      return ((ICanFdBitTiming)fdBitTiming).AutoDetectEnabled;
    }

    /// <summary>
    /// The standard (arbitration) timing and the fast timing from GetFastTiming are both passed on
    /// to the ICanBitTiming getters for their segment values.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetStandardTiming(object fdBitTiming) {
      return ((ICanFdBitTiming)fdBitTiming).StandardTiming;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void CallHelperE(object first, object second) {
      te47uE5NUX(first, second);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetFastTiming(object fdBitTiming) {
      return ((ICanFdBitTiming)fdBitTiming).FastTiming;
    }

    /// <summary>
    /// The name is read through ICanControllerProperties, so any implementing type is accepted.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetControllerPropertiesName(object controllerProperties) {
      return ((ICanControllerProperties)controllerProperties).Name;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static bool GetIsFastDataTiming(object bitTiming) {
      return ((ICanBitTiming)bitTiming).IsFastDataTiming;
    }

    /// <summary>
    /// Returns lowercase "true" or "false", the xs:boolean form, whereas bool.ToString would give
    /// "True" or "False".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object BooleanToXmlString(bool value) {
      return XmlConvert.ToString(value);
    }

    /// <summary>
    /// The prescaler is read through ICanBitTimingRaw, while the segment getters use ICanBitTiming,
    /// so a timing object used on both paths must implement both interfaces.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static uint GetPrescaler(object bitTimingRaw) {
      return ((ICanBitTimingRaw)bitTimingRaw).Prescaler;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static ushort GetTimeSegment1(object bitTiming) {
      return ((ICanBitTiming)bitTiming).TimeSegment1;
    }

    /// <summary>
    /// Always writes plain invariant digits with no grouping or sign. For example, a TimeSegment1
    /// of 13 becomes "13", and 65535 is the largest possible output.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object UInt16ToXmlString(ushort value) {
      return XmlConvert.ToString(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static ushort GetTimeSegment2(object bitTiming) {
      return ((ICanBitTiming)bitTiming).TimeSegment2;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static ushort GetSynchronizationJumpWidth(object bitTiming) {
      return ((ICanBitTiming)bitTiming).SynchronizationJumpWidth;
    }

    /// <summary>
    /// Sampling and the transceiver delay offset below also require ICanBitTimingRaw; a timing
    /// object that implements only ICanBitTimingGeneric throws InvalidCastException here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static BusSampling GetSampling(object bitTimingRaw) {
      return ((ICanBitTimingRaw)bitTimingRaw).Sampling;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static ushort GetTransceiverDelayCompensationOffset(object bitTimingRaw) {
      return ((ICanBitTimingRaw)bitTimingRaw).TransceiverDelayCompensationOffset;
    }

    /// <summary>
    /// Generic timing holds a bitrate rather than raw segments. The value is a uint, so rates such
    /// as 500000 or 2000000 fit.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static uint GetGenericBitsPerSecond(object bitTimingGeneric) {
      return ((ICanBitTimingGeneric)bitTimingGeneric).BitsPerSecond;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static IoPortType GetPortType(object ioPort) {
      return ((IoPort)ioPort).PortType;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static IoPortDirection GetPortDirection(object ioPort) {
      return ((IoPort)ioPort).Direction;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static uint GetPortNumber(object ioPort) {
      return ((IoPort)ioPort).Number;
    }

    /// <summary>
    /// The sample rate is a TimeSpan, so it can be written as an xs:duration through
    /// TimeSpanToXmlString.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static TimeSpan GetPortSampleRate(object ioPort) {
      return ((IoPort)ioPort).SampleRate;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPortName(object ioPort) {
      return ((IoPort)ioPort).Name;
    }

    /// <summary>
    /// The file type is a nested UserFile.ContentType enum, returned unboxed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static UserFile.ContentType GetUserFileType(object userFile) {
      return ((UserFile)userFile).FileType;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetUserFileOriginalFilename(object userFile) {
      return ((UserFile)userFile).OriginalFilename;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetUserFilePath(object userFile) {
      return ((UserFile)userFile).Path;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetUserFileStartingScript(object userFile) {
      return ((UserFile)userFile).StartingScript;
    }

    /// <summary>
    /// String.Replace swaps every occurrence, matching ordinally. For example, "x.y.z" with "." and
    /// "_" gives "x_y_z". A null oldValue throws ArgumentNullException, an empty one throws
    /// ArgumentException, and a null newValue removes the matches.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object ReplaceString(object text, object oldValue, object newValue) {
      return ((string)text).Replace((string)oldValue, (string)newValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetUserFileStartScript(object userFile) {
      return ((UserFile)userFile).StartScript;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetUserFileStoppingScript(object userFile) {
      return ((UserFile)userFile).StoppingScript;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetUserFileStopScript(object userFile) {
      return ((UserFile)userFile).StopScript;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetFeatureName(object feature) {
      return ((Feature)feature).Name;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetVariableName(object variable) {
      return ((Variable)variable).Name;
    }

    /// <summary>
    /// The value and its minimum and maximum are returned as object without conversion, so their
    /// runtime types are whatever the Variable holds.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetVariableValue(object variable) {
      return ((Variable)variable).Value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetVariableMinValue(object variable) {
      return ((Variable)variable).MinValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetVariableMaxValue(object variable) {
      return ((Variable)variable).MaxValue;
    }

    /// <summary>
    /// The event is the nested Hook.DownloadEvent enum, returned unboxed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static Hook.DownloadEvent GetHookEvent(object hook) {
      return ((Hook)hook).Event;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetHookAssemblyPath(object hook) {
      return ((Hook)hook).AssemblyPath;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetHookSourcePath(object hook) {
      return ((Hook)hook).SourcePath;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetHookSource(object hook) {
      return ((Hook)hook).Source;
    }

    /// <summary>
    /// Casts the writer to XmlWriter and the text to string, then writes that text as a CDATA
    /// section at the writer's current position.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void WriteCData(object xmlWriter, object text) {
      ((XmlWriter)xmlWriter).WriteCData((string)text);
    }

    /// <summary>
    /// Strips the last path segment. For example, "C:\cfg\app.xml" gives "C:\cfg" on Windows, while
    /// a root such as "C:\" and a null path both give null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetDirectoryName(object path) {
      return Path.GetDirectoryName((string)path);
    }

    /// <summary>
    /// Forwards both arguments to a static method on a nested type and returns its result as is.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object CallHelperF(object first, object second) {
      return EtTA1kwygck4b625eT.nQR0BjF8xAceX9TBsh.sVB74cYKwB(first, second);
    }

    /// <summary>
    /// Compares Major, Minor, Build and Revision in that order as numbers, so 1.9 is lower than
    /// 1.10. Unspecified parts count as -1, so 1.2 is lower than 1.2.0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static bool IsVersionLower(object version, object otherVersion) {
      return (Version)version < (Version)otherVersion;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object CallHelperG(object first, object second) {
      return EZSFy3ZxHd(first, second);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object CallHelperH(object first, object second, bool flag) {
      return eF3FQJlikv(first, second, flag);
    }

    /// <summary>
    /// A null version is stored as null, and any other non-Version object throws
    /// InvalidCastException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetConfigurationVersion(object config, object version) {
      ((StandaloneDeviceConfig)config).ConfigurationVersion = (Version)version;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetTargetMemory(object config, DeviceMemory value) {
      ((StandaloneDeviceConfig)config).TargetMemory = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object CallHelperI(object first, object second) {
      return HTpFSmj5B0(first, second);
    }

    /// <summary>
    /// Assigns the name without checking it; null or empty text is stored as given.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetConfigName(object config, object value) {
      ((StandaloneDeviceConfig)config).Name = (string)value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object CallHelperJ(object first, object second, bool firstFlag, bool secondFlag) {
      return hAvFb2VPq3(first, second, firstFlag, secondFlag);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetConfigDescription(object config, object value) {
      ((StandaloneDeviceConfig)config).Description = (string)value;
    }

    /// <summary>
    /// The path is stored as given; no normalization or existence check happens here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetConfigFilePath(object config, object value) {
      ((StandaloneDeviceConfig)config).FilePath = (string)value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object CallHelperK(object first, object second) {
      return oAOFJETWSk(first, second);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static bool CallHelperL(object first, object second) {
      return pMXFNaf54Y(first, second);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetUserFilesOnly(object config, bool value) {
      ((StandaloneDeviceConfig)config).UserFilesOnly = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetAllowPopupWindows(object config, bool value) {
      ((StandaloneDeviceConfig)config).AllowPopupWindows = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static bool CallHelperM(object first, object second, bool defaultValue) {
      return VjZFBl79b0(first, second, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIgnoreTxBufferTimeBudgetWarning(object config, bool value) {
      ((StandaloneDeviceConfig)config).IgnoreTxBufferTimeBudgetWarning = value;
    }

    /// <summary>
    /// Returns the enumerator as object. The caller must cast it to IEnumerator to call MoveNext,
    /// and nothing here disposes it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetNodeListEnumerator(object nodeList) {
      return ((XmlNodeList)nodeList).GetEnumerator();
    }

    /// <summary>
    /// Returns null when no node matches, and throws XPathException for a malformed expression.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object SelectSingleNode(object node, object xpath) {
      return ((XmlNode)node).SelectSingleNode((string)xpath);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetApplicationOrigin(object application) {
      return ((StandaloneApplication)application).Origin;
    }

    /// <summary>
    /// Replaces the whole origin reference; GetApplicationOrigin then returns the object stored
    /// here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetApplicationOrigin(object application, object origin) {
      ((StandaloneApplication)application).Origin = (ApplicationOrigin)origin;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static uint CallHelperN(object first, object second) {
      return oMuFo6pDO0(first, second);
    }

    /// <summary>
    /// The ID is a uint, so it is never negative.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetApplicationId(object application, uint value) {
      ((StandaloneApplication)application).ID = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetDriverVersion(object application, object version) {
      ((StandaloneApplication)application).DriverVersion = (Version)version;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetDeviceType(object application, object value) {
      ((StandaloneApplication)application).DeviceType = (string)value;
    }

    /// <summary>
    /// Current is only meaningful after MoveNext has returned true; for an XmlNodeList enumerator
    /// it is the XmlNode, returned as object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetEnumeratorCurrent(object enumerator) {
      return ((IEnumerator)enumerator).Current;
    }

    /// <summary>
    /// Pairs with GetNodeListEnumerator and GetEnumeratorCurrent to walk every node that matches
    /// the expression.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object SelectNodes(object node, object xpath) {
      return ((XmlNode)node).SelectNodes((string)xpath);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPortNumber(object ioPort, uint value) {
      ((IoPort)ioPort).Number = value;
    }

    /// <summary>
    /// Enabled has no getter in this file; it is only written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPortEnabled(object ioPort, bool value) {
      ((IoPort)ioPort).Enabled = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPortType(object ioPort, IoPortType value) {
      ((IoPort)ioPort).PortType = value;
    }

    /// <summary>
    /// Forwards a TimeSpan with the other arguments and returns a TimeSpan, so the value is never
    /// boxed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static TimeSpan CallHelperO(object first, object second, bool flag, TimeSpan defaultValue) {
      return LQQFRVuXnf(first, second, flag, defaultValue);
    }

    /// <summary>
    /// Stores the TimeSpan as is; GetPortSampleRate returns the same value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPortSampleRate(object ioPort, TimeSpan value) {
      ((IoPort)ioPort).SampleRate = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOriginToolVersion(object origin, object version) {
      ((ApplicationOrigin)origin).ToolVersion = (Version)version;
    }

    /// <summary>
    /// The user name, domain name and machine name setters store strings as given and have no
    /// matching getters here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOriginUserName(object origin, object value) {
      ((ApplicationOrigin)origin).UserName = (string)value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object CallHelperP(object first, object second, bool defaultValue) {
      return bvRF4rmHg6(first, second, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOriginUserDomainName(object origin, object value) {
      ((ApplicationOrigin)origin).UserDomainName = (string)value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOriginMachineName(object origin, object value) {
      ((ApplicationOrigin)origin).MachineName = (string)value;
    }

    /// <summary>
    /// Stores the DateTime with its Kind unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOriginTimeStamp(object origin, DateTime value) {
      ((ApplicationOrigin)origin).TimeStamp = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetControllerBusName(object fieldBusController, object value) {
      ((FieldBusController)fieldBusController).BusName = (string)value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetControllerNumber(object fieldBusController, uint value) {
      ((FieldBusController)fieldBusController).Number = value;
    }

    /// <summary>
    /// The enabled flag is only written here; no wrapper in this file reads it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetControllerEnabled(object fieldBusController, bool value) {
      ((FieldBusController)fieldBusController).Enabled = value;
    }

    /// <summary>
    /// The cast requires a LinController; the bus coupling is an enum value stored unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetLinBusCoupling(object linController, LinBusCoupling value) {
      ((LinController)linController).BusCoupling = value;
    }

    /// <summary>
    /// The cast needs the concrete Belrilor.Can.CanFdSettings class, while the getters accept any
    /// ICanFdSettings. Passing another ICanFdSettings implementation here throws
    /// InvalidCastException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFdOperationMode(object fdSettings, CanOperationModes value) {
      ((Belrilor.Can.CanFdSettings)fdSettings).OperationMode = value;
    }

    /// <summary>
    /// The TimeSpan is stored without conversion, so GetBusOffRecoveryTimeout returns the same
    /// value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFdBusOffRecoveryTimeout(object fdSettings, TimeSpan value) {
      ((Belrilor.Can.CanFdSettings)fdSettings).BusOffRecoveryTimeout = value;
    }

    /// <summary>
    /// The value must implement ICanFdBitTiming, and null is stored as null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFdTiming(object fdSettings, object value) {
      ((Belrilor.Can.CanFdSettings)fdSettings).Timing = (ICanFdBitTiming)value;
    }

    /// <summary>
    /// Accepts any ICanFdSettings implementation, unlike the SetFd setters. Settings stored here
    /// that are not a Belrilor.Can.CanFdSettings would fail the cast in SetFdOperationMode,
    /// SetFdBusOffRecoveryTimeout or SetFdTiming.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetCanControllerSettings(object controller, object value) {
      ((CanController)controller).Settings = (ICanFdSettings)value;
    }

    /// <summary>
    /// Like the CanFdSettings setters, this needs the concrete Belrilor.Can.CanFdBitTiming class,
    /// not just ICanFdBitTiming.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetAutoDetectEnabled(object fdBitTiming, bool value) {
      ((Belrilor.Can.CanFdBitTiming)fdBitTiming).AutoDetectEnabled = value;
    }

    /// <summary>
    /// Stored without conversion, so GetAutoDetectTimeout returns the same TimeSpan.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetAutoDetectTimeout(object fdBitTiming, TimeSpan value) {
      ((Belrilor.Can.CanFdBitTiming)fdBitTiming).AutoDetectTimeout = value;
    }

    /// <summary>
    /// The value must implement ICanBitTiming; GetStandardTiming reads it back, and the segment and
    /// jump-width getters accept it through the same interface.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetStandardTiming(object fdBitTiming, object value) {
      ((Belrilor.Can.CanFdBitTiming)fdBitTiming).StandardTiming = (ICanBitTiming)value;
    }
  }
}
