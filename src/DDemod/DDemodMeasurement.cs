/*
 * Sets up a digital demodulation measurement: the constructor sizes the result limits from the
 * measurement mode, keeps a private copy of the parameter config and runs Initialize to build data
 * objects, events and serializers. PrepareResources reserves every result buffer, hooks
 * OnMacCompleted to _macMeas and enables it. ReleaseResources undoes this in reverse: it swaps
 * published result values for one-element -999 lists, disables and unhooks _macMeas, and restores
 * the saved range-auto state. Prepare and Release are meant to run in pairs, since each Prepare
 * adds another Completed subscription and another range-auto shadow save. Dispose then releases
 * _macMeas and _commonIqAcq and drops their references.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Hooks;
using BriroDor.Platform;
using System.Collections;
using BriroDor.Physics;
using BriroDor.Instrument.Shared;
using BriroDor.Graph;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using InstConfBlackBox = Keysight.SA.InstConfiguration.BlackBox;
using BriroDor.Utils;
using BriroDor.Types;
using Agilent.Vsa.Assets;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.DDemod
{
    public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler
    {
        #region Fields

        /// <summary>
        /// Result buffers for the demodulation traces. AllocArraySegments gives each one its full
        /// capacity and then sets its length to 0, so a run fills them up to capacity without
        /// reallocating; buffers sized "× 2" hold two floats per point.
        /// </summary>
        private ArraySegmentEx<float> _resIqRawDataArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqSearchTimeArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqTimeArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqRawEnvelopeArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqSearchTimeEnvelopeArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqTimeEnvelopeArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRfSpectrumArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resNormalizedMeasSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resNormalizedRefSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resEvmSpectrumArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resNormalizedEvmSpectrumArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resAvgRfSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resAvgMeasSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resAvgNormMeasSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resAvgRefSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resAvgNormRefSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resAvgEvmSpecArrSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resAvgNormEvmSpecArrSeg = new ArraySegmentEx<float>();
        /// <summary>
        /// Protected, unlike its neighbours, so derived measurements can reach it;
        /// AllocArraySegments reserves a fixed 4*2048 = 8192 floats for it, whatever the mode.
        /// </summary>
        protected ArraySegmentEx<float> _resIqModulationMapDataArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqDecisionPointArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqMeasDataArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqRefDataArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqNormalizedMeasDataArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqNormalizedRefDataArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resDecisionIArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resDecisionQArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasIArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasQArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasINormalizedArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasQNormalizedArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefIArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefQArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefINormalizedArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefQNormalizedArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasSymbolIArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasSymbolQArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasSymbolINormArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasSymbolQNormArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefSymbolIArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefSymbolQArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefSymbolINormArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefSymbolQNormArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resSymbolMagErrorArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resSymbolMagErrorAbsArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resSymbolPhaseErrorArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resSymbolEvmArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resSymbolErrorArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resSymbolChanFreqResponseArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resSymbolCfrAmptdArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resSymbolCfrPhaseArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resSymbolCfrGroupDelayArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resEqResponseArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resDemodBitsArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resDecodeBitsArraySegment = new ArraySegmentEx<float>();
        /// <summary>
        /// Shares the DataObject.SyncRoot object rather than a private lock, so locking on it also
        /// blocks any other code that locks that same root; the field initializer runs before the
        /// constructor body.
        /// </summary>
        private object _stateLock = DataObject.SyncRoot;

        #endregion //Fields

        public DDemodMeasurement(string scpiName, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, IMeasParamsConfig measParamsConfig, MeasMode mode)
            : base(scpiName, parent, measConfig)
        {
            // ZigBee mode caps symbols at MaxNumberOfConstlnStates, and every other mode uses
            // 500000; the point and demod-bit limits below scale from this value.
            var symbolsNum = mode == MeasMode.ZigBee ? MaxNumberOfConstlnStates : 500000;
            MaxNumberOfSymbols = symbolsNum;//FSK-25From UI, for iqNormMeas = 64000
            // With 500000 symbols this gives 10,000,000 points, and since several point buffers
            // are sized MaxNumberOfPoints*2, each of those reserves 20,000,000 floats.
            MaxNumberOfPoints = symbolsNum*20; //100000-2ms, 64000 - 1.28ms (lte 20ms)
            // Twelve bits per symbol, so 500000 symbols gives 6,000,000 demod bits; the decode-bit
            // limit below is fixed at 800000 in every mode.
            MaxNumberOfDemodBits = symbolsNum * 12;
            MaxNumberOfDecodeBits = 800000;

            // Null config is only asserted here; if the assertion lets execution continue, the
            // Clone call on the next line fails on the null reference.
            AssertUtil.DebugAssert("DDemodMeasurement", measParamsConfig != null, string.Empty);

            // The measurement keeps the copy Clone returns, not the caller's instance.
            _measParamsConfig = (IMeasParamsConfig)measParamsConfig.Clone();

            _resultsVectorsCollection = new Hashtable();

            // These values are set before Initialize because InitDisplayTitle reads DisplayName;
            // if they moved after Initialize, the title would be built from an unset name.
            CurrentMeasMode = mode;
            ScpiName = scpiName;
            DisplayName = scpiName;
            // The measurement starts out marked as aborted until a run changes this flag.
            _isAborted = true;
            Initialize();
            
            // ClearStatusBits, called from PrepareResources and ReleaseResources, depends on this
            // service; it is assigned only after Initialize returns, so it is still unset while
            // Initialize runs.
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
            _statusBits = new System.Collections.Hashtable();
            _combinedStatusBits = new Hashtable();
            InterfaceDictionary.Add(typeof(IDDemodMeasInfoProvider), this);
        }

        #region protected methods

        #region IDisposable
        /// <summary>
        /// Owned objects are disposed only when disposing is true, but the references are nulled
        /// either way; the null-conditional calls let a second Dispose pass without touching
        /// already-cleared fields.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _macMeas?.Dispose();
                _commonIqAcq?.Dispose();
            }
            _resultsVectorsCollection = null;
            _macMeas = null;
            _commonIqAcq = null;
            base.Dispose(disposing);

        }
        #endregion

        #region MeasurementBase overrides

        /// <summary>
        /// subscribe to events provided by the specific measurement
        /// </summary>
        public override void PrepareResources()
        {
            // Base preparation runs first; the scale preset and buffer allocation below follow it.
            base.PrepareResources();

            DDemodScaleUtils.PresetNormalViewScales(DataDictionary);

            // Buffers are reserved before _macMeas is subscribed and enabled, so they already have
            // capacity when it can first raise Completed.
            AllocArraySegments();
            
            // The handler is attached before Enabled is set, so no completion is missed; calling
            // PrepareResources twice without ReleaseResources would attach OnMacCompleted twice.
            _macMeas.Completed += OnMacCompleted;
            _macMeas.Enabled = true;
            
            // Clears alerts left over from a previous session before the new one starts.
            ClearStatusBits();
            _triggerParamEvents.PrepareResources();

            // Saves the current range-auto state so ReleaseResources can restore it with
            // RestoreRangeAutoFromShadow.
            BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);
        }

        /// <summary>
        /// Un-subscribe to events provided by the specific measurement
        /// </summary>
        public override void ReleaseResources()
        {
            // Reverses PrepareResources: result values are replaced first, then _macMeas is
            // disabled before OnMacCompleted is detached.
            base.ReleaseResources();
            ClearArraySegmentReference();

            _macMeas.Enabled = false;
            _macMeas.Completed -= OnMacCompleted;

            ClearStatusBits();

            // Pairs with SaveRangeAutoShadow in PrepareResources; release without a prior prepare
            // would restore whatever shadow was last saved.
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);
        }

        /// <summary>
        /// Each call reserves a buffer's capacity with AllocSegment and then sets its visible
        /// length to 0 with Resize, so results start empty but can grow to the limits the
        /// constructor derived from the mode.
        /// </summary>
        private void AllocArraySegments()
        {
            AllocSegment(_resIqModulationMapDataArraySegment, 4*2048).Resize(0);
            AllocSegment(_resIqDecisionPointArraySegment, MaxNumberOfPoints*2).Resize(0);
            AllocSegment(_resIqMeasDataArraySegment, MaxNumberOfPoints*2).Resize(0);
            AllocSegment(_resIqRefDataArraySegment, MaxNumberOfPoints * 2).Resize(0);
            AllocSegment(_resIqNormalizedMeasDataArraySegment, MaxNumberOfPoints * 2).Resize(0);
            AllocSegment(_resIqNormalizedRefDataArraySegment, MaxNumberOfPoints * 2).Resize(0);
            AllocSegment(_resDecisionIArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resDecisionQArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resMeasIArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resMeasQArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resMeasINormalizedArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resMeasQNormalizedArraySegment, MaxNumberOfPoints).Resize(0);

            // Per-symbol buffers use MaxNumberOfSymbols, which in ZigBee mode equals
            // MaxNumberOfConstlnStates, instead of the point count.
            AllocSegment(_resMeasSymbolIArray, MaxNumberOfSymbols).Resize(0);
            AllocSegment(_resMeasSymbolQArray, MaxNumberOfSymbols).Resize(0);
            AllocSegment(_resMeasSymbolINormArray, MaxNumberOfSymbols).Resize(0);
            AllocSegment(_resMeasSymbolQNormArray, MaxNumberOfSymbols).Resize(0);

            AllocSegment(_resRefIArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resRefQArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resRefINormalizedArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resRefQNormalizedArraySegment, MaxNumberOfPoints).Resize(0);

            AllocSegment(_resRefSymbolIArray, MaxNumberOfSymbols).Resize(0);
            AllocSegment(_resRefSymbolQArray, MaxNumberOfSymbols).Resize(0);
            AllocSegment(_resRefSymbolINormArray, MaxNumberOfSymbols).Resize(0);
            AllocSegment(_resRefSymbolQNormArray, MaxNumberOfSymbols).Resize(0);

            AllocSegment(_resSymbolMagErrorArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resSymbolMagErrorAbsArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resSymbolPhaseErrorArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resSymbolEvmArraySegment, MaxNumberOfPoints).Resize(0);
            AllocSegment(_resSymbolErrorArraySegment, MaxNumberOfPoints).Resize(0);
            // This buffer is sized by MaxNumberOfConstlnStates, while the amplitude, phase and
            // group-delay traces below use MaxNumberOfChanFreqResponsePoints.
            AllocSegment(_resSymbolChanFreqResponseArraySegment, MaxNumberOfConstlnStates).Resize(0);
            AllocSegment(_resSymbolCfrAmptdArraySegment, MaxNumberOfChanFreqResponsePoints).Resize(0);
            AllocSegment(_resSymbolCfrPhaseArraySegment, MaxNumberOfChanFreqResponsePoints).Resize(0);
            AllocSegment(_resSymbolCfrGroupDelayArraySegment, MaxNumberOfChanFreqResponsePoints).Resize(0);
            AllocSegment(_resEqResponseArraySegment, MaxNumberOfEqResponsePoints).Resize(0);

            // Raw and time-domain IQ buffers are sized from the acquisition length, with two
            // floats per sample, while their envelopes take one float per sample.
            AllocSegment(_resIqRawDataArraySegment, MaxNumberOfAcqPoints * 2).Resize(0);
            AllocSegment(_resIqSearchTimeArraySegment, MaxNumberOfAcqPoints * 2).Resize(0);
            AllocSegment(_resIqTimeArraySegment, MaxNumberOfAcqPoints * 2).Resize(0);
            AllocSegment(_resIqRawEnvelopeArraySegment, MaxNumberOfAcqPoints).Resize(0);
            AllocSegment(_resIqSearchTimeEnvelopeArraySegment, MaxNumberOfAcqPoints).Resize(0);
            AllocSegment(_resIqTimeEnvelopeArraySegment, MaxNumberOfAcqPoints).Resize(0);
            // All spectrum traces, both single and averaged, share the MaxNumberOfFftSize
            // capacity.
            AllocSegment(_resRfSpectrumArraySegment, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resMeasSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resNormalizedMeasSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resRefSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resNormalizedRefSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resEvmSpectrumArraySegment, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resNormalizedEvmSpectrumArraySegment, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resAvgRfSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resAvgMeasSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resAvgNormMeasSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resAvgRefSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resAvgNormRefSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resAvgEvmSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            AllocSegment(_resAvgNormEvmSpecArrSeg, MaxNumberOfFftSize).Resize(0);
            // Bit buffers use the mode-derived demod-bit limit and the fixed 800000 decode-bit
            // limit set in the constructor.
            AllocSegment(_resDemodBitsArraySegment, MaxNumberOfDemodBits).Resize(0);
            AllocSegment(_resDecodeBitsArraySegment, MaxNumberOfDecodeBits).Resize(0);
        }

        /// <summary>
        /// Each listed result value receives its own new one-element list holding -999, so after
        /// release none of them still holds the list it had during the run; the averaged spectrum
        /// values are not listed here.
        /// </summary>
        private void ClearArraySegmentReference()
        {
            _resIqModulationMapV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resIqRawDataV.Value
                = new SAListValue<float>(new float[] { -999f });

            _resIqRawDataEnvelopeV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resIqSearchTimeEnvelopeV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resIqTimeEnvelopeV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resIqRawSpectrumV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resIqMeasSpectrumV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resNormalizedIqMeasSpectrumV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resIqRefSpectrumV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resNormalizedIqRefSpectrumV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resEvmSpectrumV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resNormalizedEvmSpectrumV.Value
                = new SAListValue<float>(new float[] { -999f });

            _resIqDecisionDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resDecisionIDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resDecisionQDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resIqMeasDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resMeasPointIDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resMeasPointQDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resMeasSymbolIDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resMeasSymbolQDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resIqNormalizedMeasDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resMeasPointINormDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resMeasPointQNormDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resMeasSymbolINormDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resMeasSymbolQNormDataV.Value
                = new SAListValue<float>(new float[] { -999f });

            _resIqRefDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resRefPointIDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resRefPointQDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resRefSymbolIDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resRefSymbolQDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resIqNormalizedRefDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resRefPointINormDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resRefPointQNormDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resRefSymbolINormDataV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resRefSymbolQNormDataV.Value
                = new SAListValue<float>(new float[] { -999f });

            _resSymbolMagErrorV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resSymbolMagErrorAbsV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resSymbolPhaseErrorV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resSymbolEvmV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resSymbolErrorV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resSymbolCfrAmptdV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resSymbolCfrPhaseV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resSymbolCfrGroupDelayV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resEqResponseV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resDemodBitsV.Value
                = new SAListValue<float>(new float[] { -999f });
            _resDecodeBitsV.Value
                = new SAListValue<float>(new float[] { -999f });
        }

        /// <summary>
        /// Resets the local settings-alert flag and clears the matching SettingsAlert bit together
        /// with the InsufficientData and BurstNotFound bits, so a new or ended session reports none
        /// of them.
        /// </summary>
        private void ClearStatusBits()
        {
            _settingsAlert = false;
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.InsufficientData);
            _messageService.ClearStatusBit(StatusQuestionableIntegritySignal.BurstNotFound);
        }

        /// <summary>
        /// Inititializes everything in one place
        /// </summary>
        protected override void Initialize()
        {
            // The call order matters: InitDisplayTitle needs the DisplayName set in the
            // constructor, data objects are created before their references are fetched and
            // defaults applied, and the parameters read below come from DataDictionary after that
            // setup.
            base.Initialize();
            
            InitDisplayTitle();
            AssignHelpId();
            InitDataObjects();
            GetDataObjectsReference();
            ResetDefaultValues();

            InitMeasReadFetch();

            //IQ CApture params
            _diagAcqParamsEvents.PhysicsSourceLocationType = LocationType.RfIn;
            // Diagnostic acquisition is fixed to the RF input location with a balanced 50-ohm IQ
            // signal input, and DiagDataAcqParamGroup_UpdateDiagAcqData is attached to receive its
            // data updates.
            _diagAcqParamsEvents.SignalInput = SignalInput.IqSeBalanced50Ohms;
            _diagAcqParamsEvents.UpdateDiagAcqData += DiagDataAcqParamGroup_UpdateDiagAcqData;
            SubscribeToFrequencyChangeEvents(_centerFreq, _infoBw);
            // The "as" casts give null instead of throwing when an entry has another type, so a
            // mismatch would surface only when these fields are later used.
            _dataSource = DataDictionary["DataSource"] as IEnumParameter;
            _isCaptureBufferValid = DataDictionary["IsCaptureBufferValid"] as IBooleanParameter;
            
            InitEventHandlers();
            //Initialize IDependencyResolverfor result panel.
            InitDependencyResolver();

            InitSerializers();
        }

        protected virtual void InitDisplayTitle()
        {
            // Builds the title from DisplayName with no SCPI part; derived measurements can
            // override this to change the title.
            _viewAdapter.InitializeDisplayTitle(this.DisplayName, MeasurementViewAdapter.DisplayTitleScpi.None);
        }

        /// <summary>
        /// Empty hook; derived measurements override it to assign their own help ID during
        /// Initialize.
        /// </summary>
        protected virtual void AssignHelpId()
        {
        }
        #endregion //MeasurementBase overrides

        #endregion //protected methods
    }
}
