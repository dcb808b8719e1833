/*
 * Runs a multi-analyzer WLAN modulation measurement on top of the single-analyzer WLAN EVM base
 * class. It builds the MIMO-specific MACs, results generator, display and marker factories and
 * dependency rules. Each setup, acquisition and result pass must first pass a licence check and a
 * remote-environment check. RemoteMeasStart turns auto-alignment off, may force an external
 * frequency reference and enables remote acquisition; RemoteMeasStop undoes these steps in
 * reverse. After processing, OnProcessResultsExtraJobs copies per-stream and per-channel traces
 * from the MIMO MAC into the shared data dictionary. UpdateMeasReadFetchData then serves measure,
 * read and fetch data from that dictionary by fetch index, stream, channel and segment, using keys
 * built from a prefix plus an entry of TRACE_VIEW_NAMES.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.LicenseHandlerInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Measurements.WlanEvm;
using BriroDor.Measurements.WLANMeasUtil;
using BriroDor.Types;
using BriroDor.Utils;
using Common;
using Common.DR;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using EnumParameter = Keysight.SA.Data.EnumParameter;

namespace BriroDor.Measurements.WlanEvmMimo
{
    using Utilities = BriroDor.Measurements.WlanEvm.Utilities;
    /// <summary>
    /// The measurement coordinates the local instrument with the analyzers selected in the remote
    /// connection manager. The constructor marks it as a remote measurement. The RemoteMeasStart,
    /// DoCheckRemoteEnvironment and RemoteMeasStop overrides carry the multi-analyzer handling.
    /// </summary>
    public class WlanEvmMimo : WlanEvmMeasurement
    {
        /// <summary>
        /// These error texts are posted through the message service. This suffix is appended to the
        /// GUI name of the current radio standard, so the posted text reads as that name followed
        /// by " is not supported.".
        /// </summary>
        public const string _RADIO_STD_NOT_SUPPORTED = " is not supported.";
        public const string CANNOT_ENABLE_MEAS = "Cannot enable multi-analyzer measurement.";
        public const string NO_SELECTED_ANALYZER = "There is no selected analyzer.";
        public const string REMOTE_DIFFERENT_MODEL_ = "The remote analyzer is of a different model : ";
        public const string LOCAL_HW_NOT_SUPPORT = "The HW of the local instrument is not supported.";
        public const string ONLY_RF_IS_SUPPORTED = "Only RF input is supported.";
        public const string ERR_INVALID_REMOTE_CFG = "Invalid remote configuration for current MIMO type";

        /// <summary>
        /// These are slot numbers for sixteen trace views: four frequency-response, two
        /// EVM-vs-carrier, two EVM-vs-symbol, four EQIMPL and four SEMSPECT slots. They run from 0
        /// to 15, and TRACE_VIEW_COUNT is one past the last.
        /// </summary>
        public static int TRACE_VIEW_FREQRESP_0 = 0;
        public static int TRACE_VIEW_FREQRESP_1 = 1;
        public static int TRACE_VIEW_FREQRESP_2 = 2;
        public static int TRACE_VIEW_FREQRESP_3 = 3;

        public static int TRACE_VIEW_EVMCARRIER_0 = 4;
        public static int TRACE_VIEW_EVMCARRIER_1 = 5;

        public static int TRACE_VIEW_EVMSYMBOL_0 = 6;
        public static int TRACE_VIEW_EVMSYMBOL_1 = 7;

        public static int TRACE_VIEW_EQIMPL_0 = 8;
        public static int TRACE_VIEW_EQIMPL_1 = 9;
        public static int TRACE_VIEW_EQIMPL_2 = 10;
        public static int TRACE_VIEW_EQIMPL_3 = 11;

        public static int TRACE_VIEW_SEMSPECT_0 = 12;
        public static int TRACE_VIEW_SEMSPECT_1 = 13;
        public static int TRACE_VIEW_SEMSPECT_2 = 14;
        public static int TRACE_VIEW_SEMSPECT_3 = 15;

        public static int TRACE_VIEW_COUNT = 16;
        #region "Mimo View Names"

        /// <summary>
        /// Each value is an index into TRACE_VIEW_NAMES at the position of the matching name; for
        /// example, TRACE_VIEW_NAME_EQIMPL = 3 selects "EqImpl". Reordering either the constants or
        /// the array changes which dictionary parameter every lookup in this class resolves to.
        /// </summary>
        public static int TRACE_VIEW_NAME_FREQRESP = 0;
        public static int TRACE_VIEW_NAME_EVMCARRIER = 1;
        public static int TRACE_VIEW_NAME_EVMSYMBOL = 2;
        public static int TRACE_VIEW_NAME_EQIMPL = 3;
        public static int TRACE_VIEW_NAME_SPECFLATNESS = 4;
        public static int TRACE_VIEW_NAME_FFTSEMSPEC = 5;
        public static int TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT = 6;
        public static int TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT = 7;
        public static int TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT = 8;
        public static int TRACE_VIEW_NAME_EVMSYMBOL_CHAN = 9;

        /// <summary>
        /// This evaluates to 9 + 1 + 4 * 5 = 30. CreateMeasReadFetchInstance passes one less, 29,
        /// to the fetch handler.
        /// </summary>
        public static int NUM_OF_EVMM_TRACES = TRACE_VIEW_NAME_EVMSYMBOL_CHAN + 1 + 4 * 5;
        /// <summary>
        /// These are name suffixes appended to prefixes such as "MIMO_YAutoScale_" or
        /// NameStrings.TraceStrmChListArray_ to form data-dictionary keys; for example,
        /// "MIMO_YAutoScale_" + "FreqResp" gives "MIMO_YAutoScale_FreqResp".
        /// </summary>
        public static String[] TRACE_VIEW_NAMES =
        {"FreqResp", "EVMVsCarrier", "EVMVsSymbol", "EqImpl", "SpecFlatness", "FftSemSpec", "FftSemSpecRelLimit", "SpecFlatnessUpperLimit", "SpecFlatnessLowerLimit", "EVMVsSymbolChan"};
        #endregion
        /// <summary>
        /// This manager comes from the service provider. Its RemoteEnabled flag, Count,
        /// SelectedCount and per-entry Selected, RemoteInfo and IP values drive every remote check
        /// and the enable/disable step.
        /// </summary>
        private IRemoteConnectionInfoManager _remoteManager = null;
        /// <summary>
        /// The factory is kept in a field so its two raw-data save delegates can be wired right
        /// after it is created in CreateDisplayIntances.
        /// </summary>
        private EvmMimoParameterStateFactory _parStateFactory;
        /// <summary>
        /// This platform database table is read once in the constructor. PostStandardMessage later
        /// reads its SyncSupportedDIF entry to bound the resolution bandwidth.
        /// </summary>
        private Hashtable _dbSystem = null;
        /// <summary>
        /// These hardware capability flags are copied from the platform database at construction.
        /// The casts unbox directly, and a Hashtable returns null for a missing key, so a missing
        /// flag key makes the constructor throw.
        /// </summary>
        private bool _WBDIFAvailable = false;
        private bool _DIFB40MAvailable = false;
        private bool _DIFB25MAvailable = false;
        /// <summary>
        /// AutoAlignOff saves the alignment state here and AutoAlignRestore puts it back.
        /// _alignStateSaved prevents a second save, which would overwrite the user's values with
        /// the forced AutoOff and Quiet settings.
        /// </summary>
        private bool _alignStateSaved = false;
        private AlignAlertMode _alignAlert = AlignAlertMode.Off;
        private AutoAlignType _autoAlign = AutoAlignType.AutoOnPresetYorNorm;
        /// <summary>
        /// This stays as the empty string when no license handler is available at construction.
        /// </summary>
        private string _modelNumber = "";

        /// <summary>
        /// This is the shared sink for every error, advisory and status-bit message posted by the
        /// checks in this class.
        /// </summary>
        private IMessageService _messageService = InstrumentServiceProvider.GetService<IMessageService>();
        #region prop
        /// <summary>
        /// The backing field is static, so this value is shared by every instance of the
        /// measurement rather than held per object.
        /// </summary>
        public static bool SisoTwo80Capability
        {
            get { return m_Siso80P80Enabled; }
            set { m_Siso80P80Enabled = value; }
        }
        private static bool m_Siso80P80Enabled = false;
        #endregion

        /// <summary>
        /// This is a typed view of the base class's m_macMeas. The cast throws InvalidCastException
        /// if the base holds a MAC of another type; CreateConcreteMac prevents that by creating a
        /// WlanEvmMimoMac.
        /// </summary>
        public BriroDor.MAC.WlanEvmMimoMac WlanEvmMacInstance
        {
            get
            {
                return (BriroDor.MAC.WlanEvmMimoMac)m_macMeas;
            }
        }

        /// <summary>
        /// This is a typed view of the base class's m_fftSemMac, which CreateConcreteOtherMac
        /// creates as a WlanFftSemMIMOMac.
        /// </summary>
        public BriroDor.MAC.WlanFftSemMIMOMac WlanFftSemMIMOMacInstance
        {
            get
            {
                return (BriroDor.MAC.WlanFftSemMIMOMac)m_fftSemMac;
            }
        }
        /// <summary>
        /// The constructor sets the identity fields, then reads the hardware flags and the model
        /// number. Because the platform-database reads happen here, a database that lacks one of
        /// the three flag keys makes construction fail.
        /// </summary>
        public WlanEvmMimo(string name, string strScpiName, BriroDor.Application.IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig) :
            base(name, strScpiName, parent, measConfig)
        {
            // This marks the measurement as remote, the mode served by the RemoteMeasStart,
            // DoCheckRemoteEnvironment and RemoteMeasStop overrides below.
            IsRemoteMeasurement = true;
            _remoteManager = InstrumentServiceProvider.GetService<IRemoteConnectionInfoManager>();
            ScpiName = strScpiName;
            DisplayName = "MIMO|Modulation|Analysis";
            HelpContext = 58063;

            ISystemDataService hwdmgr;
            hwdmgr = InstrumentServiceProvider.GetService<ISystemDataService>();
            // SafeGet fetches the platform table by key. Other methods fetch the same table again
            // through _dataDictionary.
            _dbSystem = hwdmgr.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            _WBDIFAvailable = (bool)_dbSystem["WBDIFAvailable"];
            _DIFB40MAvailable = (bool)_dbSystem["DIFB40MAvailable"];
            _DIFB25MAvailable = (bool)_dbSystem["DIFB25MAvailable"];
            // The model number is optional: a null handler leaves _modelNumber as the empty
            // string.
            var mh = LicenseHandlerHelper.GetLicenseHandler();
            if (mh != null)
            {
                _modelNumber = mh.GetModelNumber();
            }
        }

        /// <summary>
        /// This registers UpdateMeasReadFetchData as the callback that produces each fetch result.
        /// The count argument is NUM_OF_EVMM_TRACES - 1, which is 29.
        /// </summary>
        protected override void CreateMeasReadFetchInstance()
        {
            _measReadFetch = new BriroDor.Application.MeasReadFetch(ScpiName, NUM_OF_EVMM_TRACES - 1, true, UpdateMeasReadFetchData);
        }

        /// <summary>
        /// This puts back the auto-align type and alert mode captured by AutoAlignOff and
        /// re-enables both parameters. It does nothing unless a save is pending, and it clears the
        /// flag first so the next AutoAlignOff captures fresh values. If the system service is
        /// missing, the flag is still cleared and nothing is restored.
        /// </summary>
        private void AutoAlignRestore()
        {
            if (!_alignStateSaved)
            {
                return;
            }
            _alignStateSaved = false;
            IEnumParameter iparm;
            ISystemDataService hwdmgr;
            hwdmgr = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (hwdmgr != null)
            {
                // Each parameter is looked up by display name and skipped if it is absent or not
                // an IEnumParameter. A missing one therefore does not block restoring the other.
                iparm = hwdmgr["Auto Align Type"] as IEnumParameter;
                if (iparm != null)
                {
                    iparm.Enabled = true;
                    iparm.Value = _autoAlign;
                }
                iparm = hwdmgr["Alert Mode"] as IEnumParameter;
                if (iparm != null)
                {
                    iparm.Enabled = true;
                    iparm.Value = _alignAlert;
                }
            }
        }

        /// <summary>
        /// This saves only when nothing is saved yet. After a first call has stored the user's
        /// settings and forced AutoOff, a second call must not record AutoOff as the value to
        /// restore.
        /// </summary>
        private void AutoAlignOff()
        {
            AutoAlignOff(!_alignStateSaved);
        }

        /// <summary>
        /// This forces auto-align off and the alert mode to quiet, then disables both parameters so
        /// they cannot be changed during the run. With saveSettings true, the current values are
        /// stored first and the saved flag is set. With false, the values are forced and any
        /// earlier save is left untouched.
        /// </summary>
        internal void AutoAlignOff(bool saveSettings)
        {
            IEnumParameter iparm;
            ISystemDataService hwdmgr;
            hwdmgr = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (hwdmgr != null)
            {
                // The flag is set only when the system service exists, so AutoAlignRestore does
                // nothing if the service was missing here.
                if (saveSettings)
                {
                    _alignStateSaved = true;
                }
                iparm = hwdmgr["Auto Align Type"] as IEnumParameter;
                if (iparm != null)
                {
                    if (saveSettings)
                    {
                        // This read must happen before the overwrite below; swapping the two
                        // statements would save AutoOff as the user's setting.
                        _autoAlign = (AutoAlignType)iparm.Value;
                    }
                    iparm.Value = AutoAlignType.AutoOff;
                    iparm.Enabled = false;
                }
                iparm = hwdmgr["Alert Mode"] as IEnumParameter;
                if (iparm != null)
                {
                    if (saveSettings)
                    {
                        _alignAlert = (AlignAlertMode)iparm.Value;
                    }
                    iparm.Value = AlignAlertMode.Quiet;
                    iparm.Enabled = false;
                }
            }
        }

        /// <summary>
        /// This builds the MIMO setup MAC from the typed MIMO MAC plus the acquisition,
        /// attenuation, gain, levelling and power-ranging members held by the base class.
        /// </summary>
        protected override SetupMac CreateSetupMacInstance()
        {
            WLANEVMMimoSetupMac setupMac = new WLANEVMMimoSetupMac(WlanEvmMacInstance,
                m_commonIQAcq, m_autoAttenMop, m_AutoFeGainMop,
                DataDictionary,
                m_platformDB, m_fftSemMac, m_autoLeveling, m_AutoPowerRangingMop, m_radioStdAutoDetectionPowerRangingMop);

            return setupMac;
        }

        /// <summary>
        /// The factory creates the MIMO MAC by type name, and the MAC is subscribed to the parent
        /// array-manager observer. The cast fails if the factory returns any other type.
        /// </summary>
        protected override WlanEvmMac CreateConcreteMac(MacFactory mf, String appName)
        {
            BriroDor.MAC.WlanEvmMimoMac mac;
            mac = (BriroDor.MAC.WlanEvmMimoMac)mf.CreateMeasurement("BriroDor.MAC.WlanEvmMimoMac", appName, "MeasScience");
            mac.AddParentArrayManagerObserver(ArrayManagerObserver);
            return mac;
        }

        /// <summary>
        /// This creates the MIMO FFT SEM MAC and subscribes it to the array-manager observer. It
        /// sets the physics server host and the platform database before calling Initialize, so
        /// initialization sees both settings.
        /// </summary>
        protected override WlanFftSemMac CreateConcreteOtherMac(MacFactory mf, String appName)
        {
            IPhysicsRequestFactories factorys = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            BriroDor.MAC.WlanFftSemMIMOMac fftSemMac;
            fftSemMac = (BriroDor.MAC.WlanFftSemMIMOMac)mf.CreateMeasurement("BriroDor.MAC.WlanFftSemMIMOMac", appName, "MeasScience");
            fftSemMac.AddParentArrayManagerObserver(ArrayManagerObserver);
            fftSemMac.PhysicsServerLocation = factorys.HostName;
            fftSemMac.PlatformDatabase = m_platformDB;
            fftSemMac.Initialize(null);
            return fftSemMac;
        }

        /// <summary>
        /// new TriggerSource[1] passes a one-element array whose only element holds the enum's
        /// default value. The remaining flags are passed positionally to the factory.
        /// </summary>
        protected override TriggerParamFactory CreateTriggerParamFactoryInstance()
        {
            return new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.HardwareMarker, false, true, false);
        }

        /// <summary>
        /// Base initialization runs first. When PXIe sync is supported, averaging then defaults to
        /// off with a count of 1 and both parameters stay enabled. The display title is set last.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            if (IoUtils.SyncPXIeSupported)
            {
                // Both DefaultValue and Value are set, so the current state and any later preset
                // agree.
                _averageState.DefaultValue = false;
                _averageState.Value = false;
                _averageState.DefaultEnableState = true;
                _averageState.Enabled = true;
                _averageNumber.DefaultValue = 1;
                _averageNumber.Value = 1;
                _averageNumber.DefaultEnableState = true;
                _averageNumber.Enabled = true;
            }
            _viewAdapter.InitializeDisplayTitle("MIMO Modulation Analysis", BriroDor.Application.MeasurementViewAdapter.DisplayTitleScpi.On);
        }
        /// <summary>
        /// This adds the result, view-select and parameter state factories. The parameter factory
        /// receives the two raw-data save methods as delegates, which lets it start those saves
        /// later.
        /// </summary>
        protected override void CreateDisplayIntances()
        {
            this._factoryManager.Add(new EvmMimoResultStateFactory(), true);
            this._factoryManager.Add(new EvmMimoViewSelectStateFactory(DataDictionary, ScpiName), true);
            _parStateFactory = new EvmMimoParameterStateFactory(DataDictionary);
            _parStateFactory.DoSaveRawDataImm = new EvmMimoParameterStateFactory.VoidVoidDelegate(DoSaveRawDataImm);
            _parStateFactory.DoSaveRawDataImmNoChange = new EvmMimoParameterStateFactory.VoidVoidDelegate(DoSaveRawDataImmNoChange);
            this._factoryManager.Add(_parStateFactory, true);
        }

        /// <summary>
        /// This writes the current raw IQ list to a timestamped text file under the personal
        /// folder's WLAN\data directory. The file has a header with the center frequency and sample
        /// interval, followed by two sections, Y1 and Y2. The list is read as interleaved I/Q pairs
        /// split into halves: with 8 floats, Y1 gets pairs 0 and 1 (floats 0-3) and Y2 gets pairs 2
        /// and 3 (floats 4-7).
        /// </summary>
        private void DoSaveRawDataImm()
        {
            string rawDataDirectory = SaveRecallHelper.GetPersonalFolder();
            rawDataDirectory = Path.Combine(rawDataDirectory, "WLAN\\data");
            // The directory is created on demand; CreateDirectory also creates a missing WLAN
            // parent folder.
            if (!Directory.Exists(rawDataDirectory))
                Directory.CreateDirectory(rawDataDirectory);

            //get current time
            System.DateTime time = DateTime.Now;
            String rawDataFileName;
            // The date and time fields are not zero-padded; for example, hour 9 and minute 5
            // appear as ".9.5.". StreamWriter(string) overwrites any existing file with the same
            // name.
            rawDataFileName = time.Year.ToString() + "." + time.Month.ToString() + "." + time.Day.ToString() + "."
                + time.Hour.ToString() + "." + time.Minute.ToString() + "." + time.Second.ToString() + "."
                + time.Millisecond.ToString() + "_RawDataImm.txt";

            using (StreamWriter streamWriter = new StreamWriter(rawDataDirectory + "\\" + rawDataFileName))
            {
                //get raw data
                SAListValue<float> iqRawDataVValue;
                // The as-cast yields null if the stored value is not an SAListValue<float>, and
                // reading Length below would then throw.
                iqRawDataVValue = _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.IQRawDataV).Value as SAListValue<float>;
                //save them
                int iArrayLength = iqRawDataVValue.Length / 2;

                StringBuilder sb = new StringBuilder();
                sb.Append("InputCenter\t" + m_centerFreq.Value + "\r\n");
                // The F15 format writes fifteen fixed decimal places, so a very small sample
                // interval is written out in full.
                sb.Append("XDelta\t" + WlanEvmMacInstance.Actual_SampleInterval.ToString("F15") + "\r\n");
                sb.Append("Y1\r\n");

                // This loop covers the first half of the pairs. With an odd pair count, integer
                // division rounds down, so the extra pair falls into Y2; for example, 5 pairs give
                // Y1 pairs 0-1 and Y2 pairs 2-4.
                for (int i = 0; i < iArrayLength / 2; i++)
                {
                    sb.Append(iqRawDataVValue[2 * i] + "\t" + iqRawDataVValue[2 * i + 1] + "\r\n");
                }
                sb.Append("Y2\r\n");
                for (int i = iArrayLength / 2; i < iArrayLength; i++)
                {
                    sb.Append(iqRawDataVValue[2 * i] + "\t" + iqRawDataVValue[2 * i + 1] + "\r\n");
                }
                // Trim drops the final CRLF, so WriteLine ends the file with a single line break.
                // The using block closes the writer in any case.
                streamWriter.WriteLine(sb.ToString().Trim());
                streamWriter.Flush();
                streamWriter.Close();
            }
        }

        /// <summary>
        /// This uses the same folder and naming scheme as DoSaveRawDataImm, with a different
        /// suffix. It writes every I/Q pair as one tab-separated line, with no header and no
        /// channel split.
        /// </summary>
        private void DoSaveRawDataImmNoChange()
        {
            string rawDataDirectory = SaveRecallHelper.GetPersonalFolder();
            rawDataDirectory = Path.Combine(rawDataDirectory, "WLAN\\data");
            if (!Directory.Exists(rawDataDirectory))
                Directory.CreateDirectory(rawDataDirectory);

            //get current time
            System.DateTime time = DateTime.Now;
            String rawDataFileName;
            rawDataFileName = time.Year.ToString() + "." + time.Month.ToString() + "." + time.Day.ToString() + "."
                + time.Hour.ToString() + "." + time.Minute.ToString() + "." + time.Second.ToString() + "."
                + time.Millisecond.ToString() + "_RawDataImmNoChange.txt";

            using (StreamWriter streamWriter = new StreamWriter(rawDataDirectory + "\\" + rawDataFileName))
            {
                //get raw data
                SAListValue<float> iqRawDataVValue;
                iqRawDataVValue = _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.IQRawDataV).Value as SAListValue<float>;
                //save them
                int iArrayLength = iqRawDataVValue.Length / 2;

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < iArrayLength; i++)
                {
                    sb.Append(iqRawDataVValue[2 * i] + "\t" + iqRawDataVValue[2 * i + 1] + "\r\n");
                }
                streamWriter.WriteLine(sb.ToString().Trim());
                streamWriter.Flush();
                streamWriter.Close();
            }
        }
        /// <summary>
        /// This adds the marker state factory and builds the MIMO marker data handler. It then
        /// registers a second factory bound to that handler on Trace1, and initializes the handler
        /// only after it is registered.
        /// </summary>
        protected override void CreateMarkerIntances()
        {
            _factoryManager.Add(new EvmMimoMarkerStateFactory(this, WlanEVMMarkerDataHandler.MARKER_NUM), true);
            m_markerDataHandler = new WlanMimoEVMMarkerDataHandler(WlanEVMMarkerDataHandler.MARKER_NUM, DataDictionary);
            _factoryManager.Add(new WlanEVMMarkerStateFactory(this, WlanEVMMarkerDataHandler.MARKER_NUM, m_markerDataHandler, MarkerTrace.Trace1), true);
            m_markerDataHandler.Initialize();
        }

        /// <summary>
        /// This registers the MIMO-specific dependency entries with the resolver; each entry is
        /// built over the shared data dictionary.
        /// </summary>
        protected override void InitializeDRSpecific()
        {
            _dependencyResolver.Add(new MimoEVMTriggerSourceDepInfo(_dataDictionary));

            // The view-enum and view-number entries are added as a pair, each taking the other
            // parameter as its second argument.
            _dependencyResolver.Add(new ViewEnumDepInfo(m_viewSwitch, m_viewSwitchNum, DataDictionary));
            _dependencyResolver.Add(new ViewNumDepInfo(m_viewSwitchNum, m_viewSwitch, DataDictionary));

            _dependencyResolver.Add(new MimoTriggerTimeoutDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MimoWaitLoopCountDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Ofdm11AcMatrixTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MimoSaveVsaDataDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MimoSaveVsaDataTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MimoSavePhyRawDataDepInfo(_dataDictionary));
            // Unlike the other entries here, which receive only the dictionary, this one also
            // receives the measurement itself.
            _dependencyResolver.Add(new WlanMimoEvmAbortRestartDepInfo(this, _dataDictionary));

            _dependencyResolver.Add(new WlanMimoRadioStdDepInfo(_dataDictionary));

            _dependencyResolver.Add(new WlanMimoTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WlanMimoViewSelectDepInfo(_dataDictionary));
            _dependencyResolver.Add(new CurrViewStrmArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new CurrViewChanArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new CurrViewSegArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MimoCurrentSelectedTraceDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MimoCurrentSelectedWindowDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FftSemEnableStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FftSemCaptureTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FftSemTrigDelayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YScaleRefFlatnessArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YScaleAutoFlatnessArrayDepInfo(_dataDictionary));

            // The base entry is removed by its type name before the MIMO variant is added, so the
            // resolver holds one meas-time max/min rule, not two.
            _dependencyResolver.Remove(typeof(MeasTimeMaxMinDepInfo).Name);
            _dependencyResolver.Add(new WlanMimoMeasTimeMaxMinDepInfo(_dataDictionary));

            _dependencyResolver.Add(new WlanMimoFFTSemMBurstDetectDepInfo(_dataDictionary));

            _dependencyResolver.Add(new WlanMimoEvmMBurstDetectDepInfo(_dataDictionary));

            _dependencyResolver.Add(new WlanMimoEvmAverageStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WlanMimoEvmAverageNumberDepInfo(_dataDictionary));

            _dependencyResolver.Add(new WlanMimoEvmMBurstFilterShortDepInfo(_dataDictionary));
        }

        #region Presetting & Presetted
        /// <summary>
        /// This is true between OnPresetting and OnPresetted. PostStandardMessage reads it to stay
        /// silent about unsupported standards during a preset.
        /// </summary>
        private bool _inPresetting = false;
        /// <summary>
        /// This sets the default of every Y auto-scale flag in the FreqResp, EqImpl and FftSemSpec
        /// arrays to true before the base preset runs, so the preset starts from those defaults.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            _inPresetting = true;

            // The key is built as "MIMO_YAutoScale_" + "FreqResp". The as-cast gives null for a
            // missing or differently typed parameter, and the foreach would then throw.
            IBooleanParameterArray yAutoScalesTrace1 = DataDictionary["MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP]] as IBooleanParameterArray;
            foreach (IBooleanParameter isc in yAutoScalesTrace1)
            {
                isc.DefaultValue = true;
            }
            IBooleanParameterArray yAutoScalesTrace2 = DataDictionary["MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL]] as IBooleanParameterArray;
            foreach (IBooleanParameter isc in yAutoScalesTrace2)
            {
                isc.DefaultValue = true;
            }
            IBooleanParameterArray yAutoScalesTrace3 = DataDictionary["MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC]] as IBooleanParameterArray;
            foreach (IBooleanParameter isc in yAutoScalesTrace3)
            {
                isc.DefaultValue = true;
            }
            base.OnPresetting(sender, e);
        }

        /// <summary>
        /// After the base preset finishes, this sets both the default and the current value of the
        /// same three auto-scale arrays to true. Auto-scale therefore ends up on whatever the base
        /// preset assigned. The preset window is closed at the end.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            IBooleanParameterArray yAutoScalesTrace1 = DataDictionary["MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP]] as IBooleanParameterArray;
            foreach (IBooleanParameter isc in yAutoScalesTrace1)
            {
                isc.DefaultValue = true;
                isc.Value = true;
            }
            IBooleanParameterArray yAutoScalesTrace2 = DataDictionary["MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL]] as IBooleanParameterArray;
            foreach (IBooleanParameter isc in yAutoScalesTrace2)
            {
                isc.DefaultValue = true;
                isc.Value = true;
            }
            IBooleanParameterArray yAutoScalesTrace3 = DataDictionary["MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC]] as IBooleanParameterArray;
            foreach (IBooleanParameter isc in yAutoScalesTrace3)
            {
                isc.DefaultValue = true;
                isc.Value = true;
            }
            // The flag is cleared last, so standard messages stay suppressed throughout the base
            // preset and the resets above.
            _inPresetting = false;
        }
        #endregion
        /// <summary>
        /// This validates the configuration and returns false after posting an error for the first
        /// failing rule. The rules are: the radio standard (checked only when standard
        /// auto-detection is off), the resolution bandwidth against the platform's synchronized DIF
        /// limit, and an RF input. On success, clearMsg false clears nothing; clearStatusOnly true
        /// clears only the I/O and measurement-error bits; false also clears the message line.
        /// </summary>
        private bool PostStandardMessage(bool clearMsg = true, bool clearStatusOnly = true)
        {
            IBooleanParameter radioStdAuto = base.DataDictionary.SafeGet<IBooleanParameter>("WLANRadioStd Auto");
            if (!radioStdAuto.Value)
            {
                // With a two-80 standard, only the Siso2, Siso and Mimo4 MIMO types are accepted.
                // Any other type is rejected and the error is posted even during a preset.
                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                {
                    EnumParameter mimoTypeMop = DataDictionary[NameStrings.MimoType] as EnumParameter;
                    if ((WlanMimoType)mimoTypeMop.Value != WlanMimoType.Siso2 && (WlanMimoType)mimoTypeMop.Value != WlanMimoType.Siso && (WlanMimoType)mimoTypeMop.Value != WlanMimoType.Mimo4)
                    {
                        _messageService.PostErrorMsg(ScpiStatusError.err_136, BriroDor.Utils.EnumUtils.GetGuiName(m_radioStd.Value) + _RADIO_STD_NOT_SUPPORTED);
                        return false;
                    }
                }
                else
                {
                    bool result = false;
                    // The standards listed here are rejected in manual mode. While presetting, the
                    // error is not posted, but false is still returned.
                    if (m_radioStd.Value == WLANRadioStandard.Default80211ac || m_radioStd.Value == WLANRadioStandard.Default11axHDonly40 ||
                        m_radioStd.Value == WLANRadioStandard.Default80211ah || m_radioStd.Value == WLANRadioStandard.Default80211af160
                        || m_radioStd.Value == WLANRadioStandard.Default80211af || m_radioStd.Value == WLANRadioStandard.Default11axHDonly160
                        || m_radioStd.Value == WLANRadioStandard.Default11axHDonly80 || m_radioStd.Value == WLANRadioStandard.Default11axSUonly20
                        || m_radioStd.Value == WLANRadioStandard.Default11axSUonly40 || m_radioStd.Value == WLANRadioStandard.Default11axSUonly80
                        || m_radioStd.Value == WLANRadioStandard.DefaultDot11a || m_radioStd.Value == WLANRadioStandard.DefaultDot11b || m_radioStd.Value == WLANRadioStandard.DefaultDot11g)
                    {
                        if (!_inPresetting)
                        {
                            _messageService.PostErrorMsg(ScpiStatusError.err_136, BriroDor.Utils.EnumUtils.GetGuiName(m_radioStd.Value) + _RADIO_STD_NOT_SUPPORTED);
                        }
                        return result;
                    }
                }
            }
            //Check for SyncSupportedDIF
            Hashtable dbSystem = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The platform value is multiplied by 1e6 before it is compared with the RBW. With a
            // table value of 40, an RBW of exactly 40e6 passes and anything above fails.
            int syncsupportedDif = (int)_dbSystem["SyncSupportedDIF"];
            IFrequencyParameter rbw = base.DataDictionary.SafeGet<IFrequencyParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ResolutionBandwidth);
            if (rbw.Value > syncsupportedDif * 1e6)
            {
                _messageService.PostErrorMsg(ScpiStatusError.err_timeout, "HW is not support.");
                return false;
            }
            //error if input is not RF
            if (_inputSignal.Value != SignalInput.RF)
            {
                _messageService.PostErrorMsg(ScpiStatusError.err_136, ONLY_RF_IS_SUPPORTED);
                return false;
            }

            // DoCheckRemoteEnvironment calls with clearMsg false, so a successful check there
            // leaves existing messages and status bits in place.
            if (clearMsg)
            {
                if (clearStatusOnly)
                {
                    _messageService.ClearStatusBit(StatusQuestionableIntegrity.IOError);
                    _messageService.ClearStatusBit(StatusQuestionableIntegrity.MeasurementError);
                }
                else
                {
                    // With clearStatusOnly false, the message line is cleared as well as the two
                    // status bits.
                    _messageService.ClearMsgLine();
                    _messageService.ClearStatusBit(StatusQuestionableIntegrity.IOError);
                    _messageService.ClearStatusBit(StatusQuestionableIntegrity.MeasurementError);
                }
            }
            return true;
        }
        /// <summary>
        /// This prepares a multi-analyzer run. It forces auto-align off while saving the user's
        /// settings, may switch to an external reference, and enables remote acquisition. It also
        /// attaches the timeout handler that RemoteMeasStop detaches.
        /// </summary>
        protected override void RemoteMeasStart()
        {
            AutoAlignOff();
            ConfigFreqRef();
            EnableDisableMimoAcq();
            WlanEvmMacInstance.AttachRemoteTimeoutEventHandler(RemoteTimeoutEventHandler, true);
        }
        /// <summary>
        /// A remote analyzer did not answer in time: flags the I/O error that RemoteMeasStop clears.
        /// </summary>
        private void RemoteTimeoutEventHandler(object sender, EventArgs e)
        {
            _messageService.SetStatusBit(StatusQuestionableIntegrity.IOError);
            _messageService.PostErrorMsg(ScpiStatusError.err_timeout, "Remote analyzer timed out.");
        }

        /// <summary>
        /// Forces external frequency reference when PXIe sync is not supported
        /// </summary>
        private void ConfigFreqRef()
        {
            // The reference is written, and the advisory posted, only when it is not already
            // external, so repeated starts stay silent.
            if (!IoUtils.SyncPXIeSupported)
            {
                IEnumParameter freqRefMop = DataDictionary["Reference Oscillator"] as IEnumParameter;
                if ((ReferenceOscillator)freqRefMop.Value != ReferenceOscillator.UseExternal)
                {
                    freqRefMop.Value = ReferenceOscillator.UseExternal;
                    _messageService.PostAdvisoryMsg(@"Frequency Reference is changed to be External.");
                }
            }
        }
        
        /// <summary>
        /// This switches the remote manager on or off. It then configures the MAC's remote RF and
        /// BB IQ acquisition handlers from the flag the manager reports afterwards, not from the
        /// requested value.
        /// </summary>
        private void EnableDisableMimoAcq(bool bEnabled = true)
        {
            if (bEnabled)
            {
                _remoteManager.RemoteEnabled = true;
                // Reading RemoteEnabled back detects a refused enable. The error is posted only
                // when at least one analyzer is selected.
                if (!_remoteManager.RemoteEnabled && _remoteManager.SelectedCount > 0)
                {
                    _messageService.PostErrorMsg(ScpiStatusError.err_misc_error, CANNOT_ENABLE_MEAS);
                }
            }
            else
            {
                _remoteManager.RemoteEnabled = false;
            }
            // The MAC handlers follow the manager's final state, so a refused enable leaves remote
            // acquisition unconfigured.
            WlanEvmMacInstance.ConfigRemoteRfAndBbIQAcqHandlers(_remoteManager.RemoteEnabled);
        }

        /// <summary>
        /// This returns true only when all of these pass: the local check in PostStandardMessage
        /// (run without clearing messages); at least one selected analyzer; identity, model,
        /// firmware, option and bandwidth checks on every selected analyzer; a selected count that
        /// matches the MIMO type when PXIe sync is supported; and a remote-enabled manager. The
        /// first failure posts one error and returns false.
        /// </summary>
        protected override bool DoCheckRemoteEnvironment()
        {
            if (!PostStandardMessage(false))
            {
                return false;
            }
            // A SelectedCount below 1 means no analyzer is selected, which no MIMO type accepts.
            if (_remoteManager.SelectedCount < 1)
            {
                _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                return false;
            }
            for (int i = 0; i < _remoteManager.Count; i++)
            {
                if (_remoteManager[i].Selected)
                {
                    try
                    {
                        // RemoteInfo is read as a string-keyed dictionary. Its IDN entry is split
                        // on commas with empty fields dropped, giving the vendor at [0], the model
                        // at [1] and the firmware version at [3]. A missing key, a wrong type or
                        // too few fields throws, and the catch below handles it.
                        string remoteInstId = (string)((Dictionary<string, object>)_remoteManager[i].RemoteInfo)["IDN"];
                        string[] remoteInstInfo = remoteInstId.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        // The vendor field must exactly equal one of the two literal names. The
                        // comparison is case-sensitive, because ignoreCase is false.
                        if (string.Compare(remoteInstInfo[0], "Agilent Technologies", false) != 0 && string.Compare(remoteInstInfo[0], "Keysight Technologies", false) != 0)
                        {
                            _messageService.PostErrorMsg(ScpiStatusError.err_timeout, _remoteManager[i].IP + " is not a Keysight remote analyzer.");
                            return false;
                        }

                        if (!IoUtils.SyncPXIeSupported)
                        {
                            // Without PXIe sync, the trimmed, upper-cased model field must start
                            // with the literal prefix shown and end with "A"; a model whose last
                            // character is "B" fails.
                            if (!remoteInstInfo[1].Trim().ToUpper().StartsWith("N90", StringComparison.CurrentCultureIgnoreCase) ||
                                !remoteInstInfo[1].Trim().ToUpper().EndsWith("A", StringComparison.CurrentCultureIgnoreCase))
                            {
                                _messageService.PostErrorMsg(ScpiStatusError.err_timeout, _remoteManager[i].IP + " is not a Keysight analyzer.");
                                return false;
                            }
                        }

                        // The firmware check, traced: "A.13.00" gives idx = 1, p1 = 4 and a2 =
                        // "13", so 13 passes, while "A.12.05" gives 12 and fails. A version with
                        // only one dot makes p1 -1, Substring throws, and the catch reports an
                        // invalid analyzer.
                        string version = remoteInstInfo[3];
                        int idx = version.IndexOf(".");
                        string a1 = version.Substring(0, idx);
                        int p1 = version.IndexOf(".", idx + 1);
                        string a2 = version.Substring(idx + 1, p1 - idx - 1);
                        int verInt = 0;
                        if (!int.TryParse(a2, out verInt) || verInt < 13)
                        {
                            _messageService.PostErrorMsg(ScpiStatusError.err_timeout, "The FW of " + _remoteManager[i].IP + " should be A.13.00 or above.");
                            return false;
                        }
                    }
                    catch (Exception)
                    {
                        _messageService.PostErrorMsg(ScpiStatusError.err_timeout, "Invalid remote analyzer : " + _remoteManager[i].IP);
                        return false;
                    }

                    // Without PXIe sync, the remote's Options string must contain "B40". This
                    // lookup runs outside the try, so its exceptions are not turned into the
                    // invalid-analyzer message.
                    if (!IoUtils.SyncPXIeSupported && ((string)((Dictionary<string, object>)_remoteManager[i].RemoteInfo)["Options"]).IndexOf("B40") < 0)
                    {
                        _messageService.PostErrorMsg(ScpiStatusError.err_misc_error, _remoteManager[i].IP + " has no B40 license.");
                        return false;
                    }

                    //Check for SyncSupportedDIF
                    Hashtable dbSystem = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                    // Each remote's own SyncDIF value bounds the RBW, using the same 1e6 scaling
                    // as the local check in PostStandardMessage.
                    int syncsupportedDif = (int)((Dictionary<string, object>)_remoteManager[i].RemoteInfo)["SyncDIF"];
                    IFrequencyParameter rbw = base.DataDictionary.SafeGet<IFrequencyParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ResolutionBandwidth);
                    if (rbw.Value > syncsupportedDif * 1e6)
                    {
                        _messageService.PostErrorMsg(ScpiStatusError.err_timeout, "HW is not support.");
                        return false;
                    }
                }
            }

            //Only used in remote measurement
            if (IoUtils.SyncPXIeSupported)
            {
                //Add check the number of analyzers and the number of streams
                EnumParameter mimoTypeMop = DataDictionary[NameStrings.MimoType] as EnumParameter;
                // The selected entries are counted by scanning the whole manager.
                int selectedCount = 0;
                for (int i = 0; i < _remoteManager.Count; i++)
                {
                    if (_remoteManager[i].Selected)
                    {
                        selectedCount++;
                    }
                }

                // These are the required selected counts per MIMO type. For standards that are not
                // two-80, the count equals the channel count from GetChannelStreamNumber minus
                // one: Siso2 1, Mimo2 2, Mimo4 3, Mimo6x4 5, Mimo8x4 7. Siso is the exception and
                // also needs 1. For two-80 standards, Siso2 needs 3 and Mimo4 needs 7, which is
                // twice the channel count minus one.
                if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso)
                {
                    if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                    {
                        if (selectedCount != 1)
                        {
                            _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                            return false;
                        }
                    }
                    else
                    {
                        if (selectedCount != 1)
                        {
                            _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                            return false;
                        }
                    }
                }
                else if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso2)
                {
                    if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                    {
                        if (selectedCount != 3)
                        {
                            _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                            return false;
                        }
                    }
                    else
                    {
                        if (selectedCount != 1)
                        {
                            _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                            return false;
                        }
                    }
                }
                else if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo2)
                {
                    if (selectedCount != 2)
                    {
                        _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                        return false;
                    }
                }
                else if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo4)
                {
                    if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                    {
                        if (selectedCount != 7)
                        {
                            _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                            return false;
                        }
                    }
                    else
                    {
                        if (selectedCount != 3)
                        {
                            _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                            return false;
                        }
                    }
                }
                else if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo6x4)
                {
                    if (selectedCount != 5)
                    {
                        _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                        return false;
                    }
                }
                else if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo8x4)
                {
                    if (selectedCount != 7)
                    {
                        _messageService.PostErrorMsg(ScpiStatusError.err_136, ERR_INVALID_REMOTE_CFG);
                        return false;
                    }
                }
                else
                {
                    // An unknown MIMO type only raises a debug assertion; the method then
                    // continues to the remote-enabled check.
                    AssertUtil.DebugAssert(@"Unrognized MIMO type!", false);
                }
            }
            // This is the final gate: even a valid configuration fails if the manager is not
            // remote-enabled.
            if (!_remoteManager.RemoteEnabled)
            {
                if (_remoteManager.SelectedCount > 0)
                {
                    _messageService.PostErrorMsg(ScpiStatusError.err_misc_error, CANNOT_ENABLE_MEAS);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// This reverses RemoteMeasStart. It restores the saved alignment settings, disables remote
        /// acquisition and detaches the timeout handler. It also clears the message line and the
        /// I/O and measurement-error bits that the timeout handler or result processing may have
        /// set.
        /// </summary>
        protected override void RemoteMeasStop()
        {
            AutoAlignRestore();
            EnableDisableMimoAcq(false);
            WlanEvmMacInstance.AttachRemoteTimeoutEventHandler(RemoteTimeoutEventHandler, false);
            _messageService.ClearMsgLine();
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.IOError);
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.MeasurementError);
        }

        /// <summary>
        /// Setup runs only if the MIMO type is licensed and the remote environment checks pass;
        /// otherwise the base setup is skipped entirely. The licence error is posted here when the
        /// type is not licensed.
        /// </summary>
        protected override void OnSetup()
        {
            if (!TrueMimoLicensed(true))
            {
                return;
            }
            if (!CheckRemoteEnvironment())
            {
                return;
            }
            base.OnSetup();
        }

        protected override void OnSetupExtraJobs()
        {
            base.OnSetupExtraJobs();
        }

        /// <summary>
        /// Acquisition repeats both gates, but calls TrueMimoLicensed without popError, so an
        /// unlicensed type skips acquisition without posting a new error.
        /// </summary>
        protected override void OnAcquisition()
        {
            if (!TrueMimoLicensed())
            {
                return;
            }

            if (!CheckRemoteEnvironment())
            {
                return;
            }
            base.OnAcquisition();
        }

        /// <summary>
        /// Result processing uses the same two gates, also without posting the licence error.
        /// </summary>
        protected override void OnProcessResults()
        {
            if (!TrueMimoLicensed())
            {
                return;
            }

            if (!CheckRemoteEnvironment())
            {
                return;
            }
            base.OnProcessResults();
        }

        /// <summary>
        /// The results generator receives both MIMO MACs, the dictionary and this measurement. Like
        /// the MACs, it is subscribed to the parent array-manager observer.
        /// </summary>
        protected override void CreateResultsGenerator()
        {
            m_ResultsGenerator = new EvmMimoResultsGenerator(WlanEvmMacInstance, WlanFftSemMIMOMacInstance, DataDictionary, this);
            m_ResultsGenerator.AddParentArrayManagerObserver(ArrayManagerObserver);
        }

        /// <summary>
        /// When the remote analyzers were in sync, this copies the MIMO MAC's results into the data
        /// dictionary. These are the channel matrix, per-channel frequency response and EQIMPL
        /// traces, per-stream flatness traces and limits, and flatness margin summaries; two-80
        /// standards repeat this for the second segment. When not in sync, it sets a
        /// measurement-error status on the MAC unless the run was aborted.
        /// </summary>
        protected override void OnProcessResultsExtraJobs()
        {
            if (BriroDor.MAC.AcqBufferBase.RemoteInSync)
            {
                SAListValue<float> saListValue = null;
                saListValue = new SAListValue<float>(WlanEvmMacInstance.ChanMatrixList);
                SAListParameter<float> chanMatrixListParam;
                chanMatrixListParam = DataDictionary[NameStrings.ChanMatrixList] as SAListParameter<float>;
                chanMatrixListParam.Value = saListValue;

                // Channel-indexed traces loop over ChannelStreamNumber, while stream-indexed ones
                // (flatness and its limits) loop over StreamNumber. Each MAC array is wrapped in a
                // new SAListValue and stored in the matching element of the parameter array.
                SAListValue<float>[] saListValueArray = new SAListValue<float>[WlanEvmMacInstance.ChannelStreamNumber];
                for (int i = 0; i < WlanEvmMacInstance.ChannelStreamNumber; i++)
                {
                    saListValueArray[i] = new SAListValue<float>(WlanEvmMacInstance.FreqRespListArray[i]);
                }
                SAListParameterArray<float> saListParameterArray;
                // The key is NameStrings.TraceStrmChListArray_ followed by "FreqResp". The
                // parameter array must have at least ChannelStreamNumber elements, or the indexer
                // below fails.
                saListParameterArray = DataDictionary[NameStrings.TraceStrmChListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_FREQRESP]] as SAListParameterArray<float>;
                for (int i = 0; i < WlanEvmMacInstance.ChannelStreamNumber; i++)
                {
                    saListParameterArray[i].Value = saListValueArray[i];
                }

                saListValueArray = new SAListValue<float>[WlanEvmMacInstance.ChannelStreamNumber];
                for (int i = 0; i < WlanEvmMacInstance.ChannelStreamNumber; i++)
                {
                    saListValueArray[i] = new SAListValue<float>(WlanEvmMacInstance.EqImplListArray[i]);
                }
                saListParameterArray = DataDictionary[NameStrings.TraceStrmChListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EQIMPL]] as SAListParameterArray<float>;
                for (int i = 0; i < WlanEvmMacInstance.ChannelStreamNumber; i++)
                {
                    saListParameterArray[i].Value = saListValueArray[i];
                }

                saListValueArray = new SAListValue<float>[WlanEvmMacInstance.StreamNumber];
                for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                {
                    saListValueArray[i] = new SAListValue<float>(WlanEvmMacInstance.SpectralFlatnessListArray[i]);
                }
                saListParameterArray = DataDictionary[NameStrings.TraceStrmChListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS]] as SAListParameterArray<float>;
                for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                {
                    saListParameterArray[i].Value = saListValueArray[i];
                }

                saListValueArray = new SAListValue<float>[WlanEvmMacInstance.StreamNumber];
                for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                {
                    saListValueArray[i] = new SAListValue<float>(WlanEvmMacInstance.FlatnessUpperLimitListArray[i]);
                }
                saListParameterArray = DataDictionary[NameStrings.TraceStrmChListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT]] as SAListParameterArray<float>;
                for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                {
                    saListParameterArray[i].Value = saListValueArray[i];
                }

                saListValueArray = new SAListValue<float>[WlanEvmMacInstance.StreamNumber];
                for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                {
                    saListValueArray[i] = new SAListValue<float>(WlanEvmMacInstance.FlatnessLowerLimitListArray[i]);
                }
                saListParameterArray = DataDictionary[NameStrings.TraceStrmChListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT]] as SAListParameterArray<float>;
                for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                {
                    saListParameterArray[i].Value = saListValueArray[i];
                }

                IDoubleParameterArray flatnessWorstMarginArray = DataDictionary.SafeGet<IDoubleParameterArray>("WLAN_EVM_Mimo_FlatnessWorstMarginArray");
                IIntParameterArray flatnessWorstMarginIndexArray = DataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FlatnessWorstMarginIndexArray");
                IBooleanParameterArray flatnessPassFailArray = DataDictionary.SafeGet<IBooleanParameterArray>("WLAN_EVM_Mimo_FlatnessPassFailArray");

                // This copies a fixed eight entries of worst margin, margin index and pass/fail,
                // whatever StreamNumber is. Both the MAC arrays and the dictionary arrays
                // therefore need at least eight elements.
                for (int i = 0; i < 8; i++)
                {
                    flatnessWorstMarginArray[i].Value = WlanEvmMacInstance.FlatnessWorstMarginStrm[i];
                    flatnessWorstMarginIndexArray[i].Value = WlanEvmMacInstance.FlatnessWorstMarginIndexStrm[i];
                    flatnessPassFailArray[i].Value = WlanEvmMacInstance.FlatnessPassFailStrm[i];
                }

                // Second-segment results are copied only for two-80 standards. They go to the Seg2
                // keys and the TraceStrmChSeg2ListArray_ prefix, which the second-segment fetch
                // branch reads.
                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                {
                    SAListValue<float> saListValue2 = null;
                    saListValue2 = new SAListValue<float>(WlanEvmMacInstance.ChanMatrixSeg2List);
                    SAListParameter<float> chanMatrixList2Param;
                    chanMatrixList2Param = DataDictionary[NameStrings.ChanMatrixSeg2List] as SAListParameter<float>;
                    chanMatrixList2Param.Value = saListValue2;

                    SAListValue<float>[] saListValueArray2 = new SAListValue<float>[WlanEvmMacInstance.ChannelStreamNumber];
                    for (int i = 0; i < WlanEvmMacInstance.ChannelStreamNumber; i++)
                    {
                        saListValueArray2[i] = new SAListValue<float>(WlanEvmMacInstance.FreqRespSeg2ListArray[i]);
                    }
                    SAListParameterArray<float> saListParameterArray2;
                    saListParameterArray2 = DataDictionary[NameStrings.TraceStrmChSeg2ListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_FREQRESP]] as SAListParameterArray<float>;
                    for (int i = 0; i < WlanEvmMacInstance.ChannelStreamNumber; i++)
                    {
                        saListParameterArray2[i].Value = saListValueArray2[i];
                    }

                    saListValueArray2 = new SAListValue<float>[WlanEvmMacInstance.ChannelStreamNumber];
                    for (int i = 0; i < WlanEvmMacInstance.ChannelStreamNumber; i++)
                    {
                        saListValueArray2[i] = new SAListValue<float>(WlanEvmMacInstance.EqImplSeg2ListArray[i]);
                    }
                    saListParameterArray2 = DataDictionary[NameStrings.TraceStrmChSeg2ListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EQIMPL]] as SAListParameterArray<float>;
                    for (int i = 0; i < WlanEvmMacInstance.ChannelStreamNumber; i++)
                    {
                        saListParameterArray2[i].Value = saListValueArray2[i];
                    }

                    saListValueArray2 = new SAListValue<float>[WlanEvmMacInstance.StreamNumber];
                    for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                    {
                        saListValueArray2[i] = new SAListValue<float>(WlanEvmMacInstance.SpectralFlatnessSeg2ListArray[i]);
                    }
                    saListParameterArray2 = DataDictionary[NameStrings.TraceStrmChSeg2ListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS]] as SAListParameterArray<float>;
                    for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                    {
                        saListParameterArray2[i].Value = saListValueArray2[i];
                    }

                    saListValueArray2 = new SAListValue<float>[WlanEvmMacInstance.StreamNumber];
                    for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                    {
                        saListValueArray2[i] = new SAListValue<float>(WlanEvmMacInstance.FlatnessSeg2UpperLimitListArray[i]);
                    }
                    saListParameterArray2 = DataDictionary[NameStrings.TraceStrmChSeg2ListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT]] as SAListParameterArray<float>;
                    for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                    {
                        saListParameterArray2[i].Value = saListValueArray2[i];
                    }

                    saListValueArray2 = new SAListValue<float>[WlanEvmMacInstance.StreamNumber];
                    for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                    {
                        saListValueArray2[i] = new SAListValue<float>(WlanEvmMacInstance.FlatnessSeg2LowerLimitListArray[i]);
                    }
                    saListParameterArray2 = DataDictionary[NameStrings.TraceStrmChSeg2ListArray_ + TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT]] as SAListParameterArray<float>;
                    for (int i = 0; i < WlanEvmMacInstance.StreamNumber; i++)
                    {
                        saListParameterArray2[i].Value = saListValueArray2[i];
                    }

                    IDoubleParameterArray flatnessWorstMarginSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>("WLAN_EVM_Mimo_FlatnessWorstMarginSeg2Array");
                    IIntParameterArray flatnessWorstMarginIndexSeg2Array = DataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FlatnessWorstMarginIndexSeg2Array");
                    IBooleanParameterArray flatnessPassFailSeg2Array = DataDictionary.SafeGet<IBooleanParameterArray>("WLAN_EVM_Mimo_FlatnessPassFailSeg2Array");

                    // The second-segment summaries copy a fixed four entries.
                    for (int i = 0; i < 4; i++)
                    {
                        flatnessWorstMarginSeg2Array[i].Value = WlanEvmMacInstance.FlatnessWorstMarginStrmSeg2[i];
                        flatnessWorstMarginIndexSeg2Array[i].Value = WlanEvmMacInstance.FlatnessWorstMarginIndexStrmSeg2[i];
                        flatnessPassFailSeg2Array[i].Value = WlanEvmMacInstance.FlatnessPassFailStrmSeg2[i];
                    }
                }
            }
            else if (!BriroDor.MAC.AcqBufferBase.RemoteInSync)
            {
                // Any existing measurement-error entry is removed first. An aborted run then
                // leaves none, and the Add below never meets an existing key.
                if (WlanEvmMacInstance.StatusBits.ContainsKey(StatusQuestionableIntegrity.MeasurementError))
                {
                    WlanEvmMacInstance.StatusBits.Remove(StatusQuestionableIntegrity.MeasurementError);
                }
                if (m_isAborted)
                {
                    return;
                }
                // The entry is added only for a run that was neither aborted nor in sync.
                WlanEvmMacInstance.StatusBits.Add(StatusQuestionableIntegrity.MeasurementError, @"Network Issue.");
            }
        }

        /// <summary>
        /// This fetch callback maps index to an EvmMimoFetchContents case and returns that case's
        /// data for the selected stream, channel and segment. The stream and channel indices come
        /// from dictionary parameters and are 1-based, hence the -1 adjustments. Cases that do not
        /// apply to the current standard or selection return a one-element list holding -999.
        /// </summary>
        public override SAListValue UpdateMeasReadFetchData(int index)
        {
            EnumParameter mimoTypeMop = DataDictionary[NameStrings.MimoType] as EnumParameter;
            // This is the channel count for the current MIMO type, for example 4 for Mimo4. It
            // sizes the summary tables and slices the raw IQ data.
            int ChannelStreamNumber = GetChannelStreamNumber(mimoTypeMop);
            int eStreamIndex = (int)DataDictionary.SafeGet<IIntParameter>("WLAN_EVM_Mimo_ResultStreamIndex").Value;
            int eChanIndex = (int)DataDictionary.SafeGet<IIntParameter>("WLAN_EVM_Mimo_ResultChannelIndex").Value;
            // The segment defaults to 1. It is read from the result-segment parameter only for
            // two-80 standards with Siso2, Siso or Mimo4; every other combination uses the
            // first-segment branch.
            int eSegIndex = 1;
            if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
            {
                if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso2 || (WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso || (WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo4)
                {
                    eSegIndex = (int)DataDictionary.SafeGet<IIntParameter>("WLAN_EVM_Mimo_ResultSegmentIndex").Value;
                }
            }

            // Any segment value other than 1 takes the second-segment branch below.
            if (eSegIndex == 1)    //Main 80MHz
            {
                switch ((EvmMimoFetchContents)index)
                {

                    #region seg1
                    // Unknown indices fall to the default label, which shares this raw-IQ case.
                    case EvmMimoFetchContents.SummaryTableStrm:
                    default:
                        {
                            SAListValue<float> iqRawDataVValue;
                            iqRawDataVValue = _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.IQRawDataV).Value as SAListValue<float>;
                            // The raw IQ list is split evenly per channel, and the selected
                            // channel's block is returned. With 4000 floats and 2 channels, each
                            // block is 2000 long, and channel 2 starts at offset 2000, giving
                            // floats 2000 to 3999.
                            int iArrayLength = iqRawDataVValue.Length / ChannelStreamNumber;
                            float[] part1DataVValue = new float[iArrayLength];
                            var offset = iArrayLength * (eChanIndex - 1);
                            for (int i = 0; i < iArrayLength; i++)
                            {
                                part1DataVValue[i] = iqRawDataVValue[i + offset];
                            }
                            SAListValue<float> part1 = new SAListValue<float>(part1DataVValue);
                            return part1;
                        }



                    case EvmMimoFetchContents.SummaryTableChan:
                        {
                            IDoubleParameterArray rmsEvmMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxArray);
                            IDoubleParameterArray rmsEvmAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgArray);
                            IDoubleParameterArray peakEvmMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxArray);
                            IDoubleParameterArray peakEvmAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgArray);
                            IDoubleParameterArray pilotEvmMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxArray);
                            IDoubleParameterArray pilotEvmAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgArray);
                            IDoubleParameterArray dataEvmMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxArray);
                            IDoubleParameterArray dataEvmAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgArray);
                            IDoubleParameterArray cpeMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CpeMaxArray);
                            IDoubleParameterArray cpeAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CpeAvgArray);

                            // Each channel gets ten values in this order: RMS EVM max/avg, peak
                            // EVM max/avg, pilot EVM max/avg, data EVM max/avg, then CPE max/avg.
                            // Channel index 1 (0-based) fills result[10] through result[19].
                            double[] result = new double[10 * ChannelStreamNumber];
                            for (int iChanIndex = 0; iChanIndex < ChannelStreamNumber; iChanIndex++)
                            {
                                int j = iChanIndex * 10;
                                result[j] = rmsEvmMaxChArray[iChanIndex].Value;
                                result[j + 1] = rmsEvmAvgChArray[iChanIndex].Value;
                                result[j + 2] = peakEvmMaxChArray[iChanIndex].Value;
                                result[j + 3] = peakEvmAvgChArray[iChanIndex].Value;
                                result[j + 4] = pilotEvmMaxChArray[iChanIndex].Value;
                                result[j + 5] = pilotEvmAvgChArray[iChanIndex].Value;
                                result[j + 6] = dataEvmMaxChArray[iChanIndex].Value;
                                result[j + 7] = dataEvmAvgChArray[iChanIndex].Value;
                                result[j + 8] = cpeMaxChArray[iChanIndex].Value;
                                result[j + 9] = cpeAvgChArray[iChanIndex].Value;
                            }
                            SAListValue<double> timingAdjmaxminResult = new SAListValue<double>(result);
                            return timingAdjmaxminResult;
                        }


                    case EvmMimoFetchContents.Climits:
                        {
                            // This returns a single float: 1 when the limit calculation failed, 0
                            // otherwise.
                            bool climitsFail = DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value;
                            float[] climitsFailResult = new float[1] { climitsFail ? (float)1 : (float)0 };
                            SAListValue<float> saListValue = new SAListValue<float>(climitsFailResult);
                            return saListValue;
                        }


                    case EvmMimoFetchContents.SummaryTableStrmSeg2:
                        {
                            // This is per-stream data from the first-segment measured-data array,
                            // selected by the 1-based stream index.
                            return DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.EvmMeasuredDataVStrmArray)[eStreamIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.TraceEvmCarrierStrm:
                        {
                            // EVM-vs-carrier and EVM-vs-symbol traces are stored per stream, so
                            // eStreamIndex alone selects the element.
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EVMCARRIER];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                            return traceStrmChListArray[eStreamIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.TraceEvmSymbolStrm:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EVMSYMBOL];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                            return traceStrmChListArray[eStreamIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.FreqRespTraceStrmCh:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_FREQRESP];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                            // Frequency response is stored stream-major, with ChannelStreamNumber
                            // channels per stream. For Mimo4, stream 2 and channel 3 give (2 - 1)
                            // * 4 + 3 - 1 = 6.
                            return traceStrmChListArray[(eStreamIndex - 1) * ChannelStreamNumber + eChanIndex - 1].Value;
                        }

                    #endregion
                    #region seg2
                    case EvmMimoFetchContents.SummaryTableChanSeg2:
                        {
                            // Each channel gets thirty values as max/avg pairs, from RMS EVM
                            // through peak power. In this first-segment branch the values come
                            // from the ...ChArray keys; the second-segment branch reads the
                            // ...ChSeg2Array keys.
                            IDoubleParameterArray rmsEvmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxChArray);
                            IDoubleParameterArray rmsEvmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgChArray);
                            IDoubleParameterArray peakEvmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxChArray);
                            IDoubleParameterArray peakEvmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgChArray);
                            IDoubleParameterArray pilotEvmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxChArray);
                            IDoubleParameterArray pilotEvmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgChArray);
                            IDoubleParameterArray dataEvmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxChArray);
                            IDoubleParameterArray dataEvmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgChArray);
                            IDoubleParameterArray freqErrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrMaxChArray);
                            IDoubleParameterArray freqErrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrAvgChArray);
                            IDoubleParameterArray freqErrPpmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmMaxChArray);
                            IDoubleParameterArray freqErrPpmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmAvgChArray);
                            IDoubleParameterArray symClkErrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrMaxChArray);
                            IDoubleParameterArray symClkErrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrAvgChArray);
                            IDoubleParameterArray iQGainImbalanceMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceMaxChArray);
                            IDoubleParameterArray iQGainImbalanceAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceAvgChArray);
                            IDoubleParameterArray iQOffsetMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetMaxChArray);
                            IDoubleParameterArray iQOffsetAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetAvgChArray);
                            IDoubleParameterArray iQQuadrErrorMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorMaxChArray);
                            IDoubleParameterArray iQQuadrErrorAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorAvgChArray);
                            IDoubleParameterArray iQTimingSkewMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQTimingSkewMaxChArray);
                            IDoubleParameterArray iQTimingSkewAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQTimingSkewAvgChArray);
                            IDoubleParameterArray crossPwrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrMaxChArray);
                            IDoubleParameterArray crossPwrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrAvgChArray);
                            IDoubleParameterArray syncCorrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrMaxChArray);
                            IDoubleParameterArray syncCorrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrAvgChArray);
                            IDoubleParameterArray avgPwrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrMaxChArray);
                            IDoubleParameterArray avgPwrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrAvgChArray);
                            IDoubleParameterArray psdiPwrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrMaxChArray);
                            IDoubleParameterArray psdiPwrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrAvgChArray);

                            // Channel index 1 (0-based) fills result[30] through result[59].
                            double[] result = new double[30 * ChannelStreamNumber];
                            for (int iChanIndex = 0; iChanIndex < ChannelStreamNumber; iChanIndex++)
                            {
                                int j = iChanIndex * 30;
                                result[j] = rmsEvmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 1] = rmsEvmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 2] = peakEvmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 3] = peakEvmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 4] = pilotEvmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 5] = pilotEvmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 6] = dataEvmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 7] = dataEvmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 8] = freqErrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 9] = freqErrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 10] = freqErrPpmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 11] = freqErrPpmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 12] = symClkErrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 13] = symClkErrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 14] = iQGainImbalanceMaxChSeg2Array[iChanIndex].Value;
                                result[j + 15] = iQGainImbalanceAvgChSeg2Array[iChanIndex].Value;
                                result[j + 16] = iQOffsetMaxChSeg2Array[iChanIndex].Value;
                                result[j + 17] = iQOffsetAvgChSeg2Array[iChanIndex].Value;
                                result[j + 18] = iQQuadrErrorMaxChSeg2Array[iChanIndex].Value;
                                result[j + 19] = iQQuadrErrorAvgChSeg2Array[iChanIndex].Value;
                                result[j + 20] = iQTimingSkewMaxChSeg2Array[iChanIndex].Value;
                                result[j + 21] = iQTimingSkewAvgChSeg2Array[iChanIndex].Value;
                                result[j + 22] = crossPwrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 23] = crossPwrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 24] = syncCorrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 25] = syncCorrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 26] = avgPwrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 27] = avgPwrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 28] = psdiPwrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 29] = psdiPwrAvgChSeg2Array[iChanIndex].Value;
                            }
                            SAListValue<double> timingAdjmaxminResult = new SAListValue<double>(result);
                            return timingAdjmaxminResult;
                        }



                    case EvmMimoFetchContents.ChanMatrix:
                        {
                            // This returns the channel matrix list that OnProcessResultsExtraJobs
                            // stored.
                            SAListParameter<float> chanMatrixListParam = DataDictionary[NameStrings.ChanMatrixList] as SAListParameter<float>;
                            return chanMatrixListParam.Value;
                        }



                    case EvmMimoFetchContents.DsssPreamble:
                        {
                            // The signal bits come from the first matching standard family,
                            // checked in the order DSSS, 11n, 11ac, 11ax. No match returns -999.
                            if (Utilities.Is11bg_DSSS(m_radioStd))
                            {
                                return ((SAListParameter<float>)_dataDictionary[BriroDor.Measurements.WlanEvm.NameStrings.DsssPreambleV]).Value;
                            }
                            if (Utilities.Is11n(m_radioStd))
                            {
                                return ((SAListParameter<float>)_dataDictionary[BriroDor.Measurements.WlanEvm.NameStrings.OFDM11nHTSigBitV]).Value;
                            }
                            if (Utilities.Is11ac(m_radioStd))
                            {
                                return ((SAListParameter<float>)_dataDictionary[BriroDor.Measurements.WlanEvm.NameStrings.OFDM11acVHTSigBitV]).Value;
                            }
                            if (Utilities.Is11ax(m_radioStd))
                            {
                                return ((SAListParameter<float>)_dataDictionary[BriroDor.Measurements.WlanEvm.NameStrings.OFDM11axSigABitV]).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.TraceViewCarrierEqImplFetch:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EQIMPL];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                            // EQIMPL traces use the same stream-major index as frequency response.
                            return traceStrmChListArray[(eStreamIndex - 1) * ChannelStreamNumber + eChanIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.TraceViewStreamSpecFlatnessFetch:
                        {
                            // Flatness is stored per stream and is served only when the stream and
                            // channel indices are equal; any other pair returns -999.
                            if (eStreamIndex == eChanIndex)
                            {
                                string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS];
                                SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                                return traceStrmChListArray[eStreamIndex - 1].Value;
                            }
                            else
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                        }


                    case EvmMimoFetchContents.ActualDataratFetch:
                        {
                            // The actual data rate is read from the same key in both segments.
                            return DataDictionary.SafeGet<SAListParameter<double>>(BriroDor.Measurements.WlanEvm.NameStrings.AxActualDataRate).Value;
                        }


                    case EvmMimoFetchContents.TraceViewFftSemSpecFetch:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_FFTSEMSPEC];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                            // FFT SEM spectrum traces are indexed by channel only, so channel 1
                            // reads element 0.
                            return traceStrmChListArray[eChanIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.FftSemMimoFailedPointsFetch:
                        {
                            SAListParameterArray<float> fftSemMimoFailedPointsArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.fftSemMimoFailedPoints);
                            // Failed points are stored per channel and selected by the 1-based
                            // channel index.
                            return fftSemMimoFailedPointsArray[eChanIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.TraceViewStreamSpecFlatnessUpperLimitFetch:
                        {
                            if (eStreamIndex == eChanIndex)
                            {
                                string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT];
                                SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                                return traceStrmChListArray[eStreamIndex - 1].Value;
                            }
                            else
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                        }


                    case EvmMimoFetchContents.TraceViewStreamSpecFlatnessLowerLimitFetch:
                        {
                            if (eStreamIndex == eChanIndex)
                            {
                                string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT];
                                SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                                return traceStrmChListArray[eStreamIndex - 1].Value;
                            }
                            else
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                        }


                    case EvmMimoFetchContents.TraceViewStreamSpecFlatnessWorstMarginFetch:
                        {
                            if (eStreamIndex == eChanIndex)
                            {
                                // This returns three doubles for the selected stream: pass/fail as
                                // 1 or 0, the worst margin, then its index. The unequal case
                                // returns a float list holding -999 instead.
                                double[] result = new double[3];
                                IDoubleParameterArray flatnessWorstMarginArray = DataDictionary.SafeGet<IDoubleParameterArray>("WLAN_EVM_Mimo_FlatnessWorstMarginArray");
                                IIntParameterArray flatnessWorstMarginIndexArray = DataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FlatnessWorstMarginIndexArray");
                                IBooleanParameterArray flatnessPassFailArray = DataDictionary.SafeGet<IBooleanParameterArray>("WLAN_EVM_Mimo_FlatnessPassFailArray");
                                result[0] = 0;
                                if (flatnessPassFailArray[eStreamIndex - 1].Value)
                                {
                                    result[0] = 1;
                                }
                                result[1] = flatnessWorstMarginArray[eStreamIndex - 1].Value;
                                result[2] = flatnessWorstMarginIndexArray[eStreamIndex - 1].Value;
                                SAListValue<double> resultSAList = new SAListValue<double>(result);
                                return resultSAList;
                            }
                            else
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                        }


                    case EvmMimoFetchContents.TraceViewFftSemSpecRelLimitFetch:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                            // Relative-limit traces are indexed by channel, like the FFT SEM
                            // spectrum.
                            return traceStrmChListArray[eChanIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.FftSemMimoInfoFetch:
                        {
                            // The FFT SEM info list is returned unchanged, regardless of the
                            // stream or channel selection.
                            return DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.fftSemMimoInfo).Value;
                        }


                    case EvmMimoFetchContents.ofdm11acUserInfoFetch:
                        {
                            // 11ax requires the 11ax WLAN licence to return user info; 11ac
                            // requires no licence check.
                            if ((Utilities.Is11ax(m_radioStd) && WLANMeasUtilities.CheckWLANLicense(BriroDor.LogicalLicenseInterfaces.WLANType.WLAN11ax))
                                || Utilities.Is11ac(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11acUserInfoV).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.TraceViewEvmVsSymShortFetch:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EVMSYMBOL_CHAN];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                            // This per-channel EVM-vs-symbol trace is indexed by channel rather
                            // than by stream.
                            return traceStrmChListArray[eChanIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.ofdm11axExtraSymNumSigA1Fetch:
                        {
                            if (Utilities.Is11ax(m_radioStd))
                            {
                                // Only 11ax returns these bits; the two extra-symbol fetches read
                                // two separate SIG-B keys.
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11axSigBBitV1).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.ofdm11axExtraSymNumSigA2Fetch:
                        {
                            if (Utilities.Is11ax(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11axSigBBitV2).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.MacTable11ahFetch:
                        {
                            // For 11ax, this returns the standard-mode enum's integer value minus
                            // 4 as a one-element int list. Other standards get -999 as an int
                            // list.
                            if (Utilities.Is11ax(m_radioStd))
                            {
                                EnumParameter stemode = _dataDictionary.SafeGet<EnumParameter>("ofdm11acStdMode");
                                StdModeEnum stdmode = (StdModeEnum)stemode.Value;
                                int stdmode1 = (int)stdmode - 4;
                                return new SAListValue<int>(new int[] { stdmode1 });
                            }
                            return new SAListValue<int>(new int[] { -999 });
                        }


                    case EvmMimoFetchContents.BurstInfoFetch:
                        {
                            // Both branches read the same burst-info key. Standards outside 11n,
                            // 11ac, 11ah, 11af and 11ax get -999.
                            if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ah(m_radioStd) || Utilities.Is11af(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11nBurstInfoV).Value;
                            }
                            else if (Utilities.Is11ax(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11nBurstInfoV).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.LsigBitsFetch:
                        {
                            // L-SIG bits are served only for 11n, 11ac and 11af.
                            if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11nLSigBitV).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.FftSemMimoFailedPointsWithCenterFetch:
                        {
                            // This is not available for two-80 standards; otherwise the element is
                            // selected by channel.
                            if (Utilities.IsTwo80(m_radioStd))
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                            SAListParameterArray<float> fftSemMimoFailedPointsArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.fftSemMimoFailedPointsWithCenter);
                            return fftSemMimoFailedPointsArray[eChanIndex - 1].Value;
                        }



                    case EvmMimoFetchContents.TimeOffsetAvgChArrayFetch:
                        {
                            // This returns one average time offset per channel, for 11n, 11ac and
                            // 11ax only.
                            if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ax(m_radioStd))
                            {
                                IDoubleParameterArray timeOffsetAvgChArrayParam = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetAvgChArray);
                                double[] result = new double[ChannelStreamNumber];
                                for (int i = 0; i < ChannelStreamNumber; i++)
                                {
                                    result[i] = timeOffsetAvgChArrayParam[i].Value;
                                }
                                SAListValue<double> saListValueResult = new SAListValue<double>(result);
                                return saListValueResult;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }



                    case EvmMimoFetchContents.CpeDegreeChArrayFetch:
                        {
                            IDoubleParameterArray cpeDegreeMaxChArrayParam = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeMaxArray);
                            IDoubleParameterArray cpeDegreeAvgChArrayParam = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeAvgArray);
                            // Each channel gets two values, max then avg; channel index 2
                            // (0-based) fills result[4] and result[5].
                            double[] result = new double[2 * ChannelStreamNumber];
                            for (int i = 0; i < ChannelStreamNumber; i++)
                            {
                                int j = i * 2;
                                result[j] = cpeDegreeMaxChArrayParam[i].Value;
                                result[j + 1] = cpeDegreeAvgChArrayParam[i].Value;
                            }
                            SAListValue<double> saListValueResult = new SAListValue<double>(result);
                            return saListValueResult;
                        }

                        #endregion
                }
            }
            else
            {
                // The second-segment branch mirrors the first-segment cases but reads Seg2 keys
                // where they exist. Several cases still read the same keys as the first segment:
                // FFT SEM traces and failed points, relative limit, info, data rate, and the
                // signal-bit and burst fetches.
                switch ((EvmMimoFetchContents)index)
                {

                    #region seg1
                    case EvmMimoFetchContents.SummaryTableStrm:
                    default:
                        {
                            SAListValue<float> iqRawDataVValue;
                            // This uses the same per-channel slicing as the first segment, over
                            // the second-segment raw IQ list.
                            iqRawDataVValue = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.IQRawDataVSeg2).Value as SAListValue<float>;
                            int iArrayLength = iqRawDataVValue.Length / ChannelStreamNumber;
                            float[] part1DataVValue = new float[iArrayLength];
                            var offset = iArrayLength * (eChanIndex - 1);
                            for (int i = 0; i < iArrayLength; i++)
                            {
                                part1DataVValue[i] = iqRawDataVValue[i + offset];
                            }
                            SAListValue<float> part1 = new SAListValue<float>(part1DataVValue);
                            return part1;
                        }



                    case EvmMimoFetchContents.SummaryTableChan:
                        {
                            // This uses the ten-value-per-channel layout of the first segment,
                            // filled from the Seg2 arrays.
                            IDoubleParameterArray rmsEvmMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxSeg2Array);
                            IDoubleParameterArray rmsEvmAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgSeg2Array);
                            IDoubleParameterArray peakEvmMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxSeg2Array);
                            IDoubleParameterArray peakEvmAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgSeg2Array);
                            IDoubleParameterArray pilotEvmMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxSeg2Array);
                            IDoubleParameterArray pilotEvmAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgSeg2Array);
                            IDoubleParameterArray dataEvmMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxSeg2Array);
                            IDoubleParameterArray dataEvmAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgSeg2Array);
                            IDoubleParameterArray cpeMaxChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CpeMaxSeg2Array);
                            IDoubleParameterArray cpeAvgChArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CpeAvgSeg2Array);

                            double[] result = new double[10 * ChannelStreamNumber];
                            for (int iChanIndex = 0; iChanIndex < ChannelStreamNumber; iChanIndex++)
                            {
                                int j = iChanIndex * 10;
                                result[j] = rmsEvmMaxChArray[iChanIndex].Value;
                                result[j + 1] = rmsEvmAvgChArray[iChanIndex].Value;
                                result[j + 2] = peakEvmMaxChArray[iChanIndex].Value;
                                result[j + 3] = peakEvmAvgChArray[iChanIndex].Value;
                                result[j + 4] = pilotEvmMaxChArray[iChanIndex].Value;
                                result[j + 5] = pilotEvmAvgChArray[iChanIndex].Value;
                                result[j + 6] = dataEvmMaxChArray[iChanIndex].Value;
                                result[j + 7] = dataEvmAvgChArray[iChanIndex].Value;
                                result[j + 8] = cpeMaxChArray[iChanIndex].Value;
                                result[j + 9] = cpeAvgChArray[iChanIndex].Value;
                            }
                            SAListValue<double> timingAdjmaxminResult = new SAListValue<double>(result);
                            return timingAdjmaxminResult;
                        }


                    case EvmMimoFetchContents.Climits:
                        {
                            bool climitsFail = DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value;
                            float[] climitsFailResult = new float[1] { climitsFail ? (float)1 : (float)0 };
                            SAListValue<float> saListValue = new SAListValue<float>(climitsFailResult);
                            return saListValue;
                        }


                    case EvmMimoFetchContents.SummaryTableStrmSeg2:
                        {
                            // This is per-stream measured data from the second-segment array.
                            return DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.EvmMeasuredDataVStrmSeg2Array)[eStreamIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.TraceEvmCarrierStrm:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EVMCARRIER];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + viewStr);
                            return traceStrmChListArray[eStreamIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.TraceEvmSymbolStrm:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EVMSYMBOL];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + viewStr);
                            return traceStrmChListArray[eStreamIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.FreqRespTraceStrmCh:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_FREQRESP];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + viewStr);
                            // This uses the same stream-major index as the first segment, into the
                            // Seg2 trace array.
                            return traceStrmChListArray[(eStreamIndex - 1) * ChannelStreamNumber + eChanIndex - 1].Value;
                        }

                    #endregion
                    #region seg2
                    case EvmMimoFetchContents.SummaryTableChanSeg2:
                        {
                            IDoubleParameterArray rmsEvmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxChSeg2Array);
                            IDoubleParameterArray rmsEvmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgChSeg2Array);
                            IDoubleParameterArray peakEvmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxChSeg2Array);
                            IDoubleParameterArray peakEvmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgChSeg2Array);
                            IDoubleParameterArray pilotEvmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxChSeg2Array);
                            IDoubleParameterArray pilotEvmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgChSeg2Array);
                            IDoubleParameterArray dataEvmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxChSeg2Array);
                            IDoubleParameterArray dataEvmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgChSeg2Array);
                            IDoubleParameterArray freqErrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrMaxChSeg2Array);
                            IDoubleParameterArray freqErrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrAvgChSeg2Array);
                            IDoubleParameterArray freqErrPpmMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmMaxChSeg2Array);
                            IDoubleParameterArray freqErrPpmAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmAvgChSeg2Array);
                            IDoubleParameterArray symClkErrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrMaxChSeg2Array);
                            IDoubleParameterArray symClkErrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrAvgChSeg2Array);
                            IDoubleParameterArray iQGainImbalanceMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceMaxChSeg2Array);
                            IDoubleParameterArray iQGainImbalanceAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceAvgChSeg2Array);
                            IDoubleParameterArray iQOffsetMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetMaxChSeg2Array);
                            IDoubleParameterArray iQOffsetAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetAvgChSeg2Array);
                            IDoubleParameterArray iQQuadrErrorMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorMaxChSeg2Array);
                            IDoubleParameterArray iQQuadrErrorAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorAvgChSeg2Array);
                            IDoubleParameterArray iQTimingSkewMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQTimingSkewMaxChSeg2Array);
                            IDoubleParameterArray iQTimingSkewAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.IQTimingSkewAvgChSeg2Array);
                            IDoubleParameterArray crossPwrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrMaxChSeg2Array);
                            IDoubleParameterArray crossPwrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrAvgChSeg2Array);
                            IDoubleParameterArray syncCorrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrMaxChSeg2Array);
                            IDoubleParameterArray syncCorrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrAvgChSeg2Array);
                            IDoubleParameterArray avgPwrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrMaxChSeg2Array);
                            IDoubleParameterArray avgPwrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrAvgChSeg2Array);
                            IDoubleParameterArray psdiPwrMaxChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrMaxChSeg2Array);
                            IDoubleParameterArray psdiPwrAvgChSeg2Array = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrAvgChSeg2Array);

                            double[] result = new double[30 * ChannelStreamNumber];
                            for (int iChanIndex = 0; iChanIndex < ChannelStreamNumber; iChanIndex++)
                            {
                                int j = iChanIndex * 30;
                                result[j] = rmsEvmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 1] = rmsEvmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 2] = peakEvmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 3] = peakEvmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 4] = pilotEvmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 5] = pilotEvmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 6] = dataEvmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 7] = dataEvmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 8] = freqErrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 9] = freqErrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 10] = freqErrPpmMaxChSeg2Array[iChanIndex].Value;
                                result[j + 11] = freqErrPpmAvgChSeg2Array[iChanIndex].Value;
                                result[j + 12] = symClkErrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 13] = symClkErrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 14] = iQGainImbalanceMaxChSeg2Array[iChanIndex].Value;
                                result[j + 15] = iQGainImbalanceAvgChSeg2Array[iChanIndex].Value;
                                result[j + 16] = iQOffsetMaxChSeg2Array[iChanIndex].Value;
                                result[j + 17] = iQOffsetAvgChSeg2Array[iChanIndex].Value;
                                result[j + 18] = iQQuadrErrorMaxChSeg2Array[iChanIndex].Value;
                                result[j + 19] = iQQuadrErrorAvgChSeg2Array[iChanIndex].Value;
                                result[j + 20] = iQTimingSkewMaxChSeg2Array[iChanIndex].Value;
                                result[j + 21] = iQTimingSkewAvgChSeg2Array[iChanIndex].Value;
                                result[j + 22] = crossPwrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 23] = crossPwrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 24] = syncCorrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 25] = syncCorrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 26] = avgPwrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 27] = avgPwrAvgChSeg2Array[iChanIndex].Value;
                                result[j + 28] = psdiPwrMaxChSeg2Array[iChanIndex].Value;
                                result[j + 29] = psdiPwrAvgChSeg2Array[iChanIndex].Value;
                            }
                            SAListValue<double> timingAdjmaxminResult = new SAListValue<double>(result);
                            return timingAdjmaxminResult;
                        }



                    case EvmMimoFetchContents.ChanMatrix:
                        {
                            SAListParameter<float> chanMatrixListParam = DataDictionary[NameStrings.ChanMatrixSeg2List] as SAListParameter<float>;
                            return chanMatrixListParam.Value;
                        }



                    case EvmMimoFetchContents.DsssPreamble:
                        {
                            // This always returns the VHT-SIG bits, with no standard check.
                            return ((SAListParameter<float>)_dataDictionary[BriroDor.Measurements.WlanEvm.NameStrings.OFDM11acVHTSigBitV]).Value;
                        }


                    case EvmMimoFetchContents.TraceViewCarrierEqImplFetch:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EQIMPL];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + viewStr);
                            return traceStrmChListArray[(eStreamIndex - 1) * ChannelStreamNumber + eChanIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.TraceViewStreamSpecFlatnessFetch:
                        {
                            if (eStreamIndex == eChanIndex)
                            {
                                string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS];
                                SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + viewStr);
                                return traceStrmChListArray[eStreamIndex - 1].Value;
                            }
                            else
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                        }


                    case EvmMimoFetchContents.ActualDataratFetch:
                        {
                            return DataDictionary.SafeGet<SAListParameter<double>>(BriroDor.Measurements.WlanEvm.NameStrings.AxActualDataRate).Value;
                        }


                    case EvmMimoFetchContents.TraceViewFftSemSpecFetch:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_FFTSEMSPEC];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                            // Second-segment FFT SEM traces sit in the shared array after the
                            // first-segment channels. Each case equals ChannelStreamNumber +
                            // eChanIndex - 1, so Siso uses element 1, Siso2 channel 2 uses element
                            // 3, and Mimo4 channel 4 uses element 7. Other MIMO types return -999.
                            if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso)
                            {
                                return traceStrmChListArray[1].Value;
                            }
                            else if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso2)
                            {
                                return traceStrmChListArray[eChanIndex + 1].Value;
                            }
                            else if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo4)
                            {
                                return traceStrmChListArray[eChanIndex + 3].Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.FftSemMimoFailedPointsFetch:
                        {
                            SAListParameterArray<float> fftSemMimoFailedPointsArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.fftSemMimoFailedPoints);
                            // Failed points follow the same offset rule as the spectrum case
                            // above.
                            if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso)
                            {
                                return fftSemMimoFailedPointsArray[1].Value;
                            }
                            else if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso2)
                            {
                                return fftSemMimoFailedPointsArray[eChanIndex + 1].Value;
                            }
                            else if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo4)
                            {
                                return fftSemMimoFailedPointsArray[eChanIndex + 3].Value;
                            }
                            else
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                        }


                    case EvmMimoFetchContents.TraceViewStreamSpecFlatnessUpperLimitFetch:
                        {
                            if (eStreamIndex == eChanIndex)
                            {
                                string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT];
                                SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + viewStr);
                                return traceStrmChListArray[eStreamIndex - 1].Value;
                            }
                            else
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                        }


                    case EvmMimoFetchContents.TraceViewStreamSpecFlatnessLowerLimitFetch:
                        {
                            if (eStreamIndex == eChanIndex)
                            {
                                string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT];
                                SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + viewStr);
                                return traceStrmChListArray[eStreamIndex - 1].Value;
                            }
                            else
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                        }


                    case EvmMimoFetchContents.TraceViewStreamSpecFlatnessWorstMarginFetch:
                        {
                            if (eStreamIndex == eChanIndex)
                            {
                                double[] result = new double[3];
                                // The worst-margin summary comes from the Seg2 arrays, which
                                // OnProcessResultsExtraJobs fills for four streams.
                                IDoubleParameterArray flatnessWorstMarginArray = DataDictionary.SafeGet<IDoubleParameterArray>("WLAN_EVM_Mimo_FlatnessWorstMarginSeg2Array");
                                IIntParameterArray flatnessWorstMarginIndexArray = DataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FlatnessWorstMarginIndexSeg2Array");
                                IBooleanParameterArray flatnessPassFailArray = DataDictionary.SafeGet<IBooleanParameterArray>("WLAN_EVM_Mimo_FlatnessPassFailSeg2Array");
                                result[0] = 0;
                                if (flatnessPassFailArray[eStreamIndex - 1].Value)
                                {
                                    result[0] = 1;
                                }
                                result[1] = flatnessWorstMarginArray[eStreamIndex - 1].Value;
                                result[2] = flatnessWorstMarginIndexArray[eStreamIndex - 1].Value;
                                SAListValue<double> resultSAList = new SAListValue<double>(result);
                                return resultSAList;
                            }
                            else
                            {
                                return new SAListValue<float>(new float[] { -999 });
                            }
                        }


                    case EvmMimoFetchContents.TraceViewFftSemSpecRelLimitFetch:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + viewStr);
                            // In this branch, the relative limit still reads the first-segment key
                            // at the channel index.
                            return traceStrmChListArray[eChanIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.FftSemMimoInfoFetch:
                        {
                            return DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.fftSemMimoInfo).Value;
                        }


                    case EvmMimoFetchContents.ofdm11acUserInfoFetch:
                        {
                            if ((Utilities.Is11ax(m_radioStd) && WLANMeasUtilities.CheckWLANLicense(BriroDor.LogicalLicenseInterfaces.WLANType.WLAN11ax))
                                || Utilities.Is11ac(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11acUserInfoV).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.TraceViewEvmVsSymShortFetch:
                        {
                            string viewStr = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EVMSYMBOL_CHAN];
                            SAListParameterArray<float> traceStrmChListArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + viewStr);
                            return traceStrmChListArray[eChanIndex - 1].Value;
                        }


                    case EvmMimoFetchContents.ofdm11axExtraSymNumSigA1Fetch:
                        {
                            if (Utilities.Is11ax(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11axSigBBitV1).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.ofdm11axExtraSymNumSigA2Fetch:
                        {
                            if (Utilities.Is11ax(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11axSigBBitV2).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.MacTable11ahFetch:
                        {
                            if (Utilities.Is11ax(m_radioStd))
                            {
                                EnumParameter stemode = _dataDictionary.SafeGet<EnumParameter>("ofdm11acStdMode");
                                StdModeEnum stdmode = (StdModeEnum)stemode.Value;
                                int stdmode1 = (int)stdmode - 4;
                                return new SAListValue<int>(new int[] { stdmode1 });
                            }
                            return new SAListValue<int>(new int[] { -999 });
                        }


                    case EvmMimoFetchContents.BurstInfoFetch:
                        {
                            if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ah(m_radioStd) || Utilities.Is11af(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11nBurstInfoV).Value;
                            }
                            else if (Utilities.Is11ax(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11nBurstInfoV).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.LsigBitsFetch:
                        {
                            if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd))
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11nLSigBitV).Value;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }


                    case EvmMimoFetchContents.FftSemMimoFailedPointsWithCenterFetch:
                        {
                            // This is never available for the second segment.
                            return new SAListValue<float>(new float[] { -999 });
                        }



                    case EvmMimoFetchContents.TimeOffsetAvgChArrayFetch:
                        {
                            if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ax(m_radioStd))
                            {
                                // Time offsets come from the Seg2 array, one per channel, for 11n,
                                // 11ac and 11ax.
                                IDoubleParameterArray timeOffsetAvgChArrayParam = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetAvgChSeg2Array);
                                double[] result = new double[ChannelStreamNumber];
                                for (int i = 0; i < ChannelStreamNumber; i++)
                                {
                                    result[i] = timeOffsetAvgChArrayParam[i].Value;
                                }
                                SAListValue<double> saListValueResult = new SAListValue<double>(result);
                                return saListValueResult;
                            }
                            return new SAListValue<float>(new float[] { -999 });
                        }



                    case EvmMimoFetchContents.CpeDegreeChArrayFetch:
                        {
                            // CPE degree pairs come from the Seg2 arrays, in the same
                            // two-per-channel layout.
                            IDoubleParameterArray cpeDegreeMaxChArrayParam = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeMaxSeg2Array);
                            IDoubleParameterArray cpeDegreeAvgChArrayParam = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeAvgSeg2Array);
                            double[] result = new double[2 * ChannelStreamNumber];
                            for (int i = 0; i < ChannelStreamNumber; i++)
                            {
                                int j = i * 2;
                                result[j] = cpeDegreeMaxChArrayParam[i].Value;
                                result[j + 1] = cpeDegreeAvgChArrayParam[i].Value;
                            }
                            SAListValue<double> saListValueResult = new SAListValue<double>(result);
                            return saListValueResult;
                        }
                        #endregion
                }
            }
        }

        // Utility Function for Mimo 
        public static int GetChannelStreamNumber(IEnumParameter mimoType)
        {
            // This maps the MIMO type to a channel count: Siso 1, Siso2 2, Mimo2 3, Mimo4 4,
            // Mimo6x4 6 and Mimo8x4 8. Any other value falls back to 1. Callers use the count to
            // size per-channel results and slice raw data.
            int ChannelStreamNumber = 1;
            switch ((WlanMimoType)mimoType.Value)
            {
                case WlanMimoType.Siso2:
                    ChannelStreamNumber = 2;
                    break;
                case WlanMimoType.Mimo2:
                    ChannelStreamNumber = 3;
                    break;
                case WlanMimoType.Mimo4:
                    ChannelStreamNumber = 4;
                    break;
                case WlanMimoType.Mimo6x4:
                    ChannelStreamNumber = 6;
                    break;
                case WlanMimoType.Mimo8x4:
                    ChannelStreamNumber = 8;
                    break;
                case WlanMimoType.Siso:
                    ChannelStreamNumber = 1;
                    break;
                default:
                    ChannelStreamNumber = 1;
                    break;
            }
            return ChannelStreamNumber;
        }

        /// <summary>
        /// This decides from the platform's DUT-output count whether the current MIMO type may run.
        /// Siso and Siso2 need at least 2 outputs, Mimo2 at least 3, and Mimo4, Mimo6x4 and Mimo8x4
        /// at least 4. With 3 outputs, Mimo2 passes and Mimo4 fails. The error is posted only when
        /// popError is true, as OnSetup requests.
        /// </summary>
        public bool TrueMimoLicensed(bool popError = false)
        {
            Hashtable dbSystem = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // SafeGet reads the output count from the platform table; the threshold checks below
            // each compare against it.
            int numOfDutOutputs = dbSystem.SafeGet<int>("True Mimo DUT Outputs");
            EnumParameter mimoTypeMop = DataDictionary[NameStrings.MimoType] as EnumParameter;
            if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso2 || (WlanMimoType)mimoTypeMop.Value == WlanMimoType.Siso)
            {
                if (numOfDutOutputs >= 2)
                {
                    return true;  //we just care the number of outputs 
                }
            }
            if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo2 && numOfDutOutputs >= 3)
            {
                return true;
            }
            if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo4 && numOfDutOutputs >= 4)
            {
                return true;
            }
            if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo6x4 && numOfDutOutputs >= 4)
            {
                return true;
            }
            if ((WlanMimoType)mimoTypeMop.Value == WlanMimoType.Mimo8x4 && numOfDutOutputs >= 4)
            {
                return true;
            }
            // This is reached only when no type met its threshold, including Siso or Siso2 with
            // fewer than 2 outputs.
            if (popError)
            {
                _messageService.PostErrorMsg(ScpiStatusError.err_136, @"Current MIMO type is not licensed");
            }
            return false;
        }
    }
}
