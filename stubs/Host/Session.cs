// Stand-in for the host platform's program: the SCPI session of the start. It creates a mode's application
// (ApplicationBase with the mode's set-up state factories from src/) on :INSTrument:SELect, creates a
// measurement of src/ on :CONFigure:<meas> and makes it current, joins the SCPI commands that its settings
// were given, its AddScpi and its MEASure/READ/FETCh queries, runs a measurement cycle through the
// measurement's state machine on :INITiate, and answers :SYSTem:ERRor? from the posted errors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

namespace Host
{
    public class Session
    {
        readonly Dictionary<string, ApplicationBase> _applications = new Dictionary<string, ApplicationBase>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<object, HashSet<object>> _owned = new Dictionary<object, HashSet<object>>();
        readonly HashSet<object> _earlier;
        readonly MessageService _messages = (MessageService)InstrumentServiceProvider.GetService<IMessageService>();
        Mode _mode;
        ApplicationBase _application;
        readonly Dictionary<string, ApplicationBase> _leased = new Dictionary<string, ApplicationBase>();
        ScpiTree _tree;

        // The program starts in the spectrum analyzer mode.
        public Session()
        {
            // A new session starts with an empty error queue.
            lock (_messages) _messages.Messages.RemoveAll(m => m.Kind == "Error");
            // and the instrument-wide settings of a new instrument; the settings of an earlier session are not its own.
            InstrumentServiceProvider.AddService(typeof(ISystemDataService), null);
            // Its application container holds the modes' applications this session makes.
            InstrumentServiceProvider.AddService(typeof(IApplicationContainer), new ApplicationContainer(_applications, () => _application, Lease));
            _earlier = new HashSet<object>(StateFactoryBase.ScpiRegistered());
            Select(Modes.All[0].Name);
        }

        // The measurement engines that the measurements load as "MeasScience" are the stand-ins' engines.
        static Session()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                new AssemblyName(e.Name).Name == "MeasScience" ? typeof(BriroDor.MAC.MacEngineBase).Assembly : null;
        }

        public ApplicationBase Application => _application;
        public MeasurementBase Measurement => _application.CurrentMeasurement;

        // Runs one line; returns the answer of a query, or null.
        public string Execute(string line)
        {
            string text = (line ?? "").Trim();
            if (text.Length == 0) return null;
            try { return _tree.Execute(text); }
            catch (InstrumentException e) { Post(e.StatusNumber, e.InnerException?.Message ?? e.Message); }
            catch (FormatException e) { Post(-104, e.Message); }
            catch (Exception e) { Post(ScpiStatusNumber.ExecutionError, e.Message); Console.Error.WriteLine(e); }
            return null;
        }

        void Post(object code, string text) => _messages.PostErrorMsg(code, text);

        // The mode's application, created once with its set-up factories.
        void Select(string name)
        {
            var mode = Modes.All.FirstOrDefault(m => string.Equals(m.Name, name.Trim('"', '\''), StringComparison.OrdinalIgnoreCase));
            if (mode == null) throw new InstrumentException(ScpiStatusNumber.IllegalParameterValue, new ArgumentException(name + " is not a mode"));
            Select(Open(mode), mode);
        }

