/*
 * Dependency-info classes for a DVB-T2 EVM measurement, each wrapping one parameter from the data
 * dictionary. Classes that list superiors pass a static array of dependency types to the base
 * constructor. In Adjust, each of those classes reads the other parameters it needs and corrects
 * its own. Version, auto-tune flag, transmission mode, guard interval and carrier mode only
 * register their parameter so that others can depend on it. The profile depends on version and
 * auto-tune, and the FFT size depends on profile, transmission mode and guard interval. The
 * trigger source, IF bandwidth and ADC dither state follow the input port.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.SystemInternal;
using Common;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// <see typeRef="Agilent.TMFramework.DataVisualization.DataReadiness.Dependencies.IDependencyInfo" />
    /// implementation that is responsible for keeping the Current Instrument Frequency Min and Max
    /// values up-to-date and within bounds.
    /// </summary>
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        /// <summary>
        /// Initializes a new CurrentCFMinMaxDepInfo object for use in a DataDictionary.
        /// </summary>
        /// <param name="dic">An IDataDictionary containing required dependet parameter and superior dependencies.</param>
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Reads every parameter and platform hint from the dictionary on each call. The hints
        /// table must hold the three looked-up keys as a boxed double and boxed bools, or the
        /// unboxing casts below throw.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            IFrequencyParameter freqParam = _dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
            IEnumParameter signalInputParam = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputParam = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable hintsTable = _dic.SafeGet<Hashtable>("PlatformDatabase");
            var activeDb = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            // The plain platform default is kept unless the input is RF1 and the 2 / 75 ohm input
            // is available.
            double preSelectorDefault = (double)hintsTable["CFDefault"];

            // Both conditions must hold, so the availability flags derived from the hints are
            // false on every other port or input.
            bool isRFInputPort1 = signalInputParam.Value.Equals(SignalInput.RF) &&
                                  rfInputParam.Value.Equals(RfInputPort.RF1);
            bool is2_75OhmInputAvailable = (bool)hintsTable["RFInput2_75ohm_Available"] && isRFInputPort1;
            bool isPreselAvail = (bool)hintsTable["RF Preselector Avail"] && isRFInputPort1;

            if (isRFInputPort1)
            {
                if (is2_75OhmInputAvailable)
                {
                    preSelectorDefault = (double)hintsTable["RF2_75ohm_CFDefault"];
                }

                // if current value is above clipMax, move it down within the limit
                if (freqParam.Value > clipMax)
                {
                    // Only on RF1, an out-of-range value is moved to half the new maximum; for
                    // example, a clipMax of 26.5e9 gives 13.25e9. This runs before the limits are
                    // applied, so the value already lies below the new maximum.
                    freqParam.Value = clipMax / 2;
                }
            }

            //keep center frequency min/max within bounds
            FreqAdjUtilities.SafeSetMinMaxValue(freqParam, clipMin, clipMax);

            // The default is assigned last, after the new minimum and maximum have been applied.
            freqParam.DefaultValue = preSelectorDefault;
        }
    }

    /// <summary>
    /// Keeps the SetupInfoBw parameter within the platform's IF bandwidth limit, with the signal
    /// input port and baseband IQ input as superiors.
    /// </summary>
    public class IfBwDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Static because the array is needed in the base constructor call, before any instance
        /// field exists.
        /// </summary>
        private static Type[] m_superiors = new[] { typeof(SignalInputPortDepInfo),typeof (BbiqSignalInputDepInfo) };
        private IFrequencyParameter m_IFBW;
        private double m_MaxIFBW;
        protected Boolean m_IsPresettingFlag; 
        private Hashtable m_Platform;
        
        public IfBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("SetupInfoBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("SetupInfoBw");   
            // A direct indexer cast, so a missing or non-Hashtable entry fails here at
            // construction.
            m_Platform = (Hashtable)data["PlatformDatabase"];
            // The cached maximum is taken at construction and refreshed on every Adjust.
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }

        public override void Adjust()
        {
            // The parameter's maximum is corrected first, then the cached maximum is read again
            // from the same platform table.
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_Platform);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }

    }

    /// <summary>
    /// <see typeRef="Agilent.TMFramework.DataVisualization.DataReadiness.Dependencies.IDependencyInfo" />
    /// implementation that is responsible for changing IF Gain automatically and accounting for
    /// presets based on the Adc Dither State.
    /// </summary>
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        /// <summary>
        /// Hands the dither flag, the IF bandwidth and IF gain parameters, and the input port to
        /// the shared base. The base receives IF bandwidth, IF gain state and signal input port as
        /// superiors.
        /// </summary>
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("AdcDitherState"), data, false, null,
            data.SafeGet<IFrequencyParameter>("SetupInfoBw"), data.SafeGet<IBooleanParameter>("IFGain"),
            IoUtils.InputPort, new[] {typeof(IfBwDepInfo), typeof(IfGainStateDepInfo), typeof(SignalInputPortDepInfo)})
        {
        }
    }

    public class DVBT2TriggerSoureDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new[] { typeof(SignalInputPortDepInfo) };
        IEnumParameter m_triggerSource;
        IEnumParameter m_signalInputPort;

        public DVBT2TriggerSoureDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("TriggerSource"), data, m_superiors)
        {            
            m_triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
            m_signalInputPort = IoUtils.InputPort;
        }

        public override void Adjust()
        {
            base.Adjust();

            // With no instigator, the trigger source is left as it is; the port-based choice is
            // applied only when the resolver reports an instigator.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            switch ((SignalInput)m_signalInputPort.Value)
            {
                case SignalInput.RF:
                    m_triggerSource.Value = TriggerSource.TARMVideo;
                    break;
                case SignalInput.BaseBandI:
                    m_triggerSource.Value = TriggerSource.Free_Run;
                    break;
            }                     
        }
    }

    /// <summary>
    /// <see typeRef="Agilent.TMFramework.DataVisualization.DataReadiness.Dependencies.IDependencyInfo" />
    /// implementation that is responsible for Version changes.
    /// </summary>
    public class VersionDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Has no Adjust of its own; it exists so that profile adjustment can name version as a
        /// superior.
        /// </summary>
        public VersionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Version"), data)
        {
        }
    }

    public class T2TransModeDepInfo : DataObjDepInfo
    {
        public T2TransModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Transmission Mode"), data)
        {
        }
    }

    public class AutoTuneFlagDepInfo : DataObjDepInfo
    {
        public AutoTuneFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag"), data)
        {
        }
    }

    /// <summary>
    /// Forces the T2 profile back to Base when auto-tune is off and the version does not allow
    /// other profiles.
    /// </summary>
    public class ProfileDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new[] { typeof(VersionDepInfo), typeof(AutoTuneFlagDepInfo) };
        IBooleanParameter m_autoTuneFlag;
        IEnumParameter m_version;
        IEnumParameter m_profile;

        public ProfileDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("T2Profile"), data, m_superiors)
        {            
            m_autoTuneFlag = data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag");
            m_version = data.SafeGet<IEnumParameter>("Version");
            m_profile = data.SafeGet<IEnumParameter>("T2Profile");
        }

        public override void Adjust()
        {
            base.Adjust();

            // With auto-tune on, the profile is never changed here.
            if (!m_autoTuneFlag.Value)
            {
                // Only Version131 keeps a non-Base profile; for example, with auto-tune off and
                // any other version, a non-Base profile becomes Base.
                if (!m_version.Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.Version131))
                {
                    m_profile.Value = enumProfile.Base;
                }
            }
        }
    }

    public class GIDepInfo : DataObjDepInfo
    {
        public GIDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("GI"), data)
        {
        }
    }

    /// <summary>
    /// Replaces FFT sizes that the current transmission mode, profile and guard interval
    /// combination does not accept.
    /// </summary>
    public class FFTSizeDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new[] { typeof(ProfileDepInfo), typeof(T2TransModeDepInfo), typeof(GIDepInfo) };
        IEnumParameter m_profile; 
        IEnumParameter m_T2TransMode; 
        IEnumParameter m_GI; 
        IEnumParameter m_FFTSize; 

        public FFTSizeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("FFTSize"), data, m_superiors)
        {
            m_profile = data.SafeGet<IEnumParameter>("T2Profile");
            m_T2TransMode = data.SafeGet<IEnumParameter>("Transmission Mode");
            m_GI = data.SafeGet<IEnumParameter>("GI");
            m_FFTSize = data.SafeGet<IEnumParameter>("FFTSize");
        }

        /// <summary>
        /// Branches first on SISO versus any other transmission mode, then on the Base profile
        /// versus any other profile, then on the guard interval. Guard intervals without a case
        /// leave the size alone.
        /// </summary>
        public override void Adjust()
        {
            if (m_T2TransMode.Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO))
            {

                if (m_profile.Value.Equals(enumProfile.Base))
                {
                    switch ((enumGaurdInterval)m_GI.Value)
                    {
                        // SISO, Base profile: with GI 1/4, a 32k size drops to 2k.
                        case enumGaurdInterval.GI_4:
                            if ((enumFFTSize)m_FFTSize.Value == enumFFTSize.car_num32k)
                            {
                                m_FFTSize.Value = enumFFTSize.car_num2k;
                            }                            
                            break;
                        case enumGaurdInterval.GI_19_128:
                        case enumGaurdInterval.GI_19_256:
                        case enumGaurdInterval.GI_128:
                            // These comparisons use the underlying enum values, so they catch
                            // every size whose value is at or below car_num4k and raise it to 8k.
                            if ((enumFFTSize)m_FFTSize.Value <= enumFFTSize.car_num4k)                            
                            {
                                m_FFTSize.Value = enumFFTSize.car_num8k;                                
                            }
                            break;                            
                        // With GI 1/32, a 1k size is raised to 2k.
                        case enumGaurdInterval.GI_32:                           
                            if ((enumFFTSize)m_FFTSize.Value == enumFFTSize.car_num1k)
                            {
                                m_FFTSize.Value = enumFFTSize.car_num2k;
                            }                            
                            break;
                    }
                }
                else
                {
                    // For non-Base profiles, 1k and 32k are replaced before the guard-interval
                    // check, so the switch below sees the already replaced size.
                    if (m_FFTSize.Value.Equals(enumFFTSize.car_num1k) || m_FFTSize.Value.Equals(enumFFTSize.car_num32k))
                    {
                        m_FFTSize.Value = enumFFTSize.car_num2k;
                    }
                    
                    // Only the three long guard intervals force 8k here; the other guard intervals
                    // keep the size left by the step above.
                    switch ((enumGaurdInterval)m_GI.Value)
                    {
                        case enumGaurdInterval.GI_19_128:
                        case enumGaurdInterval.GI_19_256:
                        case enumGaurdInterval.GI_128:
                             if ((enumFFTSize)m_FFTSize.Value <= enumFFTSize.car_num4k)                            
                             {
                                m_FFTSize.Value = enumFFTSize.car_num8k;                                
                             }
                             break;
                        default:                    
                            break;
                    }                    
                }
            }
            else
            {
                // Non-SISO, Base profile: GI 1/8 takes the place of GI 1/4 for the 32k-to-2k rule.
                if (m_profile.Value.Equals(enumProfile.Base))
                {
                    switch ((enumGaurdInterval)m_GI.Value)
                    {
                        case enumGaurdInterval.GI_8:
                            if ((enumFFTSize)m_FFTSize.Value == enumFFTSize.car_num32k)
                            {
                                m_FFTSize.Value = enumFFTSize.car_num2k;
                            }
                            break;
                        case enumGaurdInterval.GI_19_128:
                            // Unlike the SISO branch, GI 19/128 here also moves 32k to 8k, not
                            // just sizes at or below 4k.
                            if ((enumFFTSize)m_FFTSize.Value <= enumFFTSize.car_num4k || (enumFFTSize)m_FFTSize.Value == enumFFTSize.car_num32k)
                            {
                                m_FFTSize.Value = enumFFTSize.car_num8k;
                            }
                            break;
                        case enumGaurdInterval.GI_19_256:
                        case enumGaurdInterval.GI_128:
                            if ((enumFFTSize)m_FFTSize.Value <= enumFFTSize.car_num4k)
                            {
                                m_FFTSize.Value = enumFFTSize.car_num8k;
                            }
                            break;
                        case enumGaurdInterval.GI_32:
                            if ((enumFFTSize)m_FFTSize.Value == enumFFTSize.car_num1k)
                            {
                                m_FFTSize.Value = enumFFTSize.car_num2k;
                            }
                            break;
                    }                        
                }
                else
                {
                    // Same 1k and 32k replacement as the SISO non-Base branch, applied before the
                    // guard-interval check.
                    if (m_FFTSize.Value.Equals(enumFFTSize.car_num1k) || m_FFTSize.Value.Equals(enumFFTSize.car_num32k))
                    {
                        m_FFTSize.Value = enumFFTSize.car_num2k;
                    }

                    // GI 19/128 has its own case here but applies the same raise to 8k as GI
                    // 19/256 and GI 1/128.
                    switch ((enumGaurdInterval)m_GI.Value)
                    {
                        case enumGaurdInterval.GI_19_128:
                            if ((enumFFTSize)m_FFTSize.Value <= enumFFTSize.car_num4k)
                            {
                                m_FFTSize.Value = enumFFTSize.car_num8k;
                            }
                            break;
                        case enumGaurdInterval.GI_19_256:
                        case enumGaurdInterval.GI_128:
                            if ((enumFFTSize)m_FFTSize.Value <= enumFFTSize.car_num4k)
                            {
                                m_FFTSize.Value = enumFFTSize.car_num8k;
                            }
                            break;
                        default:
                            break;
                            
                    }                   
                }
            }
        }
    }

    /// <summary>
    /// Registers the carrier mode parameter with no adjustment of its own.
    /// </summary>
    public class CarrierModeDepInfo : DataObjDepInfo
    {
        public CarrierModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Carrier Mode"), data)
        {
        }
    }
}
