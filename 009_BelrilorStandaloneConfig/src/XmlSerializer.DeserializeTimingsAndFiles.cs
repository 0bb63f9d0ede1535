/*
 * Builds parts of a standalone application from XML nodes: CAN bit timings in raw, generic and
 * legacy forms, FlexRay controllers, user files with their scripts and variables, hooks, licenses
 * and features. User files and licenses look up their FeatureRef entries by name through the
 * application's GetFeature and throw SerializationException when a name is not found, so features
 * must already be added to the application before those methods run. GetInnerText and GetSelection
 * wrap SelectSingleNode and pass absent nodes to RaiseMissingNodeException. Legacy CAN timing
 * falls back to a predefined timing and logs an error when conversion fails.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Belrilor.Can;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Controllers;
using Belrilor.Logging;

namespace Belrilor.StandaloneConfig {
    /// <summary>
    /// Serializes and deserializes standalone applications.
    /// </summary>
    public partial class XmlSerializer {

        /// <summary>
        /// Resolves the controller named in CtrlName against the predefined controllers, then
        /// narrows TS1, TS2, SJW and TDO from uint to ushort. The cast keeps only the low 16 bits,
        /// so 70000 becomes 4464. Sampling is the only attribute read here with a default value.
        /// </summary>
        private ICanBitTiming DeserializeRawCanBitTiming(XmlNode e) {
            var n = GetControllerByName(GetAttribute(e, "CtrlName", false));
            var f = GetAttribute<bool>(e, "FastTiming");
            var p = GetAttribute<uint>(e, "Prescaler");
            var s = GetAttribute<uint>(e, "TS1");
            var t = GetAttribute<uint>(e, "TS2");
            var r = GetAttribute<uint>(e, "SJW");
            var sampling = GetAttribute<BusSampling>(e, "Sampling", false, default(BusSampling));
            var d = GetAttribute<uint>(e, "TDO");

            return new CanBitTimingRaw(n, f, p, (ushort)s, (ushort)t, (ushort)r, (ushort)d, false, sampling, null);
        }

        /// <summary>
        /// Unknown names throw SerializationException instead of returning null, so callers always
        /// get a known controller description.
        /// </summary>
        private static ICanControllerProperties GetControllerByName(string type) {
            ICanControllerProperties verbose;
            
            if (!PredefinedCanControllers.Instance.TryGetValue(type, out verbose))
                throw new SerializationException(string.Format("Unknown type of CAN controller: '{0}'", type));

            return verbose;
        }

        /// <summary>
        /// Reads the bitrate plus the TS1, TS2 and SJW segment values. The segment values are
        /// narrowed to ushort in the same way as in the raw form.
        /// </summary>
        private ICanBitTiming DeserializeCanBitTiming(XmlNode t) {
            var i = GetAttribute<uint>(t, "BitsPerSecond");
            var s = GetAttribute<uint>(t, "TS1");
            var n = GetAttribute<uint>(t, "TS2");
            var r = GetAttribute<uint>(t, "SJW");

            return new CanBitTimingGeneric(i, (ushort)s, (ushort)n, (ushort)r, false, true, null);
        }

        /// <summary>
        /// Returns null without logging when either BTR0 or BTR1 is absent. When both are present,
        /// each is masked to its low byte, so 0x1C3 becomes 0xC3.
        /// </summary>
        private ICanBitTiming DeserializeLegacyCanBitTiming(XmlNode e, uint canNumber) {
            ICanBitTiming i = null;

            if (e.Attributes["BTR0"] == null)
                return i;

            if (e.Attributes["BTR1"] == null)
                return i;

            var s = (byte) (GetAttribute<uint>(e, "BTR0") & 0xFF);
            var s2 = (byte) (GetAttribute<uint>(e, "BTR1") & 0xFF);
            
            var r = new CanBitrate(s, s2);

            // A conversion that yields a raw timing is discarded, so that case also takes the
            // fallback below, together with a failed conversion.
            if (new CanBitrateConverter().TryConvert(r, out i))
                i = i is ICanBitTimingRaw ? null : i;

            // The fallback keeps loading possible: the predefined CiA 125 kbit timing is used, and
            // the substitution is logged under the CAN number.
            if (i == null) {
                i = PredefinedCanBitTimings.Instance.Cia125KBit;

                logger.Error(string.Format("CAN-{0}: Failed to convert legacy CAN bitrate parameters. {1} is assumed by way of compensation.", canNumber, i));
            }

            return i;
        }

        private FieldBusController DeserializeFlexRayController(XmlNode e, string name, bool enabled, uint number) {
            return new FlexRayController {
                Name = name,
                Enabled = enabled,
                IniFilePath = GetAttribute(e, "IniFile", false),
                Number = number
            };
        }

        /// <summary>
        /// Appends one UserFile to files for each node matched by selector. Feature references are
        /// resolved against a, so a's features must be loaded first.
        /// </summary>
        private void DeserializeDataUserFiles(XmlNode app, StandaloneApplication a, string selector, IList<UserFile> files) {
            foreach (XmlNode xmlElement in app.SelectNodes(selector)) {
                var userFile = new UserFile {
                    LongName = GetAttribute(xmlElement, "LongName", false),
                    FileType = GetAttribute<UserFile.ContentType>(xmlElement, "FileType", false, UserFile.ContentType.None),
                    Path = GetAttribute(xmlElement, "Path", false),
                    OriginalFilename = GetAttribute(xmlElement, "OriginalFilename", true),
                    StartingScript = GetInnerText(xmlElement, "StartingScript", true, false),
                    StartScript = GetInnerText(xmlElement, "StartScript"),
                    StoppingScript = GetInnerText(xmlElement, "StoppingScript", true, false),
                    StopScript = GetInnerText(xmlElement, "StopScript")
                };
                
                // All four script fields come from GetInnerText with line breaks collapsed, and a
                // missing field becomes an empty string. The literal markers $\n$ and $\t$ are
                // turned back into a newline and a tab only after that collapsing, so they survive
                // it. For example, "a\n  b$\n$c" becomes "a b", a newline, then "c".
                userFile.StartingScript = userFile.StartingScript.Replace("$\\n$", "\n").Replace("$\\t$", "\t");
                userFile.StartScript = userFile.StartScript.Replace("$\\n$", "\n").Replace("$\\t$", "\t");
                userFile.StoppingScript = userFile.StoppingScript.Replace("$\\n$", "\n").Replace("$\\t$", "\t");
                userFile.StopScript = userFile.StopScript.Replace("$\\n$", "\n").Replace("$\\t$", "\t");

                // GetSelection here has no required flag, so a user file without a FeatureRefs
                // child goes to RaiseMissingNodeException.
                foreach (XmlNode featureRef in GetSelection(xmlElement, "FeatureRefs").SelectNodes("FeatureRef")) {
                    var name = GetAttribute(featureRef, "Name", false);
                    var feature = a.GetFeature(name);
                    
                    if(feature == null)
                        throw new SerializationException(string.Format("Missing feature '{0}'", name));
                    
                    userFile.ReferencingFeatures.Add(feature);
                }
                
                // Deserialize variables.
				foreach (XmlNode variable in xmlElement.SelectNodes(string.Format("{0}/{1}", "Variables", "Variable"))) {
					DeserializeVariable(variable, userFile);
				}

                files.Add(userFile);
            }
        }

		/// <summary>
		/// MinValue and MaxValue are read with a different flag from DataType, Name and Value. All
		/// five are stored as the strings that were read, with no parsing.
		/// </summary>
		private void DeserializeVariable(XmlNode variable, UserFile userFile) {
			var dataType = GetAttribute(variable, "DataType", false);
			var name = GetAttribute(variable, "Name", false);
			var value = GetAttribute(variable, "Value", false);
			var minValue = GetAttribute(variable, "MinValue", true);
			var maxValue = GetAttribute(variable, "MaxValue", true);

			Variable var = new Variable {
				DataType = dataType,
				Name = name,
				Value = value,
				MinValue = minValue,
				MaxValue = maxValue
			};

			userFile.Variables.Add(var);
		}

        private void DeserializeHooks(XmlNode app, StandaloneApplication a) {
            foreach (XmlNode hook in app.SelectNodes("Hook")) {
                var hook2 = new Hook {
                    Event = GetAttribute<Hook.DownloadEvent>(hook, "Event"),
                    AssemblyPath = GetAttribute(hook, "AssemblyPath", true),
                    SourcePath = GetAttribute(hook, "SourcePath", true),
                    SourceCode = hook.InnerText
                };

                // Reference assemblies are read only when the hook has inline source or a source
                // path. A hook with only an AssemblyPath gets no references, and entries with an
                // empty Assembly are skipped.
                if (!string.IsNullOrEmpty(hook2.SourceCode) || !string.IsNullOrEmpty(hook2.SourcePath)) {
                    var enumerator = GetSelection(hook, "References").SelectNodes("Reference").GetEnumerator();
                    // The enumerator is disposed only if it implements IDisposable. The as cast
                    // yields null otherwise, and using accepts a null resource.
                    using (enumerator as IDisposable) {
                        while (enumerator.MoveNext()) {
                            var safe = GetAttribute((XmlNode) enumerator.Current, "Assembly", false);

                            if (string.IsNullOrEmpty(safe))
                                continue;

                            hook2.References.Add(safe);
                        }
                    }
                }

                a.Hooks.Add(hook2);
            }
        }

        /// <summary>
        /// Each license takes its ID as a Guid and its Flags as a uint. Every FeatureRef must name
        /// a feature already in a, or a SerializationException is thrown.
        /// </summary>
        private void DeserializeLicenses(XmlNode app, StandaloneApplication a) {
            foreach (XmlNode license in app.SelectNodes("License")) {
                var rl = new RuntimeLicense {
                    ID = GetAttribute<Guid>(license, "ID"),
                    Name = GetAttribute(license, "Name", false),
                    Flags = GetAttribute<uint>(license, "Flags")
                };

                foreach (XmlNode featureRef in GetSelection(license, "FeatureRefs").SelectNodes("FeatureRef")) {

                    var name = GetAttribute(featureRef, "Name", false);
                    var feature = a.GetFeature(name);

                    if (feature == null)
                        throw new SerializationException(string.Format("Missing feature '{0}'", name));

                    rl.ReferencingFeatures.Add(feature);
                }

                a.Licenses.Add(rl);
            }
        }

        /// <summary>
        /// Features are added in document order. Duplicate names are not checked here, so
        /// GetFeature decides which one a later reference resolves to.
        /// </summary>
        private void DeserializeFeatures(XmlNode app, StandaloneApplication a) {
            foreach (XmlNode f in app.SelectNodes("Feature")) {
                var feature = new Feature {
                    Name = GetAttribute(f, "Name", false),
                    Enabled = GetAttribute<bool>(f, "Enabled")
                };

                a.Features.Add(feature);
            }
        }

        /// <summary>
        /// When keepLineBreaks is false, carriage returns are removed and newlines and tabs become
        /// spaces. After that the text is trimmed and runs of spaces are collapsed to one, and this
        /// happens even when line breaks are kept. For example, " a\r\n\tb " becomes "a b".
        /// </summary>
        private static string GetInnerText(object node, object selector, bool allowMissing, bool keepLineBreaks) {
            var str = string.Empty;

            var n = ((XmlNode) node).SelectSingleNode((string) selector);

            if (n == null) {
                if (!allowMissing)
                    RaiseMissingNodeException(((XmlNode)node).Name, (string)selector);

                return str;
            }

            str = n.InnerText;

            if (!keepLineBreaks) {
                str = str.Replace("\r", "");
                str = str.Replace("\n", " ");
                str = str.Replace("\t", " ");
            }

            str = str.Trim();

            // Replace works in a single pass, so a run of four spaces only shrinks to two. The
            // loop repeats until no double space remains.
            while (str.IndexOf("  ") != -1)
                str = str.Replace("  ", " ");

            return str;
        }
        
        private static string GetInnerText(object node, object selector) {
            return GetInnerText(node, selector, false, false);
        }

        /// <summary>
        /// With required false, a missing node returns null with no exception, and the caller must
        /// handle that null.
        /// </summary>
        private static XmlNode GetSelection(object node, object selector, bool required) {
            var res = ((XmlNode)node).SelectSingleNode((string)selector);

            if (required && res == null)
                RaiseMissingNodeException(((XmlNode)node).Name, (string)selector);

            return res;
        }

        /// <summary>
        /// Behaves like the required form: a missing node is always passed to
        /// RaiseMissingNodeException.
        /// </summary>
        private static XmlNode GetSelection(object node, object selector) {
            var res = ((XmlNode)node).SelectSingleNode((string)selector);

            if (res == null)
                RaiseMissingNodeException(((XmlNode)node).Name, (string)selector);

            return res;
        }
    }
}