        ApplicationBase Open(Mode mode)
        {
            if (!_applications.TryGetValue(mode.Name, out var application))
            {
                application = (ApplicationBase)Activator.CreateInstance(mode.Application); application.Name = mode.Name;
                var before = Registered();
                var manager = new StateFactoryManager(application.DataDictionary, application.ScpiExtender);
                foreach (var type in mode.SetUpFactories)
                {
                    var factory = (StateFactoryBase)Construct(type, application, mode, null);
                    manager.Add(factory, true);
                    // The EMI receiver application keeps its signal list set-up.
                    if (application is EmiApplication emi && factory is BriroDor.Measurements.EmiSignalListStateFactory signalList) emi.EmiSignalListStateFactory = signalList;
                }
                // The mode's radio standard, where its set-up gives none: none selected.
                if (!application.DataDictionary.Contains(BriroDor.Names.RadioStandard))
                    ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add(BriroDor.Names.RadioStandard,
                        new Keysight.SA.Data.EnumParameter<BriroDor.Types.RadioStandard>(true) { Key = BriroDor.Names.RadioStandard, DefaultValue = BriroDor.Types.RadioStandard.None, Value = BriroDor.Types.RadioStandard.None });
                // The peak-to-average ratio of the mode's standard, where its set-up gives none: 0 dB (no standard).
                if (!application.DataDictionary.Contains("Peak To Mean Ratio For Standard"))
                    ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add("Peak To Mean Ratio For Standard", BriroDor.Measurements.AttenParamFactory.CreatePeakToAverageRatio(application.ScpiExtender));
                // The WCDMA, 1xEV-DO, VMA, ZigBee, WLAN, Bluetooth and broadcast video modes' radio device, which no set-up factory of src/ makes: the base station.
                if ((mode.MeasMode == BriroDor.Measurements.MeasMode.WCDMA || mode.MeasMode == BriroDor.Measurements.MeasMode.CDMA1XEVDO || mode.MeasMode == BriroDor.Measurements.MeasMode.WLAN || mode.MeasMode == BriroDor.Measurements.MeasMode.BLUETOOTH
                    || mode.MeasMode == BriroDor.Measurements.MeasMode.Vma || mode.MeasMode == BriroDor.Measurements.MeasMode.ZigBee || Modes.BroadcastVideo(mode.MeasMode)) && !application.DataDictionary.Contains("Radio Device"))
                    ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add("Radio Device",
                        new Keysight.SA.Data.EnumParameter<BriroDor.Types.RadioDevice>(true) { Key = "Radio Device", DefaultValue = BriroDor.Types.RadioDevice.BTS, Value = BriroDor.Types.RadioDevice.BTS });
                // The noise figure settings of the mode that no set-up factory makes: its second-frequency-plan
                // licence (the licence stand-ins refuse), no strip chart view, the first uncertainty calculator, no smart noise source attached.
                foreach (var key in new[] { "2FPLicense", "StripChartViewEnabled", "EnableNewUncertaintyCalculator", "Thread SNS Attached" })
                    if (!application.DataDictionary.Contains(key))
                        ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add(key, new Keysight.SA.Data.BooleanParameter { Key = key });
                // The analog demod mode's diagnostics that no set-up factory makes: no simulated data, no engine
                // logging or speed diagnostics, arbitrary sample rates allowed.
                var diagnostics = (Keysight.SA.Data.DataDictionary)application.DataDictionary;
                foreach (var key in new[] { "DiagDemodSim", "DiagBebop", "DiagSpeed", "DisableArbitrarySample" })
                    if (!diagnostics.Contains(key)) diagnostics.Add(key, new Keysight.SA.Data.BooleanParameter { Key = key });
                if (!diagnostics.Contains("DiagSimData")) diagnostics.Add("DiagSimData", new Keysight.SA.Data.IntParameter { Key = "DiagSimData" });
                if (!diagnostics.Contains("DiagSimDataGroupDelayT")) diagnostics.Add("DiagSimDataGroupDelayT", new Keysight.SA.Data.DoubleParameter { Key = "DiagSimDataGroupDelayT" });
                // The mode's noise floor extension, where its set-up gives none: off (the licence stand-in refuses it).
                if (!diagnostics.Contains("NoiseCorrections")) diagnostics.Add("NoiseCorrections", BriroDor.Measurements.NoiseReducStateFactory.CreateNfeState());
                // The mode's y axis unit, where its set-up gives none: dBm.
                if (!application.DataDictionary.Contains("Y Axis Unit"))
                    ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add("Y Axis Unit",
                        new Keysight.SA.Data.AmplitudeUnitParameter { Key = "Y Axis Unit", DefaultValue = Keysight.SA.Data.AntennaAmplitudeUnit.dBm, Value = Keysight.SA.Data.AntennaAmplitudeUnit.dBm });
                // Whether the cdma2000 presets follow the 97/98 band class tables, where the set-up gives no such setting: off.
                if (!application.DataDictionary.Contains(BriroDor.Names.Is97d98dBandClass))
                    ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add(BriroDor.Names.Is97d98dBandClass,
                        new Keysight.SA.Data.EnumParameter<OffOn>(true) { Key = BriroDor.Names.Is97d98dBandClass, DefaultValue = OffOn.Off, Value = OffOn.Off });
                _owned[application] = new HashSet<object>(Registered().Except(before));
                _applications[mode.Name] = application;
            }
            return application;
        }

