/*
 * Wraps single operations on configuration, CAN timing and XML objects in internal static methods
 * that take and return object and cast to the real type inside. Each helper does one thing: it
 * sets one property, reads one value, calls one library routine, or forwards to a like-named
 * static method of this partial class such as Migrate, ReadXml, WriteXml or the list serializers.
 * Because arguments are untyped, a wrong argument type shows up only at run time as an
 * InvalidCastException, and a null target fails on member access. The helpers hold no state, and
 * none depends on another being called first.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.Xml.Serialization;
using System.CodeDom;
using System.CodeDom.Compiler;

using Belrilor.Can.Contract;
using Belrilor.Can.Utility;
using Belrilor.Can.Controllers;
using Belrilor.Can;

namespace Belrilor.StandaloneConfig
{
    #region XmlSerializer class

    /// <summary>
    /// Sclass for sserializing standalone configpuration objects
    /// </summary>
    public partial class XmlSerializer
    {
        #region Methods

        /// <summary>
        /// Casts to the concrete CanFdBitTiming class. Unlike SetFlexibleDataRateEnabled below,
        /// which goes through ICanFdBitTiming, it rejects interface implementations that do not
        /// derive from that class. NoInlining on this and every helper keeps each one a separate
        /// call that the JIT will not fold into its caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCanFdFlexibleDataRateEnabled(object timing, bool value)
        { ((Belrilor.Can.CanFdBitTiming )timing).FlexibleDataRateEnabled = value; }

        /// <summary>
        /// Returns the Instance object untyped. GetCia125KBit and GetCiaFd10000KBit take this
        /// object and cast it back to PredefinedCanBitTimings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPredefinedCanBitTimings()
        { return Belrilor.Can.PredefinedCanBitTimings.Instance; }

        /// <summary>
        /// The value must be an ICanBitTiming, and the cast runs before the assignment, so a wrong
        /// type throws and FastTiming is left unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCanFdFastTiming(object timing, object value)
        { ((Belrilor.Can.CanFdBitTiming )timing).FastTiming = (ICanBitTiming )value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCia125KBit(object timings)
        { return ((Belrilor.Can.PredefinedCanBitTimings )timings).Cia125KBit; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCiaFd10000KBit(object timings)
        { return ((Belrilor.Can.PredefinedCanBitTimings )timings).CiaFd10000KBit; }

        /// <summary>
        /// This setter and the other interface-typed setters below accept any ICanFdBitTiming
        /// implementation, including ones that are not CanFdBitTiming.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAutoDetectEnabled(object timing, bool value)
        { ((Belrilor.Can.Contract.ICanFdBitTiming )timing).AutoDetectEnabled = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFlexibleDataRateEnabled(object timing, bool value)
        { ((Belrilor.Can.Contract.ICanFdBitTiming )timing).FlexibleDataRateEnabled = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetStandardTiming(object timing, object value)
        { ((Belrilor.Can.Contract.ICanFdBitTiming )timing).StandardTiming = (ICanBitTiming )value; }

        /// <summary>
        /// Passes the two objects and the flag straight to Migrate in this class and returns its
        /// result unchanged. The other Call-prefixed helpers forward to their targets in the same
        /// way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CallMigrate(object first, object second, bool flag)
        { return Migrate(first, second, flag); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFastTiming(object timing, object value)
        { ((Belrilor.Can.Contract.ICanFdBitTiming )timing).FastTiming = (ICanBitTiming )value; }

        /// <summary>
        /// Always uses the three-argument overload. The format "{0}.{1}.{2}" with "a", "b", "c"
        /// gives "a.b.c", and a placeholder index of 3 or more throws FormatException. Null
        /// arguments are formatted as empty text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object arg0, object arg1, object arg2)
        { return String.Format((System.String )format, arg0, arg1, arg2); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CallGetCanFdBitTimings(object capabilities)
        { return GetCanFdBitTimings(capabilities); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPredefinedCanControllers()
        { return PredefinedCanControllers.Instance; }

        /// <summary>
        /// XmlNode.Attributes is null for nodes that are not elements, so check the result before
        /// passing it to GetAttribute.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAttributes(object node)
        { return (object )((System.Xml.XmlNode )node).Attributes; }

        /// <summary>
        /// The string indexer returns null when no attribute has that qualified name; it does not
        /// throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAttribute(object attributes, object name)
        { return ((System.Xml.XmlAttributeCollection )attributes)[((string )name)]; }

        /// <summary>
        /// Casts to the concrete FlexRayController. The string cast lets a null value through, so
        /// IniFilePath can be set to null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetIniFilePath(object controller, object value)
        { ((Belrilor.StandaloneConfig.FlexRayController )controller).IniFilePath = ((string )value); }

        /// <summary>
        /// The three Variable setters store the text exactly as given, so DataType, Name and
        /// MinValue stay strings; nothing is parsed or checked here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetVariableDataType(object variable, object value)
        { ((Belrilor.StandaloneConfig.Variable )variable).DataType = ((string )value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetVariableName(object variable, object value)
        { ((Belrilor.StandaloneConfig.Variable )variable).Name = ((string )value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetVariableMinValue(object variable, object value)
        { ((Belrilor.StandaloneConfig.Variable )variable).MinValue = ((string )value); }

        /// <summary>
        /// Unlike most helpers, this one returns the typed Hook.DownloadEvent from
        /// GetDownloadEvent, so the result can go straight to SetHookEvent without a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Belrilor.StandaloneConfig.Hook.DownloadEvent CallGetDownloadEvent(object first, object second)
        { return GetDownloadEvent(first, second); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetHookEvent(object hook, Belrilor.StandaloneConfig.Hook.DownloadEvent value)
        { ((Belrilor.StandaloneConfig.Hook )hook).Event = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetHookAssemblyPath(object hook, object value)
        { ((Belrilor.StandaloneConfig.Hook )hook).AssemblyPath = ((string )value); }

        /// <summary>
        /// InnerText joins the text of the node and all its descendants, so
        /// &lt;a&gt;x&lt;b&gt;y&lt;/b&gt;&lt;/a&gt; yields "xy".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetInnerText(object node)
        { return (object )((System.Xml.XmlNode )node).InnerText; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetHookSource(object hook, object value)
        { ((Belrilor.StandaloneConfig.Hook )hook).Source = ((string )value); }

        /// <summary>
        /// Returns the Guid from GetGuid by value, which matches the System.Guid parameter of
        /// SetLicenseId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Guid CallGetGuid(object first, object second)
        { return GetGuid(first, second); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLicenseId(object license, System.Guid value)
        { ((Belrilor.StandaloneConfig.RuntimeLicense )license).ID = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLicenseName(object license, object value)
        { ((Belrilor.StandaloneConfig.RuntimeLicense )license).Name = ((string )value); }

        /// <summary>
        /// Flags takes a uint parameter rather than object, so the caller must pass a value that is
        /// already typed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLicenseFlags(object license, uint value)
        { ((Belrilor.StandaloneConfig.RuntimeLicense )license).Flags = value; }

        /// <summary>
        /// Looks up a feature by name through StandaloneApplication.GetFeature and returns whatever
        /// that method yields, untyped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetApplicationFeature(object application, object name)
        { return ((Belrilor.StandaloneConfig.StandaloneApplication )application).GetFeature(((string )name)); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFeatureName(object feature, object value)
        { ((Belrilor.StandaloneConfig.Feature )feature).Name = ((string )value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFeatureEnabled(object feature, bool value)
        { ((Belrilor.StandaloneConfig.Feature )feature).Enabled = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CallReadXml(object first, object second)
        { ReadXml(first, second); }

        /// <summary>
        /// Trim removes only leading and trailing white space, so "  CAN 1 " becomes "CAN 1". A
        /// null text throws NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimString(object text)
        { return ((System.String )text).Trim(); }

        /// <summary>
        /// IndexOf(string) is culture-sensitive. It returns -1 when value is absent and 0 when
        /// value is empty. For the text "key=val" and the value "=", it returns 3.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int IndexOfString(object text, object value)
        { return ((System.String )text).IndexOf(((string )value)); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CallWriteXml(object first, object second)
        { WriteXml(first, second); }

        /// <summary>
        /// XmlNode.Value is null for element nodes. It holds the text of attribute, text and
        /// similar nodes, so pass an attribute here, not its element.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNodeValue(object node)
        { return (object )((System.Xml.XmlNode )node).Value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CallSerializeList(object first, object second, object third)
        { SerializeList(first, second, third); }

        /// <summary>
        /// Substring(startIndex) returns the rest of the text, so "key=val" from index 4 gives
        /// "val". A startIndex equal to the length gives an empty string. A startIndex of -1, which
        /// IndexOfString returns for a miss, or one past the end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SubstringFrom(object text, int startIndex)
        { return ((System.String )text).Substring(startIndex); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CallDeSerializeList(object first, object second, object third)
        { DeSerializeList(first, second, third); }

        /// <summary>
        /// XmlConvert.ToTimeSpan reads ISO 8601 durations, so "PT1M30S" yields 90 seconds. Text in
        /// TimeSpan.ToString form, such as "00:01:30", is rejected with a FormatException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static TimeSpan ToTimeSpan(object text)
        { return System.Xml.XmlConvert.ToTimeSpan(((string )text)); }

        /// <summary>
        /// Enum.Parse is case-sensitive here. It accepts a member name, a numeric string or
        /// comma-separated names, and throws ArgumentException for an unknown name. The parsed
        /// value is returned boxed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ParseEnum(System.Type enumType, object text)
        { return System.Enum.Parse(enumType, ((string )text)); }

        /// <summary>
        /// Name is the qualified name, so a prefixed element gives "p:item" and a text node gives
        /// "#text".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNodeName(object node)
        { return (object )((System.Xml.XmlNode )node).Name; }

        /// <summary>
        /// String.Concat treats a null operand as empty, so null and "x" give "x".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        { return System.String.Concat(((System.String )first), ((string )second)); }

        /// <summary>
        /// StringBuilder.Insert returns the same builder, so calls can be chained. An index below 0
        /// or above the builder's Length throws ArgumentOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InsertString(object builder, int index, object value)
        { return ((System.Text.StringBuilder )builder).Insert(index, ((string )value)); }

        /// <summary>
        /// ParentNode is null for a document node, for a node not yet inserted, and for attributes,
        /// whose owner is reached through OwnerElement instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetParentNode(object node)
        { return (object )((System.Xml.XmlNode )node).ParentNode; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetIndent(object settings, bool value)
        { ((System.Xml.XmlWriterSettings )settings).Indent = value; }

        /// <summary>
        /// IndentChars is repeated once per nesting level, so two spaces become four at depth two,
        /// and it applies only when Indent is true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetIndentChars(object settings, object value)
        { ((System.Xml.XmlWriterSettings )settings).IndentChars = ((string )value); }

        /// <summary>
        /// NewLineOnAttributes takes effect only when Indent is also true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNewLineOnAttributes(object settings, bool value)
        { ((System.Xml.XmlWriterSettings )settings).NewLineOnAttributes = value; }

        #endregion // Methods
    }

    #endregion
}
