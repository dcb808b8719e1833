/*
 * Couples EMI receiver settings held in a data dictionary by wrapping single parameters in
 * dependency-info objects. The base classes call FirstChange or ElementFirstChanged when a wrapped
 * parameter is edited, and Adjust when dependents are recomputed; some classes also pass a list of
 * other dependency-info types to the base as superiors. Meter detector edits switch the edited
 * meter on and push detector couplings. The signal and marker coupling flags are kept from both
 * being on. The preamp warning compares the span's start frequency with a platform-database
 * minimum and sets or clears a status bit. The CF step, the autorange attenuation and the CF clip
 * limits are derived from related parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Common.DR;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Reacts to edits of individual elements of the bargraph (meter) detector array, which is also
	/// the array handed to the base.
	/// </summary>
	public class MeterDetectorDepInfo : ParameterArrayDepInfo
	{
		#region Members
        private readonly IEnumParameterArray<Detector> m_bargraphDetArray;
        private readonly IBooleanParameterArray m_bargraphStateArray;
        private readonly IBooleanParameter _coupleMeasToMeterDet;
        private IMeasurement _meas;
		#endregion

		public MeterDetectorDepInfo(IMeasurement meas)
            : base(meas.DataDictionary.SafeGet<IEnumParameterArray<Detector>>(BriroDor.Names.BargraphDetector), meas.DataDictionary, null)
		{
			_meas = meas;
			// Reads the same array the constructor passed to the base, through the dictionary the
			// base keeps as _data, so this class can index it directly.
			m_bargraphDetArray = _data.SafeGet<IEnumParameterArray<Detector>>(BriroDor.Names.BargraphDetector);
			_coupleMeasToMeterDet = _data.SafeGet<IBooleanParameter>("CoupleMeasureToMetersDetectors");
            m_bargraphStateArray = _data.SafeGet<IBooleanParameterArray>(BriroDor.Names.BargraphState);
			ConnectDataTouchedEvent();
		}

		/// <summary>
		/// Returns before the base call when the measurement is inactive, so an edit made then
		/// couples nothing and does not switch on the meter.
		/// </summary>
		public override void ElementFirstChanged(int indexThatChanged)
		{
            if (!_meas.IsActive) { return; }

			base.ElementFirstChanged(indexThatChanged);

			// Auto turn on the meter.
			m_bargraphStateArray[indexThatChanged].Value = true;
			// Enables the meter detectors, couples them, then applies the EMC standard for the
			// edited index; the index-specific step runs after the general coupling.
			DetectorCoupling.ModifyEnableState(m_bargraphDetArray, true, "");
			DetectorCoupling.CoupleMeterDetector(_data);
			DetectorCoupling.CoupleEmcStandard(_data, m_bargraphDetArray, indexThatChanged);

			// Measure detectors follow the edited meter only while the couple flag is on; the
			// meter's own coupling above runs either way.
			if (_coupleMeasToMeterDet.Value)
			{
				DetectorCoupling.ChangeMeasureToMetersDetectors(_data, indexThatChanged);
				DetectorCoupling.CoupleMeasureDetector(_data);
			}
		}

		/// <summary>
		/// Repeats the general meter coupling of ElementFirstChanged without the per-index steps,
		/// and without the IsActive check.
		/// </summary>
		public override void Adjust()
		{
			DetectorCoupling.ModifyEnableState(m_bargraphDetArray, true, "");
			DetectorCoupling.CoupleMeterDetector(_data);

			if (_coupleMeasToMeterDet.Value)
			{
				DetectorCoupling.CoupleMeasureDetector(_data);
			}
		}
	}

    /// <summary>
    /// Dependency object to update the measurement time after a setting has changed.
    /// </summary>
    public class MeasTimeDepInfo : DataObjDepInfo
    {
        public MeasTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(BriroDor.Names.MeasTime))
        {
        }
    }

    /// <summary>
    /// Coupling between Meters -> Selected Signal -> Center Frequency
    /// </summary>
    public class CoupleMetersToSignalDepInfo : DataObjDepInfo
    {
        #region Members
        private readonly IBooleanParameter m_coupleToSignal;
        private readonly IBooleanParameter m_coupleToMarker;
        private IIntParameter _selectSignal;
        private SAListParameter<double> _freqList;
        private IBooleanParameter _selectedFreqMatchMeters;
        private IFrequencyParameter _centFreq;


        /// <summary>
        /// Passed to the base as superiors of this coupling.
        /// </summary>
        private static Type[] m_superiors = new Type[]
        {
            typeof(CoupleMetersToMarkerDepInfo),
        };
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// The indexer result is cast directly, so a missing or non-boolean entry fails here rather
        /// than in SafeGet.
        /// </summary>
        public CoupleMetersToSignalDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info["Emi Couple Meters To Selected Signal"],
        info, m_superiors)
        {
            m_coupleToSignal = info.SafeGet<IBooleanParameter>("Emi Couple Meters To Selected Signal");
            m_coupleToMarker = info.SafeGet<IBooleanParameter>("Emi Couple Meters To Selected Marker");
            _selectSignal = info.SafeGet<IIntParameter>("Selected Signal");
            _freqList = info.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            _selectedFreqMatchMeters = info.SafeGet<IBooleanParameter>("Selected Freq Match Meters");
            _centFreq = info.SafeGet<IFrequencyParameter>("Center Frequency UI");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Turning signal coupling on clears marker coupling, so on a first change the signal flag
        /// wins.
        /// </summary>
        public override void FirstChange()
        {
            if (m_coupleToSignal.Value && m_coupleToMarker.Value)
            {
                m_coupleToMarker.Value = false;
            }

            // Selected Signal is 1-based and 0 means none selected. For example, with value 3 the
            // center frequency is taken from _freqList.Value[2] and the meters are flagged as
            // matching.
            if (m_coupleToSignal.Value && _selectSignal.Value != 0)
            {
                _centFreq.Value = _freqList.Value[_selectSignal.Value - 1];
                _selectedFreqMatchMeters.Value = true;
            }
        }
        /// <summary>
        /// If both flags are still on at adjust time, the signal flag is dropped here, so in this
        /// path the marker flag wins.
        /// </summary>
        public override void Adjust()
        {
            if (m_coupleToSignal.Value && m_coupleToMarker.Value)
            {
                m_coupleToSignal.Value = false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Coupling between Meters -> Selected Marker -> Center Frequency
    /// </summary>
    public class CoupleMetersToMarkerDepInfo : DataObjDepInfo
    {
        #region Construction and Destruction

        public CoupleMetersToMarkerDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info["Emi Couple Meters To Selected Marker"])
        {
        }
        #endregion
    }

    public class IntPreampDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Passed to the base as superiors of the Internal Preamp dependency.
        /// </summary>
        private static Type[] m_superiors = new Type[]
        {
            typeof(MeterStateDepInfo), 
	    };
        public IntPreampDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Internal Preamp"),m_superiors)
        {
        }
    }
    public class EmiInternalPreampWarningDepInfo : DataObjDepInfo
    {
        #region Members

        /// <summary>
        /// Dependency types passed to the base as superiors of the preamp warning.
        /// </summary>
        private static Type[] m_superiors = new Type[]
		{
			typeof(EMICenterFrequencyUIDepInfo),
			typeof(InternalPreampOnOffDepInfo),
			typeof(RFPreselStateDepInfo),
            typeof(SpanDepInfo),
		};
        readonly IFrequencyParameter m_centerFreq;
        readonly IBooleanParameter m_preampMode;
            
            
        /// <summary>
        /// Cached minimum preamp frequency and its formatted message argument, both refreshed on
        /// every Adjust.
        /// </summary>
        private double m_preampMinFreq;
        private object[] m_preampMinFreqObj;
        #endregion

        #region Construction and Destruction
        public EmiInternalPreampWarningDepInfo(IDataDictionary info) :
			base((object)info["InternalPreampWarning"], info, m_superiors, null)
        {
            m_centerFreq = info.SafeGet<IFrequencyParameter>("Center Frequency");
            m_preampMode = info.SafeGet<IBooleanParameter>("Internal Preamp");
            m_preampMinFreq = GetPreampMinFreq(info);
            m_preampMinFreqObj = GetPreampMinFreqObj(m_preampMinFreq);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The minimum is recomputed each time because it depends on the current EMI preselector
        /// state.
        /// </summary>
        public override void Adjust()
        {
            m_preampMinFreq = GetPreampMinFreq(_data);
            m_preampMinFreqObj = GetPreampMinFreqObj(m_preampMinFreq);
            
            // Compare start frequency vs. lower frequency
            double startFreq = GetStartFrequency(m_centerFreq.Value); // cf - span/2;

            if (m_preampMode.Value && startFreq < m_preampMinFreq)
            {
                // When the preselector change triggered this, clearing first makes the following
                // Set see a false state. The status bit is then posted again with the newly
                // formatted minimum instead of being skipped by Set's guard.
                if (_dependencyResolver.Instigator is RFPreselStateDepInfo)
                {
                    ClearPreampWarning((IBooleanParameter)_externalObj, m_preampMinFreqObj);
                }
                SetPreampWarning((IBooleanParameter)_externalObj, m_preampMinFreqObj);
            }
            else
            {
                ClearPreampWarning((IBooleanParameter)_externalObj, m_preampMinFreqObj);
            }
        }

        /// <summary>
        /// Falls back to the center frequency itself when there is no Span entry or it is not a
        /// frequency parameter.
        /// </summary>
        protected virtual double GetStartFrequency(double cf)
        {
            IFrequencyParameter span = _data["Span"] as IFrequencyParameter;
            if (span != null)
                return cf - span.Value / 2;
            else
                return cf;
        }
        #endregion
        #region Public Static Methods

        /// <summary>
        /// The platform-database key depends on the preselector state, and the entry is unboxed as
        /// a double.
        /// </summary>
        public static double GetPreampMinFreq(IDataDictionary info)
        {
            Hashtable pd_Instr = info.SafeGet<Hashtable>("PlatformDatabase");
            if (((IBooleanParameter)info["EMIPreselectorState"]).Value)
            {
                return (Double)pd_Instr["RFPreampRFPreselMinFreq"];
            }
            else
            {
                return (Double)pd_Instr["PreampMinFreq"];
            }
        }
        /// <summary>
        /// Wraps the minimum in a frequency parameter so that its formatted text can serve as the
        /// single argument of the status message.
        /// </summary>
        public static object[] GetPreampMinFreqObj(double preampMinFreq)
        {
            IFrequencyParameter minFreqObj = new FrequencyParameter();
            minFreqObj.Value = preampMinFreq;
            minFreqObj.FormatString = "{0:A1}Hz";
            return new object[] { minFreqObj.FormattedValue };
        }

        /// <summary>
        /// Sets the preamp warning if it is not already set.
        /// </summary>
        /// <param name="preampMinFreqObj"></param>
        public static void SetPreampWarning(IBooleanParameter state, object[] preampMinFreqObj)
        {
            // Only a false-to-true transition sets the status bit, so repeated calls do not post
            // it again.
            if (!state.Value)
            {
                state.Value = true;
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.SetStatusBit(BriroDor.Types.StatusQuestionableIntegrityUncal.PreampUnspec, "",
                    preampMinFreqObj);
            }
        }

        public static void ClearPreampWarning(IBooleanParameter state, object[] preampMinFreqObj)
        {
            // Only a true-to-false transition clears the status bit, so it is not cleared twice.
            if (state.Value)
            {
                state.Value = false;
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.ClearStatusBit(BriroDor.Types.StatusQuestionableIntegrityUncal.PreampUnspec, "",
                    preampMinFreqObj);
            }
        }

        #endregion
    }

    /// <summary>
    /// Keeps the CF step equal to half the RBW while auto is on, and switches auto off when the
    /// step is edited.
    /// </summary>
    public class EmiCFStepDepInfo : DataObjDepInfo
    {
        #region Members
        private readonly IFrequencyParameter m_rbw;
        private readonly IBooleanParameter m_isCFStepAuto;
        #endregion

        #region Construction and Destruction
        public EmiCFStepDepInfo(IDataDictionary info, Type[] superiors)
            : base((object)info["Center Frequency Step"], info, superiors, null)
        {
            m_rbw = info.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_isCFStepAuto = info.SafeGet<IBooleanParameter>("Center Frequency Step State");
        }
        #endregion

        #region Overrides
        /// <summary>
        /// An edit of the CF step itself turns auto coupling off, so the value entered is not
        /// overwritten by Adjust.
        /// </summary>
        public override void FirstChange()
        {
            m_isCFStepAuto.Value = false;
        }

        /// <summary>
        /// For example, an RBW of 120 kHz gives a CF step of 60 kHz; a manual step is left
        /// untouched.
        /// </summary>
        public override void Adjust()
        {
            if (m_isCFStepAuto.Value == true)
            {
                // If autocoupled, CF step = Resolution BW / 2
                _externalObj.Value = m_rbw.Value / 2;
            }
        }
        #endregion
    }

    /// <summary>
    /// Sets the mechanical attenuation when meter autorange is switched on.
    /// </summary>
    public class AutoRangeDepInfo : DataObjDepInfo
    {
        #region Members
        IBooleanParameter m_autorangeMinAten;
        IRelativeAmplitudeParameter m_atten;
        IBooleanParameter m_meterAutorange;
        #endregion

        #region Construction and Destruction
        public AutoRangeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRange))
        {
            m_autorangeMinAten = data.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRangeAttenProtection);
            m_atten = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            // This is the same parameter the base wraps as the external object.
            m_meterAutorange = data.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRange);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// With autorange on, attenuation becomes 10 when attenuation protection is on and 0
        /// otherwise; turning autorange off changes nothing.
        /// </summary>
        public override void FirstChange()
        {
            if (m_meterAutorange.Value)
            {
                m_atten.Value = m_autorangeMinAten.Value ? 10 : 0;
            }
        }
        #endregion
    }

    /// <summary>
    /// Enforces a floor of 10 on the mechanical attenuation when autorange attenuation protection
    /// is turned on.
    /// </summary>
    public class AutorangeMinAttenDepInfo : DataObjDepInfo
    {
        #region Members
        protected IRelativeAmplitudeParameter m_atten;
        protected IBooleanParameter m_autorangeMinAten;
        #endregion

        #region Construction and Destruction
        public AutorangeMinAttenDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRangeAttenProtection))
        {
            m_atten = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_autorangeMinAten = data.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRangeAttenProtection);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Raises attenuation only when it is below the floor. For example, 6 becomes 10 while 20
        /// stays 20; turning protection off leaves attenuation as it is.
        /// </summary>
        public override void FirstChange()
        {
            if (m_autorangeMinAten.Value && m_atten.Value < 10)
            {
                m_atten.Value = 10;
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds an EMI-specific settings-conflict error before clipping the center frequency to new
    /// limits.
    /// </summary>
    public class EMICurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        IMeasurement m_meas;
        public EMICurrentCFMinMaxDepInfo(IDataDictionary data, IMeasurement meas) : base(data) 
        { 
            m_meas = meas; 
        }
        /// <summary>
        /// Posts the error only when the measurement exists and is active, the input is the
        /// MinorAux port, and the current center frequency is above the platform-database
        /// RFPreselFreqRangePort2 limit.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            Hashtable pd_Instr = _dic.SafeGet<Hashtable>("PlatformDatabase");
            IFrequencyParameter cf = _dic.SafeGet<IFrequencyParameter>("Center Frequency UI");
            IEnumParameter input = _dic.SafeGet<IEnumParameter>("RF Input Port");
            double rfPreselMaxFreq = (double)pd_Instr["RFPreselFreqRangePort2"];
            // show warning first because it will be clear later when freq is set to be valid.
            ISAResourceManagerFactory factory =
                    InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();

            ISAResourceManager resMgr = factory.GetResourceManager("EMIReceiver");
            if (m_meas != null && m_meas.IsActive && (RfInputPort)input.Value == RfInputPort.MinorAux
                && cf.Value > rfPreselMaxFreq)
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(
                    Keysight.Ccl.Api.ScpiStatusNumber.ERR_SETTINGS_CONFLICT,
                    resMgr.GetMessage("EMIReceiver.FreqGreater1GHzUnavailable"));
            }

            // Clips the center frequency after the check, so the check sees the value from before
            // clipping.
            FreqAdjUtilities.SafeSetMinMaxValue(cf, clipMin, clipMax);
        }
    }
}