        // The installed mode's application that a measurement leases (the flexible capture's radio standards), by the
        // name the code asks for: created as :INSTrument:SELect creates it, not made current, with the measurements the
        // code leases under the names it reads them by. A mode the start lacks, or one whose leased measurements it cannot make, has none.
        ApplicationBase Lease(string name)
        {
            if (!ApplicationContainer.Leased.TryGetValue(name, out var lease)) return null;
            if (_leased.TryGetValue(name, out var leased)) return leased;
            var mode = Modes.All.First(m => m.Name == lease.Key);
            var application = Open(mode);
            var data = (Keysight.SA.Data.DataDictionary)application.DataDictionary;
            try
            {
                LteAdvCarriers(application, mode);
                foreach (var meas in lease.Value)
                {
                    if (data.Contains(meas.Key)) continue;
                    var entry = mode.Measurements.FirstOrDefault(e => e.TypeName == "BriroDor.Measurements." + meas.Value) ?? new Entry(meas.Key, meas.Value);
                    var measurement = application.Measurements.Values.OfType<MeasurementBase>().FirstOrDefault(m => m.GetType().FullName == entry.TypeName);
                    // A measurement the host creates starts from its preset state (its standard's settings).
                    if (measurement == null) (measurement = Create(mode, application, entry)).HostPreset();
                    if (!data.Contains(meas.Key)) data.Add(meas.Key, measurement.DataDictionary);
                }
            }
            catch (Exception e) { Console.Error.WriteLine("The " + mode.Name + " mode's measurements cannot be leased: " + e); application = null; }
            // The selected LTE-Advanced mode's carrier list is current again.
            if (_mode != null) LteAdvCarriers(_application, _mode);
            return _leased[name] = application;
        }

