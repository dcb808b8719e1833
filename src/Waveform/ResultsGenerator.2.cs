using System;
using System.Collections;
using Keysight.SA.Data;
using Keysight.SA.Dsp;

using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Xsb.Annotations;
using BriroDor.Utils;
using BriroDor.Types;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Waveform
{
    public partial class ResultsGenerator : IDisposable
    {

        #region Private data members
        //Holder for graphics trace (for 32 bit IQ acq)
        private int m_IQPoints;
        /// <summary>
        /// Reused on every sweep to pass engine settings to the IQ formatter.
        /// </summary>
        private readonly MacIQParamsMeasdata m_IQParameters;
        private IDataDictionary m_dataDictionary;
        private NativeSingleListParameter m_rawIQdataTrace;

        private IMacEngine m_MacMeas;

        private IStatusBitsManager m_statusBitsManager;
        private IMeasurementConfig m_measConfig;

        private double[] _scpiIndex1Results;
        private IArrayManagerMeas<float> _arrayManagerMeas;

        #endregion

        #region Public Data members
        /// <summary>
        /// CurrentMeasurements contains the Annotations produced by the Mac
        /// with results of the measurements done in the mac, like
        /// Frequency Domain data, Time domain data, Sample interval
        /// and Capture time and likewise.
        /// Also it produces the results of marker parameters.
        /// </summary>
        public ArrayList CurrentMeasurements = new ArrayList(); 
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="macMeas">reference to mac waveform  measurement</param>
        /// <param name="dataDictionary">reference to data dictionary</param>
        public ResultsGenerator(IMacEngine macMeas, IDataDictionary dataDictionary, IStatusBitsManager statusBitsManager, IMeasurementConfig measConfig, IArrayManagerMeas<float> arrayManagerMeas)
        {
            m_MacMeas = macMeas;
            m_dataDictionary = dataDictionary;
            m_measConfig = measConfig;
            m_statusBitsManager = statusBitsManager;
            _arrayManagerMeas = arrayManagerMeas;

            // Cached values data - used to map results array into display buffer
            m_IQPoints = 0;

            m_IQParameters = new MacIQParamsMeasdata();
            m_rawIQdataTrace = dataDictionary.SafeGet<NativeSingleListParameter>(Constants.RawIQDataTrace2);

            // The array is reused; ScpiIndex1Results writes its flags into it on each read.
            _scpiIndex1Results = new double[Constants.ScpiIndex1ResultsCount];
        }

        #endregion

        #region Public Member Functions
        /// <summary>
        /// Get the current mac result
        /// </summary>
        public bool GetMacResults()
        {
                //Clear all annotations
                CurrentMeasurements.Clear();

                try
                {

                    // The engine fills CurrentMeasurements through this reference.
                    _arrayManagerMeas.CurrentCustomAnnotations = CurrentMeasurements;

                    m_MacMeas.GetUpdatedMacAnnotations(_arrayManagerMeas);


                    ProcessFreqTimeData();
                    ProcessSweepData();
                    // External annotations are only added while the machine is running.
                    if (m_statusBitsManager.MachineState == global::Common.MeasurementStateMachineState.RUNNING)
                    {
                        GenExternalAnnotations();
                    }
                    GenPredicateParams();

                    ProcessHoldResults();

                    // success
                    return true;
                }
                catch ( ArithmeticException )
                {
                    // Arithmetic and invalid-operation errors give false; any other error is
                    // passed on.
                    return false;
                }
                catch ( InvalidOperationException )
                {
                    return false;
                }
            }
        #endregion

        #region Private helper methods

        private void ProcessHoldResults()
        {
            NativeUnSignedInt8ListParameter isValid = (NativeUnSignedInt8ListParameter)m_dataDictionary[Constants.ValidTrace];
            // Marks trace 0 as holding valid data.
            isValid.Value[Constants.ValidTrace0] = 1;
        }
        /// <summary>
        /// gets the data of lst sweep, if applicable
        /// </summary>
        private void ProcessSweepData()
        {
            if (_arrayManagerMeas.LatestSweepAggregate != null)
            {
                // An empty sweep list gives -1, and the point count is then taken as zero.
                int last = _arrayManagerMeas.LatestSweepAggregate.SweepsInformation.Length - 1;
                int pointCount = last >= 0 ? _arrayManagerMeas.LatestSweepAggregate.SweepsInformation[last].PointsCountInData : 0;
                if (last >= 0 && pointCount > 0)
                {
                    //unsafe sample to land
                    ListValue data;
                    unsafe
                    {
                        data = this._arrayManagerMeas.LatestSweepAggregate.GetRegistrationAtSweep(last);
                    }

                    #region Request to MAC to FillResults()
                    //send results to the MAC

                    //This intermediate structure is used by MAC object to pass data to GUI
                    m_IQParameters.analogModulationTypeIndex = m_MacMeas.AnalogModulationTypeIndex;
                    m_IQParameters.centerFreq = m_MacMeas.CenterFrequency;
                    m_IQParameters.capturedTime = m_MacMeas.IQCaptureTime;
                    m_IQParameters.capturedSampleInterval = m_MacMeas.SampleInterval;
                    m_IQParameters.generatedPoints = m_MacMeas.IQPointCount;
                    // Decimation is treated as done whenever the engine produced any points.
                    m_IQParameters.didDecimation = (m_MacMeas.IQPointCount > 0);
                    m_IQParameters.frequencyDomainData = data;
                    m_IQParameters.hostSignalNames = m_MacMeas.GetLogicalInputSignalName();
                    m_IQParameters.isHardwareAverage = m_MacMeas.IsHWAvga;
                    m_IQParameters.videoBandwidth = m_MacMeas.VideoBandwidthValue;
                    m_IQParameters.vbPre = m_MacMeas.VideoBwPre;
                    m_IQParameters.isVideoBandwidthAuto = m_MacMeas.IsAutoVideoBwUsed;
                    m_IQParameters.isVideoBwOn = m_MacMeas.IsVideoBwOn;
                    this.m_rawIQdataTrace.DisplayScale = m_MacMeas.IqDisplayScale;

                     if( data != null )
	                 {
	                    DisplaySignalProcessor.FormatMacIqData
	                        ( data,
	                            this.m_rawIQdataTrace.Value,
	                            ref this.m_IQPoints,
	                            0,
	                            this.m_IQParameters );
	                 }
                    #endregion

                    //Formats the raw iq data array, which is used by measurements to graph
                    DblPairsPacked dPacked;
                    unsafe
                    {
                        dPacked = this._arrayManagerMeas.LatestSweepAggregate.GetPackedAggregateAtSweep<DblPairsPacked>(0);
                    }
                    if (dPacked != null)
                    {

                        //--------------------

	                    int decimateFactor = (int)(this.m_MacMeas.DecimateFactor + 0.5); // MSCP - decimateFactor should never be less than 1
                        decimateFactor = Math.Max(1, decimateFactor);
                        //Format the raw iq data trace
                        SignalProcessing.FormatTrace(this.m_rawIQdataTrace.Value, ref this.m_IQPoints,
                            decimateFactor, this.m_MacMeas.IqTraceIPlusJQFormat, this.m_MacMeas.ScalarType);
                    }
                }
                    }
        }

        /// <summary>
        /// gets the time/freq domain data, if applicable
        /// </summary>
        private void ProcessFreqTimeData()
        {
            if (_arrayManagerMeas.LatestFreqTimeAggregate == null)
            {
                return;
            }

            // With no data, the envelope trace keeps its old values.
            if (!_arrayManagerMeas.LatestFreqTimeAggregate.HasData)
            {
                return;
            }
            
            int last = _arrayManagerMeas.LatestFreqTimeAggregate.SweepsInformation.Length - 1;
            int pointCount = _arrayManagerMeas.LatestFreqTimeAggregate.SweepsInformation[last].PointsCountInData;

            // The native memory read lock keeps the buffers from changing while they are copied.
            using (LockingMechanismProvider.NativeMemoryManager.ReadLock())
            {
                //Samle to lock
                ListValue data;
                unsafe
                {
                    data = this._arrayManagerMeas.LatestFreqTimeAggregate.GetUnpackedAggregateAtSweep<ListValue>(0);
                }
                //formats the data dictionary's graph which is used to grph a power time domain trace

                if (data != null)
                {
                    ListValue X_data;
                    unsafe
                    {
                        X_data = this._arrayManagerMeas.LatestFreqTimeAggregate.GetRegistrationAtSweep(0);
                        
                    }
                    ListValue rfEnvTrace = m_dataDictionary.SafeGet<NativeSingleListParameter>(Constants.RfEnvelopeTrace).Value;
                    SignalProcessing.FormatTrace((double[])rfEnvTrace.Array,
                        ref this.m_IQPoints,
                        data,
                        X_data,
                        m_MacMeas.XScaleRflt,
                        m_measConfig.SupportAux);
                } 
            }
                }

        private void GenPredicateParams()
        {
            //Set the state indicating which path was taken
            //by updating the InputModeType/MeasDomainType with the path taken.
            InputModeType imt = m_MacMeas.UsedInputMode;
            MeasDomainType mdt = m_MacMeas.UsedMeasDomain;
            m_dataDictionary.SafeGet<IEnumParameter>(Constants.WaveformUsedSignalPath).Value = imt;
            m_dataDictionary.SafeGet<IEnumParameter>(Constants.WaveformUsedMeasDomain).Value = mdt;
        }

        private void GenExternalAnnotations()
        {
            CurrentMeasurements.Add(new SetupAnnotation(
                m_dataDictionary.SafeGet<IDoubleParameter>(Constants.CenterFreqKey).Value,
                0,
                m_dataDictionary.SafeGet<IDoubleParameter>(Constants.WAVUsedCaptureTime).Value, 
                m_dataDictionary.SafeGet<IDoubleParameter>(Constants.WAVUsedAcqPoints).Value
            ));
        }
    
        ///<summary>
        ///Disposes waveform meas results generator.
        ///</summary>
        public void Dispose()
        {
            System.Console.WriteLine("Disposing Waveform ResultsGenerator");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Resource Lock
        /// <summary>
        /// Called when forcing the physics to go back into a locked state.
        /// The main use case for this is for the auto attenuator when NOT already in a locked
        /// started free run snapshot state.
        /// </summary>
        public void ReleaseResources()
        {
        }

        /// <summary>
        /// Should belong to MeasCommon, but it's waveform's private business.
        /// </summary>
        public void PrepareResources()
        {
        }
        #endregion

        #region Fill with Invalid values
        /// <summary>
        /// This function changes the display buffer with the predefined
        /// invalid values
        /// </summary>
        public void FillWithInvalidValues()
        {
            NativeSingleListValue nanList = (NativeSingleListValue)m_dataDictionary["InvalidTrace"].Value;
            // Copies the invalid list from its first NaN to the end of the raw trace.
            int index = NumberUtils.Indexof(float.NaN, nanList);

            Array.Copy((Array)nanList.Array, index, (Array)m_rawIQdataTrace.Value.Array, index, m_rawIQdataTrace.Value.Length - index);
        }
        #endregion

        #region SCPI index1 results

        public double[] ScpiIndex1Results
        {
            get
            {
                // An IF or ADC overload is reported as 1.
                _scpiIndex1Results[Constants.ScpiResults_OverloadIndex] = (this.m_statusBitsManager.IFOverload || this.m_statusBitsManager.ADCOverload) ? 1 : 0;
                _scpiIndex1Results[Constants.ScpiResults_UncalIndex] = this.m_statusBitsManager.IFUncal ? 1 : 0;
                _scpiIndex1Results[Constants.ScpiResults_ProtectedIndex] = ((MeasResultStates == MeasResultState.MSInvalid) ||
                                        (MeasResultStates == MeasResultState.MSInvalidProtected)) ? 1 : 0;

                return _scpiIndex1Results;
            }
        }

        #endregion

        #region Mac results

        /// <summary>
        /// Gets measurement results from Mac
        /// </summary>
        public void Go()
        {
            m_MacMeas.Go();
        }

        #endregion

        #region Dispose Pattern

        /// <summary>
        /// Disposes the Waveform Results Generator
        /// </summary>
        /// <param name="disposing"></param>
        protected void Dispose(bool disposing)
        {
            // Only references are dropped here; the engine itself is not disposed.
            m_dataDictionary = null;
            m_rawIQdataTrace = null;

            m_MacMeas = null;

            m_statusBitsManager = null;
            m_measConfig = null;
        }

        #endregion
    }
}
