/*
 * Static helpers that read measurement settings and platform capability flags out of a data
 * dictionary, with no state kept between calls. The external gain methods return one of three
 * stored gain values. One overload chooses by an enum setting; the other chooses by a flag plus
 * the radio device. Capability checks fetch the Hashtable stored under "PlatformDatabase" and read
 * a flag from it. Some checks also require the measurement config to allow stepped buckets. Output
 * methods copy the reference level and scale per division into the engine's variables, but only
 * when the engine exposes "Analog Out".
 */
namespace BriroDor.Measurements
{
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.SA.Data;
    using System.Collections;
    using System.Linq;

    public sealed class InputOutputUtility
    {
        /// <summary>
        /// get the external Gain either Ext Gain Preamp, Ext Gain Ms, or Ext Gain Bts depending on 
        /// the setting of the Parameter Ext Gain Value Selection
        /// 
        /// In the case of the ACP measurement the dual Ext Gain Bts and Ms must be combined
        /// This requires an extra parameter on this method.
        /// </summary>
        public static double GetExtGainValue( IDataDictionary data )
        {
            // The stored enum choice decides which of the three gain keys is read, so the returned
            // value depends on the setting, not on the measurement type.
            ExtGain gainSelected = data.SafeGetValue<ExtGain>( "ExternalGainValueSelection" );

            double externalGain;

            switch ( gainSelected )
            {
                case ExtGain.ExtGainPreampDb: externalGain = data.SafeGetValue<double>( "ExtGainPreampDb" ); break;
                case ExtGain.ExtGainMsDb: externalGain = data.SafeGetValue<double>( "ExtGainMsDb" ); break;
                case ExtGain.ExtGainBtsDb: externalGain = data.SafeGetValue<double>( "ExtGainBtsDb" ); break;
                // For any other enum value, a debug assert fires and zero gain is returned, so
                // callers still get a number and continue as if no external gain were set.
                default:
                    AssertUtil.DebugAssert( "InputOutputUtility.GetExtGainValue", false, gainSelected + " is not supported yet. Need to extend this method." );
                    externalGain = 0;
                    break;
            }

            return externalGain;
        }

        /// <summary>
        /// When the flag is true, the Ms or Bts gain is returned depending on the radio device;
        /// when it is false, the preamp gain is returned. For example, with the flag true and
        /// "Radio Device" set to Ms, the value under "ExtGainMsDb" is returned.
        /// </summary>
        public static double GetExtGainValue( IDataDictionary data, bool useExtGainBtsMs )
        {
            if (useExtGainBtsMs)
            {
                // The Bts gain is looked up before the device is checked, so this lookup runs on
                // every true-flag call, including those that end up returning the Ms gain.
                IRelativeAmplitudeParameter extGainBtsDb = (IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "ExtGainBtsDb");
                // The as-cast gives null when the entry is not an enum parameter of RadioDevice,
                // and that case falls back to the Bts gain.
                IEnumParameter<RadioDevice> radioDevice_far_noTarget = data["Radio Device"] as IEnumParameter<RadioDevice>;
                if (radioDevice_far_noTarget != null)
                {
                    // Only Ms selects the Ms gain; every other device value returns the Bts gain.
                    if (radioDevice_far_noTarget.Value == RadioDevice.Ms)
                    {
                        IRelativeAmplitudeParameter extGainMsDb = (IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "ExtGainMsDb");
                        return extGainMsDb.Value;
                    }
                    else
                    {
                        return extGainBtsDb.Value;
                    }
                }
                else
                {
                    return extGainBtsDb.Value;
                }
            }
            else
            {
                IRelativeAmplitudeParameter extGainPreampDb = (IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "ExtGainPreampDb");

                return extGainPreampDb.Value;
            }
        }

        public static double GetExtGainPreampValue( IDataDictionary data )
        {
            // Equivalent to the two-argument overload with false, so the preamp gain is returned
            // whatever "ExternalGainValueSelection" holds.
            double externalGain = GetExtGainValue( data, false );

            return externalGain;
        }

        public static void SetOutputValues( IDataDictionary data, IMacEngine macMeas )
        {
            // output
            if ( macMeas.Variables.Contains( "Analog Out" ) )
            {
                // Screen video values are pushed only when the engine has an "Analog Out"
                // variable; otherwise the engine's values stay as they were.
                UpdateScreenVideoParms( data, macMeas );
            }
        }

        public static void UpdateScreenVideoParms( IDataDictionary data, IMacEngine macMeas )
        {
            // Each value is copied only when the dictionary has the key and the engine returns a
            // non-null variable. A miss on either side leaves that engine value unchanged.
            if ( data.Contains( "ReferenceLevel" ) )
            {
                IDoubleParameter referenceLevelParameter = data.SafeGet<IDoubleParameter>( "ReferenceLevel" );
                IValObject referenceLevel = macMeas.Variables["ReferenceLevel"];
                if ( referenceLevel != null )
                {
                    referenceLevel.Value = referenceLevelParameter.Value;
                }
            }
            if ( data.Contains( "YScalePerDiv" ) )
            {
                IDoubleParameter yscalePardiv = data.SafeGet<IDoubleParameter>( "YScalePerDiv" );
                IValObject YscalePerDiv = macMeas.Variables["YScalePerDiv"];
                if ( YscalePerDiv != null )
                {
                    YscalePerDiv.Value = yscalePardiv.Value;
                }
            }

        }