        void LteAdvCarriers(ApplicationBase application, Mode mode)
        {
            // The LTE-Advanced modes' (and the multi-carrier mode's) application, selected or leased: the carrier list of its duplex mode and the adapter through which
            // its measurements read the common carrier settings.
            if (mode.MeasMode == BriroDor.Measurements.MeasMode.FDDLTEADV || mode.MeasMode == BriroDor.Measurements.MeasMode.TDDLTEADV || mode.Name == "MC")
            {
                BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.Mode = mode.MeasMode == BriroDor.Measurements.MeasMode.TDDLTEADV ? BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.LteAdvMode.TDD : BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.LteAdvMode.FDD;
                // The code keeps one carrier list for each duplex mode: made (again) where another application's list holds the slot.
                if (BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.DataDictionary != application.DataDictionary)
                {
                    BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.CreateLteAdvEntireCarrierInfo(application, BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.MaxCarrierNum);
                    BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.CreateLteAdvAscendingOrderEntireCarrierInfo();
                }
                if (!application.DataDictionary.Contains("CommonParametersAdapterRef"))
                {
                    ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add("CommonParametersAdapterRef", new BriroDor.Measurements.LteAdvCommon.LteAdvParametersAdapter(application.DataDictionary));
                    // The power measurements' settings of each component carrier: its bandwidth (the mode's), the channel power
                    // integration bandwidth and the ACP noise and SEM integration bandwidths of the base and the mobile station.
                    var bandwidths = application.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("ModeDemodLTEBW");
                    for (int i = 0; i < BriroDor.Measurements.LteAdvNameStrings.LteAdvPowerMeasParamSet.Length; i++)
                    {
                        var set = new Keysight.SA.Data.DataDictionary(BriroDor.Measurements.LteAdvNameStrings.LteAdvPowerMeasParamSet[i]);
                        set.Add("DemodLTEBW", bandwidths[i]);
                        set.Add(BriroDor.Measurements.LteAdvNameStrings.CHPIntegrationBW, new Keysight.SA.Data.FrequencyParameter { Key = BriroDor.Measurements.LteAdvNameStrings.CHPIntegrationBW, Value = BriroDor.LteAdv.LteAdvUtils.GetChannelSpacing(bandwidths[i]) });
                        foreach (var key in new[] { BriroDor.Measurements.LteAdvNameStrings.ACPMeasurementNoiseBW, BriroDor.Measurements.LteAdvNameStrings.SEMIntegrationBW })
                        {
                            var pair = new Keysight.SA.Data.FrequencyParameterArray { Key = key, Size = 2 };
                            pair[0].Value = BriroDor.LteAdv.LteAdvUtils.GetBsTransmissionBandwidth(bandwidths[i]);
                            pair[1].Value = BriroDor.LteAdv.LteAdvUtils.GetMsTransmissionBandwidth(bandwidths[i]);
                            set.Add(key, pair);
                        }
                        ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add(set.Name, set);
                    }
                }
            }
        }

        void Select(ApplicationBase application, Mode mode)
        {
            LteAdvCarriers(application, mode);
            // The NR5G mode's application: its carriers, as its measurements read them, and its common carrier settings' adapter.
            if (mode.MeasMode == BriroDor.Measurements.MeasMode.NR5G && !application.DataDictionary.Contains("EntireCarrierInfo"))
                ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add("EntireCarrierInfo", new BriroDor.Measurements.NR5GCommon.NR5GEntireCarrierInfo(application));
            if (mode.MeasMode == BriroDor.Measurements.MeasMode.NR5G && !application.DataDictionary.Contains("CommonParametersAdapterRef"))
                ((Keysight.SA.Data.DataDictionary)application.DataDictionary).Add("CommonParametersAdapterRef", new BriroDor.Measurements.NR5GCommon.NR5GParametersAdapter(application.DataDictionary));
            // The MSR mode's application: the carrier list its measurements read, over the mode's carrier set-up.
            if (mode.MeasMode == BriroDor.Measurements.MeasMode.MSR && BriroDor.Measurements.Msr.MsrEntireCarrierInfo.DataDictionary != application.DataDictionary)
                BriroDor.Measurements.Msr.MsrEntireCarrierInfo.CreateMsrEntireCarrierInfo(application, BriroDor.Measurements.Msr.MsrModeSetupStateFactory.MaxNumCarriers);
            _mode = mode;
            _application = application;
            Join();
        }

        // The measurement, created once in the current mode, made current as the host swaps one in.
        void Configure(string header)
        {
            string name = header.Substring(header.LastIndexOf(':') + 1);
            var entry = _mode.Measurements.FirstOrDefault(e => ScpiMnemonicMatches(e.ScpiName, name));
            if (entry == null) throw new InstrumentException(ScpiStatusNumber.UndefinedHeader);
            var measurement = _application.Measurements.Values.OfType<MeasurementBase>().FirstOrDefault(m => m.GetType().FullName == entry.TypeName && (entry.Arguments == null || m.ScpiName == entry.ScpiName));
            bool created = measurement == null;
            if (measurement == null) measurement = Create(_mode, _application, entry);
            _application.CurrentMeasurement = measurement;
            // The host builds the measurement's commands before it swaps the measurement in.
            Join();
            measurement.HostSwapIn();
            // A measurement the host creates starts from its preset state (its standard's settings, a noise figure's frequency list).
            if (created) measurement.HostPreset();
        }

