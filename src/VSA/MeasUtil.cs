/*
 * Collects static helpers for the VSA measurements: key strings that join a base name and a trace
 * number, 1-based lookups into the data dictionary, tolerance comparisons and dBm/volt
 * conversions, culture-fixed number parsing, clamps, trace-name letter/digit swaps, and a builder
 * that grafts colon-separated SCPI paths into a node tree. MySystem finds the VSA COM server
 * through the registry, probes fixed relative folders for support files and builds the
 * per-application recording path. The helpers keep no shared state; each call uses only its
 * arguments, the registry and the file system.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.VSA
{
    internal static class ArrayExtensions
    {
        /// <summary>
        /// Compares element by element with boxed Equals, so element types must match too: an int 1
        /// and a long 1 differ. Two null arrays are equal; a null element in array1 throws, as does
        /// GetValue(int) on an array of rank above one.
        /// </summary>
        internal static bool SequenceEqual(this Array array1, Array array2)
        {
            if (array1 == null && array2 == null) return true;
            if (array1 == null) return false;
            if (array2 == null) return false;
            if (array1.Length != array2.Length) return false;
            for (int i = 0; i < array1.Length; i++)
            {
                if (!array1.GetValue(i).Equals(array2.GetValue(i))) return false;
            }
            return true;
        }
    }

    public class NameStringUnit
    {
        public NameStringUnit() { }
        public static readonly string Sec = "Sec";
        public static readonly string S = "S";
        public static readonly string Carrier = "Carrier";
        public static readonly string Symbols = "Symbols";
        public static readonly string Sym = "Sym";
    }

    /// <summary>
    /// Utility Methods (non-COM)
    /// </summary>
    public class MeasUtil : VsaMeasInterfaceBase
    {
        public static readonly string RegSettings = @"SOFTWARE\\Agilent\\VSA";
        /// <summary>
        /// Separator between a base key and its trace number, shared by KeyArray, KeyBase and
        /// KeyTrace.
        /// </summary>
        private static readonly string StrKeyArray = "__";
        private MeasUtil() : base("") { }

        /// <summary>
        /// Replaces every "." with "_", e.g. "Meas.Freq" gives "Meas_Freq"; null, empty or
        /// whitespace input comes back unchanged.
        /// </summary>
        public static string ReplaceDot(string source)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return source;
            }
            return source.Replace(".", "_");
        }

        /// <summary>
        /// ("Trace", 3) gives "Trace__3"; KeyBase and KeyTrace split such keys back apart.
        /// </summary>
        public static string KeyArray(string baseName, int i)
        {
            return baseName + StrKeyArray + i.ToString();
        }
        /// <summary>
        /// Cuts from the last "__" on, so "Trace__3" gives "Trace"; a value without the separator
        /// is returned as is.
        /// </summary>
        public static string KeyBase(string value)
        {
            int lastIndex = value.LastIndexOf(StrKeyArray);
            if (lastIndex >= 0)
            {
                string valueTrunc = value.Substring(0, lastIndex);
                value = valueTrunc;
            }
            return value;
        }
        /// <summary>
        /// Parses the text after the last "__", so "Trace__3" gives 3, and gives -1 with no
        /// separator; int.Parse throws if that text is not an integer.
        /// </summary>
        public static int KeyTrace(string key)
        {
            int lastIndex = key.LastIndexOf(StrKeyArray);
            if (lastIndex >= 0)
            {
                return int.Parse(key.Substring(lastIndex + StrKeyArray.Length));
            }
            return -1;
        }

        /// <summary>
        /// Index 1 or below keeps the plain name, so the first instance has no suffix; ("Freq", 2)
        /// gives "Freq.Idx2".
        /// </summary>
        public static string KeyIndex(string value, int index1)
        {
            if (index1 <= 1) return value;
            return value + ".Idx" + index1.ToString();
        }

        /// <summary>
        /// Reads a 1-based position of an array entry, e.g. index1 2 reads element 1; a null state,
        /// an index below 1 or above Size, or an entry that is not an IParameterArray gives null.
        /// </summary>
        public static IParameter StateIndex1(IDataDictionary state,
                                             string value, int index1)
        {
            if (state == null || index1 < 1) return null;
            IParameterArray array = state[value] as IParameterArray;
            if (array == null) return null;
            if (index1 > array.Size) return null;
            return array[index1 - 1];
        }
        /// <summary>
        /// Same 1-based lookup for an entry holding a VsaImmediateAction array, with null on the
        /// same failures.
        /// </summary>
        public static VsaImmediateAction StateActionIndex1(IDataDictionary state,
                                                           string value, int index1)
        {
            if (state == null || index1 < 1) return null;
            VsaImmediateAction[] array = state[value] as VsaImmediateAction[];
            if (array == null) return null;
            if (index1 > array.Length) return null;
            return array[index1 - 1];
        }

        /// <summary>
        /// Case-insensitive match against the Carrier, Symbols and Sym names, the units that count
        /// whole items.
        /// </summary>
        public static bool IsIntegralUnit(string unit)
        {
            string ru = unit.ToUpper();
            if (ru == NameStringUnit.Carrier.ToUpper()) return true;
            if (ru == NameStringUnit.Symbols.ToUpper()) return true;
            if (ru == NameStringUnit.Sym.ToUpper()) return true;
            return false;
        }

        /// <summary>
        /// For those units, rounds to four decimals so float noise disappears, e.g. 12.00003
        /// becomes 12.0; values in other units pass through.
        /// </summary>
        public static double UnitRound(double value, string unit)
        {
            unit = unit.ToUpper();
            if (IsIntegralUnit(unit))
            {
                return Math.Round(value, 4); //resolution = 1e-4;
            }
            return value;
        }

        /// <summary>
        /// Compares relative to x: true when y/x lies strictly inside 1 ± error, or when |y − x| /
        /// |x| is below 5e-10; e.g. x = 1.0 and y = 1.0 + 1e-12 passes the second test.
        /// </summary>
        public static bool IsDblEqual(double x, double y, double error)
        {
            if (x > -1e-300 && x < 1e-300) return true;
            double ratio = y / x;
            if (ratio > (1.0 - error) && ratio < (1.0 + error)) return true;

            double value = Math.Abs((y - x) / x);
            return (value < 5e-10);
        }

        public static bool IsDblEqual(double x, double y)
        {
            return IsDblEqual(x, y, 3e-14);
        }

        public static bool IsDblClose(double x, double y)
        {
            return IsDblEqual(x, y, 1e-11);
        }

        /// <summary>
        /// Power in mW is Vpk² / (2·R) · 1000 = Vpk² · 500 / R; 1 Vpk into 50 Ω gives 10 mW, i.e.
        /// 10 dBm. Zero volts gives negative infinity.
        /// </summary>
        public static double VpkToDbm(double vpk, double impedance)
        {
            return (10.0 * Math.Log10(vpk * vpk * 500.0 / impedance));
        }

        /// <summary>
        /// Inverse of VpkToDbm: 10 dBm into 50 Ω gives sqrt(10 · 50 / 500) = 1 Vpk.
        /// </summary>
        public static double DbmToVpk(double dbm, double impedance)
        {
            return (Math.Sqrt(Math.Pow(10.0, dbm / 10.0) * impedance / 500.0));
        }

        /// <summary>
        /// en-US formatting makes "." the decimal point regardless of machine culture; a new
        /// CultureInfo is built on each call.
        /// </summary>
        public static IFormatProvider US_IFormatProvider()
        {
            System.Globalization.CultureInfo ci =
                new System.Globalization.CultureInfo("en-US");
            return ci.NumberFormat;
        }

        /// <summary>
        /// For line "a, b,c" and ',' returns "a" and leaves " b,c" in line; with no separator left
        /// it returns the trimmed rest and empties line, so callers can loop until line is "".
        /// </summary>
        public static string NextFieldOf(ref string line, char sep)
        {
            int index = line.IndexOf(sep);
            string result;
            if (index >= 0)
            {
                result = line.Substring(0, index).Trim();
                line = line.Substring(index + 1); // remove comma
            }
            else
            {
                result = line.Trim();
                line = "";
            }

            return result;
        }

        /// <summary>
        /// "trace.sdf" gives "SDF"; a name with no extension gives "".
        /// </summary>
        public static string FileSuffix(string fileName)
        {
            string result = Path.GetExtension(fileName).ToUpper().Trim();
            if (result.StartsWith(".")) result = result.Remove(0, 1); // remove "."
            return result;
        }

        /// <summary>
        /// NumberStyles.Float accepts a sign, decimal point and exponent ("1e6", "-2.5") but not
        /// group separators, so "1,000" is rejected; null gives false.
        /// </summary>
        public static bool IsDouble(string value)
        {
            if (value == null) return false;
            value = value.Trim();
            if (!double.TryParse(value,
                          System.Globalization.NumberStyles.Float,
                          US_IFormatProvider(), out _))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clamps to the Int32 range before casting; inside the range the cast truncates toward
        /// zero, so 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public static int RngInt(double value)
        {
            if (value > (double)Int32.MaxValue)
            {
                return Int32.MaxValue;
            }
            if (value < (double)Int32.MinValue)
            {
                return Int32.MinValue;
            }
            return (int)(value);
        }

        /// <summary>
        /// The max test runs last, so if min exceeds max the result is max.
        /// </summary>
        public static double LimitMinMax(double value, double min, double max)
        {
            if (value < min) value = min;
            if (value > max) value = max;
            return value;
        }
        public static int LimitMinMax(int value, int min, int max)
        {
            if (value < min) value = min;
            if (value > max) value = max;
            return value;
        }

        public static void DataNameToExternal(ref string value)
        {
            if (value.Length < 5 || value.Substring(value.Length - 4, 3) != "Trc") return;
            int index = (char.ToUpper(value[value.Length - 1]) - 'A') + 1;
            if (index < 1 || index > 9) return;
            value = value.Substring(0, value.Length - 1) + (char)('1' + index - 1);
        }

        public static string DataNameToExternalName(string value)
        {
            DataNameToExternal(ref value);
            return value;
        }

        /// <summary>
        /// Reverse mapping: digits 1–9 after "Trc" become A–I, e.g. "SpecTrc3" becomes "SpecTrcC";
        /// "0" or a letter leaves the name unchanged.
        /// </summary>
        public static void DataNameToInternal(ref string value)
        {
            if (value.Length < 5 || value.Substring(value.Length - 4, 3) != "Trc") return;
            int index = (char.ToUpper(value[value.Length - 1]) - '1') + 1;
            if (index < 1 || index > 9) return;
            value = value.Substring(0, value.Length - 1) + (char)('A' + index - 1);
        }

        public static string DataNameToInternalName(string value)
        {
            DataNameToInternal(ref value);
            return value;
        }

        /// <summary>
        /// Walks or grows the tree one colon segment at a time and returns the node for the last
        /// segment, or null if one can't be made. Only the last segment gets scpiCmd and scpiQuery.
        /// A segment may carry '|'-separated mnemonics after its name, e.g. "POINts|10" names the
        /// node POINts and adds mnemonic 10.
        /// </summary>
        public static ScpiNode AddScpiNode(ScpiNode nodeParent,
            string scpi, ScpiCommand scpiCmd, ScpiQuery scpiQuery)
        {
            // Moves the bracket before the colon so an optional level splits cleanly:
            // ":SENSe[:FREQuency]:CENTer" becomes ":SENSe:[FREQuency]:CENTer", then SENSe,
            // [FREQuency], CENTer.
            scpi = scpi.Replace("[:", ":[");
            if (scpi.StartsWith(":")) scpi = scpi.Remove(0, 1); // remove ":"
            string[] values = scpi.Split(':');
            for (int i = 0; i < values.Length; i++)
            {
                string[] items = values[i].Split('|');
                string name = items[0];
                // Children are found by the name without brackets, while a new node keeps the
                // bracketed form.
                string nameNotOptional = name.Replace("[", "").Replace("]", "");
                bool hasCmdQuery = (i == values.Length - 1);

                ScpiNode node = nodeParent.FindChild(nameNotOptional);
                if (node == null)
                {
                    if (hasCmdQuery && (scpiCmd != null || scpiQuery != null))
                    {
                        node = new ScpiNode(name, scpiCmd, scpiQuery);
                    }
                    else
                    {
                        node = new ScpiNode(name, (ScpiParameter)null);
                    }
                    for (int inx = 1; inx < items.Length; inx++)
                    {
                        node.AddMnemonic(items[inx]); // e.g. "10", "1e6"
                    }
                    nodeParent.AddChild(node);
                }
                else
                {
                    // An existing node is rebuilt only when handlers come with the last segment;
                    // otherwise it is reused as found and the segment's mnemonics are not added to
                    // it.
                    if (hasCmdQuery && (scpiCmd != null || scpiQuery != null))
                    {
                        // The old node's children are detached and reattached to the replacement,
                        // so subcommands already registered under this path survive.
                        ScpiNodeCollection savedChildren =
                            new ScpiNodeCollection();
                        while (node.Children.Count > 0)
                        {
                            // Delete child so we can stick it on the end later.
                            ScpiNode childNode =
                                node.DeleteGrandchild(node.Children[0]);

                            // Add to saved collection.
                            savedChildren.Add(childNode);
                        }

                        nodeParent.DeleteGrandchild(node);
                        node = new ScpiNode(name, scpiCmd, scpiQuery);
                        for (int inx = 1; inx < items.Length; inx++)
                        {
                            node.AddMnemonic(items[inx]); // e.g. "10", "1e6"
                        }
                        nodeParent.AddChild(node);
                        foreach (ScpiNode child in savedChildren)
                        {
                            node.AddChild(child);
                        }
                    }
                }

                if (node == null)
                {
                    TracePrint(null, System.Diagnostics.TraceLevel.Error,
                        0, "SetScpiTree({0}): cannot AddChild({1})\n",
                        scpi, name);
                    return null;
                }
                nodeParent = node;
            }

            return nodeParent;
        }

        public static ScpiNode AddScpiNode(ScpiNode nodeParent, string scpi)
        {
            return AddScpiNode(nodeParent, scpi, null, null);
        }

        /// <summary>
        /// Shares one numeric-suffix element per node: a node without one receives the caller's
        /// element; a node that has one hands it back through numericSuffix (null if it isn't an
        /// SANumericSuffixDataElement) so later calls reuse it.
        /// </summary>
        public static ScpiNode AddScpiNode(ScpiNode nodeParent,
             string scpi, ScpiCommand scpiCmd, ScpiQuery scpiQuery,
             ref SANumericSuffixDataElement numericSuffix)
        {
            ScpiNode newNode = AddScpiNode(nodeParent, scpi, scpiCmd, scpiQuery);
            if (numericSuffix != null && newNode != null)
            {
                if (newNode.NumericSuffix == null)
                {
                    newNode.NumericSuffix = numericSuffix;
                }
                else
                {
                    numericSuffix = newNode.NumericSuffix as SANumericSuffixDataElement;
                }
            }
            return newNode;
        }

        public static ScpiNode AddScpiNode(ScpiNode nodeParent,
             string scpi, ref SANumericSuffixDataElement numericSuffix)
        {
            return AddScpiNode(nodeParent, scpi, null, null, ref numericSuffix);
        }
    }

    public class MySystem
    {
        [System.Runtime.InteropServices.DllImport(
            "kernel32", EntryPoint = "LoadLibrary")]
        public static extern int LoadLibrary(string LibFileName);

        [System.Runtime.InteropServices.DllImport(
            "kernel32", EntryPoint = "FreeLibrary")]
        public static extern int FreeLibrary(int hLibModule);

        [System.Runtime.InteropServices.DllImport(
            "kernel32", EntryPoint = "GetModuleHandle")]
        public static extern int GetModuleHandle(string moduleName);
        private MySystem() { }
        /// <summary>
        /// HKCR\&lt;progID&gt;\Clsid supplies the CLSID; then LocalServer32's unnamed value is
        /// used, else InprocServer32's CodeBase. Returns "" when the ProgID or CLSID key is
        /// missing.
        /// </summary>
        public static string ComServer(string progID)
        {
            string strCLSID = "";
            string strFile = "";

            // Get CLSID from ProgID
            RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(
                progID + @"\Clsid");
            if (regKey != null)
            {
                strCLSID = (string)regKey.GetValue("");
                regKey.Close();
            }

            // Lookup LocalServer32 or InProcServer32 for CLSID.
            if (strCLSID.Length > 0)
            {
                string strSubKey = string.Concat(@"CLSID\", strCLSID);
                regKey = Registry.ClassesRoot.OpenSubKey(
                    strSubKey + @"\LocalServer32");
                if (regKey != null)
                {
                    strFile = (string)regKey.GetValue("");
                    regKey.Close();
                }
                else
                {
                    regKey = Registry.ClassesRoot.OpenSubKey(
                        strSubKey + @"\InprocServer32");
                    if (regKey != null)
                    {
                        // .NET
                        strFile = (string)regKey.GetValue("CodeBase") ?? "";
                        regKey.Close();

                        // CodeBase holds a file URI; dropping the scheme leaves a drive path.
                        if (strFile.StartsWith("file:///"))
                        {
                            strFile = strFile.Remove(0, "file:///".Length);
                        }
                    }
                }
            }
            return strFile;
        }

        public static string ComPath(string progID)
        {
            string strFile = ComServer(progID);
            return Path.GetDirectoryName(strFile);
        }

        public static string VsaAppPath
        {
            get
            {
                string strFile = ComPath("AgtVsaVector.Application");
                return strFile;
            }
        }
        public static string VsaAppVersion { get { return "1.00"; } }

        /// <summary>
        /// Probes the VSA install folder's parent, then ..\bin\Debug, then ..\bin\Release,
        /// returning the first directory holding fileName, or "".
        /// </summary>
        public static string BinPath(string fileName)
        {
            string appPath = VsaAppPath;

            // VSA GUI
            string path = Path.Combine(appPath, @"..");
            if (File.Exists(Path.Combine(path, fileName)))
            {
                return path;
            }
            // VSA
            path = Path.Combine(appPath, @"..\bin\Debug");
            if (File.Exists(Path.Combine(path, fileName)))
            {
                return path;
            }
            // VSA Release
            path = Path.Combine(appPath, @"..\bin\Release");
            if (File.Exists(Path.Combine(path, fileName)))
            {
                return path;
            }

            return "";
        }

        /// <summary>
        /// Probes MeasLocalPath, ComponentPath, then one, two and three levels above MeasLocalPath,
        /// returning the first directory holding fileName, or "".
        /// </summary>
        public static string BinLocalPath(string fileName)
        {
            // VSA local execution
            string appPath = MeasLocalPath;

            // VSA Application
            string path = appPath;
            if (File.Exists(Path.Combine(path, fileName)))
            {
                return path;
            }

            path = ComponentPath;
            if (File.Exists(Path.Combine(path, fileName)))
            {
                return path;
            }

            // VSA GUI
            path = Path.Combine(appPath, @"..");
            if (File.Exists(Path.Combine(path, fileName)))
            {
                return path;
            }
            // VSA Debug
            path = Path.Combine(appPath, @"..\..");
            if (File.Exists(Path.Combine(path, fileName)))
            {
                return path;
            }
            // VSA Release
            path = Path.Combine(appPath, @"..\..\..");
            if (File.Exists(Path.Combine(path, fileName)))
            {
                return path;
            }
            return "";
        }
        /// <summary>
        /// Prefers the local search, then falls back to BinPath; if both fail, BinPath gives "" and
        /// the result is just fileName, a relative path.
        /// </summary>
        public static string CombineBinPath(string fileName)
        {
            string path = Path.Combine(BinLocalPath(fileName), fileName);
            if (File.Exists(path)) return path;

            return Path.Combine(BinPath(fileName), fileName);
        }

        /// <summary>
        /// Ends with a backslash; falls back to the executable path when Location is empty, and
        /// gives "" if the path has no backslash.
        /// </summary>
        public static string AssemblyPath
        {
            get
            {
                string path = "";
                // The location of the Assembly file.
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                path = executingAssembly.Location;
                if (path.Length == 0)
                {
                    // The location of the Executable file.
                    path = System.Windows.Forms.Application.ExecutablePath;
                }
                int index = path.LastIndexOf('\\');
                if (index < 0)
                {
                    return "";
                }
                return path.Substring(0, index + 1);
            }
        }

        public static string MeasPath
        {
            get
            {
                return Path.Combine(VsaAppPath, @"data");
            }
        }

        /// <summary>
        /// VsaFiles sits beside the assembly in standalone configuration, otherwise one folder up;
        /// ComponentPath follows the same rule.
        /// </summary>
        public static string MeasLocalPath
        {
            get
            {
                if (Utils.XsaConfigUtil.IsStandalone)
                {
                    return Path.Combine(AssemblyPath, @"VsaFiles");
                }
                return Path.Combine(AssemblyPath, @"..\VsaFiles");
            }
        }
        public static string ComponentPath
        {
            get
            {
                if (Utils.XsaConfigUtil.IsStandalone)
                {
                    return Path.Combine(AssemblyPath, @"VsaComponents");
                }
                return Path.Combine(AssemblyPath, @"..\VsaComponents");
            }
        }
        public static string CombineMeasPath(string fileName)
        {
            string local = Path.Combine(MeasLocalPath, fileName);
            return local;
        }
        public static string AppDirectory(string appName)
        {
            string appDataPath = Utils.SaveRecallHelper.
                GetPersonalFolder(Environment.SpecialFolderOption.None);
            return Path.Combine(appDataPath, appName);
        }
        /// <summary>
        /// Recording uses this copy as the file playback reads and LoadPlaybackFile overwrites.
        /// </summary>
        public static string CurrentRecording(string appName)
        {
            string dir = Path.Combine(AppDirectory(appName), "Recording.sdf");
            return dir;
        }
    }
}
