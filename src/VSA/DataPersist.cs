/*
 * Generates C# source files that describe measurement state, working from a dictionary of
 * parameter objects. SaveTo copies the dictionary and moves trace-indexed keys and each known name
 * prefix into their own dictionaries. It then writes one file per group: using directives, a
 * namespace, a class whose constructor builds and configures each parameter, a SCPI setup method,
 * enum definitions and a class of key string constants. All output goes through WriteLine to the
 * shared _file, indented by _indent. OpenClassFile must run before any Save method, because it
 * creates the writer and resets the per-file _enums list.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using BriroDor.Serialize;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.VSA
{
	/// <summary>
	///    Generate C# code.
	///    
	///    This class only works on a Windows machine for generating
	/// c# data classes in the VSA program.
	/// </summary>
	public class DataPersist : VsaMeasInterfaceBase
	{

		/// <summary>
		/// Sorts keys with String.CompareOrdinal, so the order follows character codes and not the
		/// current culture. As a result uppercase sorts before lowercase, and "Trace10" sorts
		/// before "Trace2". Each object is cast to string, so a non-string key throws
		/// InvalidCastException.
		/// </summary>
		protected class StrCompare : IComparer
		{
			public StrCompare()
			{
			}

			public int Compare(object x, object y)
			{
		    	return String.CompareOrdinal((string) x, (string) y);
			}
		}

        /// <summary>
        /// Matches a key containing Trace, one or more digits, a dot and a name, and captures the
        /// name. For "Trace3.YUnit" the capture is "YUnit". The pattern has no anchor, so the match
        /// may start anywhere in the key.
        /// </summary>
        private static readonly string TracePattern = @"Trace[0-9]+\.(.+)";
        /// <summary>
        /// The base name goes in {0} and the trace number in {1}, so Key("YUnit", 2) gives
        /// "Trace2.YUnit". The same text is copied into the generated KeyTrc method, so the
        /// generated code rebuilds the same keys at run time.
        /// </summary>
        private static readonly string TraceFormat = @"Trace{1}.{0}";
        /// <summary>
        /// Used for the group of keys left after trace and prefix extraction: the proxy string
        /// class name and the class and file suffix.
        /// </summary>
        private static readonly string StringClass = "NameStringMeas";
        private static readonly string MeasStateFactory = "MeasStateFactory";
        /// <summary>
        /// Same pair of names for the trace group written by SaveTraceClassTo.
        /// </summary>
        private static readonly string StringClassTrace = "NameStringTrace";
        private static readonly string TraceStateFactory = "TraceStateFactory";
        /// <summary>
        /// Written into a string.Format call in the generated trace constructor, where {0} becomes
        /// that instance's _inx.
        /// </summary>
        private static readonly string TraceScpiPrefix = @":VSA:TRAC{0}";
        /// <summary>
        /// With prefix "DemodLTE" these formats give the proxy class "NameStringDemodLTE" and the
        /// state class "DemodLTEStateFactory".
        /// </summary>
        private static readonly string StringClassFormat = "NameString{0}";
        private static readonly string StateFactoryClassFormat = "{0}StateFactory";

		// Applicable StateFactories in this library: Demod1xEVStateFactory,Demod3GPPStateFactory,DemodC2kStateFactory,DemodDSSSStateFactory,DemodOFDMStateFactory,DemodOfdmaStateFactory,
		// DemodTDSStateFactory,DemodWMANStateFactory,DemodMbofdmStateFactory,DemodHPDStateFactory,DemodSAMStateFactory,DemodTEDSStateFactory,DemodIDENStateFactory,DemodLTEStateFactory,
		// AnDemodStateFactory,DemodStateFactory.
        private static readonly string[] StateFactoryPrefixes =
            {
				"Demod1xEV", "Demod3GPP", "DemodC2k", "DemodDSSS", "DemodOfdma", "DemodOFDM", "DemodTDS", "DemodWMAN", "DemodMbofdm",
				"DemodHPD", "DemodSAM", "DemodTEDS", "DemodIDEN", "DemodLTE", "AnDemod", "Demod"
            };

        /// <summary>
        /// Name of the proxy string class that the generated Key assignments refer to. It is set by
        /// SaveClassTo and SaveTraceClassTo before any parameter is written.
        /// </summary>
        private string _stringClass;
        /// <summary>
        /// Writer for the file currently open. WriteLine fails while this is null, so OpenClassFile
        /// must come first.
        /// </summary>
        private StreamWriter _file;
        /// <summary>
        /// Current nesting depth of the generated code. Every increment around a block is paired
        /// with a decrement after it, so depth returns to one after each class and to zero on
        /// close.
        /// </summary>
        private int	_indent;
        /// <summary>
        /// Non-null only while the trace class is being written. StringClassName checks it to
        /// decide whether keys are wrapped in KeyTrc.
        /// </summary>
        private string _formatKey;
        /// <summary>
        /// Enum type names referenced by integer parameters in the current file, without
        /// duplicates. SaveEnums reads it, and OpenClassFile resets it.
        /// </summary>
        private ArrayList _enums;

        /// <summary>
        /// Indentation starts at zero, and OpenClassFile raises it to one for the namespace body.
        /// </summary>
        public DataPersist(VsaMeasurementBase oMeas)
            : base(oMeas.ScpiName)
        {
            _indent = 0;
        }

        /// <summary>
        /// Builds four spaces per level by counting _indent down to zero. _indent 2 gives eight
        /// spaces, and zero or a negative value gives an empty string.
        /// </summary>
        private string Prefix
        {
            get
            {
                string str = "";
                for (int i = _indent; 0 <= --i; ) {
                    str += "    ";
                }
                return str;
            }
        }

        /// <summary>
        /// With no arguments the text is written as given. That lets lines such as "{" or "}"
        /// bypass String.Format, which would throw on a lone brace. When arguments are passed,
        /// literal braces must be doubled, as in the get and set lines of SavePublic.
        /// </summary>
        private void WriteLine(string format, params object[] args)
        {
            string str = (args.Length == 0) ? format : String.Format(format, args);
            _file.WriteLine("{0}{1}", Prefix, str);
        }

        /// <summary>
        /// Indexed by digit value in PropertyName, so '3' maps to "Three".
        /// </summary>
        private static readonly string[] DigitNames =
            {
                "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine"
            };
        
        /// <summary>
        /// Returns null, not an empty array, when there are no keys, and every caller here checks
        /// for that. The sorted array is a separate snapshot, so callers may add or remove
        /// dictionary keys while looping over it.
        /// </summary>
        public static string[] StrKeys(IDataDictionary oDict)
        {
            ICollection ic = oDict.Keys;
            if (ic == null || ic.Count < 1) return null;
            string[] strs = new string[ic.Count];
            int j = 0;
            IEnumerator en = ic.GetEnumerator();
            while (en.MoveNext()) {
                strs[j++] = (string) en.Current;
            }
            Array.Sort(strs, new StrCompare());
            return strs;
        }

        /// <summary>
        /// Same collection and sort as StrKeys but returned as a StringCollection; it also gives
        /// null for an empty dictionary.
        /// </summary>
        public static StringCollection StrColKeys(IDataDictionary oDict)
        {
            ICollection ic = oDict.Keys;
            if (ic == null || ic.Count < 1) return null;
            string[] strs = new string[ic.Count];
            int j = 0;
            IEnumerator en = ic.GetEnumerator();
            while (en.MoveNext()) {
                strs[j++] = (string) en.Current;
            }
            Array.Sort(strs, new StrCompare());
            StringCollection sc = new StringCollection();
            sc.AddRange(strs);
            return sc;
        }

        /// <summary>
        /// Cuts the first prefix.Length characters from every key without checking the text, so it
        /// relies on the keys having been selected by ExtractPrefixDictionary with the same prefix.
        /// With prefix "DemodLTE", the key "DemodLTEFoo" becomes "Foo" and keeps its value. An
        /// empty prefix returns at once, which leaves the MeasStateFactory keys unchanged.
        /// </summary>
        private void RemovePrefixFromKeys(IDataDictionary oDict, string prefix)
        {
            if (prefix == null || prefix.Length == 0) return;
            // Keys are taken as a snapshot before the loop, because the loop removes and adds
            // entries in the same dictionary.
            string[] keys = StrKeys(oDict);
            if (keys == null || keys.Length < 1) return;
            for (int i = 0; i < keys.Length; ++i) {
                string oldKey = keys[i];
                string newKey = oldKey.Substring(prefix.Length);
                object value = oDict[oldKey];
                oDict.Remove(oldKey);
                oDict.Add(newKey, value);
            }
        }

        /// <summary>
        /// Key names that DoubleParmName maps to IFrequencyParameter. TimeNames map to
        /// ITimeParameter and AmplNames to IAmplitudeParameter, and these three lists are checked
        /// in that order.
        /// </summary>
        private static readonly string[] FrequencyNames = { "AcpBw", "AcpOffset", "AcpRefBw", "ExtBW", "ExtCenterFreq", "ExtIF",
                                                            "InpDigCenter", "InputSpan", "InpDigSampleRate",
                                                            "InputCenter", "InputCenterStep", "ResBW", "SourceFreq", "SourceFreqOffset", "SourceFreqStep" };
        private static readonly string[] TimeNames = { "GateDelay", "GateLength", "RecTrigDelay", "RecTrigHoldoff", "TimeMainLength",
                                                       "TriggerDelay", "TriggerHoldoff", "TriggerPeriodicPeriod", "TriggerPeriodicSyncOffset", "UserDelay" };
        private static readonly string[] AmplNames = { "IFRange", "InpDigDataScale", "InputMixerLevel", "InputRange",
                                                       "RecTrigLevel", "RecTrigMagLevel", "SourceAmplitude",
                                                       "TriggerExtLevel", "TriggerLevel", "TriggerMagLevel", "UserDcOffset", "UserGain" };

        /// <summary>
        /// Callers pass an uppercased key that already starts with prefix. The result is true when
        /// nothing is left after the prefix or after an optional TRACE or IDX tag, or when a digit
        /// follows. For "INPUTCENTERSTEP" with prefix "InputCenter" the remainder "STEP" gives
        /// false, so that key is matched only by "InputCenterStep". "RESBW2" gives true.
        /// </summary>
        private bool IsIndexName(string key, string prefix)
        {
            key = key.Substring(prefix.Length).ToUpper();
            if (key.StartsWith("TRACE")) key = key.Substring(5);
            else if (key.StartsWith("IDX")) key = key.Substring(3);
            if (key == "") return true;
            if (Char.IsDigit(key[0])) return true;
            return false;
        }

        /// <summary>
        /// Picks the generated interface for a double parameter from its cleaned, uppercased name,
        /// ignoring one leading underscore. "_ResBW" becomes "RESBW" and returns
        /// IFrequencyParameter, and "GateDelay1" returns ITimeParameter. Any name not listed
        /// returns IDoubleParameter.
        /// </summary>
        private string DoubleParmName(string key)
        {
            key = CleanName(key).ToUpper();
            if (key.StartsWith("_")) key = key.Substring(1);
            for (int i = 0; i < FrequencyNames.Length; ++i) {
                if (key.StartsWith(FrequencyNames[i].ToUpper()) && IsIndexName(key, FrequencyNames[i])) {
                    return "IFrequencyParameter";
                }
            }
            for (int i = 0; i < TimeNames.Length; ++i) {
                if (key.StartsWith(TimeNames[i].ToUpper()) && IsIndexName(key, TimeNames[i])) {
                    return "ITimeParameter";
                }
            }
            for (int i = 0; i < AmplNames.Length; ++i) {
                if (key.StartsWith(AmplNames[i].ToUpper()) && IsIndexName(key, AmplNames[i])) {
                    return "IAmplitudeParameter";
                }
            }
            return "IDoubleParameter";
        }

        /// <summary>
        /// Matches the cleaned, uppercased name against every other entry of EnumNames. On a match
        /// it returns IEnumParameter, puts the paired enum type in enumName and records it in
        /// _enums. "_YUnit" gives "YUNIT" and then YUnitType. Because of that side effect it needs
        /// OpenClassFile to have created _enums.
        /// </summary>
        private string IntParmName(string key, out string enumName)
        {
            enumName = "";
            key = CleanName(key).ToUpper();
            if (key.StartsWith("_")) key = key.Substring(1);
            for (int i = 0; i < EnumNames.Length; i += 2) {
                if (key.StartsWith(EnumNames[i].ToUpper()) && IsIndexName(key, EnumNames[i])) {
                    enumName = EnumNames[i + 1];
                    if (!_enums.Contains(enumName)) _enums.Add(enumName);
                    return "IEnumParameter";
                }
            }
            return "IIntParameter";
        }
        /// <summary>
        /// Drops the enum name but still records it in _enums, so SaveEnums also emits enums found
        /// through NameParameter.
        /// </summary>
        private string IntParmName(string key)
        {
            string enumName;
            return IntParmName(key, out enumName);
        }

        /// <summary>
        /// Pairs of the SCPI token and the enum member name. SaveEnums writes each pair as
        /// [ScpiName("SINGle")] Single.
        /// </summary>
        private static readonly string[] DisplayLayoutTypeNames =
            {
                "SINGle", "Single",
                "STACK2", "Stack2",
                "STACK4", "Stack4",
                "GRID2X2", "Grid2x2",
                "STACK3", "Stack3",
                "STACK6", "Stack6",
                "GRID2X3", "Grid2x3",
                "GRID3X2", "Grid3x2" 
            };
        private static readonly string[] ConfigDemodTypeNames =
            {
                "NONE", "None",
                "ANALog", "Analog",
                "DIGital", "Digital",
                "THREEGPP", "ThreeGpp",
                "C2K", "Cdma2000",
                "OFDM", "OFDM",
                "DSSS", "DSSS",
                "ONEXEVdo", "OnexEVDO",
                "TDSCdma", "TDSCDMA",
                "WMAN", "WMAN",
                "SAM", "SAM",
                "OFDMA", "OFDMA",
                "TEDS", "TEDS",
                "OFDM11N", "OFDM11n",
                "MBOFDM", "MBOFDM",
                "IDEN", "IDEN"
            };
        private static readonly string[] AverageStyleTypeNames =
            {
                "OFF", "Off",
                "RMS", "Rms",
                "REXP", "RmsExp",
                "TIME", "Time",
                "TEXP", "TimeExp",
                "PEAK", "PeakHold",
                "MIN", "MinPeakHold"
             };
        private static readonly string[] YCoordinateTypeNames =
            {
                "LOG", "LogMag",
                "LIN", "LinMag",
                "REAL", "Real",
                "IMAG", "Imag",
                "PHASe", "WrapPhase",
                "UNWRap", "UnwrapPhase",
                "IQ", "IQ",
                "CONST", "Const",
                "EYEQ", "EyeQ",
                "EYEI", "EyeI",
                "TRELlis", "Trellis",
                "DELay", "GroupDelay",
                "LOGLin", "LogMagLin"
            };
        private static readonly string[] YUnitTypeNames =
            {
                "AUTO", "Auto",
                "PEAK", "Peak",
                "RMS", "Rms",
                "POWer", "Power",
                "MRMS", "MilliRms"
             };
        /// <summary>
        /// Pairs of the parameter name prefix and the enum type that IntParmName assigns to it.
        /// </summary>
        private static readonly string[] EnumNames =
            {
                "DisplayLayout", "DisplayLayoutType",
                "ConfigDemod", "ConfigDemodType",
                "AverageType", "AverageStyle",
                "YCoordinate", "YCoordinateType",
                "YUnit", "YUnitType"
             };
        /// <summary>
        /// Parallel arrays: the member list for EnumTypeNames[j] is EnumTypeValues[j], so both must
        /// keep the same order and length.
        /// </summary>
        private static readonly string[] EnumTypeNames = { "DisplayLayoutType", "ConfigDemodType", "AverageStyle", "YCoordinateType", "YUnitType" };
        private static readonly string[][] EnumTypeValues = { DisplayLayoutTypeNames, ConfigDemodTypeNames, AverageStyleTypeNames, YCoordinateTypeNames, YUnitTypeNames };

        /// <summary>
        /// Turns a dictionary key into identifier text. ".InCh" is removed before the other dots,
        /// so "Foo.InCh(2)" becomes "Foo_2_", and "Trace1.Y Unit" becomes "Trace1YUnit".
        /// </summary>
        private string CleanName(string key)
        {
            key = key.Replace(".InCh", "");
            key = key.Replace(".", "");
            key = key.Replace("(", "_");
            key = key.Replace(")", "_");
            key = key.Replace(" ", "");
            return key;
        }
        /// <summary>
        /// Drops one leading underscore and spells out one leading digit. "_3GPPMode" becomes
        /// "3GPPMode" and then "ThreeGPPMode". The length checks leave a one-character name such as
        /// "_" or "7" unchanged.
        /// </summary>
        private string PropertyName(string key)
        {
            string name = CleanName(key);
            if (name.Length > 1 && name[0] == '_') name = name.Substring(1);
            if (name.Length > 1 && Char.IsDigit(name[0])) name = DigitNames[name[0] - '0'] + name.Substring(1);
            return name;
        }

        private string StringName(string key)
        {
            return PropertyName(key);
        }
        /// <summary>
        /// Builds the expression assigned to a generated Key. In the trace class, with _stringClass
        /// "NameStringTrace" and key "YUnit", it gives KeyTrc(NameStringTrace.YUnit); otherwise it
        /// gives NameStringTrace.YUnit.
        /// </summary>
        private string StringClassName(string key)
        {
            if (_formatKey != null) return "KeyTrc(" + _stringClass + "." + StringName(key) + ")";
            else return _stringClass + "." + StringName(key);
        }
        /// <summary>
        /// Field name of a generated parameter: the property name with an underscore in front, for
        /// example "_ResBW".
        /// </summary>
        private string PrivateName(string key)
        {
            return "_" + PropertyName(key);
        }
        private string Indent(string prefix)
        {
            return prefix + "    ";
        }

        /// <summary>
        /// Written after each DefaultValue assignment, so every parameter with an emitted default
        /// also gets the ModePresetRecall save/recall type.
        /// </summary>
        private void SaveParameterCommon(string name)
        {
            WriteLine("{0}.SaveRecallType = (int)SaveRecallType.ModePresetRecall;", name);
        }

        /// <summary>
        /// Writes the settings of one array element. When parmRef is null it writes the loop-body
        /// template: the Key from the index expression, a commented FormatString, finite bounds,
        /// the default and the accuracy. When parmRef is given it writes only the values that
        /// differ from the reference.
        /// </summary>
        private void SaveDoubleParameterInx(string nameInx, string inx, IDoubleParameter parm, IDoubleParameter parmRef)
        {
            if (parmRef == null) {
                WriteLine("{0}.Key = {1}.ToString();", nameInx, inx);
                WriteLine("// {0}.FormatString = @\"{1}\";", nameInx, "{0:G}");
            }
            // When there is no reference, infinite bounds are left out. When there is one, any
            // differing bound is written, infinite ones included, through NameDouble.
            if ((parmRef == null && !double.IsNegativeInfinity(parm.MinValue)) ||
                (parmRef != null && parm.MinValue != parmRef.MinValue)) {
                WriteLine("{0}.MinValue = {1};", nameInx, NameDouble(parm.MinValue));
            }
            if ((parmRef == null && !double.IsPositiveInfinity(parm.MaxValue)) ||
                (parmRef != null && parm.MaxValue != parmRef.MaxValue)) {
                WriteLine("{0}.MaxValue = {1};", nameInx, NameDouble(parm.MaxValue));
            }
            if (parmRef == null || parm.Value != parmRef.Value) {
                WriteLine("{0}.DefaultValue = {1};", nameInx, parm.Value);
				WriteLine("{0}.Value = {0}.DefaultValue;", nameInx);
                SaveParameterCommon(nameInx);
            }
            // True only when the reference has a RelativeAccuracy. The element's accuracy is then
            // written only if its significant digits differ. Without such a reference, any
            // RelativeAccuracy on the element is written.
            bool parmRef_Won = (parmRef != null) &&
                         parmRef.Accuracy != null &&
                         parmRef.Accuracy.GetType() == typeof(RelativeAccuracy);
            if (parm.Accuracy != null &&
                parm.Accuracy.GetType() == typeof(RelativeAccuracy))
            {
                if (!parmRef_Won ||
                     ((RelativeAccuracy)parm.Accuracy).SignificantDigits != ((RelativeAccuracy)parmRef.Accuracy).SignificantDigits)
                {
					WriteLine("{0}.Accuracy = AccuracyFactory.Relative({1});", nameInx, ((RelativeAccuracy)parm.Accuracy).SignificantDigits);
                }
            }
        }

        /// <summary>
        /// Emits a double array using the last element as the template for all elements, and then
        /// per-index overrides. With Size 3 it writes a loop that applies element 2's settings,
        /// then compares elements 0, 1 and 2 with element 2, so index 2 adds nothing.
        /// </summary>
        private void SaveDoubleParameterArrayTo(string key, IDoubleParameterArray parm)
        {
            string name = PrivateName(key);
            string property = PropertyName(key);
            int iMax = parm.Size - 1;
            WriteLine(@"//");
            WriteLine(@"// {0}", name);
            WriteLine(@"//");
            // The array type comes from DoubleParmName plus "Array", so "ResBW" gives
            // IFrequencyParameterArray.
            WriteLine(@"{0} = new {1}Array();", name, DoubleParmName(key));
            WriteLine(@"{0}.Size = {1};", name, parm.Size);
            WriteLine(@"{0}.Key = {1};", name, StringClassName(key));
            // The array-level bounds and default are also taken from the last element.
            if (!double.IsNegativeInfinity(parm[iMax].MinValue)) {
                WriteLine(@"{0}.MinValue = {1};", name, NameDouble(parm[iMax].MinValue));
            }
            if (!double.IsPositiveInfinity(parm[iMax].MaxValue)) {
                WriteLine(@"{0}.MaxValue = {1};", name, NameDouble(parm[iMax].MaxValue));
            }
            WriteLine(@"{0}.DefaultValue = {1};", name, parm[iMax].Value);
            SaveParameterCommon(name);
            WriteLine(@"for (int i = 0; i < {0}.Size; ++i)", name);
            WriteLine(@"{");
            // The loop body is indented one level and written with the symbolic index "i", so the
            // generated Key is i.ToString().
            _indent++;
            SaveDoubleParameterInx(name + "[i]", "i", parm[iMax], null);
            _indent--;
            WriteLine(@"}");
            for (int j = 0; j < parm.Size; ++j) {
                string nameInx = string.Format(@"{0}[{1}]", name, j);
                SaveDoubleParameterInx(nameInx, j.ToString(), parm[j], parm[iMax]);
            }
            WriteLine(@"");
        }

        /// <summary>
        /// Same template-and-override scheme as for doubles. However, when there is no reference,
        /// both bounds are always written, even at int.MinValue or int.MaxValue, and no accuracy is
        /// involved.
        /// </summary>
        private void SaveIntParameterInx(string nameInx, string inx, IIntParameter parm, IIntParameter parmRef)
        {
            if (parmRef == null) {
                WriteLine("{0}.Key = {1}.ToString();", nameInx, inx);
            }
            if (parmRef == null || parm.MinValue != parmRef.MinValue) {
                WriteLine("{0}.MinValue = {1};", nameInx, NameInt(parm.MinValue));
            }
            if (parmRef == null || parm.MaxValue != parmRef.MaxValue) {
                WriteLine("{0}.MaxValue = {1};", nameInx, NameInt(parm.MaxValue));
            }
            if (parmRef == null || parm.Value != parmRef.Value) {
                WriteLine("{0}.DefaultValue = {1};", nameInx, parm.Value);
                WriteLine("{0}.Value = {0}.DefaultValue;", nameInx);
                SaveParameterCommon(nameInx);
            }
        }
        /// <summary>
        /// Writes an int array as IntParameterArray, with array-level bounds taken from the last
        /// element, followed by the loop template and per-index overrides.
        /// </summary>
        private void SaveIntParameterArrayTo(string key, IIntParameterArray parm)
        {
            string name = PrivateName(key);
            string property = PropertyName(key);
            int iMax = parm.Size - 1;
            WriteLine(@"//");
            WriteLine(@"// {0}", name);
            WriteLine(@"//");
            WriteLine(@"{0} = new IntParameterArray();", name);
            WriteLine(@"{0}.Size = {1};", name, parm.Size);
            WriteLine(@"{0}.Key = {1};", name, StringClassName(key));
            // The generated array uses the MinimumValue and MaximumValue property names, unlike
            // the element-level MinValue and MaxValue.
            WriteLine(@"{0}.MinimumValue = {1};", name, NameInt(parm[iMax].MinValue));
            WriteLine(@"{0}.MaximumValue = {1};", name, NameInt(parm[iMax].MaxValue));
            WriteLine(@"{0}.DefaultValue = {1};", name, parm[iMax].Value);
            SaveParameterCommon(name);
            WriteLine(@"for (int i = 0; i < {0}.Size; ++i)", name);
            WriteLine(@"{");
            _indent++;
            SaveIntParameterInx(name + "[i]", "i", parm[iMax], null);
            _indent--;
            WriteLine(@"}");
            for (int j = 0; j < parm.Size; ++j) {
                string nameInx = string.Format(@"{0}[{1}]", name, j);
                SaveIntParameterInx(nameInx, j.ToString(), parm[j], parm[iMax]);
            }
            WriteLine(@"");
        }

        /// <summary>
        /// A Boolean element has only a key and a default, and the default is written only when
        /// there is no reference or the value differs from it.
        /// </summary>
        private void SaveBooleanParameterInx(string nameInx, string inx, IBooleanParameter parm, IBooleanParameter parmRef)
        {
            if (parmRef == null) {
                WriteLine("{0}.Key = {1}.ToString();", nameInx, inx);
            }
            if (parmRef == null || parm.Value != parmRef.Value) {
                WriteLine("{0}.DefaultValue = {1};", nameInx, StrBool(parm.Value));
                WriteLine("{0}.Value = {0}.DefaultValue;", nameInx);
                SaveParameterCommon(nameInx);
            }
        }
        /// <summary>
        /// Writes lowercase C# literals, because bool.ToString gives "True" and "False".
        /// </summary>
        private string StrBool(bool value)
        {
            return value ? "true" : "false";
        }
        /// <summary>
        /// Boolean arrays use the same last-element template and per-index overrides as the other
        /// array writers.
        /// </summary>
        private void SaveBooleanParameterArrayTo(string key, IBooleanParameterArray parm)
        {
            string name = PrivateName(key);
            string property = PropertyName(key);
            int iMax = parm.Size - 1;
            WriteLine(@"//");
            WriteLine(@"// {0}", name);
            WriteLine(@"//");
            WriteLine(@"{0} = new BooleanParameterArray();", name);
            WriteLine(@"{0}.Size = {1};", name, parm.Size);
            WriteLine(@"{0}.Key = {1};", name, StringClassName(key));
            WriteLine(@"{0}.DefaultValue = {1};", name, StrBool(parm[iMax].Value));
            SaveParameterCommon(name);
            WriteLine(@"for (int i = 0; i < {0}.Size; ++i)", name);
            WriteLine(@"{");
            _indent++;
            SaveBooleanParameterInx(name + "[i]", "i", parm[iMax], null);
            _indent--;
            WriteLine(@"}");
            for (int j = 0; j < parm.Size; ++j) {
                string nameInx = string.Format(@"{0}[{1}]", name, j);
                SaveBooleanParameterInx(nameInx, j.ToString(), parm[j], parm[iMax]);
            }
            WriteLine(@"");
        }

        /// <summary>
        /// With no reference it writes the declaration, key and commented format string, then the
        /// default. With a reference it writes only a differing default, inside if (_inx == iKey)
        /// when iKey is zero or more.
        /// </summary>
        private void SaveStringParameterTo(string key, IStringParameter parm, IStringParameter parmRef, int iKey)
        {
            string name = PrivateName(key);
            string property = PropertyName(key);
            if (parmRef == null) {
                WriteLine(@"//");
                WriteLine(@"// {0}", name);
                WriteLine(@"//");
                WriteLine(@"{0} = new StringParameter();", name);
                WriteLine(@"{0}.Key = {1};", name, StringClassName(key));
                WriteLine("// {0}.FormatString = @\"{1}\";", name, "{0}");
            }
            // A missing parameter counts as an empty string. A trace whose value is null therefore
            // gets an empty default whenever the reference string is not empty.
            string str = (parm != null) ? parm.Value : "";
            if (parmRef == null || str != parmRef.Value) {
                if (iKey >= 0) {
                    WriteLine(@"if (_inx == {0})", iKey);
                    WriteLine(@"{");
                    _indent++;
                }
                // The value is placed in a verbatim string literal, so backslashes are kept as
                // they are.
                WriteLine("{0}.DefaultValue = @\"{1}\";", name, str);
                SaveParameterCommon(name);
				WriteLine("{0}.Value = {0}.DefaultValue;", name);
                if (iKey >= 0) {
                    _indent--;
                    WriteLine(@"}");
                }
                WriteLine(@"");
            }
        }

        /// <summary>
        /// Gives symbolic names for infinities and for the double and float extremes, so these
        /// values appear in the generated source as names. float.MinValue is compared after
        /// widening to double. Other values use ToString, so 1e6 is written as "1000000".
        /// </summary>
        private string NameDouble(double value)
        {
            if (double.IsNegativeInfinity(value)) return "double.NegativeInfinity";
            if (double.IsPositiveInfinity(value)) return "double.PositiveInfinity";
            if (value == double.MinValue) return "double.MinValue";
            if (value == double.MaxValue) return "double.MaxValue";
            if (value == float.MinValue) return "float.MinValue";
            if (value == float.MaxValue) return "float.MaxValue";
            return value.ToString();
        }
        /// <summary>
        /// Declares and sets up a double parameter, or, with a reference, writes only a differing
        /// default or accuracy, each inside its own if (_inx == iKey) block. A null parm writes
        /// nothing, which covers traces that lack the key.
        /// </summary>
        private void SaveDoubleParameterTo(string key, IDoubleParameter parm, IDoubleParameter parmRef, int iKey)
        {
            if (parm == null) return;
            string name = PrivateName(key);
            string property = PropertyName(key);
            if (parmRef == null) {
                WriteLine(@"//");
                WriteLine(@"// {0}", name);
                WriteLine(@"//");
                // DoubleParmName receives the field name with its underscore and strips one
                // leading underscore itself, so "_ResBW" still maps to IFrequencyParameter.
                WriteLine(@"{0} = new {1}();", name, DoubleParmName(name));
                WriteLine(@"{0}.Key = {1};", name, StringClassName(key));
                WriteLine("// {0}.FormatString = @\"{1}\";", name, "{0:G}");
                if (!double.IsNegativeInfinity(parm.MinValue)) {
                    WriteLine(@"{0}.MinValue = {1};", name, NameDouble(parm.MinValue));
                }
                if (!double.IsPositiveInfinity(parm.MaxValue)) {
                    WriteLine(@"{0}.MaxValue = {1};", name, NameDouble(parm.MaxValue));
                }
            }
            // Records whether anything was emitted, so that the blank separator line appears only
            // after real output.
            bool useAttribute = false;
            if (parmRef == null || parm.Value != parmRef.Value) {
                if (iKey >= 0) {
                    WriteLine(@"if (_inx == {0})", iKey);
                    WriteLine(@"{");
                    _indent++;
                }
                WriteLine(@"{0}.DefaultValue = {1};", name, parm.Value);
				WriteLine("{0}.Value = {0}.DefaultValue;", name);
                SaveParameterCommon(name);
                if (iKey >= 0) {
                    _indent--;
                    WriteLine(@"}");
                }
                useAttribute = true;
            }
            bool parmRef_Won = (parmRef != null) &&
                         parmRef.Accuracy != null &&
                         parmRef.Accuracy.GetType() == typeof(RelativeAccuracy);
            if (parm.Accuracy != null &&
                parm.Accuracy.GetType() == typeof(RelativeAccuracy))
            {
                if (!parmRef_Won ||
                     ((RelativeAccuracy)parm.Accuracy).SignificantDigits != ((RelativeAccuracy)parmRef.Accuracy).SignificantDigits)
                {
                    if (iKey >= 0) {
                        WriteLine(@"if (_inx == {0})", iKey);
                        WriteLine(@"{");
                        _indent++;
                    }
                    WriteLine(@"{0}.Accuracy = AccuracyFactory.Relative({1});", name, ((RelativeAccuracy)parm.Accuracy).SignificantDigits);
                    if (iKey >= 0) {
                        _indent--;
                        WriteLine(@"}");
                    }
                    useAttribute = true;
                }
            }
            if (useAttribute) {
                WriteLine(@"");
            }
        }

        /// <summary>
        /// Symbolic names for the int and short extremes. Any other value is written with ToString,
        /// for example 32767 as "short.MaxValue" and 5 as "5".
        /// </summary>
        private string NameInt(int value)
        {
            if (value == int.MinValue) return "int.MinValue";
            if (value == int.MaxValue) return "int.MaxValue";
            if (value == short.MinValue) return "short.MinValue";
            if (value == short.MaxValue) return "short.MaxValue";
            return value.ToString();
        }
        /// <summary>
        /// Integer parameter writer. When the name matches EnumNames, the parameter is generated as
        /// IEnumParameter built from typeof of the enum; bounds are skipped and the default is cast
        /// to the enum type.
        /// </summary>
        private void SaveIntParameterTo(string key, IIntParameter parm, IIntParameter parmRef, int iKey)
        {
            if (parm == null) return;
            string name = PrivateName(key);
            string property = PropertyName(key);
            string enumName = "";
            // The enum lookup uses the underscore-prefixed field name, and IntParmName strips that
            // underscore before matching.
            string namePar = IntParmName(name, out enumName);
            if (parmRef == null) {
                WriteLine(@"//");
                WriteLine(@"// {0}", name);
                WriteLine(@"//");
                if (enumName == "") {
                    WriteLine(@"{0} = new {1}();", name, namePar);
                } else {
                    WriteLine(@"{0} = new {1}(typeof({2}), true);", name, namePar, enumName);
                }
                WriteLine(@"{0}.Key = {1};", name, StringClassName(key));
                if (enumName == "") {
                    WriteLine(@"{0}.MinValue = {1};", name, NameInt(parm.MinValue));
                    WriteLine(@"{0}.MaxValue = {1};", name, NameInt(parm.MaxValue));
                }
            }
            if (parmRef == null || parm.Value != parmRef.Value) {
                if (iKey >= 0) {
                    WriteLine(@"if (_inx == {0})", iKey);
                    WriteLine(@"{");
                    _indent++;
                }
                if (enumName == "") {
                    WriteLine(@"{0}.DefaultValue = {1};", name, parm.Value);
                } else {
                    // Emits a cast of the raw integer, for example (YUnitType)2, so the default
                    // names enum member 2 of the generated enum.
                    WriteLine(@"{0}.DefaultValue = ({1}){2};", name, enumName, parm.Value);
                }
                WriteLine(@"{0}.Value = {0}.DefaultValue;", name);
                SaveParameterCommon(name);
                if (iKey >= 0) {
                    _indent--;
                    WriteLine(@"}");
                }
                WriteLine(@"");
            }
        }

        /// <summary>
        /// Boolean writer that follows the same pattern as the others: the declaration and key only
        /// when there is no reference, and the default when there is no reference or the value
        /// differs.
        /// </summary>
        private void SaveBooleanParameterTo(string key, IBooleanParameter parm, IBooleanParameter parmRef, int iKey)
        {
            if (parm == null) return;
            string name = PrivateName(key);
            string property = PropertyName(key);
            if (parmRef == null) {
                WriteLine(@"//");
                WriteLine(@"// {0}", name);
                WriteLine(@"//");
                WriteLine(@"{0} = new BooleanParameter();", name);
                WriteLine(@"{0}.Key = {1};", name, StringClassName(key));
            }
            if (parmRef == null || parm.Value != parmRef.Value) {
                if (iKey >= 0) {
                    WriteLine(@"if (_inx == {0})", iKey);
                    WriteLine(@"{");
                    _indent++;
                }
                WriteLine(@"{0}.DefaultValue = {1};", name, StrBool(parm.Value));
                WriteLine(@"{0}.Value = {0}.DefaultValue;", name);
                SaveParameterCommon(name);
                if (iKey >= 0) {
                    _indent--;
                    WriteLine(@"}");
                }
                WriteLine(@"");
            }
        }

        /// <summary>
        /// Writes a full definition with no reference and no trace guard (iKey -1).
        /// </summary>
        private void SaveKeyTo(string key, object value)
        {
            SaveKeyTo(key, value, null, -1);
        }
        /// <summary>
        /// Dispatches on the runtime type of value, or of valueRef when value is null, so at least
        /// one of them must be non-null. Array parameters are written only when there is no
        /// reference, so per-trace differences in arrays are never emitted. Interface checks run in
        /// the order shown and the first one that matches wins.
        /// </summary>
        private void SaveKeyTo(string key, object value, object valueRef, int iKey)
        {
            Type type = (value != null) ? value.GetType() : valueRef.GetType();
            if ((type == typeof(IDoubleParameterArray) || typeof(IDoubleParameterArray).IsAssignableFrom(type))) {
                if (valueRef == null) SaveDoubleParameterArrayTo(key, value as IDoubleParameterArray);
            } else if ((type == typeof(IIntParameterArray) || typeof(IIntParameterArray).IsAssignableFrom(type))) {
                if (valueRef == null) SaveIntParameterArrayTo(key, value as IIntParameterArray);
            } else if ((type == typeof(IBooleanParameterArray) || typeof(IBooleanParameterArray).IsAssignableFrom(type))) {
                if (valueRef == null) SaveBooleanParameterArrayTo(key, value as IBooleanParameterArray);
            } else if ((type == typeof(IStringParameter) || typeof(IStringParameter).IsAssignableFrom(type))) {
                SaveStringParameterTo(key, value as IStringParameter, valueRef as IStringParameter, iKey);
            } else if ((type == typeof(IDoubleParameter) || typeof(IDoubleParameter).IsAssignableFrom(type))) {
                SaveDoubleParameterTo(key, value as IDoubleParameter, valueRef as IDoubleParameter, iKey);
            } else if ((type == typeof(IIntParameter) || typeof(IIntParameter).IsAssignableFrom(type))) {
                SaveIntParameterTo(key, value as IIntParameter, valueRef as IIntParameter, iKey);
            } else if ((type == typeof(IBooleanParameter) || typeof(IBooleanParameter).IsAssignableFrom(type))) {
                SaveBooleanParameterTo(key, value as IBooleanParameter, valueRef as IBooleanParameter, iKey);
            } else {
                // Unrecognized types write nothing, not even a declaration, and only log a
                // warning.
                TracePrint(System.Diagnostics.TraceLevel.Warning, "DataPersist::SaveTo unknown value for key '{0}'", key);
            }
        }

        /// <summary>
        /// Returns the declared field or property type for a value, or null for null and
        /// unrecognized values, and callers skip those keys. For integer values it also records
        /// enum types in _enums through IntParmName.
        /// </summary>
        private string NameParameter(string key, object value)
        {
            if (value == null) return null;
            if (value is IDoubleParameterArray) {
                return DoubleParmName(key) + "Array";
            } else if (value is IIntParameterArray) {
                return "IIntParameterArray";
            } else if (value is IBooleanParameterArray) {
                return "IBooleanParameterArray";
            } else if (value is IStringParameter) {
                return "IStringParameter";
            } else if (value is IDoubleParameter) {
                return DoubleParmName(key);
            } else if (value is IIntParameter) {
                return IntParmName(key);
            } else if (value is IBooleanParameter) {
                return "IBooleanParameter";
            } else {
                return null;
            }
        }

        /// <summary>
        /// Writes the proxy class of key constants. The constant is named from the key with the
        /// prefix removed, and its value is the full key. In the trace class the prefix is empty
        /// and the keys are already stripped, so it gives YUnit = "YUnit", which KeyTrc later
        /// expands to "Trace2.YUnit".
        /// </summary>
        private void SaveStrings(IDataDictionary oDict, string prefix)
        {
            string[] keys = StrKeys(oDict);
            if (keys == null) return;
            WriteLine(@"#region --- Proxy string class ---");
            WriteLine(@"");
            WriteLine(@"public class " + _stringClass);
            WriteLine(@"{");
            _indent++;
            for (int i = 0; i < keys.Length; ++i) {
                string oldKey = keys[i];
                string newKey = oldKey.Substring(prefix.Length);
                WriteLine("public static readonly string {0} = \"{1}\";", StringName(newKey), oldKey);
            }
            _indent--;
            WriteLine(@"}");
            WriteLine(@"");
            WriteLine(@"#endregion --- Proxy string class ---");
            WriteLine(@"");
        }
        /// <summary>
        /// Used after RemovePrefixFromKeys has stripped the keys. It puts the prefix back so that
        /// the constant holds the original key: with prefix "DemodLTE", the constant Foo has the
        /// value "DemodLTEFoo".
        /// </summary>
        private void SaveStringsAtEnd(IDataDictionary oDict, string prefix)
        {
            string[] keys = StrKeys(oDict);
            if (keys == null) return;
            WriteLine(@"");
            WriteLine(@"#region --- Proxy string class ---");
            WriteLine(@"");
            WriteLine(@"public class " + _stringClass);
            WriteLine(@"{");
            _indent++;
            for (int i = 0; i < keys.Length; ++i) {
                string oldKey = keys[i];
                string newKey = prefix + oldKey;
                WriteLine("public static readonly string {0} = \"{1}\";", StringName(oldKey), newKey);
            }
            _indent--;
            WriteLine(@"}");
            WriteLine(@"");
            WriteLine(@"#endregion --- Proxy string class ---");
            WriteLine(@"");
        }

        /// <summary>
        /// Declares one private field per key whose value NameParameter recognizes, for example
        /// "private IFrequencyParameter _ResBW;".
        /// </summary>
        private void SavePrivate(IDataDictionary oDict)
        {
            string[] keys = StrKeys(oDict);
            // Returns before the region start when the dictionary is empty.
            if (keys == null) return;
            WriteLine(@"#region --- Private Members ---");
            WriteLine(@"");
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                object value = oDict[key];
                string nameParm = NameParameter(key, value);
                if (nameParm != null) {
                    WriteLine("private {0} {1};", nameParm, PrivateName(key));
                }
            }
            WriteLine(@"");
            WriteLine(@"#endregion --- Private Members ---");
            WriteLine(@"");
        }
        /// <summary>
        /// Writes a get/set property for each recognized key, backed by its private field. The
        /// doubled braces are needed because arguments go through String.Format.
        /// </summary>
        private void SavePublic(IDataDictionary oDict)
        {
            string[] keys = StrKeys(oDict);
            if (keys == null) return;
            WriteLine(@"#region --- Public Properties ---");
            WriteLine(@"");
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                object value = oDict[key];
                string nameParm = NameParameter(key, value);
                if (nameParm != null) {
                    WriteLine(@"public {0} {1}", nameParm, PropertyName(key));
                    WriteLine(@"{");
                    _indent++;
                    WriteLine(@"get {{ return {0}; }}", PrivateName(key));
                    WriteLine(@"set {{ {0} = value; }}", PrivateName(key));
                    _indent--;
                    WriteLine(@"}");
                    WriteLine(@"");
                }
            }
            WriteLine(@"#endregion --- Public Properties ---");
            WriteLine(@"");
        }

        /// <summary>
        /// Writes SetupScpiCommand with one MyScpiCommand call per key, each with an empty SCPI
        /// string. It does not filter through NameParameter, so it also covers keys that
        /// SavePrivate skipped.
        /// </summary>
        private void SaveScpi(IDataDictionary oDict)
        {
            string[] keys = StrKeys(oDict);
            if (keys == null) return;
            WriteLine(@"#region --- SetupScpiCommand ---");
            WriteLine(@"");
            WriteLine(@"protected void SetupScpiCommand()");
            WriteLine(@"{");
            _indent++;
            WriteLine(@"string sens = SENSE;");
            WriteLine(@"string disp = DISP;");
            WriteLine(@"string calc = CALC;");
            WriteLine(@"");
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                WriteLine("MyScpiCommand({0}, sens, \"\");", PrivateName(key));
            }
            _indent--;
            WriteLine(@"}");
            WriteLine(@"");
            WriteLine(@"#endregion --- SetupScpiCommand ---");
            WriteLine(@"");
        }

        /// <summary>
        /// Writes the enums region for every name gathered in _enums in this file. It must run
        /// after the parameter writers, because those fill _enums. The region is written even when
        /// the list is empty.
        /// </summary>
        private void SaveEnums()
        {
            WriteLine(@"");
            WriteLine(@"#region --- Define Enums ---");
            for (int i = 0; i < _enums.Count; ++i) {
                string enumName = _enums[i] as string;
                // Empty names are skipped, and names not found in EnumTypeNames produce no enum.
                if (enumName.Length > 0) {
                    string[] enumTypes = null;
                    for (int j = 0; j < EnumTypeNames.Length; ++j) {
                        if (enumName == EnumTypeNames[j]) {
                            enumTypes = EnumTypeValues[j];
                            break;
                        }
                    }
                    if (enumTypes != null) {
                        WriteLine(@"");
                        WriteLine("public enum {0}", enumName);
                        WriteLine(@"{");
                        _indent++;
                        // Steps through the pairs two at a time: the SCPI token goes into the
                        // attribute and the member name follows it.
                        for (int j = 0; j < enumTypes.Length; j += 2) {
                            WriteLine("[ScpiName(\"{0}\")] {1},", enumTypes[j], enumTypes[j + 1]);
                        }
                        _indent--;
                        WriteLine(@"};");
                    }
                }
            }
            WriteLine(@"");
            WriteLine(@"#endregion --- Define Enums ---");
        }

        /// <summary>
        /// Expands the current trace format. With "Trace{1}.{0}", Key("YUnit", 3) gives
        /// "Trace3.YUnit".
        /// </summary>
        private string Key(string keyBase, int inx)
        {
            return string.Format(_formatKey, keyBase, inx);
        }

        /// <summary>
        /// Writes the trace class constructor. Each key first gets a full definition from the
        /// merged trace values, then, for traces 1 through count, only the differences from that
        /// definition, each guarded by if (_inx == j). _formatKey is set before the empty check, so
        /// KeyTrc wrapping stays on for the following SaveScpi as well.
        /// </summary>
        private void SaveInitInx(IDataDictionary oDict, string className, string groupName, string scpiName,
                                 IDataDictionary oDictAll, string formatKey, int count)
        {
            _formatKey = formatKey;
            string[] keys = StrKeys(oDict);
            if (keys == null) return;
            WriteLine("private int _inx;") ;
            WriteLine("");
            WriteLine("public string " + "KeyTrc" + "(string keyBase)");
            WriteLine("{");
            _indent++;
            // The format string is inserted into a doubled-quote verbatim literal, so the
            // generated KeyTrc formats keyBase and _inx with the same "Trace{1}.{0}" layout as
            // Key.
            WriteLine(@"return string.Format(""{0}"", keyBase, _inx);", formatKey);
            _indent--;
            WriteLine("}");
            WriteLine("");
            // The generated base group name is groupName followed by the trace index, for example
            // "TraceStateFactory2" for inx 2.
            WriteLine(@"public {0}(int inx) : base(""{1}"" + inx)", className, groupName);
            WriteLine(@"{");
            _indent++;
            WriteLine(@"_inx = inx;");
            WriteLine(@"");
            WriteLine(@"#region --- Define Data Objects ---");
            WriteLine(@"");
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                object value = oDict[key];
                // oDict holds one value per stripped name, chosen by MatchDictionary. These values
                // act as the reference that the per-trace entries are compared against.
                SaveKeyTo(key, value);
                for (int j = 1; j <= count; j++) {
                    // Looks up "Trace<j>.<name>" in the full trace dictionary. When that lookup
                    // yields null, the type comes from the reference.
                    SaveKeyTo(key, oDictAll[Key(key, j)], value, j);
                }
            }
            WriteLine(@"#endregion --- Define Data Objects ---");
            WriteLine(@"");
            // Emits a call that passes string.Format of the SCPI prefix with _inx, so trace 2 gets
            // ":VSA:TRAC2".
            WriteLine(@"this.SetupScpiCommand(" + "string.Format(" + "\"" + scpiName + "\"" + ", _inx)" + ");");
            _indent--;
            WriteLine(@"}");
            WriteLine(@"");
        }

        /// <summary>
        /// Writes the constructor for a non-trace class. It clears _formatKey so keys are written
        /// as plain constants, then writes a full definition for every key and finally a call to
        /// SetupScpiCommand.
        /// </summary>
        private void SaveInit(IDataDictionary oDict, string className, string groupName)
        {
            _formatKey = null;
            string[] keys = StrKeys(oDict);
            if (keys == null) return;
            WriteLine(@"public {0}(VsaMeasurementBase meas) : base(meas, ""{1}"")", className, groupName);
            WriteLine(@"{");
            _indent++;
            WriteLine(@"System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType());");
            WriteLine(@"");
            WriteLine(@"#region --- Define Data Objects ---");
            WriteLine(@"");
            for (int i = 0; i < keys.Length; ++i) {
                object value = oDict[keys[i]];
                SaveKeyTo(keys[i], oDict[keys[i]]);
            }
            WriteLine(@"#endregion --- Define Data Objects ---");
            WriteLine(@"");
            WriteLine(@"SetupScpiCommand();");
            WriteLine(@"");
            _indent--;
            WriteLine(@"}");
            WriteLine(@"");
        }

        /// <summary>
        /// Emits InitializeEvents, which subscribes each recognized parameter's ValueChanged to a
        /// generated handler named after its property.
        /// </summary>
        private void SaveInitEvents(IDataDictionary oDict)
        {
            string[] keys = StrKeys(oDict);
            if (keys == null) return;
            WriteLine(@"#region --- Initialize Events ---");
            WriteLine(@"");
            WriteLine(@"private void InitializeEvents()");
            WriteLine(@"{");
            _indent++;
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                object value = oDict[key];
                string nameParm = NameParameter(key, value);
                if (nameParm != null) {
                    WriteLine(@"{0}.ValueChanged += new EventHandler({1}_ValueChanged);", PrivateName(key), PropertyName(key));
                }
            }
            _indent--;
            WriteLine(@"}");
            WriteLine(@"");
            WriteLine(@"#endregion --- Initialize Events ---");
            WriteLine(@"");
        }
        /// <summary>
        /// Emits an empty ValueChanged handler for each recognized key, matching the names that
        /// SaveInitEvents subscribes.
        /// </summary>
        private void SaveEvents(IDataDictionary oDict)
        {
            string[] keys = StrKeys(oDict);
            if (keys == null) return;
            WriteLine(@"#region --- Event callback routines ---");
            WriteLine(@"");
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                object value = oDict[key];
                string nameParm = NameParameter(key, value);
                if (nameParm != null) {
                    WriteLine(@"private void {0}_ValueChanged(object sender, EventArgs e)", PropertyName(key));
                    WriteLine(@"{");
                    _indent++;
                    WriteLine(@"// {0}", PrivateName(key));
                    _indent--;
                    WriteLine(@"}");
                    WriteLine(@"");
                }
            }
            WriteLine(@"#endregion --- Event callback routines ---");
            WriteLine(@"");
        }

        /// <summary>
        /// Moves every key that matches the unanchored, case-insensitive pattern out of oDict into
        /// a new dictionary, so the source dictionary shrinks. An empty source gives an empty
        /// result.
        /// </summary>
        private IDataDictionary ExtractDictionary(IDataDictionary oDict, string pattern)
        {
            IDataDictionary oDictTrace = new DataDictionary("Copy of " + oDict.Name);
            string[] keys = StrKeys(oDict);
            if (keys == null) return oDictTrace;
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                if (reg.IsMatch(key)) {
                    oDictTrace.Add(key, oDict[key]);
                    oDict.Remove(key);
                }
            }
            return oDictTrace;
        }
        /// <summary>
        /// Moves keys that start with the prefix, ignoring case, and have at least one character
        /// after it, keeping the full key. "DemodLTE" alone does not match "^DemodLTE(.+)". The
        /// prefix is used as regex text, so it must contain no regex metacharacters.
        /// </summary>
        private IDataDictionary ExtractPrefixDictionary(IDataDictionary oDict, string prefix)
        {
            string pattern = '^' + prefix + @"(.+)";
            IDataDictionary oDictTrace = new DataDictionary("Copy of " + oDict.Name);
            string[] keys = StrKeys(oDict);
            if (keys == null) return oDictTrace;
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                if (reg.IsMatch(key)) {
                    string newKey = key;
                    oDictTrace.Add(newKey, oDict[key]);
                    oDict.Remove(key);
                }
            }
            return oDictTrace;
        }
        /// <summary>
        /// Copies matching entries under their first capture group without removing them. Different
        /// traces collapse to one name, and because assignment overwrites, the last key in ordinal
        /// order wins: among Trace1, Trace10 and Trace2, Trace2's value is kept.
        /// </summary>
        private IDataDictionary MatchDictionary(IDataDictionary oDict, string pattern)
        {
            IDataDictionary oDictNew = new DataDictionary("Copy of " + oDict.Name);
            string[] keys = StrKeys(oDict);
            if (keys == null) return oDictNew;
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                if (reg.IsMatch(key)) {
                    string newKey = reg.Match(key).Result("$1");
                    oDictNew[newKey] = oDict[key];
                }
            }
            return oDictNew;
        }
        /// <summary>
        /// Copies every key into a new dictionary, so the removals done during extraction do not
        /// change the caller's key set.
        /// </summary>
        private IDataDictionary CopyDictionary(IDataDictionary oDict)
        {
            IDataDictionary oDictNew = new DataDictionary("Copy of " + oDict.Name);
            string[] keys = StrKeys(oDict);
            if (keys == null) return oDictNew;
            for (int i = 0; i < keys.Length; ++i) {
                string key = keys[i];
                oDictNew.Add(key, oDict[key]);
            }
            return oDictNew;
        }
        
        /// <summary>
        /// Writes a complete non-trace class. Keys are stripped first, so field and property names
        /// lack the prefix, while SaveStringsAtEnd restores the full key in the constants. The
        /// enums go after the class body, because SavePrivate and SaveInit fill _enums.
        /// </summary>
        internal void SaveClassTo(IDataDictionary oDict, string className, string groupName, string stringClass, string prefix)
        {
            _stringClass = stringClass;
            RemovePrefixFromKeys(oDict, prefix);
            WriteLine(@"/// <summary>");
            WriteLine(@"/// Summary description for {0}", className);
            WriteLine(@"/// </summary>");
            WriteLine("public class {0} : VsaStateFactoryBase", className);
            WriteLine(@"{");
            _indent++;
            SavePrivate(oDict);
            SaveInit(oDict, className, groupName);
            SaveScpi(oDict);
            _indent--;
            WriteLine(@"}");
            SaveEnums();
            SaveStringsAtEnd(oDict, prefix);
        }
        /// <summary>
        /// Writes the trace class. The stripped key set drives the field, property and constructor
        /// writers, and the unmodified trace dictionary supplies each trace's values. The proxy
        /// strings go before the class here, and the class also gets public properties.
        /// </summary>
        internal void SaveTraceClassTo(IDataDictionary oDict, string className, string groupName, string scpiName, string stringClass)
        {
            _stringClass = stringClass;
            IDataDictionary oDictSub = MatchDictionary(oDict, TracePattern);
            SaveStrings(oDictSub,"");
            WriteLine(@"/// <summary>");
            WriteLine(@"/// Summary description for {0}", className);
            WriteLine(@"/// </summary>");
            WriteLine("public class {0} : VsaStateFactoryBase", className);
            WriteLine(@"{");
            _indent++;
            SavePrivate(oDictSub);
            SavePublic(oDictSub);
            // The loop in SaveInitInx runs up to VsaMeasurementSuper.MAX_NUM_TRACE_COUNT, so
            // traces beyond that count get no overrides.
            SaveInitInx(oDictSub, className, groupName, scpiName, oDict, TraceFormat, VsaMeasurementSuper.MAX_NUM_TRACE_COUNT);
            SaveScpi(oDictSub);
            _indent--;
            WriteLine(@"}");
            SaveEnums();
        }
        
        /// <summary>
        /// With prefix "DemodLTE" this writes the class DemodLTEStateFactory, with group and proxy
        /// class NameStringDemodLTE, and strips "DemodLTE" from the keys.
        /// </summary>
        internal void SavePrefixClassTo(IDataDictionary oDict, string prefix)
        {
            SaveClassTo(oDict,
                        string.Format(StateFactoryClassFormat, prefix), string.Format(StringClassFormat, prefix),
                        string.Format(StringClassFormat, prefix), prefix);
        }

        /// <summary>
        /// Derives the output name from fileName and subName: "out.cs" with "TraceStateFactory"
        /// gives "out_TraceStateFactory.cs" in the same folder. Any file still open is closed
        /// first, which writes its closing namespace brace. The enum list is then reset, and the
        /// usings and namespace are written, ending at indent one.
        /// </summary>
        private void OpenClassFile(string fileName, string subName)
        {
            string extension = Path.GetExtension(fileName);
            string folder = Path.GetDirectoryName(fileName);
            string fileName2 = Path.Combine(folder, Path.GetFileNameWithoutExtension(fileName) + "_" + subName + extension);
            if (_file != null) CloseClassFile();
            // File.CreateText overwrites an existing file of the same name.
            _file = File.CreateText(fileName2);
            _enums = new ArrayList();
            WriteLine(@"using System;");
            WriteLine(@"using System.Collections;");
            WriteLine(@"using System.Collections.Specialized;");
            WriteLine(@"using System.IO;");
            WriteLine(@"using System.ComponentModel;");
            WriteLine(@"using System.Globalization;");
            WriteLine(@"using System.Runtime.InteropServices;");
            WriteLine(@"");
            WriteLine(@"using Keysight.Ccl.Api.UI;");
            WriteLine(@"");
            WriteLine(@"using Keysight.SA.Data;");
            WriteLine(@"using BriroDor.Application;");
            WriteLine(@"using BriroDor.InstInterfaces;");
            WriteLine(@"using BriroDor.Serialize;");
            WriteLine(@"using BriroDor.Measurements.VSA;");
            WriteLine(@"");
            WriteLine(@"");
            WriteLine(@"namespace BriroDor.Measurements." + subName);
            WriteLine(@"{");
            _indent++;
        }
        /// <summary>
        /// Drops the indent back by one and writes the brace that closes the namespace opened by
        /// OpenClassFile, then closes the writer even if that write throws. _file keeps its
        /// reference after closing.
        /// </summary>
        private void CloseClassFile()
        {
            if (_file == null) return;
            try {
                _indent--;
                WriteLine(@"}");
            } finally {
                if (_file != null) {
                    _file.Close();
                }
                _file.Close();
            }
        }

        /// <summary>
        /// Entry point. It copies the dictionary, moves trace keys out before the prefix groups so
        /// that "Trace1.DemodX" goes only to the trace class, and then writes 18 files: the
        /// remaining keys, the trace class, and one file per StateFactoryPrefixes entry. A prefix
        /// with no keys still gets usings, a namespace, an empty class and an enums region. The
        /// finally block closes the last file even after an exception.
        /// </summary>
        internal void SaveTo(IDataDictionary oDict, string fileName)
        {
            try {
                IDataDictionary oDictCopy = CopyDictionary(oDict);
                IDataDictionary oDictTrace = ExtractDictionary(oDictCopy, TracePattern);
                IDataDictionary[] oDictPrefix = new IDataDictionary[StateFactoryPrefixes.Length];
                for (int i = 0; i < StateFactoryPrefixes.Length; ++i) {
                    // Order matters: "Demod" is listed last because its pattern "^Demod(.+)" also
                    // matches every longer Demod prefix; extracting the specific prefixes first
                    // removes their keys so the plain "Demod" class gets only what is left.
                    // Likewise "DemodOfdma" runs before "DemodOFDM" because the OFDM pattern,
                    // matched with IgnoreCase, also matches OFDMA keys.
                    oDictPrefix[i] = ExtractPrefixDictionary(oDictCopy, StateFactoryPrefixes[i]);
                }
                OpenClassFile(fileName, MeasStateFactory);
                // The remaining keys are written with an empty prefix, so they keep their names
                // unchanged.
                SaveClassTo(oDictCopy, MeasStateFactory, MeasStateFactory, StringClass, "");
                OpenClassFile(fileName, TraceStateFactory);
                SaveTraceClassTo(oDictTrace, TraceStateFactory, TraceStateFactory, TraceScpiPrefix, StringClassTrace);
                // Each OpenClassFile call closes the previous file, so only the last file is left
                // for the finally block to close.
                for (int i = 0; i < StateFactoryPrefixes.Length; ++i) {
                    OpenClassFile(fileName, StateFactoryPrefixes[i]);
                    SavePrefixClassTo(oDictPrefix[i], StateFactoryPrefixes[i]);
                }
            } finally {
                CloseClassFile();
            }
        }
	}
}