        // The measurement of an entry, created in a mode's application and added to it.
        MeasurementBase Create(Mode mode, ApplicationBase application, Entry entry)
        {
            var type = typeof(BriroDor.Measurements.MeasMode).Assembly.GetType(entry.TypeName, true);
            var before = Registered();
            MeasurementBase measurement;
            // A measurement that could not be made is not the mode's current one.
            var current = application.CurrentMeasurement;
            try {
            measurement = (MeasurementBase)Construct(type, application, mode, entry.ScpiName);
            // The host initializes a measurement that asks for it (Init) once it is constructed.
            try { type.GetMethod("Init", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null)?.Invoke(measurement, null); }
            catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            // The host joins a measurement to its engine by the application's name.
            try
            {
                type.GetMethod("ConstructRelationWithMac", new[] { typeof(string) })?.Invoke(measurement, new object[] { application.Name });
                // or with the engines' assembly, where the measurement asks for it
                type.GetMethod("ConstructRelationWithMac", new[] { typeof(string), typeof(Assembly) })?.Invoke(measurement, new object[] { application.Name, typeof(BriroDor.MAC.MacEngineBase).Assembly });
                // and the flexible captures' radio standards to that engine's mode interfaces (WLAN, and the SA's legacy ones)
                type.GetMethod("InitialRadioStandardInterface", Type.EmptyTypes)?.Invoke(measurement, null);
                type.GetMethod("InitialLegacyModeInterface", Type.EmptyTypes)?.Invoke(measurement, null);
            }
            catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            catch { try { application.CurrentMeasurement = current; } catch { } throw; }
            _owned[measurement] = new HashSet<object>(Registered().Except(before));
            // The host hands the ISDB-T modulation analysis its auto-detect progress dialog where there is a display.
            if (measurement is BriroDor.Measurements.ISDBTEvmMeasurement.ISDBTEvmMeasurement isdbt && Display.Available)
                isdbt.AutoDetectProgressDialog = Display.Create(() => new BriroDor.Measurements.ISDBTEvmMeasurement.AutoDetectProgress(true));
            application.AddMeasurement(measurement);
            return measurement;
        }

        static bool ScpiMnemonicMatches(string mixed, string text)
        {
            string t = text.ToUpperInvariant(), shortForm = new string(mixed.Where(c => !char.IsLower(c)).ToArray());
            return t == mixed.ToUpperInvariant() || t == shortForm;
        }

        // The commands of the current mode and measurement: the host's own, the settings' registered commands
        // (the application's and the current measurement's), the measurement's AddScpi and its result queries.
        void Join()
        {
            var tree = new ScpiTree();
            _application.ApplicationTree = tree;
            var measurement = _application.CurrentMeasurement;
            // The settings of the measurement's parameter sets (dictionaries in its own, one per component carrier, say),
            // whose commands the measurement joins itself in its AddScpi.
            var sets = new HashSet<object>();
            if (measurement?.DataDictionary is Keysight.SA.Data.DataDictionary data)
                foreach (var set in data.Keys.Cast<string>().Select(k => data[k]).OfType<Keysight.SA.Data.DataDictionary>().Where(d => d.Parent == data))
                    foreach (var key in set.Keys.Cast<string>()) if (data[key] != set[key]) sets.Add(set[key]);
            foreach (var parameter in Registered())
            {
                if (sets.Contains(parameter)) continue;
                bool mine = _owned[_application].Contains(parameter) || (measurement != null && _owned[measurement].Contains(parameter));
                bool other = _owned.Any(o => o.Value.Contains(parameter));
                if (mine || !other) JoinSetting(tree, parameter);
            }
            // The platform's commands that measurements hang theirs on: :INITiate:<meas> (which runs the measurement),
            // :CONFigure, :TRACe:<meas>, :MMEMory:STORe and :LOAD, :DISPlay.
            foreach (var path in new[] { ":CONFigure", ":TRACe", ":MMEMory:STORe", ":MMEMory:LOAD", ":DISPlay" }) tree.AddNodeToRoot(path);
            if (measurement?.ScpiName is string own)
            {
                tree.AddNodeToRoot(":INITiate:" + own, new ScpiCommand(new CommandUIAction(new Action(Initiate))));
                tree.AddNodeToRoot(":TRACe:" + own);
            }
            measurement?.AddScpi(tree);
            // A measurement's raw commands (its own tree of the analyzer's, such as :LIST).
            measurement?.GetType().GetMethod("AddRawScpi", new[] { typeof(ScpiTree) })?.Invoke(measurement, new object[] { tree });
            AddHostCommands(tree);
            _tree = tree;
        }

        // Every setting given a remote command, by the state factories or the SCPI extender.
        List<object> Registered()
        {
            var list = StateFactoryBase.ScpiRegistered().Where(p => !_earlier.Contains(p)).ToList();
            foreach (var key in _application?.ScpiExtender.ScpiTable.Keys.Cast<object>() ?? Enumerable.Empty<object>())
                if (!list.Contains(key)) list.Add(key);
            foreach (var application in _applications.Values)
                foreach (var key in application.ScpiExtender.ScpiTable.Keys.Cast<object>())
                    if (!list.Contains(key)) list.Add(key);
            return list;
        }

        void JoinSetting(ScpiTree tree, object setting)
        {
            if (!(setting is Keysight.SA.Data.IParameter) && !(setting is Keysight.SA.Data.IParameterArray)) return;
            var commands = new List<string>(StateFactoryBase.GetScpiCommands(setting));
            string query = null;
            foreach (var application in _applications.Values)
            {
                var extender = application.ScpiExtender;
                if (extender.GetScpiCommand(setting) is string command) commands.Insert(0, command);
                query = query ?? extender.GetScpiQuery(setting);
                commands.AddRange(extender.GetScpiAlias(setting).OfType<string>());
            }
            // An immediate action that takes no arguments: a command with no value that runs it.
            if (setting is Keysight.SA.Data.ImmediateAction action && action.CallbackDelegate?.Method.GetParameters().Length == 0)
            {
                foreach (var path in commands.Distinct())
                    tree.AddNodeToRoot(path, new ScpiCommand(new CommandUIAction(new Action(() => action.Execute()))));
                commands.Clear();
            }
            // One that takes the number of its array's element (a marker's): the header's last suffix.
            if (setting is Keysight.SA.Data.ImmediateAction indexed && indexed.IsArray && indexed.CallbackDelegate?.Method.GetParameters().Length == 1)
            {
                foreach (var path in commands.Distinct())
                {
                    var m = System.Text.RegularExpressions.Regex.Matches(path, @"<(\d*)>").Cast<System.Text.RegularExpressions.Match>().LastOrDefault();
                    if (m == null) continue;
                    string owner = System.Text.RegularExpressions.Regex.Replace(path.Substring(0, m.Index), "<[^>]*>", "");
                    ScpiNode chooser = null;
                    tree.AddNodeToRoot(System.Text.RegularExpressions.Regex.Replace(path, "<[^>]*>", ""), new ScpiCommand(new CommandUIAction(new Action(() => indexed.Execute(chooser?.NumericSuffix?.Value ?? 1)))));
                    chooser = tree.FindNode(owner);
                    int max = m.Groups[1].Length > 0 ? int.Parse(m.Groups[1].Value) : int.MaxValue;
                    if (chooser != null && (chooser.NumericSuffix == null || chooser.NumericSuffix.MaxValue < max)) chooser.NumericSuffix = new NumericSuffixDataElement(max) { MinValue = 1 };
                }
                commands.Clear();
            }
            foreach (var path in commands.Distinct())
                JoinPath(tree, path, setting, true);
            if (query != null && !commands.Contains(query.TrimEnd('?')))
                JoinPath(tree, query.TrimEnd('?'), setting, false);
        }

        // A node written with a numeric suffix ("MARKer<>", "WINDow<6>", "TRACe<0,7>": any number, 1 to 6, 0 to 7) takes
        // one in the header; the last suffix picks the element of a parameter array, counted from the lowest suffix.
        static void JoinPath(ScpiTree tree, string path, object setting, bool command)
        {
            var suffixes = new List<KeyValuePair<string, int[]>>();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(path, @"<(\d*)(?:,(\d+))?>"))
            {
                int min = m.Groups[2].Success ? int.Parse(m.Groups[1].Value) : 1;
                int max = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : m.Groups[1].Length > 0 ? int.Parse(m.Groups[1].Value)
                    : setting is Keysight.SA.Data.IParameterArray sized && sized.Size > 0 ? sized.Size : int.MaxValue;
                suffixes.Add(new KeyValuePair<string, int[]>(System.Text.RegularExpressions.Regex.Replace(path.Substring(0, m.Index), "<[^>]*>", ""), new[] { min, max }));
            }
            var array = setting as Keysight.SA.Data.IParameterArray;
            if (array != null && suffixes.Count == 0) return;
            string bare = System.Text.RegularExpressions.Regex.Replace(path, "<[^>]*>", "");
            ScpiNode chooser = null;
            ParameterElement element = array == null ? new ParameterElement((Keysight.SA.Data.IParameter)setting) : new ParameterElement(() =>
            {
                int index = chooser.NumericSuffix.Value - suffixes[suffixes.Count - 1].Value[0];
                if (index < 0 || index >= array.Size) throw new InstrumentException(ScpiStatusNumber.HeaderSuffixOutOfRange);
                return array[index];
            });
            tree.AddNodeToRoot(bare, command ? new ScpiCommand(new ScpiParameter(element), null) : null, new ScpiQuery(null, null, new ScpiParameter(element)));
            foreach (var suffix in suffixes)
            {
                var node = tree.FindNode(suffix.Key);
                var given = node.NumericSuffix;
                if (given == null || given.MinValue > suffix.Value[0] || given.MaxValue < suffix.Value[1])
                    node.NumericSuffix = new NumericSuffixDataElement(Math.Max(suffix.Value[1], given?.MaxValue ?? 0)) { MinValue = Math.Min(suffix.Value[0], given?.MinValue ?? int.MaxValue) };
                chooser = node;
            }
        }