        public static void SetCorrections( IDataDictionary data, IMacEngine macMeas )
        {
        }

        /// <summary>
        /// Listing if tune and listen is supported
        /// </summary>
        public static bool IsTuneListenAvailable( IDataDictionary data )
        {
            bool tuneListenSupported = false;
            Hashtable platformDataBase = data.SafeGet<Hashtable>( "PlatformDatabase" );
            string[] requestTypesSupportedAtHw = platformDataBase.SafeGet<string[]>( "RequestTypeslist" );
            // The license check runs before the null check below, so it is evaluated even when the
            // method goes on to return false.
            bool ademodOrEMSLicensed = BriroDor.Utils.LicenseUtil.IsAnyFeatureLicensed( new string[] { "ADEMOD", "EMC" } );

            // A missing request type list means tune and listen is treated as unavailable,
            // whatever the other flags say.
            if ( requestTypesSupportedAtHw == null )
            {
                return false;
            }
            tuneListenSupported = requestTypesSupportedAtHw.Contains( "AnalogDemod" );

            // All three conditions must hold: the platform flag, "AnalogDemod" among the hardware
            // request types, and one of the two licenses.
            return platformDataBase.SafeGet<bool>( "TuneListenAvailable" ) && tuneListenSupported && ademodOrEMSLicensed;
        }

        /// <summary>
        /// To determine Single Limited Attenuator capability
        /// </summary>
        /// <returns>true if single limited attenuator capability, false otherwise</returns>
        public static bool IsSingleLimitedAttenuator( IDataDictionary data )
        {
            Hashtable platformDataBase = data.SafeGet<Hashtable>( "PlatformDatabase" );
            return platformDataBase.SafeGet<bool>( "SingleLimitedAttenuator" );
        }

        /// <summary>
        /// To determine the maximum bandwidth on which 2dB step is allowed
        /// </summary>
        /// <returns>double min value of the frequency indicating the maximum 2dB step limit</returns>
        public static double GetTwodbStepMaxFrequency( IDataDictionary data )
        {
            Hashtable platformDataBase = data.SafeGet<Hashtable>( "PlatformDatabase" );
            return platformDataBase.SafeGet<double>( "TwodbStepMaxFrequency" );
        }

        /// <summary>
        /// To determine Stepped Buckets capability
        /// </summary>
        /// <returns>true if Stepped Buckets is supported, false otherwise</returns>
        public static bool IsSteppedBucketsSupported( IDataDictionary data )
        {
            Hashtable platformDataBase = data.SafeGet<Hashtable>( "PlatformDatabase" );
            return platformDataBase.SafeGet<bool>( "SteppedBucketsAvailable" );
        }

        public static bool IsSteppedBucketsModeSupported( IDataDictionary data )
        {
            // Null data or a missing "MeasConfig" entry gives false rather than an exception.
            if(data == null)
            {
                return false;
            }
            Xsa.Measurement.Core.IMeasConfig measconfig = data.SafeGet<Xsa.Measurement.Core.IMeasConfig>( "MeasConfig" );
            if(measconfig == null)
            {
                return false;
            }

            return measconfig.SupportSteppedBuckets;
        }

        public static bool IsSteppedBucketsFeatureSupported( IDataDictionary data, string name )
        {
            Hashtable platformDataBase = data.SafeGet<Hashtable>( "PlatformDatabase" );
            Xsa.Measurement.Core.IMeasConfig measconfig = data.SafeGet<Xsa.Measurement.Core.IMeasConfig>( "MeasConfig" );
            // The caller names the platform flag, and the measurement config must also support
            // stepped buckets. For example, if "IfDitheringAvailable" is true but
            // SupportSteppedBuckets is false, the result is false.
            return platformDataBase.SafeGet<bool>( name ) && measconfig.SupportSteppedBuckets;
        }
        /// <summary>
        /// To determine IF Dithering capability
        /// </summary>
        /// <returns>true if IF Dithering is supported, false otherwise</returns>
        public static bool IsIfDitheringSupported( IDataDictionary data )
        {
            return IsSteppedBucketsFeatureSupported(data, "IfDitheringAvailable");
        }

        /// <summary>
        /// To determine Image Protection capability
        /// </summary>
        /// <returns>true if Image Protection is supported, false otherwise</returns>
        public static bool IsImageProtectionSupported( IDataDictionary data )
        {
            return IsSteppedBucketsFeatureSupported(data, "ImageProtectionAvailable");
        }

        public static bool SteppedBucketsTriggerLimit( IDataDictionary data )
        {
            // Reads the same platform flag as IsSteppedBucketsSupported but also requires the
            // measurement config to support stepped buckets.
            return IsSteppedBucketsFeatureSupported(data, "SteppedBucketsAvailable");
        }

        public static bool IsRfInput2SupportedByMeas(IDataDictionary data)
        {
            // The && short-circuits, so "MeasConfig" is read only when the mmWave second RF input
            // is both available and selected.
            return IoUtils.RFInput2mmWaveAvailableAndRF2Selected && data.SafeGet<Xsa.Measurement.Core.IMeasConfig>("MeasConfig").Support_RF2_Input_mmWave;
        }

        public static bool IsRfInput2AvailableSupportedByMeas(IDataDictionary data)
        {
            // The data argument is not used; the result reflects only whether the mmWave second
            // input is available, not whether it is selected.
            return IoUtils.RFInput2mmWaveAvailable;
        }
    }
}
