/*
 * Picks and scores the signal path for a noise figure measurement and publishes the results into
 * data-dictionary parameters. Optimize refreshes the cached algorithm arguments and checks that
 * every measurement frequency lies in the USB preamp range. It then runs the path algorithm,
 * selects the path marked best accuracy, and stores per-path attenuation and worst-case
 * uncertainty before updating which options are enabled. Uncertainty is computed one frequency at
 * a time through shared parameter groups and a single calculation object, each overwritten on
 * every call. Event handlers recompute the user-defined uncertainty when its inputs change, and
 * reset the selection to Disable when the frequency or ENR tables change outside profile loading.
 */
using System;
using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// NF messages and routines associated with this concern categorized under this header.
    /// </summary>  
    public class NoiseFigureSignalPathConfig : INoiseFigureSignalPathConfig
    {
        public static readonly float CompressionAdjustment = 11.0f;

        // Single instance to drive the determination of the signal path.
        private NoiseFigureSignalPathAlgorithm _signalPathAlgorithm;

        // Arguments to pass to the signal path algorithm.  Here because caching of data volume is nice.
        private NoiseFigureSignalPathArgs _signalPathArgs;

        // Uncertainty Parameter Groups
        private IUncertCalcDutParameterGroup _signalPathDutParamGroup;
        /// <summary>
        /// Noise-source and USB preamp groups are shared by every path. CalcUncertainty updates
        /// them for each frequency before the calculation reads them.
        /// </summary>
        private IUncertCalcNSParameterGroup _signalPathNsParamGroup;
        private IUncertCalcExtPreampParameterGroup _signalPathUsbPaParamGroup;
        /// <summary>
        /// One instrument group per path: Both, UsbPaOnly, IntPaOnly, None and UserDefined. Disable
        /// has no entry, so looking it up would throw KeyNotFoundException.
        /// </summary>
        private Dictionary<NoiseFigureEnums.NfigSignalPath, IUncertCalcInstParameterGroup> _signalPathInstParamGroups;

        // Calculates Uncertainty
        private INFUncertCalculation _signalPathUncertCalculation;

        // Parameters associated with signal path config
        private IEnumParameter _signalPathConfig;
        /// <summary>
        /// Per-path attenuation results, four slots in the order the algorithm returns paths.
        /// Unavailable paths are written as 0.0.
        /// </summary>
        private IListParameter _signalPathAttenResults;
        /// <summary>
        /// Per-path worst-case uncertainty. A slot holds negative infinity when the path is
        /// unavailable or overloaded.
        /// </summary>
        private IListParameter _signalPathUncertResults;

        // Parameters to calculate Uncertainty
        private IBooleanParameter _usbPreampConnection;
        private IBooleanParameter _userDefinedUsbPa;
        private IDoubleParameter _userDefinedUncertainty;
        private IListParameter _measFreqList;
        private IEnumParameter _dut;

        /// <summary>
        /// Kept for later lookups by name in the event handlers, Optimize and UpdateParamEnable.
        /// </summary>
        private IDataDictionary _data;

        // Message service
        private IMessageService _messageService;

        // Provides input parameters for signal path config
        private NoiseFigureDutProfileManager _dutProfileMgr;

        // Ctors
        /// <summary>
        /// Call only from NoiseFigureMeasurement.CreateParameters
        /// </summary>
        public NoiseFigureSignalPathConfig(IDataDictionary data, INoiseFigureENR enr, IInstrumentNoiseFigureData instData, NoiseFigureDutProfileManager dutProfileMgr)
        {
            _data = data;
            // Holds arguments built from the data dictionary and ENR source. Optimize calls Updata
            // on them before every run so the algorithm sees current values.
            _signalPathArgs = new NoiseFigureSignalPathArgs(data, enr);
            _signalPathAlgorithm = new NoiseFigureSignalPathAlgorithm();

            _signalPathConfig = data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfig);
            _signalPathAttenResults = data.SafeGet<IListParameter>(NameStrings.SignalPathConfigAttenResults);
            _signalPathUncertResults = data.SafeGet<IListParameter>(NameStrings.SignalPathConfigUncertaintyResults);

            // This parameter and "DUT" below are fetched by literal name rather than through
            // NameStrings.
            _usbPreampConnection = data.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
            _userDefinedUsbPa = data.SafeGet<IBooleanParameter>(NameStrings.UserDefinedUsbPA);
            _userDefinedUncertainty = data.SafeGet<IDoubleParameter>(NameStrings.UserDefinedUncert);
            _dut = data.SafeGet<IEnumParameter>("DUT");
            _measFreqList = data.SafeGet<IListParameter>(NameStrings.MeasFreqList);
            _dutProfileMgr = dutProfileMgr;

            // The groups and the calculation object must exist before any handler wired next can
            // reach CalcUserDefinedUncertainty.
            InitUncertaintyCalc(data, instData, enr);
            ConnectEvents();

            _messageService = InstrumentServiceProvider.GetService<IMessageService>();        
        }

        /// <summary>
        /// Builds the parameter groups once. After that only their Update methods change per
        /// frequency, and the same objects are reused for every path and every call.
        /// </summary>
        private void InitUncertaintyCalc(IDataDictionary data, IInstrumentNoiseFigureData instData, INoiseFigureENR enr)
        {
            // Init the input validation components; these should only need to be set once
            _signalPathDutParamGroup = new SignalPathUncertCalcDutParamGroup(data);
            _signalPathNsParamGroup = new SignalPathUncertCalcNsParamGroup(data);
            _signalPathUsbPaParamGroup = new SignalPathUncertCalcUsbPAParamGroup(data);

            _signalPathInstParamGroups = new Dictionary<NoiseFigureEnums.NfigSignalPath, IUncertCalcInstParameterGroup>();

            SignalPathUncertCalcInstParamGroup signalPathInstBoth = new SignalPathUncertCalcInstParamGroup(data, instData, enr, NoiseFigureEnums.NfigSignalPath.Both);
            SignalPathUncertCalcInstParamGroup signalPathInstUsbPaOnly = new SignalPathUncertCalcInstParamGroup(data, instData, enr, NoiseFigureEnums.NfigSignalPath.UsbPaOnly);
            SignalPathUncertCalcInstParamGroup signalPathInstIntPaOnly = new SignalPathUncertCalcInstParamGroup(data, instData, enr, NoiseFigureEnums.NfigSignalPath.IntPaOnly);
            SignalPathUncertCalcInstParamGroup signalPathInstNone = new SignalPathUncertCalcInstParamGroup(data, instData, enr, NoiseFigureEnums.NfigSignalPath.None);
            SignalPathUncertCalcInstParamGroup signalPathInstUserDefined = new SignalPathUncertCalcInstParamGroup(data, instData, enr, NoiseFigureEnums.NfigSignalPath.UserDefined);

            _signalPathInstParamGroups.Add(NoiseFigureEnums.NfigSignalPath.Both, signalPathInstBoth);
            _signalPathInstParamGroups.Add(NoiseFigureEnums.NfigSignalPath.UsbPaOnly, signalPathInstUsbPaOnly);
            _signalPathInstParamGroups.Add(NoiseFigureEnums.NfigSignalPath.IntPaOnly, signalPathInstIntPaOnly);
            _signalPathInstParamGroups.Add(NoiseFigureEnums.NfigSignalPath.None, signalPathInstNone);
            _signalPathInstParamGroups.Add(NoiseFigureEnums.NfigSignalPath.UserDefined, signalPathInstUserDefined);

            // A single calculation object for all paths and frequencies. Its result is read right
            // after each Calculate, before the next call overwrites it.
            _signalPathUncertCalculation = new NFUncertCalculation();

        }

        #region Events
        /// <summary>
        /// Wires three sets of listeners: user-defined inputs trigger recalculation, frequency
        /// lists invalidate the result, and ENR tables invalidate it as well.
        /// </summary>
        private void ConnectEvents()
        {
            // Listen for events that require recalculation of params
            _userDefinedUsbPa.ValueChanged += UserDefinedParamChanged;
            // A change to the selected path itself also reruns the user-defined uncertainty,
            // unless the new value is Disable.
            _signalPathConfig.ValueChanged += UserDefinedParamChanged;
            IBooleanParameter useIntPaParam = _data.SafeGet<IBooleanParameter>(NameStrings.UserDefinedIntPA);
            useIntPaParam.ValueChanged += UserDefinedParamChanged;
            IRelativeAmplitudeParameter attenParam = _data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UserDefinedAtten);
            attenParam.ValueChanged += UserDefinedParamChanged;

            // Listen for freq list events that should invaldiate the signal path config data results  
            IListParameter rfFreqListParam = _data.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
            IListParameter ifFreqListParam = _data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
            IListParameter measFreqListParam = _data.SafeGet<IListParameter>(NameStrings.MeasFreqList);
            rfFreqListParam.ValueChanged += OnFreqListValueChanged;
            ifFreqListParam.ValueChanged += OnFreqListValueChanged;
            measFreqListParam.ValueChanged += OnFreqListValueChanged;

            // Listen for enr table events that should invaldiate the signal path config data results  
            IBooleanParameter useCommonEnrTableParam = _data.SafeGet<IBooleanParameter>(NameStrings.UseCommonENRTable);
            IListParameter measEnrFreqParam = _data.SafeGet<IListParameter>(NameStrings.MeasENRFrequencies);
            IListParameter measEnrValuesParam = _data.SafeGet<IListParameter>(NameStrings.MeasENRValues);
            IListParameter calEnrFreqParam = _data.SafeGet<IListParameter>(NameStrings.CalENRFrequencies);
            IListParameter calEnrValuesParam = _data.SafeGet<IListParameter>(NameStrings.CalENRValues);

            // Toggling the common-ENR-table flag goes to the measurement-table handler, so it
            // invalidates whenever the other conditions allow.
            useCommonEnrTableParam.ValueChanged += OnMeasEnrTableChanged;
            measEnrFreqParam.ValueChanged += OnMeasEnrTableChanged;
            measEnrValuesParam.ValueChanged += OnMeasEnrTableChanged;
            // Calibration-table edits have their own handler because they matter only when a
            // separate calibration table is in use.
            calEnrFreqParam.ValueChanged += OnCalEnrTableChanged;
            calEnrValuesParam.ValueChanged += OnCalEnrTableChanged;
        }

        /// <summary>
        /// Skipped when the path is Disable. Because Clear sets Disable, clearing through the
        /// config listener never starts a recalculation.
        /// </summary>
        private void UserDefinedParamChanged(object sender, EventArgs e)
        {
            // Recalculate uncertainty for user defined, if user defined in place
            if ((NoiseFigureEnums.NfigSignalPath)_signalPathConfig.Value != NoiseFigureEnums.NfigSignalPath.Disable)
            {
                CalcUserDefinedUncertainty();
            }
        }

        private void OnFreqListValueChanged(object sender, EventArgs e)
        {
            // Ignored while a DUT profile is loading, and when the path is already Disable, so the
            // advisory is posted only when an active result is actually dropped.
            if (!_dutProfileMgr.LoadingProfile && (NoiseFigureEnums.NfigSignalPath)_signalPathConfig.Value != NoiseFigureEnums.NfigSignalPath.Disable)
            {
                Clear();
                _messageService.PostAdvisoryMsg("Frequency changed, Signal Path Configuration invalidated.");
            }
        }

        private void OnMeasEnrTableChanged(object sender, EventArgs e)
        {
            if (!_dutProfileMgr.LoadingProfile && (NoiseFigureEnums.NfigSignalPath)_signalPathConfig.Value != NoiseFigureEnums.NfigSignalPath.Disable)
            {
                Clear();
                _messageService.PostAdvisoryMsg("ENR table changed, Signal Path Configuration invalidated.");
            }

        }

        private void OnCalEnrTableChanged(object sender, EventArgs e)
        {
            if (!_dutProfileMgr.LoadingProfile && (NoiseFigureEnums.NfigSignalPath)_signalPathConfig.Value != NoiseFigureEnums.NfigSignalPath.Disable)
            {
                // With the common table in use, the calibration ENR table does not feed the
                // result, so edits to it leave the configuration valid.
                bool useCommonEnrTable = _data.SafeGetValue<bool>(NameStrings.UseCommonENRTable);
                if (useCommonEnrTable == false)
                {
                    Clear();
                    _messageService.PostAdvisoryMsg("ENR table changed, Signal Path Configuration invalidated.");
                }
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Runs the full selection. It writes the USB preamp capability, attenuation results,
        /// selected path, per-path uncertainties and the enable states, in that order.
        /// </summary>
        public void Optimize()
        {
            _signalPathArgs.Updata();

            IBooleanParameter canUseUsbPreamp = _data.SafeGet<IBooleanParameter>(NameStrings.CanUseUsbPreamp);
            // The capability is stored in its own parameter and also steers the algorithm and
            // UpdateParamEnable below.
            canUseUsbPreamp.Value = CanUseUsbPreamp();

            if (!canUseUsbPreamp.Value)
            {
                _messageService.PostAdvisoryMsg("RF Input frequency out of USB Preamp frequency range.\r\n" +
                    "“Both” and “USB PA Only” options are disabled.");
            }

            // Each returned path maps by index to a slot in the four-element result arrays, so the
            // algorithm must return no more than four paths.
            SignalPath[] signalPaths = _signalPathAlgorithm.Execute(_signalPathArgs, canUseUsbPreamp.Value);

            bool bestAccuracyPathFound = false;
            double[] attenResults = new double[] { 0.0, 0.0, 0.0, 0.0 };
            // Stays Disable if no returned path is marked best accuracy. In that case the
            // selection is written back as Disable.
            NoiseFigureEnums.NfigSignalPath bestAccuracySignalPath = NoiseFigureEnums.NfigSignalPath.Disable;

            for (int i = 0; i < signalPaths.Length; i++)
            {
                if (signalPaths[i].BestAccuracy)
                {
                    AssertUtil.DebugAssert("NFIG Optimize Signal Path", bestAccuracyPathFound == false, "Should not find two signal paths!");
                    bestAccuracyPathFound = true;
                    bestAccuracySignalPath = signalPaths[i].Path;
                }

                if (signalPaths[i].Available)
                {
                    attenResults[i] = signalPaths[i].Attenuation;
                }
                else
                {
                    attenResults[i] = 0.0;                    
                }
            }

            AssertUtil.DebugAssert("SingalPathConfig.Optimize()", bestAccuracyPathFound, "Best Accuracy Signal Path was not found!");
            _signalPathAttenResults.Value = new Keysight.Ccl.Api.UI.ListValue(attenResults);
            // The path is selected before the uncertainties are computed. The config listener may
            // therefore already run the user-defined recalculation, which CalculateUncertainties
            // repeats at its end.
            _signalPathConfig.Value = bestAccuracySignalPath;
            CalculateUncertainties(signalPaths);

            UpdateParamEnable(canUseUsbPreamp.Value);
        }

        /// <summary>
        /// Drops the selection and the attenuation list. Uncertainty results and the user-defined
        /// uncertainty keep their last values.
        /// </summary>
        public void Clear()
        {
            _signalPathConfig.Value = NoiseFigureEnums.NfigSignalPath.Disable;
            _signalPathAttenResults.Value = _signalPathAttenResults.DefaultValue;
        }

        /// <summary>
        /// Checks the selected path against whether a USB preamp is connected. Examples: Both with
        /// no preamp gives UsbPreampRequired; IntPaOnly or None with a preamp gives
        /// UsbPreampNotRequired; UserDefined with its USB PA flag off but a preamp connected gives
        /// UsbPreampNotRequired.
        /// </summary>
        public SignalPathError VerifySignalPath()
        {
            NoiseFigureEnums.NfigSignalPath selectedSignalPath = (NoiseFigureEnums.NfigSignalPath)_signalPathConfig.Value;

            if (selectedSignalPath == NoiseFigureEnums.NfigSignalPath.Disable)
            {
                return SignalPathError.NoError;
            }

            SignalPathError error = SignalPathError.NoError;

            // Every non-Disable value not listed, including IntPaOnly and None, falls to default,
            // which expects no preamp.
            switch (selectedSignalPath)
            {
                case NoiseFigureEnums.NfigSignalPath.Both:
                case NoiseFigureEnums.NfigSignalPath.UsbPaOnly:

                    if (!_usbPreampConnection.Value)
                        error = SignalPathError.UsbPreampRequired;
                    break;

                case NoiseFigureEnums.NfigSignalPath.UserDefined:

                    if (_usbPreampConnection.Value != _userDefinedUsbPa.Value)
                    {
                        if (_userDefinedUsbPa.Value == true)
                        {
                            error = SignalPathError.UsbPreampRequired;
                        }
                        else
                        {
                            error = SignalPathError.UsbPreampNotRequired;
                        }
                    }
                    break;

                default:
                    if (_usbPreampConnection.Value)
                        error = SignalPathError.UsbPreampNotRequired;
                    break;
            }

            return error;
        }
        #endregion

        #region private methods

        /// <summary>
        /// For each path, keeps the largest uncertainty across all measurement frequencies. For
        /// example, values 0.3, 0.5 and 0.4 store 0.5. An empty frequency list leaves negative
        /// infinity, the same marker used for unavailable paths.
        /// </summary>
        private void CalculateUncertainties(SignalPath[] signalPaths)
        {
            double[] uncertResults = new double[] { 0.0, 0.0, 0.0, 0.0 };
            
            for (int i = 0; i < signalPaths.Length; i++)
            {
                SignalPath currPath = signalPaths[i];
                double maxUncertainty = Double.NegativeInfinity;

                // If signal path is not available or has overload, set uncert to -infinity meaning NA.
                if (!currPath.Available || currPath.Overload)
                {
                    uncertResults[i] = maxUncertainty;
                    continue;
                }

                // Calculate for all meas frequencies, they should always be in sorted order ascending
                for (int j = 0; j < _measFreqList.Value.Length; j++)
                {                    
                    double uncertainty = CalcUncertainty(j, currPath.Path);
                    if (uncertainty > maxUncertainty)
                    {
                        maxUncertainty = uncertainty;
                    }
                }

                uncertResults[i] = maxUncertainty;                
            }

            _signalPathUncertResults.Value = new Keysight.Ccl.Api.UI.ListValue(uncertResults);

            // Must pass the user defined signal path 
            CalcUserDefinedUncertainty();
        }

        /// <summary>
        /// Starts from 0.0 rather than negative infinity, so an empty frequency list, or results
        /// all below zero, yields 0.0.
        /// </summary>
        private void CalcUserDefinedUncertainty()
        {
            int numFreqs = _measFreqList.Value.Length;
            double maxUncertainty = 0.0;

            for (int i = 0; i < numFreqs; i++)
            {
                double uncert = CalcUncertainty(i, NoiseFigureEnums.NfigSignalPath.UserDefined);
                if (uncert > maxUncertainty)
                {
                    maxUncertainty = uncert;
                }
            }

            _userDefinedUncertainty.Value = maxUncertainty;
        }

        /// <summary>
        /// Computes the uncertainty at one measurement frequency for one path. It loads the
        /// noise-source group with the measurement and calibration ENR frequencies, the USB preamp
        /// group with the measurement frequency, and the chosen instrument group with all three.
        /// Only then does it run the basic and full calculations. The order matters because the
        /// groups are shared and hold whatever frequency was last loaded.
        /// </summary>
        private double CalcUncertainty(int freqIndex, NoiseFigureEnums.NfigSignalPath signalPath)
        {
            double nsFreq = NoiseFigureFunctions.GetEnrFreq(_data, freqIndex, false);
            double nsCalFreq = NoiseFigureFunctions.GetEnrFreq(_data, freqIndex, true);
            double measFreq = (double)_measFreqList.Value[freqIndex];

            _signalPathNsParamGroup.Update(nsFreq, nsCalFreq);
            _signalPathUsbPaParamGroup.Update(measFreq);

            // select appropriate inst group
            IUncertCalcInstParameterGroup instGroup = _signalPathInstParamGroups[signalPath];
            instGroup.Update(nsFreq, nsCalFreq, measFreq);

            bool useUsbPreamp = UseUsbPreamp(signalPath);

            _signalPathUncertCalculation.CalculateBasicParams(_signalPathDutParamGroup,
                        _signalPathNsParamGroup, instGroup, _signalPathUsbPaParamGroup, useUsbPreamp);

            // Any DUT type other than Amp turns on math mode for the calculation.
            bool runMathMode = ((DUTTypes)_dut.Value) != DUTTypes.Amp;

            _signalPathUncertCalculation.Calculate(useUsbPreamp, runMathMode, false);

            // Of the calculation's results, only UserCalUncertainty is returned.
            return _signalPathUncertCalculation.UserCalUncertainty;
        }

        /// <summary>
        /// Both and UsbPaOnly always use the USB preamp, and UserDefined follows its own flag.
        /// Every other value, including Disable, does not use it.
        /// </summary>
        private bool UseUsbPreamp(NoiseFigureEnums.NfigSignalPath signalPath)
        {
            bool useUsbPreamp = false;

            switch (signalPath)
            {
                case NoiseFigureEnums.NfigSignalPath.Both:
                case NoiseFigureEnums.NfigSignalPath.UsbPaOnly:
                    useUsbPreamp = true;
                    break;

                case NoiseFigureEnums.NfigSignalPath.UserDefined:
                    useUsbPreamp = _userDefinedUsbPa.Value;
                    break;

                case NoiseFigureEnums.NfigSignalPath.IntPaOnly:
                case NoiseFigureEnums.NfigSignalPath.None:
                default:
                    useUsbPreamp = false;
                    break;
            }

            return useUsbPreamp;
        }

        /// <summary>
        /// Finds the lowest and highest measurement frequency and requires both to lie inside the
        /// preamp range. For example, {2e9, 0.5e9, 4e9} gives min 0.5e9 and max 4e9. It reads
        /// element 0 first, so the list must not be empty.
        /// </summary>
        bool CanUseUsbPreamp()
        {
            // If any frequency in the list is not within the frequency range of the USB PA, the USB Preamp can't be used.

            double rfInputMinFreq = (double)_measFreqList.Value[0];
            double rfInputMaxFeq = (double)_measFreqList.Value[0];

            for (int i = 1; i < _measFreqList.Value.Length; i++)
            {
                double freq = (double)_measFreqList.Value[i];
                if (rfInputMinFreq > freq)
                {
                    rfInputMinFreq = freq;
                }
                if (rfInputMaxFeq < freq)
                {
                    rfInputMaxFeq = freq;
                }
            }

            return (rfInputMinFreq >= _signalPathArgs.UsbPreampMinFreq && rfInputMaxFeq <= _signalPathArgs.UsbPreampMaxFreq);
        }

        /// <summary>
        /// Entries 0 and 1 of the on/off list follow canUseUsbPreamp, matching the advisory that
        /// Both and USB PA Only are disabled.
        /// </summary>
        void UpdateParamEnable(bool canUseUsbPreamp)
        {
            IBooleanParameterArray onOffList = _data.SafeGet<IBooleanParameterArray>(NameStrings.SingalPathConfigOnOffList);

            ((IScpiFactoryObject)onOffList[0]).Enabled = canUseUsbPreamp;
            ((IScpiFactoryObject)onOffList[1]).Enabled = canUseUsbPreamp;

            if (!canUseUsbPreamp)
            {
                // When the preamp cannot be used, the user-defined USB PA flag is enabled if
                // needed, forced to false, and then disabled, so the false value is written while
                // the parameter is enabled.
                if (!((IScpiFactoryObject)_userDefinedUsbPa).Enabled)
                {
                    ((IScpiFactoryObject)_userDefinedUsbPa).Enabled = true;
                }

                _userDefinedUsbPa.Value = false;
                ((IScpiFactoryObject)_userDefinedUsbPa).Enabled = false;
            }

            ((IScpiFactoryObject)_userDefinedUsbPa).Enabled = canUseUsbPreamp;
        }
        #endregion           
    }
}