        void AddHostCommands(ScpiTree tree)
        {
            var text = new StringDataElement();
            var reply = new RawText();
            tree.AddNodeToRoot(":INSTrument[:SELect]", new ScpiCommand(new ScpiParameter(text), new CommandUIAction(new Action(() => Select(text.Value)))),
                new ScpiQuery(null, new QueryUIAction(new Func<string>(() => _mode.Name), reply), new ScpiParameter(reply)));
            var conf = tree.AddNodeToRoot(":CONFigure");
            foreach (var entry in _mode.Measurements)
            {
                string header = entry.ScpiName;
                conf.AddChild(header, new ScpiCommand(new CommandUIAction(new Action(() => Configure(header)))));
            }
            tree.AddNodeToRoot(":INITiate[:IMMediate]", new ScpiCommand(new CommandUIAction(new Action(Initiate))));
            var mode = _application.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Continuous Mode");
            if (mode != null)
            {
                var element = new ParameterElement(mode);
                tree.AddNodeToRoot(":INITiate:CONTinuous", new ScpiCommand(new ScpiParameter(element), null), new ScpiQuery(null, null, new ScpiParameter(element)));
            }
            tree.AddNodeToRoot("*OPC", null, new ScpiQuery(null, new QueryUIAction(new Func<string>(() => { Measurement?.WaitMeasureDone(); return "1"; }), reply), new ScpiParameter(reply)));
            tree.AddNodeToRoot("*RST", new ScpiCommand(new CommandUIAction(new Action(() => Measurement?.HostPreset()))));
            tree.AddNodeToRoot(":SYSTem:ERRor[:NEXT]", null, new ScpiQuery(null, new QueryUIAction(new Func<string>(NextError), reply), new ScpiParameter(reply)));
        }

