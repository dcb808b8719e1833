/*
 * Runs a multi-carrier conformance EVM measurement. Construction registers parameter state
 * factories, two WCDMA SCPI queries, per-format result rows and parameter dependencies. The
 * lifecycle overrides drive an MsrCevmMac through setup, acquisition and result generation.
 * InitializeSamManager builds eleven format categories, whose rows each bind a result index to
 * selection-list keys in the data dictionary, and shares them under 100 carrier categories.
 * ConstructRelationWithMac creates the MAC, the setup helper and the result generator, so it must
 * run before PrepareResources or any lifecycle override. Result generation holds
 * ResultUpdateSyncRoot, the lock also given to the result serializer. Progress is published
 * through ProgressPercentage and the ProgressChanged flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Msr;
using BriroDor.Msr;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Xsa.Measurement.Core;
using BriroDor.Measurements.VSA;
using DataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using KDataDictionary = Keysight.SA.Data.DataDictionary;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// OnSetup, OnAcquisition, OnProcessResults and OnAbort override MeasurementBase hooks. Each of
    /// them dereferences _mac without a null check. OnSetup and OnProcessResults also use
    /// _macSetupHelper and _resultGenerator, which are only assigned at the end of
    /// ConstructRelationWithMac.
    /// </summary>
    public class MsrCevmMeasurement : MeasurementBase, ISAMMeasurement
    {
        /// <summary>
        /// Created by cast from the MAC factory in ConstructRelationWithMac. It stays null before
        /// that call and is set back to null by Dispose, so every lifecycle override depends on
        /// that call having been made.
        /// </summary>
        private MsrCevmMac _mac;
        private MacSetupHelper _macSetupHelper;
        /// <summary>
        /// Built with the MAC and the status bits manager. PrepareResources allocates its
        /// ResultArraySegment and then resizes it to zero. Its Execute runs only inside the
        /// ResultUpdateSyncRoot lock.
        /// </summary>
        private ResultGenerator _resultGenerator;
        /// <summary>
        /// Only created when the swept acquisition handler was created. Otherwise it stays null,
        /// and OnSetup passes that null on to DoAutoAttenIfRequired.
        /// </summary>
        private AutoAttenuator _autoAttenMop;
        /// <summary>
        /// Set by OnAbort and cleared at the start of each OnSetup. OnProcessResults checks it and
        /// returns early, so an aborted cycle neither regenerates results nor raises ResultUpdated.
        /// </summary>
        private bool _aborted;
        /// <summary>
        /// Fetched once in Initialize. It holds 0 after OnSetup, follows the MAC's
        /// ProgressPercentage while acquiring, and is set to 100 once results are generated.
        /// </summary>
        private IDoubleParameter _progressPercentage;
        /// <summary>
        /// Both event helpers are built in CreateStateFactories from the data dictionary and
        /// EventsManager. Of the two, only the trigger helper is called again, from
        /// PrepareResources.
        /// </summary>
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;
        /// <summary>
        /// These strings are passed as FormatString to result rows together with a unit string.
        /// _noPoint is used for counts, indexes, codes and slot numbers. Rows that format through a
        /// StringFormatFunc get null for both the format and the unit.
        /// </summary>
        private const String _f2Points = "F2";
        private const String _f3Points = "F3";
        private const String _f5Points = "F5";
        private const String _noPoint = "G";
        /// <summary>
        /// Created together with _mac, but it can come back null. In that case no auto attenuator
        /// is built and IsAutoRangingEquipped is set to false.
        /// </summary>
        private IMacSyncEngine _commonSweptAcq;

        /// <summary>
        /// Set to true on every progress update: at setup, on each MAC progress event and after
        /// results. Nothing in this class clears it, so whoever reads it is expected to reset it.
        /// </summary>
        internal bool ProgressChanged { get; set; }

        /// <summary>
        /// Holds 100 CarrierCategory objects. All of them share one array of eleven format
        /// categories, so a row definition object is the same for every carrier.
        /// </summary>
        internal IEnumerable<ICategory> ResultCategories { get; private set; }

        /// <summary>
        /// Created in Initialize just before the result serializer, which receives it as its lock
        /// object. OnProcessResults holds it while the result generator runs.
        /// </summary>
        internal object ResultUpdateSyncRoot { get; private set; }

        /// <summary>
        /// Raised after each OnProcessResults that was not aborted. It fires on the thread that
        /// processed results and after the lock has been released.
        /// </summary>
        public event EventHandler ResultUpdated;

        public SAMManager SAMManager { get; set; }

        /// <summary>
        /// A one-element list holding NaN. The WCDMA slot queries return this same instance when
        /// the carrier index is out of range, when the carrier is not WCDMA, or when no result
        /// entry exists.
        /// </summary>
        private ListValue _invalidTraceResult = new ListValue(new[] { double.NaN });

        /// <summary>
        /// ScpiName is set before Initialize runs because CreateStateFactories and
        /// InitializeMeasResultSerializer both read it. The read/fetch helper and the SCPI command
        /// table provider are registered only after Initialize returns.
        /// </summary>
        public MsrCevmMeasurement(IApplication parent, IMeasConfig measConfig, IScpiCommandTableProvider scpiCommandTableProvider)
            : base("CEVM", parent, measConfig)
        {
            ScpiName = "CEVM";
            DisplayName = "Conformance|EVM";
            HelpContext = 45319;
            Initialize();
            // UpdateMeasReadFetchData is the callback this helper uses to obtain its data by
            // index.
            _measReadFetch = new MeasReadFetch(ScpiName, 3, true, UpdateMeasReadFetchData);
            this.InterfaceDictionary.Add(typeof(IScpiCommandTableProvider), scpiCommandTableProvider);
        }

        /// <summary>
        /// Runs the base initialization first, then the state factories, then the result tables,
        /// then the dependency resolver. ResultUpdateSyncRoot must be created before
        /// InitializeMeasResultSerializer, since it is passed straight into the serializer. The
        /// progress parameter is looked up last and cached for the lifecycle methods.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Conformance EVM", MeasurementViewAdapter.DisplayTitleScpi.Off);
            CreateStateFactories();
            InitializeSamManager();
            InitializeDependencyResolver();
            ResultUpdateSyncRoot = new object();
            InitializeMeasResultSerializer(ResultUpdateSyncRoot);
            _progressPercentage = _dataDictionary.SafeGet<IDoubleParameter>("ProgressPercentage");
        }

        /// <summary>
        /// Adds every factory to one StateFactoryManager. The using block disposes the manager once
        /// all factories are added. ScpiName is passed to the display, diagnostic acquisition and
        /// trigger factories, so it must already be set.
        /// </summary>
        void CreateStateFactories()
        {
            using (var factoryManager = new StateFactoryManager(this.DataDictionary, this.ScpiExtender))
            {
                factoryManager.Add(new SenseStateFactory());
                factoryManager.Add(new DisplayStateFactory());
                factoryManager.Add(new SAMDisplayStateFactory(null, null, this.ScpiName));
                factoryManager.Add(new ResultStateFactory());
                factoryManager.Add(new MultiCarrierDiagAcqStateFactory(ScpiName, 100));
                factoryManager.Add(new AttenParamFactory(_dataDictionary));
                // Mechanical auto attenuation is given a default of false and also set to false
                // right away. This happens after AttenParamFactory has been added to the manager.
                var autoAtten = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
                autoAtten.DefaultValue = false;
                autoAtten.Value = false;

                factoryManager.Add(new PreselectorParamStateFactory(DataDictionary));
                _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

                factoryManager.Add(new MicrowavePathStateFactory(_dataDictionary));
                // Whether baseband IQ trigger support is enabled comes from
                // MeasConfig.SupportBBIQ. The trigger source list is a one-element array holding
                // the default TriggerSource, and the remaining options are literal flags.
                factoryManager.Add(new TriggerParamFactory(_dataDictionary, ScpiName, true, false, MeasConfig.SupportBBIQ,
                    new TriggerSource[1], default(PeriodTrigSyncSource), false, true, false));
                _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

                // The shared carrier parameters factory receives the measurement itself rather
                // than the data dictionary.
                factoryManager.Add(new MsrSharedCarrierParamsStateFactory(this));
            }
        }

        /// <summary>
        /// Builds the base SCPI tree first and then grafts the WCDMA calculate queries onto it.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            AddScpiCalcCommandWcdma(theTree);
        }

        /// <summary>
        /// FindOrCreateScpiNode reuses existing CALCulate, CEVM and WCDMa nodes, so this can share
        /// a path with other measurements. Two query leaves are then added under WCDMa. In each
        /// one, the integer argument is bound to an IntDataElement given to the QueryUIAction as
        /// its setting, and the delegate's list result goes to the list query parameter's data
        /// element.
        /// </summary>
        private void AddScpiCalcCommandWcdma(ScpiTree theTree)
        {
            ScpiNode n = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "CALCulate", null);
            ScpiNode n2 = ApplicationBase.FindOrCreateScpiNode(n, "CEVM", null);
            ScpiNode n3 = ApplicationBase.FindOrCreateScpiNode(n2, "WCDMa", null);

            ListParameter listQueryParameter = ScpiListQuery.ListQueryParameter;
            IntDataElement intElement = new IntDataElement(0);
            QueryUIAction uis = new QueryUIAction(new ListCalcTraceQueryDelegate(CalcCommandSlotRmsEvm), listQueryParameter.DataElement, new IScpiSetting[] { intElement });
            DecimalNumericParameter<int> parameter = new DecimalNumericParameter<int>(intElement);
            ScpiQuery query = new ScpiQuery(new ScpiParameter[] { parameter }, uis, listQueryParameter);

            // Under SCPI mixed-case naming the uppercase letters form the short form. A query such
            // as CALC:CEVM:WCDM:RMS? 3 therefore asks CalcCommandSlotRmsEvm for carrier 3.
            ScpiNode n4 = new ScpiNode("RMSevm", null, query);
            n3.AddChild(n4);

            // The frequency error leaf repeats the same wiring with its own list parameter, data
            // element and delegate. Sharing the element with the RMS query would mix their
            // arguments.
            ListParameter listQueryParameterFerr = ScpiListQuery.ListQueryParameter;
            IntDataElement intElementFerr = new IntDataElement(0);
            QueryUIAction uisFerr = new QueryUIAction(new ListCalcTraceQueryDelegate(CalcCommandSlotFreqErr), listQueryParameterFerr.DataElement, new IScpiSetting[] { intElementFerr });
            DecimalNumericParameter<int> parameterFerr = new DecimalNumericParameter<int>(intElementFerr);
            ScpiQuery queryFerr = new ScpiQuery(new ScpiParameter[] { parameterFerr }, uisFerr, listQueryParameterFerr);

            ScpiNode n4Ferr = new ScpiNode("FERRor", null, queryFerr);
            n3.AddChild(n4Ferr);
        }

        /// <summary>
        /// Takes a 1-based carrier index; valid values are 1 to 100. For index 3 it reads
        /// CarrierRadioFormat[2]; if that is WCDMA, it returns WcdmaSlotRmsEvmArray[2].Value.
        /// Indexes 0 or 101, a non-WCDMA carrier, or a null result entry all return the NaN list
        /// instead.
        /// </summary>
        private ListValue CalcCommandSlotRmsEvm(int carrierIndex)
        {
            if (carrierIndex < 1 || carrierIndex > 100)
            {
                return _invalidTraceResult;
            }

            var radioFormatArray = DataDictionary.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
            var radioFormat = (MsrRadioFormat)radioFormatArray[carrierIndex - 1].Value;
            if (radioFormat != MsrRadioFormat.WCDMA)
            {
                return _invalidTraceResult;
            }

            var resultValues = DataDictionary.SafeGet<IListParameterArray>("WcdmaSlotRmsEvmArray");
            // A carrier that has no stored slot list yields a null entry here, which falls through
            // to the NaN result.
            if (resultValues[carrierIndex - 1] != null)
            {
                return resultValues[carrierIndex - 1].Value;
            }

            return _invalidTraceResult;
        }

        /// <summary>
        /// Follows the same steps as CalcCommandSlotRmsEvm, including the 1 to 100 range, the
        /// conversion to a 0-based index and the WCDMA check, but reads WcdmaSlotFreqErrArray.
        /// </summary>
        private ListValue CalcCommandSlotFreqErr(int carrierIndex)
        {
            if (carrierIndex < 1 || carrierIndex > 100)
            {
                return _invalidTraceResult;
            }

            var radioFormatArray = DataDictionary.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
            var radioFormat = (MsrRadioFormat)radioFormatArray[carrierIndex - 1].Value;
            if (radioFormat != MsrRadioFormat.WCDMA)
            {
                return _invalidTraceResult;
            }
            var resultValues = DataDictionary.SafeGet<IListParameterArray>("WcdmaSlotFreqErrArray");
            if (resultValues[carrierIndex - 1] != null)
            {
                return resultValues[carrierIndex - 1].Value;
            }

            return _invalidTraceResult;
        }

        /// <summary>
        /// Each category's Items list is filled in index order, and every call passes an index
        /// equal to the row's position. The GSM rows therefore run 0 to 20, which matches the
        /// capacity of 21. Each row is an MsrCevmResultItem tied to a result index and two
        /// selection-list keys derived from the category's radio format and, when given, its link
        /// direction.
        /// </summary>
        private void InitializeSamManager()
        {
            this.SAMManager = new SAMManager(DataDictionary);
            // GSM uses a plain FormatCategory, and its rows are added without a RadioDevice. Their
            // keys therefore come from the format-only lookup: GsmResultSelectionList and
            // GsmDisplayResultSelectionList.
            var gsmCategory =
                new FormatCategory(DataDictionary, MsrRadioFormat.GSM)
                {
                    Items = new List<IRowDefinition>(21)
                };
            AddResultItem(gsmCategory, 0, "RMS 95th %tile EVM", _f2Points, "%");
            AddResultItem(gsmCategory, 1, "Average RMS EVM", _f2Points, "%");
            AddResultItem(gsmCategory, 2, "Maximum RMS EVM", _f2Points, "%");
            AddResultItem(gsmCategory, 3, "Average Peak EVM", _f2Points, "%");
            AddResultItem(gsmCategory, 4, "Maximum Peak EVM", _f2Points, "%");
            AddResultItem(gsmCategory, 5, "Symbol Position of the Peak EVM", _noPoint, string.Empty);
            AddResultItem(gsmCategory, 6, "Average RMS Magnitude Error", _f2Points, "%");
            AddResultItem(gsmCategory, 7, "Maximum RMS Magnitude Error", _f2Points, "%");
            AddResultItem(gsmCategory, 8, "Average RMS Phase Error", _f2Points, "°");
            AddResultItem(gsmCategory, 9, "Maximum RMS Phase Error", _f2Points, "°");
            // Writes the raw value into the shared FrequencyParameterA6 and returns that
            // parameter's formatted text, so units and resolution follow that parameter. Every
            // call overwrites the parameter's value.
            AddResultItem(gsmCategory, 10, "Average Frequency Error", value => {
                                                                            var freqParam = DataDictionary.SafeGet<IFrequencyParameter>("FrequencyParameterA6");
                                                                            freqParam.Value = value;
                                                                            return freqParam.FormattedValue;
                                                                        });
            AddResultItem(gsmCategory, 11, "Maximum Frequency Error", value => {
                                                                            var freqParam = DataDictionary.SafeGet<IFrequencyParameter>("FrequencyParameterA6");
                                                                            freqParam.Value = value;
                                                                            return freqParam.FormattedValue;
                                                                        });
            AddResultItem(gsmCategory, 12, "Average I/Q Origin Offset", _f2Points, "dB");
            AddResultItem(gsmCategory, 13, "Amplitude Droop Error", _f2Points, "dB");
            // The time rows format in the same way through the shared TimeParameterA6 parameter.
            AddResultItem(gsmCategory, 14, "Trigger to T0", value => {
                                                                var timeParam = DataDictionary.SafeGet<ITimeParameter>("TimeParameterA6");
                                                                timeParam.Value = value;
                                                                return timeParam.FormattedValue;
                                                            });
            AddResultItem(gsmCategory, 15, "Timing Offset of AM/PM path", value => {
                                                                                var timeParam = DataDictionary.SafeGet<ITimeParameter>("TimeParameterA6");
                                                                                timeParam.Value = value;
                                                                                return timeParam.FormattedValue;
                                                                            });
            AddResultItem(gsmCategory, 16, "Detected TSC", _noPoint, string.Empty);
            // The double value is cast to int, which truncates toward zero, before the switch. For
            // example, 2.0 shows "NB 16QAM" and 12.0 shows "HB 16QAM". Codes 4 to 9, and any other
            // code without a case, show "---".
            AddResultItem(gsmCategory, 17, "Detected Mod Scheme", value =>
                                                                    {
                                                                        switch((int)value)
                                                                        {
                                                                            case 0:
                                                                                return "NB GMSK";
                                                                            case 1:
                                                                                return "NB 8PSK";
                                                                            case 2:
                                                                                return "NB 16QAM";
                                                                            case 3:
                                                                                return "NB 32QAM";
                                                                            case 10:
                                                                                return "NB AQPSK";
                                                                            case 11:
                                                                                return "HB QPSK";
                                                                            case 12:
                                                                                return "HB 16QAM";
                                                                            case 13:
                                                                                return "HB 32QAM";
                                                                            default:
                                                                                return "---";
                                                                        }
                                                                    });
            AddResultItem(gsmCategory, 18, "Maximum I/Q Origin Offset", _f2Points, "dB");
            AddResultItem(gsmCategory, 19, "Average Absolute Peak Phase Error", _f2Points, "°");
            AddResultItem(gsmCategory, 20, "Maximum Absolute Peak Phase Error", _f2Points, "°");

            // With RadioDevice.DUT the link-aware lookup gives WcdmaResultSelectionList and
            // WcdmaDisplayResultSelectionList. The uplink category below uses RadioDevice.Source
            // and gets the WcdmaUl keys. The 22 rows are numbered 0 to 21.
            var wcdmaDlCategory =
                new RadioDeviceFormatCategory(DataDictionary, MsrRadioFormat.WCDMA, true)
                {
                    Items = new List<IRowDefinition>(22)
                };
            AddResultItem(wcdmaDlCategory, 0, "RMS EVM", _f2Points, "%", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 1, "Peak EVM", _f2Points, "%", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 2, "Magnitude Error", _f2Points, "%", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 3, "Phase Error", _f2Points, "°", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 4, "I/Q Origin Offset", _f2Points, "dB", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 5, "Frequency Error", _f2Points, "Hz", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 6, "rho", _f5Points, string.Empty, RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 7, "Peak Code Domain Error", _f2Points, "dB", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 8, "Peak Code Domain Error Channel Number", _noPoint, string.Empty, RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 9, "Number of Active Channels", _noPoint, string.Empty, RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 10, "Time Offset", _f3Points, "chips", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 11, "CPICH Power over a slot", _f2Points, "dB", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 12, "Total Power over a slot", _f2Points, "dBm", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 13, "First Slot Number", _noPoint, string.Empty, RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 14, "Detected Scrambling Code", _noPoint, string.Empty, RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 15, "Average 64QAM RCDE", _f2Points, "dB", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 16, "Peak 64QAM RCDE", _f2Points, "dB", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 17, "Peak Slot RMS EVM", _f2Points, "%", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 18, "Average IQ Gain Imbalance", _f2Points, "dB", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 19, "Peak IQ Gain Imbalance", _f2Points, "dB", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 20, "Average IQ Quad Error", _f2Points, "°", RadioDevice.DUT);
            AddResultItem(wcdmaDlCategory, 21, "Peak IQ Quad Error", _f2Points, "°", RadioDevice.DUT);

            // The uplink has 24 rows, numbered 0 to 23. The two lists agree only up to Time Offset
            // at 10. After that the uplink has no CPICH row, so its Total Power row is index 11
            // rather than 12.
            var wcdmaUlCategory =
                new RadioDeviceFormatCategory(DataDictionary, MsrRadioFormat.WCDMA, false)
                {
                    Items = new List<IRowDefinition>(24)
                };
            AddResultItem(wcdmaUlCategory, 0, "RMS EVM", _f2Points, "%", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 1, "Peak EVM", _f2Points, "%", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 2, "Magnitude Error", _f2Points, "%", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 3, "Phase Error", _f2Points, "°", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 4, "I/Q Origin Offset", _f2Points, "dB", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 5, "Frequency Error", _f2Points, "Hz", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 6, "rho", _f5Points, string.Empty, RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 7, "Peak Code Domain Error", _f2Points, "dB", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 8, "Peak Code Domain Error Channel Number", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 9, "Number of Active Channels", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 10, "Time Offset", _f3Points, "chips", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 11, "Total Power over a slot", _f2Points, "dBm", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 12, "First Slot Number", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 13, "DPCCH Slot Format", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 14, "PRACH Preamble Signature", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 15, "Peak RCDE", _f2Points, "dB", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 16, "Peak RCDE Symbol Rate", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 17, "Peak RCDE Channel Number", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 18, "Peak RCDE Channel IQ", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 19, "Peak Slot RMS EVM", _f2Points, "%", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 20, "Average IQ Gain Imbalance", _f2Points, "dB", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 21, "Peak IQ Gain Imbalance", _f2Points, "dB", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 22, "Average IQ Quad Error", _f2Points, "°", RadioDevice.Source);
            AddResultItem(wcdmaUlCategory, 23, "Peak IQ Quad Error", _f2Points, "°", RadioDevice.Source);

            // Downlink LTE FDD holds 31 rows and uplink holds 32. Rows 0 to 22 come mostly from
            // AddLteResultItem, which adds a matching row with the same index to both categories.
            // Rows 19 to 21 are added one direction at a time. Rows 23 to 30 exist only in the
            // downlink and rows 23 to 31 only in the uplink.
            var lteFddDlCategory =
                new RadioDeviceFormatCategory(DataDictionary, MsrRadioFormat.LteFdd, true)
                {
                    Items = new List<IRowDefinition>(31)
                };
            var lteFddUlCategory =
                new RadioDeviceFormatCategory(DataDictionary, MsrRadioFormat.LteFdd, false)
                {
                    Items = new List<IRowDefinition>(32)
                };
            // Percentage EVM rows share UpdateDisplayTextA5PercentRms, which formats through
            // LteCommonA5 with a "%rms" suffix.
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 0, "EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 1,
                              "EVM Sym Time Adjust", value => LteResultSymbolTimeAdjustmentValueConverter((int)value));
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 2, "EVM Pk", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 3, "EVM Pk Index", _noPoint, string.Empty);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 4, "EVM Peak Sub Car Index", _noPoint, string.Empty);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 5, "Data EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 6, "3GPP-defined QPSK EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 7, "3GPP-defined 16QAM EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 8, "3GPP-defined 64QAM EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 9, "RS EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 10, "RS Tx Power",
                              _f2Points, "dBm");
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 11, "OFDM Symbol Tx Power",
                              _f2Points, "dBm");
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 12,
                              "Freq Err", value => {
                                                        var freqParam = DataDictionary.SafeGet<IFrequencyParameter>("LteFreqErr");
                                                        freqParam.Value = value;
                                                        return freqParam.FormattedValue;
                                                   });
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 13,
                              "Sync Correlation", value => {
                                                                // LteCommonA5 is shared with the "%rms" and "deg"
                                                                // formatters, so the suffix is set again on every
                                                                // call before the value is read back.
                                                                var percParam = DataDictionary.SafeGet<IDoubleParameter>("LteCommonA5");
                                                                percParam.Value = value;
                                                                percParam.FormattedValueSuffix = "%";
                                                                return percParam.FormattedValue;
                                                           });
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 14,
                              "Sync Type", value => LteResultSyncTypeValueConverter((int) value));
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 15,
                              "Common Tracking Error", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 16,
                              "Symbol Clock Error", _f5Points, "ppm");
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 17,
                              "Time Offset", value => {
                                                        var timeParam = DataDictionary.SafeGet<ITimeParameter>("LteTimeOffset");
                                                        timeParam.Value = value;
                                                        return timeParam.FormattedValue;
                                                      });
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 18,
                              "IQ Offset", _f3Points, "dB");
            // The IQ imbalance rows use MsrCevmLteIqImbCompResultItem. AddLteIqImbCompResultItem
            // takes one category and one link, so each direction is added separately at the same
            // index.
            AddLteIqImbCompResultItem(lteFddDlCategory, 19, "IQ Gain Imbalance",
                              _f3Points, "dB", null, RadioDevice.DUT);
            AddLteIqImbCompResultItem(lteFddUlCategory, 19, "IQ Gain Imbalance",
                              _f3Points, "dB", null, RadioDevice.Source);
            // The format and unit are null because the lambda supplies the whole text, through
            // LteCommonA5 with a "deg" suffix.
            AddLteIqImbCompResultItem(lteFddDlCategory, 20,
                              "IQ Quad. Error", null, null, value => {
                                                                var percParam = DataDictionary.SafeGet<IDoubleParameter>("LteCommonA5");
                                                                percParam.Value = value;
                                                                percParam.FormattedValueSuffix = "deg";
                                                                return percParam.FormattedValue;
                                                            }, RadioDevice.DUT);
            AddLteIqImbCompResultItem(lteFddUlCategory, 20,
                              "IQ Quad. Error", null, null, value => {
                                                                var percParam = DataDictionary.SafeGet<IDoubleParameter>("LteCommonA5");
                                                                percParam.Value = value;
                                                                percParam.FormattedValueSuffix = "deg";
                                                                return percParam.FormattedValue;
                                                            }, RadioDevice.Source);
            AddLteIqImbCompResultItem(lteFddDlCategory, 21,
                              "IQ Timing Skew", null, null, value => {
                                                                var timeParam = DataDictionary.SafeGet<ITimeParameter>("LteTimeOffset");
                                                                timeParam.Value = value;
                                                                return timeParam.FormattedValue;
                                                            }, RadioDevice.DUT);
            AddLteIqImbCompResultItem(lteFddUlCategory, 21,
                              "IQ Timing Skew", null, null, value => {
                                                                var timeParam = DataDictionary.SafeGet<ITimeParameter>("LteTimeOffset");
                                                                timeParam.Value = value;
                                                                return timeParam.FormattedValue;
                                                            }, RadioDevice.Source);
            AddLteResultItem(lteFddDlCategory, lteFddUlCategory, 22,
                              "CP Length Mode", value => LteResultCpLengthModeValueConverter((int) value));
            AddResultItem(lteFddDlCategory, 23,
                              "Cell ID", _noPoint, string.Empty, RadioDevice.DUT);
            // The value's default string form has '.' replaced by '/'; for example, 12.1 becomes
            // "12/1".
            AddResultItem(lteFddDlCategory, 24,
                              "Cell ID Group/Sector", value => value.ToString().Replace('.', '/'), RadioDevice.DUT);
            AddResultItem(lteFddDlCategory, 25,
                              "RS-OS / PRS", value => LteResultPilotPrsValueConverter((int)value), RadioDevice.DUT);
            AddResultItem(lteFddDlCategory, 26,
                              "Reference Signal Rx Power", _f2Points, "dBm", RadioDevice.DUT);
            AddResultItem(lteFddDlCategory, 27,
                              "Reference Signal Rx Quality", _f3Points, "dB", RadioDevice.DUT);
            AddResultItem(lteFddDlCategory, 28,
                              "Received Signal Strength Indicator", _f2Points, "dBm", RadioDevice.DUT);
            AddResultItem(lteFddDlCategory, 29,
                              "Channel Power", _f2Points, "dBm", RadioDevice.DUT);
            // This uses the overload that takes no RadioDevice. For LteFdd the format-only lookup
            // returns LteFddResultSelectionList and LteFddDisplayResultSelectionlist, the same
            // keys the DUT rows above get.
            AddResultItem(lteFddDlCategory, 30, "3GPP-defined 256QAM EVM", UpdateDisplayTextA5PercentRms);
            // Uplink-only rows 23 to 31 start here. They cover channel power, then in-band
            // emissions and spectral flatness, each as a pass/fail code followed by margin and
            // location rows.
            AddResultItem(lteFddUlCategory, 23,
                              "Channel Power", _f2Points, "dBm", RadioDevice.Source);
            // The result code is cast to int and shown as Pass for 0, Fail for 1, and "---" for
            // anything else.
            AddResultItem(lteFddUlCategory, 24,
                              "In-band Emissions Result", value => LteResultPassFailConverter((int)value), RadioDevice.Source);
            AddResultItem(lteFddUlCategory, 25,
                              "In-band Emissions worst Margin", _f3Points, "dB", RadioDevice.Source);
            AddResultItem(lteFddUlCategory, 26,
                              "In-band Emissions worst Slot", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(lteFddUlCategory, 27,
                              "In-band Emissions worst RB", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(lteFddUlCategory, 28,
                              "Spectral Flatness Result", value => LteResultPassFailConverter((int)value), RadioDevice.Source);
            AddResultItem(lteFddUlCategory, 29,
                              "Spectral Flatness worst Margin", _f3Points, "dB", RadioDevice.Source);
            AddResultItem(lteFddUlCategory, 30,
                              "Spectral Flatness worst Slot", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(lteFddUlCategory, 31,
                              "Spectral Flatness worst Subcarrier", _noPoint, string.Empty, RadioDevice.Source);

            // CDMA2000 has no link direction. Its 11 rows, numbered 0 to 10, use the Cdma2k keys
            // and show Time Offset in us.
            var cdma2kCategory =
                new FormatCategory(DataDictionary, MsrRadioFormat.Cdma2k)
                {
                    Items = new List<IRowDefinition>(11)
                };
            AddResultItem(cdma2kCategory, 0, "RMS EVM", _f2Points, "%");
            AddResultItem(cdma2kCategory, 1, "Peak EVM", _f2Points, "%");
            AddResultItem(cdma2kCategory, 2, "Magnitude Error", _f2Points, "%");
            AddResultItem(cdma2kCategory, 3, "Phase Error", _f2Points, "°");
            AddResultItem(cdma2kCategory, 4, "I/Q Origin Offset", _f2Points, "dB");
            AddResultItem(cdma2kCategory, 5, "Frequency Error", _f2Points, "Hz");
            AddResultItem(cdma2kCategory, 6, "rho", _f5Points, string.Empty);
            AddResultItem(cdma2kCategory, 7, "Peak Code Domain Error", _f2Points, "dB");
            AddResultItem(cdma2kCategory, 8, "Peak Code Domain Error Channel Number", _noPoint, string.Empty);
            AddResultItem(cdma2kCategory, 9, "Number of Active Channels", _noPoint, string.Empty);
            AddResultItem(cdma2kCategory, 10, "Time Offset", _f2Points, "us");

            // Rows are numbered through the evdoIndex counter, which AddEvdoFwdResultItem advances
            // by reference. Four channel groups with the optional rows add 9 each, which makes 36.
            // The two overall groups add 7 each, which makes 14. The 8 rows after them take
            // indexes 50 to 57, and First Slot Number takes 58, giving the 59 rows the capacity
            // states.
            var evdoFwdCategory =
                new RadioDeviceFormatCategory(DataDictionary, MsrRadioFormat.Evdo, true)
                {
                    Items = new List<IRowDefinition>(59)
                };
            var evdoIndex = 0;
            AddEvdoFwdResultItem(evdoFwdCategory, ref evdoIndex, "Pilot Channel", true);
            AddEvdoFwdResultItem(evdoFwdCategory, ref evdoIndex, "MAC Channel", true);
            AddEvdoFwdResultItem(evdoFwdCategory, ref evdoIndex, "Data Channel", true);
            AddEvdoFwdResultItem(evdoFwdCategory, ref evdoIndex, "Preamble", true);
            // Passing false omits the per-group active channel and pilot offset rows, so each
            // overall group adds 7 rows instead of 9.
            AddEvdoFwdResultItem(evdoFwdCategory, ref evdoIndex, "Overall-1", false);
            AddEvdoFwdResultItem(evdoFwdCategory, ref evdoIndex, "Overall-2", false);
            AddResultItem(evdoFwdCategory, evdoIndex++,
                              "Number of Active Channels (Pilot Channel)", _noPoint,
                              string.Empty, RadioDevice.DUT);
            AddResultItem(evdoFwdCategory, evdoIndex++,
                              "Number of Active Channels (MAC Channel)", _noPoint,
                              string.Empty, RadioDevice.DUT);
            AddResultItem(evdoFwdCategory, evdoIndex++,
                              "Number of Active Channels (Data Channel)", _noPoint,
                              string.Empty, RadioDevice.DUT);
            AddResultItem(evdoFwdCategory, evdoIndex++, "Preamble Length", _noPoint,
                              string.Empty, RadioDevice.DUT);
            AddResultItem(evdoFwdCategory, evdoIndex++, "Mac Index", _noPoint,
                              string.Empty, RadioDevice.DUT);
            AddResultItem(evdoFwdCategory, evdoIndex++,
                              "Max MAC Inactive Channel Power", _f2Points, "dB", RadioDevice.DUT);
            AddResultItem(evdoFwdCategory, evdoIndex++,
                              "Max Data Active Channel Power", _f2Points, "dB", RadioDevice.DUT);
            AddResultItem(evdoFwdCategory, evdoIndex++,
                              "Min Data Active Channel Power", _f2Points, "dB", RadioDevice.DUT);
            // This is the last row, so the counter is read without being incremented and ends at
            // 58.
            AddResultItem(evdoFwdCategory, evdoIndex,
                              "First Slot Number", _noPoint, string.Empty, RadioDevice.DUT);

            // The counter restarts at 0 for the reverse link. Its 22 rows, numbered 0 to 21, use
            // the EvdoRev keys through RadioDevice.Source.
            var evdoRevCategory =
                new RadioDeviceFormatCategory(DataDictionary, MsrRadioFormat.Evdo, false)
                {
                    Items = new List<IRowDefinition>(22)
                };
            evdoIndex = 0;
            AddResultItem(evdoRevCategory, evdoIndex++, "RMS EVM", _f2Points, "%", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Peak EVM", _f2Points, "%", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Magnitude Error", _f2Points, "%", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Phase Error", _f2Points, "°", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "I/Q Origin Offset", _f2Points, "dB", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Frequency Error", _f2Points, "Hz", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "rho", _f5Points, string.Empty, RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Peak Code Domain Error", _f2Points, string.Empty, RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Peak Code Domain Error Channel Number", _f2Points,
                              string.Empty, RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Number of Active Channels", _noPoint,
                              string.Empty, RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Pilot Offset", _f3Points, string.Empty, RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Max Inactive Channel Code Domain Power", _f2Points,
                              "dB", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "RRI Relative Power", _f2Points, "dB", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "DRC Channel Relative Power", _f2Points,
                              "dB", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "ACK Channel Relative Power", _f2Points,
                              "dB", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Data Channel Relative Power", _f2Points,
                              "dB", RadioDevice.Source);
            // The two reserved rows fill indexes 16 and 17. Because of them, Aux Pilot Channel
            // Relative Power lands at 18 and DSC Channel Relative Power at 21.
            AddResultItem(evdoRevCategory, evdoIndex++, "reserved", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "reserved", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Aux Pilot Channel Relative Power", _f2Points,
                              "dB", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "First Slot Number", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex++, "Total Power", _f2Points, "dBm", RadioDevice.Source);
            AddResultItem(evdoRevCategory, evdoIndex, "DSC Channel Relative Power", _f2Points,
                              "dB", RadioDevice.Source);

            // LTE TDD repeats the FDD layout exactly. AddLteResultItem and the link-aware lookup
            // see RadioFormat LteTdd and return the LteTddDl and LteTddUl keys instead of the FDD
            // ones.
            var lteTddDlCategory =
                new RadioDeviceFormatCategory(DataDictionary, MsrRadioFormat.LteTdd, true)
                {
                    Items = new List<IRowDefinition>(31)
                };
            var lteTddUlCategory =
                new RadioDeviceFormatCategory(DataDictionary, MsrRadioFormat.LteTdd, false)
                {
                    Items = new List<IRowDefinition>(32)
                };
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 0, "EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 1,
                              "EVM Sym Time Adjust", value => LteResultSymbolTimeAdjustmentValueConverter((int)value));
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 2, "EVM Pk", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 3, "EVM Pk Index", _noPoint, string.Empty);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 4, "EVM Peak Sub Car Index", _noPoint, string.Empty);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 5, "Data EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 6, "3GPP-defined QPSK EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 7, "3GPP-defined 16QAM EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 8, "3GPP-defined 64QAM EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 9, "RS EVM", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 10, "RS Tx Power",
                              _f2Points, "dBm");
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 11, "OFDM Symbol Tx Power",
                              _f2Points, "dBm");
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 12,
                              "Freq Err", value => {
                                                        var freqParam = DataDictionary.SafeGet<IFrequencyParameter>("LteFreqErr");
                                                        freqParam.Value = value;
                                                        return freqParam.FormattedValue;
                                                   });
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 13,
                              "Sync Correlation", value =>
                                                            {
                                                                var percParam = DataDictionary.SafeGet<IDoubleParameter>("LteCommonA5");
                                                                percParam.Value = value;
                                                                percParam.FormattedValueSuffix = "%";
                                                                return percParam.FormattedValue;
                                                            });
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 14,
                              "Sync Type", value => LteResultSyncTypeValueConverter((int) value));
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 15,
                              "Common Tracking Error", UpdateDisplayTextA5PercentRms);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 16,
                              "Symbol Clock Error", _f5Points, "ppm");
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 17,
                              "Time Offset", value => {
                                                        var timeParam = DataDictionary.SafeGet<ITimeParameter>("LteTimeOffset");
                                                        timeParam.Value = value;
                                                        return timeParam.FormattedValue;
                                                      });
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 18,
                              "IQ Offset", _f3Points, "dB");
            AddLteIqImbCompResultItem(lteTddDlCategory, 19, "IQ Gain Imbalance",
                              _f3Points, "dB", null, RadioDevice.DUT);
            AddLteIqImbCompResultItem(lteTddUlCategory, 19, "IQ Gain Imbalance",
                              _f3Points, "dB", null, RadioDevice.Source);
            AddLteIqImbCompResultItem(lteTddDlCategory, 20,
                              "IQ Quad. Error", null, null, value => {
                                                                var percParam = DataDictionary.SafeGet<IDoubleParameter>("LteCommonA5");
                                                                percParam.Value = value;
                                                                percParam.FormattedValueSuffix = "deg";
                                                                return percParam.FormattedValue;
                                                            }, RadioDevice.DUT);
            AddLteIqImbCompResultItem(lteTddUlCategory, 20,
                              "IQ Quad. Error", null, null, value => {
                                                                var percParam = DataDictionary.SafeGet<IDoubleParameter>("LteCommonA5");
                                                                percParam.Value = value;
                                                                percParam.FormattedValueSuffix = "deg";
                                                                return percParam.FormattedValue;
                                                            }, RadioDevice.Source);
            AddLteIqImbCompResultItem(lteTddDlCategory, 21,
                              "IQ Timing Skew", null, null, value => {
                                                                var timeParam = DataDictionary.SafeGet<ITimeParameter>("LteTimeOffset");
                                                                timeParam.Value = value;
                                                                return timeParam.FormattedValue;
                                                            }, RadioDevice.DUT);
            AddLteIqImbCompResultItem(lteTddUlCategory, 21,
                              "IQ Timing Skew", null, null, value => {
                                                                var timeParam = DataDictionary.SafeGet<ITimeParameter>("LteTimeOffset");
                                                                timeParam.Value = value;
                                                                return timeParam.FormattedValue;
                                                            }, RadioDevice.Source);
            AddLteResultItem(lteTddDlCategory, lteTddUlCategory, 22,
                              "CP Length Mode", value => LteResultCpLengthModeValueConverter((int) value));
            AddResultItem(lteTddDlCategory, 23,
                              "Cell ID", _noPoint, string.Empty, RadioDevice.DUT);
            AddResultItem(lteTddDlCategory, 24,
                              "Cell ID Group/Sector", value => value.ToString().Replace('.', '/'), RadioDevice.DUT);
            AddResultItem(lteTddDlCategory, 25,
                              "RS-OS / PRS", value => LteResultPilotPrsValueConverter((int)value), RadioDevice.DUT);
            AddResultItem(lteTddDlCategory, 26,
                              "Reference Signal Rx Power", _f2Points, "dBm", RadioDevice.DUT);
            AddResultItem(lteTddDlCategory, 27,
                              "Reference Signal Rx Quality", _f3Points, "dB", RadioDevice.DUT);
            AddResultItem(lteTddDlCategory, 28,
                              "Received Signal Strength Indicator", _f2Points, "dBm", RadioDevice.DUT);
            AddResultItem(lteTddDlCategory, 29,
                              "Channel Power", _f2Points, "dBm", RadioDevice.DUT);
            // The format-only lookup maps LteTdd to LteTddDlResultSelectionList and
            // LteTddDisplayResultSelectionlist, which are the downlink keys.
            AddResultItem(lteTddDlCategory, 30, "3GPP-defined 256QAM EVM", UpdateDisplayTextA5PercentRms);
            AddResultItem(lteTddUlCategory, 23,
                              "Channel Power", _f2Points, "dBm", RadioDevice.Source);
            AddResultItem(lteTddUlCategory, 24,
                              "In-band Emissions Result", value => LteResultPassFailConverter((int)value), RadioDevice.Source);
            AddResultItem(lteTddUlCategory, 25,
                              "In-band Emissions worst Margin", _f3Points, "dB", RadioDevice.Source);
            AddResultItem(lteTddUlCategory, 26,
                              "In-band Emissions worst Slot", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(lteTddUlCategory, 27,
                              "In-band Emissions worst RB", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(lteTddUlCategory, 28,
                              "Spectral Flatness Result", value => LteResultPassFailConverter((int)value), RadioDevice.Source);
            AddResultItem(lteTddUlCategory, 29,
                              "Spectral Flatness worst Margin", _f3Points, "dB", RadioDevice.Source);
            AddResultItem(lteTddUlCategory, 30,
                              "Spectral Flatness worst Slot", _noPoint, string.Empty, RadioDevice.Source);
            AddResultItem(lteTddUlCategory, 31,
                              "Spectral Flatness worst Subcarrier", _noPoint, string.Empty, RadioDevice.Source);

            // TD-SCDMA is a plain FormatCategory of 34 rows, numbered 0 to 33. The rows mostly
            // come in average and maximum pairs.
            var tdscdmaCategory =
                new FormatCategory(DataDictionary, MsrRadioFormat.TDSCDMA)
                {
                    Items = new List<IRowDefinition>(34)
                };
            AddResultItem(tdscdmaCategory, 0, "Average rho", _f5Points, string.Empty);
            AddResultItem(tdscdmaCategory, 1, "Maximum rho", _f5Points, string.Empty);
            AddResultItem(tdscdmaCategory, 2, "Average RMS EVM", _f2Points, "%rms");
            AddResultItem(tdscdmaCategory, 3, "Maximum RMS EVM", _f2Points, "%rms");
            AddResultItem(tdscdmaCategory, 4, "Average Peak EVM", _f2Points, "%pk");
            AddResultItem(tdscdmaCategory, 5, "Maximum Peak EVM", _f2Points, "%pk");
            AddResultItem(tdscdmaCategory, 6, "Average RMS Magnitude Error", _f2Points, "%rms");
            AddResultItem(tdscdmaCategory, 7, "Maximum RMS Magnitude Error", _f2Points, "%rms");
            AddResultItem(tdscdmaCategory, 8, "Average Peak Magnitude Error", _f2Points, "%pk");
            AddResultItem(tdscdmaCategory, 9, "Maximum Peak Magnitude Error", _f2Points, "%pk");
            AddResultItem(tdscdmaCategory, 10, "Average RMS Phase Error", _f2Points, "°rms");
            AddResultItem(tdscdmaCategory, 11, "Maximum RMS Phase Error", _f2Points, "°rms");
            AddResultItem(tdscdmaCategory, 12, "Average Peak Phase Error", _f2Points, "°Pk");
            AddResultItem(tdscdmaCategory, 13, "Maximum Peak Phase Error", _f2Points, "°Pk");
            AddResultItem(tdscdmaCategory, 14, "Average Peak CDE", _f2Points, "dB");
            AddResultItem(tdscdmaCategory, 15, "Maximum Peak CDE", _f2Points, "dB");
            AddResultItem(tdscdmaCategory, 16, "Average Peak Active CDE", _f2Points, "dB");
            AddResultItem(tdscdmaCategory, 17, "Maximum Peak Active CDE", _f2Points, "dB");
            AddResultItem(tdscdmaCategory, 18, "Average Frequency Error", _f2Points, "Hz");
            AddResultItem(tdscdmaCategory, 19, "Maximum Frequency Error", _f2Points, "Hz");
            AddResultItem(tdscdmaCategory, 20, "Average I/Q Origin Offset", _f2Points, "dB");
            AddResultItem(tdscdmaCategory, 21, "Maximum I/Q Origin Offset", _f2Points, "dB");
            AddResultItem(tdscdmaCategory, 22, "Average Quadrature Skew Error", _f2Points, "°");
            AddResultItem(tdscdmaCategory, 23, "Maximum Quadrature Skew Error", _f2Points, "°");
            AddResultItem(tdscdmaCategory, 24, "Average IQ Gain Imbalance", _f2Points, "dB");
            AddResultItem(tdscdmaCategory, 25, "Maximum IQ Gain Imbalance", _f2Points, "dB");
            // The time offset is formatted through the shared DoubleA6NoUnit parameter, and
            // "chips" is appended directly with no space.
            AddResultItem(tdscdmaCategory, 26, "Average Time Offset", value => {
                                                                        var timeOffsetParam = DataDictionary.SafeGet<IDoubleParameter>("DoubleA6NoUnit");
                                                                        timeOffsetParam.Value = value;
                                                                        return timeOffsetParam.FormattedValue + "chips";
                                                                    });
            AddResultItem(tdscdmaCategory, 27, "Maximum Time Offset", value => {
                                                                        var timeOffsetParam = DataDictionary.SafeGet<IDoubleParameter>("DoubleA6NoUnit");
                                                                        timeOffsetParam.Value = value;
                                                                        return timeOffsetParam.FormattedValue + "chips";
                                                                    });
            AddResultItem(tdscdmaCategory, 28, "Position of Peak CDE - Code Length", _noPoint, string.Empty);
            AddResultItem(tdscdmaCategory, 29, "Position of Peak CDE - Code Index", _noPoint, string.Empty);
            AddResultItem(tdscdmaCategory, 30, "Position of Peak Active CDE - Code Length", _noPoint, string.Empty);
            AddResultItem(tdscdmaCategory, 31, "Position of Peak Active CDE - Code Index", _noPoint, string.Empty);
            AddResultItem(tdscdmaCategory, 32, "Number of Active Channels", _noPoint, string.Empty);
            AddResultItem(tdscdmaCategory, 33, "Total Data Power", _f2Points, "dBm");

            // Carrier categories get indexes 0 to 99. Every one receives the same childCategories
            // array instance, so a change to a shared row object shows up under every carrier.
            var carrierCategories = new ICategory[100];
            var childCategories = new ICategory[]
                                      {
                                          gsmCategory, wcdmaDlCategory, wcdmaUlCategory, lteFddDlCategory,
                                          lteFddUlCategory, cdma2kCategory, evdoFwdCategory, evdoRevCategory,
                                          lteTddDlCategory, lteTddUlCategory, tdscdmaCategory
                                      };
            for (var i = 0; i < 100; i++)
            {
                carrierCategories[i] = new CarrierCategory(DataDictionary, i) {ChildCateogries = childCategories};
            }

            ResultCategories = carrierCategories;
        }

        /// <summary>
        /// Maps codes 1 to 4 to their labels. Code 0, negative codes and any other code show "---".
        /// </summary>
        private string LteResultSymbolTimeAdjustmentValueConverter(int symbolTimeAdjustment)
        {
            switch (symbolTimeAdjustment)
            {
                case 1:
                    return "EVM Window Start";
                case 2:
                    return "EVM Window End";
                case 3:
                    return "EVM Center";
                case 4:
                    return "Custom";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Only codes 1 and 2 have labels; every other code shows "---".
        /// </summary>
        private string LteResultCpLengthModeValueConverter(int cpLengthMode)
        {
            switch (cpLengthMode)
            {
                case 1:
                    return "Normal";
                case 2:
                    return "Extended";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Only codes 1 and 4 have labels, so 2 and 3 show "---" along with every other unlisted
        /// code.
        /// </summary>
        private string LteResultPilotPrsValueConverter(int pilotPrs)
        {
            switch (pilotPrs)
            {
                case 1:
                    return "3GPP";
                case 4:
                    return "Custom";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Code 0 is shown as "Pass" and code 1 as "Fail". Any other code shows "---".
        /// </summary>
        private string LteResultPassFailConverter(int passFail)
        {
            switch (passFail)
            {
                case 0:
                    return "Pass";
                case 1:
                    return "Fail";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Case order does not matter to the switch. Codes 1 to 5 and 20 to 23 have labels, and a
        /// code such as 6 or 24 shows "---".
        /// </summary>
        private string LteResultSyncTypeValueConverter(int syncType)
        {
            switch (syncType)
            {
                case 1:
                    return "P-SS";
                case 2:
                    return "PUSCH DMRS";
                case 20:
                    return "Ant Port 0 RS";
                case 21:
                    return "Ant Port 1 RS";
                case 22:
                    return "Ant Port 2 RS";
                case 23:
                    return "Ant Port 3 RS";
                case 3:
                    return "PUCCH DMRS";
                case 4:
                    return "SRS";
                case 5:
                    return "PRACH";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Adds seven rows, each named with the group in brackets. When addOptional is true it adds
        /// two more rows. The index is passed by ref so the caller can keep numbering; starting at
        /// 0 with the optional rows gives indexes 0 to 8 and leaves index at 9. The Pilot Offset
        /// row has no group suffix, so several groups produce rows with the same name.
        /// </summary>
        private void AddEvdoFwdResultItem(FormatCategory formatCategory, ref int index, string name, bool addOptional = true)
        {
            AddResultItem(formatCategory, index++,
                          String.Format("RMS EVM ({0})", name), _f2Points,
                          "%", RadioDevice.DUT);
            AddResultItem(formatCategory, index++,
                          string.Format("Peak EVM ({0})", name), _f2Points,
                          "%", RadioDevice.DUT);
            AddResultItem(formatCategory, index++,
                          string.Format("Magnitude Error ({0})", name), _f2Points,
                          "%", RadioDevice.DUT);
            AddResultItem(formatCategory, index++,
                          string.Format("Phase Error ({0})", name), _f2Points,
                          "°", RadioDevice.DUT);
            AddResultItem(formatCategory, index++,
                          string.Format("I/Q Origin Offset ({0})", name), _f2Points,
                          "dB", RadioDevice.DUT);
            AddResultItem(formatCategory, index++,
                          string.Format("Frequency Error ({0})", name), _f2Points, "Hz", RadioDevice.DUT);
            AddResultItem(formatCategory, index++,
                          string.Format("rho ({0})", name), _f5Points, string.Empty, RadioDevice.DUT);

            if (addOptional)
            {
                AddResultItem(formatCategory, index++,
                              string.Format("Number of Active Channels ({0})", name), _noPoint,
                              string.Empty, RadioDevice.DUT);
                AddResultItem(formatCategory, index++,
                              "Pilot Offset", _f3Points, string.Empty, RadioDevice.DUT);
            }
        }

        /// <summary>
        /// Rows added with a format string and a unit have no StringFormatFunc.
        /// </summary>
        private void AddResultItem(FormatCategory formatCategory, int index, string name, string formatString, string unitString)
        {
            AddResultItem(formatCategory, index, name, formatString, unitString, null);
        }

        /// <summary>
        /// Rows added with a formatter get null for the format and the unit, so the formatter
        /// produces the whole text.
        /// </summary>
        private void AddResultItem(FormatCategory formatCategory, int index, string name, Func<double, string> stringFormatFunc)
        {
            AddResultItem(formatCategory, index, name, null, null, stringFormatFunc);
        }

        /// <summary>
        /// The keys depend only on the category's RadioFormat. This overload is meant for formats
        /// without link directions and for rows that should use the default direction's keys.
        /// </summary>
        private void AddResultItem(FormatCategory formatCategory, int index, string name, string formatString, string unitString,
                                   Func<double, string> stringFormatFunc)
        {
            var radioFormat = formatCategory.RadioFormat;
            var resultItem =
                new MsrCevmResultItem(DataDictionary, index, GetResultSelectionListKey(radioFormat), GetDisplayResultSelectionListKey(radioFormat))
                {Name = name, FormatString = formatString, UnitString = unitString, StringFormatFunc = stringFormatFunc};
            formatCategory.Items.Add(resultItem);
        }

        /// <summary>
        /// For Evdo this returns the forward key and for LteTdd the downlink key. An unlisted
        /// format returns an empty string, which would then be the key passed to MsrCevmResultItem.
        /// </summary>
        private static string GetResultSelectionListKey(MsrRadioFormat radioFormat)
        {
            switch (radioFormat)
            {
                case MsrRadioFormat.GSM:
                    return "GsmResultSelectionList";
                case MsrRadioFormat.WCDMA:
                    return "WcdmaResultSelectionList";
                case MsrRadioFormat.LteFdd:
                    return "LteFddResultSelectionList";
                case MsrRadioFormat.Cdma2k:
                    return "Cdma2kResultSelectionList";
                case MsrRadioFormat.Evdo:
                    return "EvdoFwdResultSelectionList";
                case MsrRadioFormat.LteTdd:
                    return "LteTddDlResultSelectionList";
                case MsrRadioFormat.TDSCDMA:
                    return "TdscdmaResultSelectionList";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Mirrors GetResultSelectionListKey for the display lists, with the same forward and
        /// downlink choice for Evdo and LteTdd.
        /// </summary>
        private static string GetDisplayResultSelectionListKey(MsrRadioFormat radioFormat)
        {
            switch (radioFormat)
            {
                case MsrRadioFormat.GSM:
                    return "GsmDisplayResultSelectionList";
                case MsrRadioFormat.WCDMA:
                    return "WcdmaDisplayResultSelectionList";
                case MsrRadioFormat.LteFdd:
                    return "LteFddDisplayResultSelectionlist";
                case MsrRadioFormat.Cdma2k:
                    return "Cdma2kDisplayResultSelectionList";
                case MsrRadioFormat.Evdo:
                    return "EvdoFwdDisplayResultSelectionList";
                case MsrRadioFormat.LteTdd:
                    return "LteTddDisplayResultSelectionlist";
                case MsrRadioFormat.TDSCDMA:
                    return "TdscdmaDisplayResultSelectionList";
                default:
                    return string.Empty;
            }
        }

        private void AddResultItem(FormatCategory formatCategory, int index, string name, string formatString, string unitString,
                                   RadioDevice link)
        {
            AddResultItem(formatCategory, index, name, formatString, unitString, null, link);
        }

        private void AddResultItem(FormatCategory formatCategory, int index, string name, Func<double, string> stringFormatFunc,
                                   RadioDevice link)
        {
            AddResultItem(formatCategory, index, name, null, null, stringFormatFunc, link);
        }

        /// <summary>
        /// Same as the format-only overload, except that link selects between the downlink or
        /// forward key and the uplink or reverse key.
        /// </summary>
        private void AddResultItem(FormatCategory formatCategory, int index, string name, string formatString, string unitString,
                                   Func<double, string> stringFormatFunc, RadioDevice link)
        {
            var radioFormat = formatCategory.RadioFormat;
            var resultItem =
                new MsrCevmResultItem(DataDictionary, index, GetResultSelectionListKey(radioFormat, link), GetDisplayResultSelectionListKey(radioFormat, link))
                {Name = name, FormatString = formatString, UnitString = unitString, StringFormatFunc = stringFormatFunc};
            formatCategory.Items.Add(resultItem);
        }

        /// <summary>
        /// GSM, Cdma2k and TDSCDMA ignore link. For the others, DUT picks the first key and any
        /// other RadioDevice value picks the Ul or Rev key; for example, WCDMA with Source gives
        /// WcdmaUlResultSelectionList.
        /// </summary>
        private static string GetResultSelectionListKey(MsrRadioFormat radioFormat, RadioDevice link)
        {
            switch (radioFormat)
            {
                case MsrRadioFormat.GSM:
                    return "GsmResultSelectionList";
                case MsrRadioFormat.WCDMA:
                    return link == RadioDevice.DUT? "WcdmaResultSelectionList" : "WcdmaUlResultSelectionList";
                case MsrRadioFormat.LteFdd:
                    return link == RadioDevice.DUT ? "LteFddResultSelectionList" : "LteFddUlResultSelectionList";
                case MsrRadioFormat.Cdma2k:
                    return "Cdma2kResultSelectionList";
                case MsrRadioFormat.Evdo:
                    return link == RadioDevice.DUT ? "EvdoFwdResultSelectionList" : "EvdoRevResultSelectionList";
                case MsrRadioFormat.LteTdd:
                    return link == RadioDevice.DUT ? "LteTddDlResultSelectionList" : "LteTddUlResultSelectionList";
                case MsrRadioFormat.TDSCDMA:
                    return "TdscdmaResultSelectionList";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Display counterpart of the link-aware key lookup, using the same rule for each format.
        /// </summary>
        private static string GetDisplayResultSelectionListKey(MsrRadioFormat radioFormat, RadioDevice link)
        {
            switch (radioFormat)
            {
                case MsrRadioFormat.GSM:
                    return "GsmDisplayResultSelectionList";
                case MsrRadioFormat.WCDMA:
                    return link == RadioDevice.DUT ? "WcdmaDisplayResultSelectionList" : "WcdmaUlDisplayResultSelectionList";
                case MsrRadioFormat.LteFdd:
                    return link == RadioDevice.DUT ? "LteFddDisplayResultSelectionlist" : "LteFddUlDisplayResultSelectionList";
                case MsrRadioFormat.Cdma2k:
                    return "Cdma2kDisplayResultSelectionList";
                case MsrRadioFormat.Evdo:
                    return link == RadioDevice.DUT ? "EvdoFwdDisplayResultSelectionList" : "EvdoRevDisplayResultSelectionList";
                case MsrRadioFormat.LteTdd:
                    return link == RadioDevice.DUT ? "LteTddDisplayResultSelectionlist" : "LteTddUlDisplayResultSelectionList";
                case MsrRadioFormat.TDSCDMA:
                    return "TdscdmaDisplayResultSelectionList";
                default:
                    return string.Empty;
            }
        }

        private void AddLteResultItem(FormatCategory formatCategoryDl, FormatCategory formatCategoryUl, int index,
                                      string name, string formatString, string unitString)
        {
            AddLteResultItem(formatCategoryDl, formatCategoryUl, index, name, formatString, unitString, null);
        }

        private void AddLteResultItem(FormatCategory formatCategoryDl, FormatCategory formatCategoryUl, int index,
                                      string name, Func<double, string> stringFormatFunc)
        {
            AddLteResultItem(formatCategoryDl, formatCategoryUl, index, name, null, null, stringFormatFunc);
        }

        /// <summary>
        /// Creates two separate MsrCevmResultItem objects with identical index, name and
        /// formatting, one for each direction. The downlink and uplink categories are each checked
        /// on their own. LteTdd picks the TDD keys, and any other format falls back to the FDD
        /// keys.
        /// </summary>
        private void AddLteResultItem(FormatCategory formatCategoryDl, FormatCategory formatCategoryUl, int index,
                                      string name, string formatString, string unitString, Func<double, string> stringFormatFunc)
        {
            // DL
            var lteResultSelectionList = "LteFddResultSelectionList";
            var displayResultSelectionList = "LteFddDisplayResultSelectionlist";
            if (formatCategoryDl.RadioFormat == MsrRadioFormat.LteTdd)
            {
                lteResultSelectionList = "LteTddDlResultSelectionList";
                displayResultSelectionList = "LteTddDisplayResultSelectionlist";
            }

            var resultItemDl =
                new MsrCevmResultItem(DataDictionary, index, lteResultSelectionList, displayResultSelectionList)
                { Name = name, FormatString = formatString, UnitString = unitString, StringFormatFunc = stringFormatFunc };
            formatCategoryDl.Items.Add(resultItemDl);

            // UL
            var lteUlResultSelectionList = "LteFddUlResultSelectionList";
            var displayUlResultSelectionList = "LteFddUlDisplayResultSelectionList";
            if (formatCategoryUl.RadioFormat == MsrRadioFormat.LteTdd)
            {
                lteUlResultSelectionList = "LteTddUlResultSelectionList";
                displayUlResultSelectionList = "LteTddUlDisplayResultSelectionList";
            }
            var resultItemUl =
                new MsrCevmResultItem(DataDictionary, index, lteUlResultSelectionList, displayUlResultSelectionList)
                { Name = name, FormatString = formatString, UnitString = unitString, StringFormatFunc = stringFormatFunc };
            formatCategoryUl.Items.Add(resultItemUl);
        }

        /// <summary>
        /// Same keying as the link-aware AddResultItem, but it creates an
        /// MsrCevmLteIqImbCompResultItem so the IQ imbalance rows get that item type.
        /// </summary>
        private void AddLteIqImbCompResultItem(FormatCategory formatCategory, int index, string name, string formatString, string unitString,
                                               Func<double, string> stringFormatFunc, RadioDevice link)
        {
            var radioFormat = formatCategory.RadioFormat;
            var resultItem = new MsrCevmLteIqImbCompResultItem(DataDictionary, index, GetResultSelectionListKey(radioFormat, link),
                GetDisplayResultSelectionListKey(radioFormat, link)) { Name = name, FormatString = formatString, UnitString = unitString, StringFormatFunc = stringFormatFunc };
            formatCategory.Items.Add(resultItem);
        }

        /// <summary>
        /// Writes the value into the shared LteCommonA5 parameter and sets the "%rms" suffix every
        /// time, because other formatters leave "%" or "deg" on that same parameter.
        /// </summary>
        private string UpdateDisplayTextA5PercentRms(double input)
        {
            var percentage = DataDictionary.SafeGet<IDoubleParameter>("LteCommonA5");
            percentage.Value = input;
            percentage.FormattedValueSuffix = "%rms";

            return percentage.FormattedValue;
        }

        /// <summary>
        /// Uses DataObject.SyncRoot as the resolver's state lock. It registers the trigger,
        /// frequency, attenuation, preamp, path, gain, reference, result-selection and carrier
        /// dependencies, and collects the names later given to GeneralAbortAndRestartDepInfo. Init
        /// is called only after everything has been added.
        /// </summary>
        private void InitializeDependencyResolver()
        {
            _dependencyResolver.StateLock = Keysight.SA.Data.DataObject.SyncRoot;
            _dependencyResolver.TracingOff();

            TriggerDepFactory.AddDeps(this.DependencyResolver, DataDictionary);

            // The RF bandwidth and its center frequency feed the span and center dependencies and
            // the attenuation, band-zero and low-band bypass dependencies that follow.
            var bwParam = _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBW");
            var cenFreqParam = _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency");

            _dependencyResolver.Add(new PureSuperiorSpanDepInfo(bwParam));
            _dependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(cenFreqParam));

            // The two type arrays list the dependency types these attenuation entries are ordered
            // after. The first list includes the preamp on/off type and the second the electrical
            // attenuation type.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver,
                cenFreqParam, bwParam,
                new[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(PureSuperiorSpanDepInfo), typeof(InternalPreampOnOffDepInfo) },
                new[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(PureSuperiorSpanDepInfo), typeof(ElecAttenOnDepInfo) });

            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(this.DataDictionary, DependencyResolver,
                cenFreqParam, bwParam);

            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            // The band-zero check depends on the center frequency and span dependencies listed in
            // its type array.
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, cenFreqParam, bwParam,
                                                          new[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(PureSuperiorSpanDepInfo) }));

            // The low-band bypass dependency is ordered after the preamp and center frequency
            // dependencies.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                new LowBandSwitchBypassDepInfo(DataDictionary, cenFreqParam,
                    new[]
                        {
                            typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo),
                            typeof(PureSuperiorCenterFrequencyDepInfo)
                        }));

            //External gain on/off BTS
            _dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));

            //External gain on/off MS
            _dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
            // Aborts and restarts when either external gain dependency, for BTS or MS, changes.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true,
                typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo)));

            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            // Eleven result-selection keys and eleven display keys each get a
            // ResultSelectionListDepInfo. These are the same strings the key lookup helpers
            // return, so a key added to a lookup has no dependency entry unless it is also added
            // here.
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "GsmResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "WcdmaResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "WcdmaUlResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "LteFddResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "LteFddUlResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "Cdma2kResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "EvdoFwdResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "EvdoRevResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "LteTddDlResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "LteTddUlResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "TdscdmaResultSelectionList"));

            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "GsmDisplayResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "WcdmaDisplayResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "WcdmaUlDisplayResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "LteFddDisplayResultSelectionlist"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "LteFddUlDisplayResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "Cdma2kDisplayResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "EvdoFwdDisplayResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "EvdoRevDisplayResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "LteTddDisplayResultSelectionlist"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "LteTddUlDisplayResultSelectionList"));
            _dependencyResolver.Add(new ResultSelectionListDepInfo(DataDictionary, "TdscdmaDisplayResultSelectionList"));

            // Interference and carrier layout parameters become pure superior entries.
            // CarrierFreqOffset, MeasureCarrier and CarrierRadioFormat use the array form because
            // they hold one value per carrier.
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InterferencePwrPresent"));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InterferenceFreqOffset"));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InterferenceSpan"));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InterferenceOffsetSide"));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InterferenceRegion"));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "CarrierRefFreq"));
            _dependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "CarrierFreqOffset"));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "NumOfCarriers"));
            _dependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "MeasureCarrier"));
            _dependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "CarrierRadioFormat"));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Radio Device"));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AllocationBreakPoint"));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "CarrierAllocation"));

            // Each LTE set-all parameter is paired with the result selection list it fills: FDD
            // downlink and uplink, and TDD downlink and uplink.
            _dependencyResolver.Add(new SetAllListParameterDepInfo(DataDictionary, "LteFddDlSetAllResults", "LteFddResultSelectionList"));
            _dependencyResolver.Add(new SetAllListParameterDepInfo(DataDictionary, "LteFddUlSetAllResults", "LteFddUlResultSelectionList"));
            _dependencyResolver.Add(new SetAllListParameterDepInfo(DataDictionary, "LteTddDlSetAllResults", "LteTddDlResultSelectionList"));
            _dependencyResolver.Add(new SetAllListParameterDepInfo(DataDictionary, "LteTddUlSetAllResults", "LteTddUlResultSelectionList"));

            // Names collected here are passed to GeneralAbortAndRestartDepInfo at the end. They
            // include dependency type names, result selection keys, carrier parameters, the
            // measurement name and every parameter-set key.
            List<string> abortAndRestartSpecificDeps = new List<string>();

            abortAndRestartSpecificDeps.Add(typeof(TriggerRestartDepInfo).Name);
            abortAndRestartSpecificDeps.Add(typeof(RefOscDepInfo).Name);
            abortAndRestartSpecificDeps.Add(typeof(ExtFreqRefDepInfo).Name);
            // Only the result selection lists are added here; the display selection lists
            // registered above are not.
            abortAndRestartSpecificDeps.Add("LteFddResultSelectionList");
            abortAndRestartSpecificDeps.Add("LteFddUlResultSelectionList");
            abortAndRestartSpecificDeps.Add("WcdmaResultSelectionList");
            abortAndRestartSpecificDeps.Add("WcdmaUlResultSelectionList");
            abortAndRestartSpecificDeps.Add("GsmResultSelectionList");
            abortAndRestartSpecificDeps.Add("Cdma2kResultSelectionList");
            abortAndRestartSpecificDeps.Add("EvdoFwdResultSelectionList");
            abortAndRestartSpecificDeps.Add("EvdoRevResultSelectionList");
            abortAndRestartSpecificDeps.Add("LteTddDlResultSelectionList");
            abortAndRestartSpecificDeps.Add("LteTddUlResultSelectionList");
            abortAndRestartSpecificDeps.Add("TdscdmaResultSelectionList");
            abortAndRestartSpecificDeps.Add("InterferencePwrPresent");
            abortAndRestartSpecificDeps.Add("InterferenceFreqOffset");
            abortAndRestartSpecificDeps.Add("InterferenceSpan");
            abortAndRestartSpecificDeps.Add("InterferenceOffsetSide");
            abortAndRestartSpecificDeps.Add("InterferenceRegion");
            abortAndRestartSpecificDeps.Add("CarrierRefFreq");
            abortAndRestartSpecificDeps.Add("CarrierFreqOffset");
            abortAndRestartSpecificDeps.Add("NumOfCarriers");
            abortAndRestartSpecificDeps.Add("MeasureCarrier");
            abortAndRestartSpecificDeps.Add("CarrierRadioFormat");
            abortAndRestartSpecificDeps.Add("Radio Device");
            abortAndRestartSpecificDeps.Add("AllocationBreakPoint");
            abortAndRestartSpecificDeps.Add("CarrierAllocation");

            // Local dependencies
            _dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(DataDictionary, Name,
                "LteFddAverageState",
                "LteFddAverageCount",
                "WcdmaAverageState",
                "WcdmaAverageNumber",
                "GsmAverageState",
                "GsmAverageNumber",
                "Cdma2kAverageNumber",
                "Cdma2kAverageState",
                "EvdoAverageNumber",
                "EvdoAverageState",
                "LteTddAverageState",
                "LteTddAverageCount",
                "TdscdmaAverageState",
                "TdscdmaAverageCount",
                "Spectrum",
                "Internal Preamp",
                "Internal Preamp Band",
                "Microwave Path Control"
                ));
            // Adds the measurement's own Name, the same name used for the local dictionary
            // dependency entry above.
            abortAndRestartSpecificDeps.Add(this.Name);
            // Runs three passes. Each pass takes one parameter-set key from each of the seven
            // MsrKeyStrings arrays and gives that dictionary its own dependency entry, for 21
            // entries. Each key also joins the abort-and-restart list.
            for (var i = 0; i < 3; i++)
            {
                var lteFddKey = MsrKeyStrings.LteFddParamSet[i];
                var copyLteFdd = DataDictionary.SafeGet<DataDictionary>(lteFddKey);
                _dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(copyLteFdd, lteFddKey, null));
                abortAndRestartSpecificDeps.Add(lteFddKey);

                var wcdmaKey = MsrKeyStrings.WcdmaParamSet[i];
                var copyWcdma = DataDictionary.SafeGet<DataDictionary>(wcdmaKey);
                _dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(copyWcdma, wcdmaKey, null));
                abortAndRestartSpecificDeps.Add(wcdmaKey);

                var gsmKey = MsrKeyStrings.GsmParamSet[i];
                var copyGsm = DataDictionary.SafeGet<DataDictionary>(gsmKey);
                _dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(copyGsm, gsmKey, null));
                abortAndRestartSpecificDeps.Add(gsmKey);

                var cdmaKey = MsrKeyStrings.Cdma2kParamSet[i];
                var copyCdma = DataDictionary.SafeGet<DataDictionary>(cdmaKey);
                _dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(copyCdma, cdmaKey, null));
                abortAndRestartSpecificDeps.Add(cdmaKey);

                var evdoKey = MsrKeyStrings.EvdoParamSet[i];
                var copyEvdo = DataDictionary.SafeGet<DataDictionary>(evdoKey);
                _dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(copyEvdo, evdoKey, null));
                abortAndRestartSpecificDeps.Add(evdoKey);

                var lteTddKey = MsrKeyStrings.LteTddParamSet[i];
                var copyLte = DataDictionary.SafeGet<DataDictionary>(lteTddKey);
                _dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(copyLte, lteTddKey, null));
                abortAndRestartSpecificDeps.Add(lteTddKey);

                var tdscdmaKey = MsrKeyStrings.TdscdmaParamSet[i];
                var copyTds = DataDictionary.SafeGet<DataDictionary>(tdscdmaKey);
                _dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(copyTds, tdscdmaKey, null));
                abortAndRestartSpecificDeps.Add(tdscdmaKey);
            }

            // Added after the loop so the name list is complete when it is copied to an array.
            _dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, abortAndRestartSpecificDeps.ToArray()));

            // Runs only after every dependency has been added.
            _dependencyResolver.Init();
        }


        /// <summary>
        /// Registers a CevmMeasResultSerializer under DataContainerType.Result, with an empty list
        /// of uncopied keys and the shared result lock. The explicit cast to KDataDictionary throws
        /// InvalidCastException if the dictionary is of another type.
        /// </summary>
        private void InitializeMeasResultSerializer(object lockObject)
        {
            var uncopiedKeys = new string[] { };
            var measResultSerializer = new CevmMeasResultSerializer(lockObject, uncopiedKeys, (KDataDictionary)DataDictionary,
                ParentApplication.ApplicationInfo.ScpiName, ScpiName);

            DataSerializers.Add(DataContainerType.Result, measResultSerializer);
        }

        /// <summary>
        /// The MAC and the swept acquisition handler are created by type name through the factory.
        /// The cast to MsrCevmMac throws if the factory returns another type. Events are attached
        /// before _mac.Initialize. The setup helper and result generator come last because both
        /// take _mac.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            var physReqFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            var factory = MacMetaFactory.Create();
            _mac = (MsrCevmMac)factory.CreateMeasurement("BriroDor.MAC.MsrCevmMac", appName, "MeasScience");
            _commonSweptAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", physReqFactory.HostName);

            // Without a swept acquisition handler there is no AutoAttenuator, and the auto-ranging
            // flag is switched off so nothing else assumes one exists.
            if (_commonSweptAcq != null)
            {
                _autoAttenMop = new AutoAttenuator(_commonSweptAcq, DataDictionary);
                _commonSweptAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            }
            else
            {
                // No mech atten
                DataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped").Value = false;
            }
            _mac.PhysicsServerLocation = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>().HostName;
            _mac.PlatformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            _mac.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            _mac.Completed += OnMacCompleted;
            _mac.ProgressChanged += OnMacProgressChanged;
            _mac.Initialize(null);
            _mac.AddParentArrayManagerObserver(ArrayManagerObserver);

            // Pipelined acquisition is turned off for this MAC.
            _mac.PipelinedAcqEnabled = false;

            _macSetupHelper = new MacSetupHelper(DataDictionary, _mac);
            _resultGenerator = new ResultGenerator(DataDictionary, _mac, _statusBitsManager);
        }

        /// <summary>
        /// The result segment is allocated with a fixed capacity and then resized to zero, so it
        /// starts empty until the result generator fills it. The MAC is enabled only after the
        /// helper and the segment are ready.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            _macSetupHelper.PrepareResources();
            AllocSegment(_resultGenerator.ResultArraySegment, 5900);
            _resultGenerator.ResultArraySegment.Resize(0);
            _mac.Enabled = true;
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Releases the helper's resources and disables the MAC before the base release, which is
        /// the reverse of PrepareResources.
        /// </summary>
        public override void ReleaseResources()
        {
            _macSetupHelper.ReleaseResources();
            _mac.Enabled = false;
            base.ReleaseResources();
        }

        /// <summary>
        /// Event handlers are detached before disposal so a disposed MAC cannot call back into this
        /// object. Both fields are set to null whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_mac != null)
                {
                    _mac.Completed -= OnMacCompleted;
                    _mac.ProgressChanged -= OnMacProgressChanged;
                    _mac.Dispose();
                }
                if (_commonSweptAcq != null)
                    _commonSweptAcq.Dispose();
            }
            _mac = null;
            _commonSweptAcq = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears the abort flag and runs auto attenuation if required; _autoAttenMop may be null
        /// here. It then applies the settings through the setup helper and sets up the MAC, in that
        /// order. Progress is reset to 0 and flagged as changed.
        /// </summary>
        protected override void OnSetup()
        {
            _aborted = false;
            _macSetupHelper.DoAutoAttenIfRequired(_autoAttenMop);
            _macSetupHelper.Execute();
            _mac.Setup();
            _progressPercentage.Value = 0;
            ProgressChanged = true;
        }
        
        /// <summary>
        /// Starts the MAC. Completion arrives through OnMacCompleted, which signals the base state
        /// machine.
        /// </summary>
        protected override void OnAcquisition()
        {
            _mac.Execute();
        }

        /// <summary>
        /// Skips everything when the cycle was aborted. Otherwise it generates results under
        /// ResultUpdateSyncRoot so the serializer cannot read a half-written set, sets progress to
        /// 100 and raises ResultUpdated after leaving the lock.
        /// </summary>
        protected override void OnProcessResults()
        {
            if (_aborted)
            {
                return;
            }
            lock (ResultUpdateSyncRoot)
            {
                _resultGenerator.Execute();
            }
            _progressPercentage.Value = 100;
            ProgressChanged = true;
            // The null check skips raising the event when nothing is subscribed.
            if (ResultUpdated != null)
            {
                ResultUpdated(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// The flag is set before the MAC is aborted, so a result pass that runs afterwards returns
        /// without touching results.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            _aborted = true;
            _mac.Abort();
        }

        /// <summary>
        /// Copies the MAC's percentage into the shared progress parameter and marks it changed for
        /// whoever polls the flag.
        /// </summary>
        void OnMacProgressChanged(object sender, EventArgs e)
        {
            _progressPercentage.Value = _mac.ProgressPercentage;
            ProgressChanged = true;
        }

        /// <summary>
        /// Turns MAC completion into a Complete control event for the base measurement.
        /// </summary>
        void OnMacCompleted(object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.Complete);
        }

        /// <summary>
        /// Index 1 returns ScalarResults, 2 returns ResultIndexes and 3 returns ErrorStatus. Any
        /// other index returns a new list built from 0.0.
        /// </summary>
        ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 1:
                    return DataDictionary.SafeGet<IListParameter>("ScalarResults").Value;
                case 2:
                    return DataDictionary.SafeGet<IListParameter>("ResultIndexes").Value;
                case 3:
                    return DataDictionary.SafeGet<IListParameter>("ErrorStatus").Value;
                default:
                    return new ListValue(0.0);
            }
        }

        /// <summary>
        /// Fills every slot with the same value; for a reference type, each slot holds the same
        /// object. A length of 0 gives an empty array, and a negative length throws
        /// OverflowException.
        /// </summary>
        internal static T[] CreateArray<T>(int length, T value)
        {
            var result = new T[length];
            for (var i = 0; i < length; i++)
            {
                result[i] = value;
            }
            return result;
        }

        /// <summary>
        /// Signature of the calculate query callbacks: they receive the carrier index from the SCPI
        /// argument and return the list to report.
        /// </summary>
        private delegate ListValue ListCalcTraceQueryDelegate(int index);
    }
}
