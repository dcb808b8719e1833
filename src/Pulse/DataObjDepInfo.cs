/*
 * Dependency handlers for the pulse measurement's data dictionary parameters. Each handler is
 * bound to one external parameter and rewrites it in FirstChange or Adjust when related parameters
 * change. The info bandwidth and sample rate handlers work as a pair: each derives its value
 * through PreviewSettingUtilities, which picks an IF type from the wideband selection or from the
 * platform database capability tables and then runs an IQPairs preview request. Other handlers
 * choose which time offset to display, hold a list parameter at its previous length, and disable
 * trigger sources or time-qualified criteria that conflict with an info bandwidth above the
 * wideband DIF limit.
 */
using System;
using System.Linq;
using System.Collections;

using Common;
using Common.DR;

using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.InstInterfaces;

using Agilent.SAPhysics.IQPairs;
using Agilent.Physics;

using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SAPhysics.SweptBuckets;
using RBWType = BriroDor.MAC.PhysicsEnums.RBWType;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// DataObjDepInfo dependency class for CenterFrequency
    /// </summary>
    internal class CenterFrequencyDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Binds the base dependency behaviour to the "Center Frequency" parameter and adds no
        /// adjustment of its own.
        /// </summary>
        public CenterFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("Center Frequency"))
        {
        }
    }

    /// <summary>
    /// DataObjDepInfo dependency class for InfoBw
    /// </summary>
    internal class InfoBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Binds the base dependency behaviour to the IQCommon_InfoBw parameter and adds no
        /// adjustment of its own.
        /// </summary>
        public InfoBWDepInfo( IDataDictionary data )
            : base( data.SafeGet<IParameter>( "IQCommon_InfoBw" ) )
        {
        }
    }

    /// <summary>
    /// Copies either the trigger time offset or the first-pulse time offset into DisplayTimeOffset,
    /// chosen by the pulse start report mode.
    /// </summary>
    internal class DisplayTimeOffsetDepInfo : PulseDepInfo
    {
        public DisplayTimeOffsetDepInfo(IDataDictionary data)
            : base(data, "DisplayTimeOffset", GetSuperiors())
        {
        }

        // Returns the superior keys
        private static string[] GetSuperiors()
        {
            // These keys go to the base as superiors. The mode decides which offset is copied, and
            // both offsets are listed so that a change to either one is covered.
            return new string[] 
            {
                "DemodPulseTimeStartReportMode",
                "TriggerTimeOffset",
                "FirstPulseTimeOffset"
            };
        }

        public override void Adjust()
        {
            // The boxed parameter value is cast straight to the enum, so the stored value must be
            // a PulseTimeStartReportMode.
            PulseTimeStartReportMode pulseTimeStartReportMode = ( PulseTimeStartReportMode )GetParameter( "DemodPulseTimeStartReportMode" ).Value;
            // This default means any mode other than the two handled cases leaves
            // FirstPulseTimeOffset as the source.
            string sourceParam = "FirstPulseTimeOffset";

            switch ( pulseTimeStartReportMode )
            {
                case PulseTimeStartReportMode.RelativeToTrigger:
                    sourceParam = "TriggerTimeOffset";
                    break;
                case PulseTimeStartReportMode.RelativeToFirstPulse:
                    sourceParam = "FirstPulseTimeOffset";
                    break;
            }

            // The chosen offset is copied unchanged; for example, RelativeToTrigger copies
            // TriggerTimeOffset.
            _externalObj.Value = GetParameter(sourceParam).Value;
        }
    }

    /// <summary>
    /// Fixed length dependency class for list parameters
    /// adjust the length of the list when the size of enum list is changed
    /// </summary>
    internal class FixedLengthListParameterDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Passes an empty superior list, and passes the key to the base a second time as the final
        /// argument.
        /// </summary>
        public FixedLengthListParameterDepInfo(IDataDictionary data, string key)
            : base(data.SafeGet<IParameter>(key), new string[] { }, key)
        {
        }

        public override void FirstChange()
        {
            AdjustLength();
        }

        public override void Adjust()
        {
            AdjustLength();
        }

        private void AdjustLength()
        {
            // The bound parameter must be an IListParameter, or this cast throws.
            IListParameter current = ( IListParameter )_externalObj;

            // When the lengths are equal nothing happens, so only a resize changes the value.
            if ( current.Value.Length != current.PreviousValue.Length )
            {
                // oldValues is taken from the current list and newValues from the previous list,
                // so the result has the previous length.
                Array oldValues = current.Value.ToArray();
                Array newValues = current.PreviousValue.ToArray();

                // Copies the leading entries of the current list over the previous ones. For
                // example, previous [a,b,c] with current [x,y] gives [x,y,c], and previous [a,b]
                // with current [x,y,z] gives [x,y], dropping z.
                Array.Copy( oldValues, 0, newValues, 0, Math.Min( oldValues.Length, newValues.Length ) );

                // Assigning the previous-length array means any attempt to resize the list leaves
                // its length unchanged.
                current.Value = new ListValue( newValues );
            }
        }
    }

    /// <summary>
    /// Keeps the info bandwidth matched to what the IQPairs preview reports. Without arbitrary
    /// sample rates, the requested bandwidth is snapped on first change; with them, Adjust derives
    /// the bandwidth from the sample rate.
    /// </summary>
    public class InfoBwPreviewSettingDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter _sampleRate;
        private IBooleanParameter _isWidebandDifSelected;
        private IBooleanParameter _isArbitrarySampleRateAvailable;
        private IFrequencyParameter _maxInfoBandwidthWbdif;
        private IFrequencyParameter _maxSampleRateWbdif;
        /// <summary>
        /// Holds the DIFB10M, DIFB25M and DIFB40M capability tables that PreviewSettingUtilities
        /// reads to pick an IF type.
        /// </summary>
        private System.Collections.Hashtable _platformDB;

        /// <summary>
        /// Passes the sample-rate handler's type to the base. That class passes this type back, so
        /// the two name each other.
        /// </summary>
        public InfoBwPreviewSettingDepInfo( IDataDictionary data)
            : base(data.SafeGet<IParameter>("IQCommon_InfoBw"), data, new Type[]{ typeof( SampleRatePreviewSettingDepInfo ) } )
        {
            _platformDB = data.SafeGet<System.Collections.Hashtable>( "PlatformDatabase" );
            _sampleRate = data.SafeGet<IFrequencyParameter>( "SampleRate" );
            _isWidebandDifSelected = data.SafeGet<IBooleanParameter>( "IsWidebandDifSelected" );
            _isArbitrarySampleRateAvailable = data.SafeGet<IBooleanParameter>( "IsArbitrarySampleRateAvailable" );
            _maxInfoBandwidthWbdif = data.SafeGet<IFrequencyParameter>( "MaxInfoBandwidthWBDIF" );
            _maxSampleRateWbdif = data.SafeGet<IFrequencyParameter>( "MaxSampleRateWBDIF" );
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // In any IMA, call PreviewSettings right before starting acquisition.
            if ( !_isArbitrarySampleRateAvailable.Value )
            {
                // The bound value is unboxed as double, so the parameter must hold a double.
                double infoBw = ( double )_externalObj.Value;
                // A bandwidth above the wideband DIF maximum requests the auxiliary wideband path.
                bool isAuxWidebandSelected = infoBw > _maxInfoBandwidthWbdif.Value;
                // A sample time of 0 is passed, so when wideband DIF is off the IF type is chosen
                // from this bandwidth.
                CompleteEventArgs data = PreviewSettingUtilities.ExecutePreviewSettings( infoBw, 0, _isWidebandDifSelected.Value, _isArbitrarySampleRateAvailable.Value, isAuxWidebandSelected, _platformDB );

                // Replaces the requested bandwidth with the ActualIFBW reported by the preview.
                _externalObj.Value = data.ActualIFBW;
            }

            double infoBandWidth = ( double )_externalObj.Value;

            // This reads the value after the possible snap above. With gating on, a bandwidth
            // above 255176000 is capped there and a warning names the clipped setting; for
            // example, 300e6 becomes 255176000.
            if ( _data.SafeGetValue<bool>( "GateState" ) )
            {
                if ( infoBandWidth > 255176000 )
                {
                    _externalObj.Value = 255176000d;
                    string message = string.Format( MessageResource.ValueClippedGatedAcquisition, Application.ResourceCatalog.SoftpanelResources.DigitalIFBw );
                    PulseMeasurement.MessageService.PostWarningMsg( ScpiStatusNumber.MS_DATA_OUT_OF_RANGE, message );
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            // With no instigator and a resolve type of WhenSettoUnavailable, the handler stops
            // after the base adjustment.
            if ( Instigator == null && ResolveType == DependencyResolveType.WhenSettoUnavailable )
            {
                return;
            }

            // The sample rate drives the bandwidth only when arbitrary sample rates are available;
            // otherwise the value left by the base call stands.
            if ( _isArbitrarySampleRateAvailable.Value )
            {
                // Converts rate to period; for example, a rate of 1e8 gives 1e-8 s.
                double sampleTime = 1 / _sampleRate.Value;
                // Here the auxiliary wideband choice compares the sample rate with the wideband
                // DIF sample-rate maximum, not with the bandwidth limit.
                bool isAuxWidebandSelected = _sampleRate.Value > _maxSampleRateWbdif.Value;
                // A bandwidth of 0 is passed, so outside wideband DIF the IF type is chosen from
                // 1/sampleTime.
                CompleteEventArgs data = PreviewSettingUtilities.ExecutePreviewSettings( 0, sampleTime, _isWidebandDifSelected.Value, _isArbitrarySampleRateAvailable.Value, isAuxWidebandSelected, _platformDB );

                _externalObj.Value = data.ActualIFBW;
            }
        }
    }

    /// <summary>
    /// Keeps the sample rate consistent with the info bandwidth. On first change it clamps the rate
    /// for wideband DIF or snaps it through the preview; on each Adjust it recomputes the rate from
    /// the current bandwidth.
    /// </summary>
    public class SampleRatePreviewSettingDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter _infoBw;
        private IBooleanParameter _isWidebandDifSelected;
        private IBooleanParameter _isArbitrarySampleRateAvailable;
        private IFrequencyParameter _maxInfoBandwidthWbdif;
        private System.Collections.Hashtable _platformDB;


        public SampleRatePreviewSettingDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("SampleRate"), data, new Type[] { typeof(InfoBwPreviewSettingDepInfo) })
        {
            _data = data;
            _platformDB = data.SafeGet<System.Collections.Hashtable>( "PlatformDatabase" );
            _infoBw = data.SafeGet<IFrequencyParameter>( "IQCommon_InfoBw" );
            _isWidebandDifSelected = data.SafeGet<IBooleanParameter>( "IsWidebandDifSelected" );
            _isArbitrarySampleRateAvailable = data.SafeGet<IBooleanParameter>( "IsArbitrarySampleRateAvailable" );
            _maxInfoBandwidthWbdif = data.SafeGet<IFrequencyParameter>( "MaxInfoBandwidthWBDIF" );
        }
        public override void FirstChange()
        {
            base.FirstChange();

            double sampleRate = (double)_externalObj.Value;
            // The wideband DIF sample-rate maximum is looked up on each call rather than held in a
            // field.
            double maxSampleRateWBDIF = _data.SafeGet<IFrequencyParameter>( "MaxSampleRateWBDIF" ).Value;
            bool isWidebandDifSelected = _isWidebandDifSelected.Value;

            // In any IMA, call PreviewSettings right before starting acquisition.
            if ( isWidebandDifSelected && _infoBw.Value <= _maxInfoBandwidthWbdif.Value && sampleRate > maxSampleRateWBDIF )
            {
                // When wideband DIF is selected and the bandwidth is within the wideband DIF
                // limit, a rate above the sample-rate maximum is clamped to that maximum. An
                // advisory then asks the user to raise the bandwidth first.
                _externalObj.Value = maxSampleRateWBDIF;
                PulseMeasurement.MessageService.PostAdvisoryMsg( MessageResource.MsgSetIfbwAboveRangeFirstToIncreaseSampleRate );
                // Returning here skips both the preview snap and the gated clip below.
                return;
            }
            else
            {
                // With arbitrary rates available, the user's rate is kept here.
                if ( !_isArbitrarySampleRateAvailable.Value )
                {
                    AdjustByPreviewSettings();
                }
            }

            // This checks the current value, so it tests the rate after any preview adjustment.
            if ( _data.SafeGetValue<bool>( "GateState" ) )
            {
                // With gating on, a rate above 300000000 is capped and a warning posted; for
                // example, 4e8 becomes 3e8.
                if ( ( double )_externalObj.Value > 300000000 )
                {
                    _externalObj.Value = 300000000d;
                    string message = string.Format( MessageResource.ValueClippedGatedAcquisition, Application.ResourceCatalog.SoftpanelResources.SampleRate );
                    PulseMeasurement.MessageService.PostWarningMsg( ScpiStatusNumber.MS_DATA_OUT_OF_RANGE, message );
                }
            }
        }
        public override void Adjust()
        {
            base.Adjust();
            // Unlike FirstChange, this recomputes the rate from the bandwidth regardless of the
            // arbitrary-rate setting.
            AdjustByPreviewSettings();
        }
        /// <summary>
        /// The rate is derived from the current info bandwidth, not from this parameter's own
        /// value.
        /// </summary>
        private void AdjustByPreviewSettings()
        {
            double infoBw = _infoBw.Value;
            bool isAuxWidebandSelected = infoBw > _maxInfoBandwidthWbdif.Value;
            CompleteEventArgs data = PreviewSettingUtilities.ExecutePreviewSettings( infoBw, 0, _isWidebandDifSelected.Value, _isArbitrarySampleRateAvailable.Value, isAuxWidebandSelected, _platformDB );

            // The rate is the reciprocal of the previewed sample interval; for example, 1e-8 s
            // gives 1e8.
            _externalObj.Value = 1 / data.SampleInterval;
        }
    }

    /// <summary>
    /// Stateless helpers that build and run an IQPairs preview request and choose the IF type for
    /// it.
    /// </summary>
    class PreviewSettingUtilities
    {
        /// <summary>
        /// Every request uses a Gaussian filter with extended IF flatness off. The returned
        /// CompleteEventArgs supplies the ActualIFBW and SampleInterval that the handlers read.
        /// </summary>
        public static CompleteEventArgs ExecutePreviewSettings( double infoBw, double sampleTime, bool isWidebandDifSelected, bool isArbitrarySampleRateAvailable, bool isAuxWidebandSelected, Hashtable platformDB )
        {
            IQPairsRequest physicsRequest = ( PreviewSettingsUtil.GetRequest( "IQPairs" ) as IQPairsRequest );
            physicsRequest.ArbitrarySampleRate = isArbitrarySampleRateAvailable;
            physicsRequest.IFBW = infoBw;
            physicsRequest.SampleTime = sampleTime;
            // Window shape
            physicsRequest.FilterShape = RBWType.Gaussian;
            // ExtFlatEnable false
            physicsRequest.ExtendIfFlatness = false;

            IFTypes ifType;

            // Wideband DIF takes precedence over the capability tables; the auxiliary flag only
            // chooses WideBandDIF2 over WideBandDIF.
            if ( isWidebandDifSelected )
            {
                if ( isAuxWidebandSelected )
                {
                    ifType = IFTypes.WideBandDIF2;
                }
                else
                {
                    ifType = IFTypes.WideBandDIF;
                }
            }
            else if ( infoBw > 0 )
            {
                // A positive bandwidth selects the IF type by the bandwidth limits.
                ifType = GetIFTypeByInfoBw( infoBw, platformDB );
            }
            else
            {
                // Otherwise the rate is rebuilt from the sample time; for example, sampleTime 1e-8
                // looks up a rate of 1e8.
                ifType = GetIFTypeBySampleRate( 1 / sampleTime, platformDB );
            }

            physicsRequest.IFType = ifType;
            CompleteEventArgs data = PreviewSettingsUtil.RunPreviewSettings( "IQPairs", physicsRequest ) as CompleteEventArgs;
            AssertUtil.DebugAssert( "PreviewSettings failed", data != null );
            return data;

        }

        /// <summary>
        /// Tries the tables in order 10M, 25M, 40M and returns the first whose MaxIFBw covers
        /// infoBw. Absent tables are skipped, and Direct is the fallback. For example, if the 10M
        /// limit were 10e6 and the 25M limit 25e6, infoBw 20e6 would give DIFB25M.
        /// </summary>
        public static IFTypes GetIFTypeByInfoBw( double infoBw, Hashtable platformDB )
        {
            Hashtable difb10m = platformDB[ "DIFB10MCapabilities" ] as Hashtable;
            Hashtable difb25m = platformDB[ "DIFB25MCapabilities" ] as Hashtable;
            Hashtable difb40m = platformDB[ "DIFB40MCapabilities" ] as Hashtable;

            // MaxIFBw is unboxed as double, so the table must store a double under that key.
            if ( difb10m != null && infoBw <= ( double )difb10m[ "MaxIFBw" ] )
            {
                return IFTypes.DIFB10M;
            }
            else if ( difb25m != null && infoBw <= ( double )difb25m[ "MaxIFBw" ] )
            {
                return IFTypes.DIFB25M;
            }
            else if ( difb40m != null && infoBw <= ( double )difb40m[ "MaxIFBw" ] )
            {
                return IFTypes.DIFB40M;
            }

            // Normal
            return IFTypes.Direct;
        }

        /// <summary>
        /// Runs the same ordered search as GetIFTypeByInfoBw, but against each table's
        /// MaxSampleRate. A rate above every limit, or no tables at all, gives Direct.
        /// </summary>
        public static IFTypes GetIFTypeBySampleRate( double sampleRate, Hashtable platformDB )
        {
            Hashtable difb10m = platformDB[ "DIFB10MCapabilities" ] as Hashtable;
            Hashtable difb25m = platformDB[ "DIFB25MCapabilities" ] as Hashtable;
            Hashtable difb40m = platformDB[ "DIFB40MCapabilities" ] as Hashtable;

            if ( difb10m != null && sampleRate <= ( double )difb10m[ "MaxSampleRate" ] )
            {
                return IFTypes.DIFB10M;
            }
            else if ( difb25m != null && sampleRate <= ( double )difb25m[ "MaxSampleRate" ] )
            {
                return IFTypes.DIFB25M;
            }
            else if ( difb40m != null && sampleRate <= ( double )difb40m[ "MaxSampleRate" ] )
            {
                return IFTypes.DIFB40M;
            }

            // Normal
            return IFTypes.Direct;
        }
    }

    /// <summary>
    /// When the info bandwidth crosses the wideband DIF limit, disables the caller's listed trigger
    /// sources and moves the selection off them; ExternalTrig2 is enabled and disabled the opposite
    /// way.
    /// </summary>
    internal class AuxWbdifTriggerSettingConflictDepInfo : DataObjDepInfo
    {
        private TriggerSource[] _unavailableTriggerSources;
        
        /// <summary>
        /// The bound parameter is TriggerSource, and IQCommon_InfoBw is its superior key.
        /// </summary>
        public AuxWbdifTriggerSettingConflictDepInfo(IDataDictionary data, TriggerSource[] unavailableTriggerSources)
            :base( data.SafeGet<IParameter>("TriggerSource"), data, new string[] { "IQCommon_InfoBw" } )
        {
            _unavailableTriggerSources = unavailableTriggerSources;
        }

        public override void Adjust()
        {
            // With no instigator, no enabling or value change happens.
            if ( _dependencyResolver.Instigator == null )
            {
                return;
            }

            double infoBw = _data.SafeGet<IFrequencyParameter>( "IQCommon_InfoBw" ).Value;
            double maxInfoBandwidthWBDIF = _data.SafeGet<IFrequencyParameter>( "MaxInfoBandwidthWBDIF" ).Value;
            IEnumParameter triggerSourceParameter = _data.SafeGet<IEnumParameter>( "TriggerSource" );

            TriggerSource triggerSource = ( TriggerSource )triggerSourceParameter.Value;

            if ( infoBw > maxInfoBandwidthWBDIF )
            {
                if ( IsUnavailableTriggerSource( triggerSource ) )
                {
                    // Forces Immediate and posts an advisory formatted with the auxiliary wideband
                    // bandwidth maximum.
                    triggerSourceParameter.Value = TriggerSource.Immediate;

                    IFrequencyParameter maxInfoBwAuxWbdif = _data.SafeGet<IFrequencyParameter>( "MaxInfoBandwidthAuxWBDIF" );
                    string maxValueMessage = ApplicationResourceHelper.GetMessage( BriroDor.Application.ResourceCatalog.files.Common.CommonResources.MsgSetIfbwAboveRange );
                    string message = string.Format( maxValueMessage, maxInfoBwAuxWbdif.FormattedValue );

                    PulseMeasurement.MessageService.PostAdvisoryMsg( message );
                }

                // Order matters: the listed sources are disabled first and ExternalTrig2 is
                // enabled after, so ExternalTrig2 stays enabled even if it is in the list.
                SetEnableUnavailableTriggerSources( triggerSourceParameter, false );
                triggerSourceParameter.GetEnumMemberInfo( TriggerSource.ExternalTrig2 ).Enabled = true;
            }
            else
            {
                // At or below the limit, the listed sources are re-enabled before ExternalTrig2 is
                // disabled, so ExternalTrig2 ends up disabled even if listed.
                SetEnableUnavailableTriggerSources( triggerSourceParameter, true );

                // If ExternalTrig2 is selected, it is reset to Immediate and a settings-conflict
                // error is posted.
                if ( ( TriggerSource )triggerSourceParameter.Value == TriggerSource.ExternalTrig2 )
                {
                    triggerSourceParameter.Value = TriggerSource.Immediate;
                    
                    string maxValueMessage = ApplicationResourceHelper.GetMessage( BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ErrorInvalidEnumValue );
                    PulseMeasurement.MessageService.PostErrorMsg( ScpiStatusNumber.MS_SETTINGS_CONFLICT, string.Format( maxValueMessage, EnumUtils.GetGuiName( TriggerSource.ExternalTrig2 ) ) );
                }

                triggerSourceParameter.GetEnumMemberInfo( TriggerSource.ExternalTrig2 ).Enabled = false;
            }
        }

        /// <summary>
        /// Linear scan; an empty list means no source counts as unavailable.
        /// </summary>
        private bool IsUnavailableTriggerSource(TriggerSource value)
        {
            foreach ( TriggerSource item in _unavailableTriggerSources )
            {
                if ( value == item )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Changes Enabled only on the listed enum members; other members keep their flags.
        /// </summary>
        private void SetEnableUnavailableTriggerSources(IEnumParameter triggerSource, bool enable)
        {
            foreach ( TriggerSource item in _unavailableTriggerSources )
            {
                triggerSource.GetEnumMemberInfo( item ).Enabled = enable;
            }
        }
    }

    /// <summary>
    /// While the info bandwidth is above the wideband DIF limit, turns time-qualified criteria Off
    /// and disables the setting; otherwise re-enables it.
    /// </summary>
    internal class TqtSettingConflictDepInfo : DataObjDepInfo
    {
        public TqtSettingConflictDepInfo( IDataDictionary data )
            : base( data.SafeGet<IParameter>( "LevTqtCriteria" ), data, new string[] { "IQCommon_InfoBw" } )
        {
        }

        public override void Adjust()
        {
            // With no instigator, the value and the Enabled flag are left as they are.
            if ( _dependencyResolver.Instigator == null )
            {
                return;
            }

            double infoBw = _data.SafeGet<IFrequencyParameter>( "IQCommon_InfoBw" ).Value;
            double maxInfoBandwidthWBDIF = _data.SafeGet<IFrequencyParameter>( "MaxInfoBandwidthWBDIF" ).Value;

            if ( infoBw > maxInfoBandwidthWBDIF )
            {
                // The conflict error is posted only when a criterion other than Off is being
                // overridden.
                if ( ( TimeQualifiedCriteria )( _externalObj.Value ) != TimeQualifiedCriteria.Off )
                {
                    string maxValueMessage = ApplicationResourceHelper.GetMessage( BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ErrorInvalidEnumValue );
                    PulseMeasurement.MessageService.PostErrorMsg( ScpiStatusNumber.MS_SETTINGS_CONFLICT, string.Format( maxValueMessage, BriroDor.Application.ResourceCatalog.SoftpanelResources.TimeQualCriteria ) );
                }
                
                // The value is set to Off even when it is already Off, so the parameter always
                // ends Off and disabled here.
                _externalObj.Value = TimeQualifiedCriteria.Off;
                _externalObj.Enabled = false;
            }
            else
            {
                // Re-enabling leaves the value at Off; the earlier criterion is not restored.
                _externalObj.Enabled = true;
            }
        }
    }
}