        void Initiate()
        {
            if (Measurement == null) throw new InstrumentException(ScpiStatusNumber.ExecutionError, new InvalidOperationException("No measurement is configured"));
            // A measurement with its own INIT handling (the EMI receiver's) starts its current part there.
            var own = Measurement.GetType().GetMethod("HandleInitImmediateScpi", new[] { typeof(int) });
            if (own != null)
            {
                try { own.Invoke(Measurement, new object[] { (int)BriroDor.GPSA.InitImmediateComponent.Current }); }
                catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            else Measurement.InitiateMeasurement();
        }

        // The oldest posted error, taken off the queue.
        string NextError()
        {
            lock (_messages)
            {
                var error = _messages.Messages.FirstOrDefault(m => m.Kind == "Error");
                if (error == null) return "+0,\"No error\"";
                _messages.Messages.Remove(error);
                int number = ErrorNumbers.Of(error.Code);
                return number.ToString(CultureInfo.InvariantCulture) + ",\"" + (string.IsNullOrEmpty(error.Text) ? ErrorNumbers.Text(error.Code) : error.Text).Replace("\"", "'") + "\"";
            }
        }

        // The arguments the host hands a constructor: the application, its mode, the name, the host services and
        // the measurement configuration object that the class asks for; the others at their defaults.
        static object Construct(Type type, ApplicationBase application, Mode mode, string name)
        {
            var constructor = type.GetConstructors().Where(c => c.GetParameters().Any(p => IsApplication(p.ParameterType)))
                .OrderBy(c => c.GetParameters().Length).FirstOrDefault() ?? type.GetConstructors().OrderBy(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters().Select(p => Argument(p, application, mode, name)).ToArray();
            try { return constructor.Invoke(arguments); }
            catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static bool IsApplication(Type type) => type.IsAssignableFrom(typeof(ApplicationBase)) && type != typeof(object);

        static object Argument(ParameterInfo parameter, ApplicationBase application, Mode mode, string name)
        {
            var type = Nullable.GetUnderlyingType(parameter.ParameterType) ?? parameter.ParameterType;
            if (mode.Arguments.TryGetValue(parameter.Name, out var given)) return given;
            if (mode.Measurements.FirstOrDefault(e => e.ScpiName == name)?.Arguments?.TryGetValue(parameter.Name, out given) == true) return given;
            if (IsApplication(type)) return application;
            if (type == typeof(BriroDor.Measurements.MeasMode)) return mode.MeasMode;
            if (type == typeof(string)) return name ?? (parameter.HasDefaultValue ? parameter.DefaultValue : null);
            if (typeof(IDataDictionary).IsAssignableFrom(type)) return application.DataDictionary;
            if (type == typeof(Keysight.SA.AppCommon.ScpiExtender)) return application.ScpiExtender;
            if (type == typeof(Hashtable)) return application.DataDictionary["PlatformDatabase"];
            if (typeof(Xsa.Measurement.Core.IMeasConfig).IsAssignableFrom(type))
                return type.IsInterface || type.IsAbstract ? new Xsa.Measurement.Core.MeasConfig() : Activator.CreateInstance(type);
            if (parameter.HasDefaultValue) return parameter.DefaultValue;
            var service = InstrumentServiceProvider.GetService(type);
            if (service != null) return service;
            if (type == typeof(int)) return 1;
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (!type.IsAbstract && !type.IsInterface && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
            return null;
        }

        enum OffOn { Off, On }

        // A reply the host writes as it is (the mode's name, "1", an error entry).
        sealed class RawText : DataElement
        {
            public override object ObjectValue { get; set; }
            internal override string GetText() => ObjectValue as string;
        }
    }
}
