using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.GpsaTypes;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Couples the wideband RBW option to zero span and span. Wideband is only allowed in zero
    /// span.
    /// </summary>
    public class WideBandwidthDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _wideBandwidth;
        private IBooleanParameter _zeroSpanState;
        private IBooleanParameter _emcStdMonitor;
        private IEnumParameter _emcStandard;

        private static System.Type[] _sups = new System.Type[]
        {
            typeof(ZeroSpanDepInfo),
            typeof(SpanDepInfo)
        };
        public WideBandwidthDepInfo(IDataDictionary info) :
            base(info["WideBandwidth"], info, _sups)
        {
            _wideBandwidth = (IBooleanParameter)this._externalObj;
            _zeroSpanState = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _emcStdMonitor = _data.SafeGet<IBooleanParameter>(BriroDor.Names.EmcStandardMonitor);
            _emcStandard = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
        }

        /// <summary>
        /// Turning wideband on while an EMC standard is set raises the EMC monitor flag. The shape
        /// and filter rules read that flag.
        /// </summary>
        public override void FirstChange()
        {
            bool changing = _wideBandwidth.Value;
            if (changing == true) //wideband rbw is on
            {
                if ((_emcStandard.Value.Equals(EmcStandard.None)) == false) //EMC standard is on
                {
                    _emcStdMonitor.Value = true;
                }
            }
        }

        public override void Adjust()
        {
            // A null instigator also runs this rule, so the initial state obeys it too.
            if (((base.Instigator is ZeroSpanDepInfo) == true) || ((base.Instigator is SpanDepInfo) == true) || (base.Instigator == null))
            {
                if (_zeroSpanState.Value == false)
                    _wideBandwidth.Value = false;

                // Turning zero span off clears wideband first and then disables it. Its value is
                // false whenever it is disabled.
                _wideBandwidth.Enabled = _zeroSpanState.Value;
            }
        }

        /// <summary>
        /// Does some of the logic that put in WidebandwidthDepinfo for RBWMode and RBWShape
        /// </summary>
        public static bool HasWideBandwidthChanged(DependencyInfo depinfo, IDataDictionary state)
        {
            // Models without a WideBandwidth parameter never report a change.
            bool isDefined = (null != state.SafeGetIfExists<IBooleanParameter>("WideBandwidth"));

            if (!isDefined)
                return false;

            bool firedWidebandwidthDepinfo = depinfo is WideBandwidthDepInfo;

            // True when the span was previously zero, zero span or span fired, and wideband was on
            // before. This is leaving zero span with wideband active.
            bool wasZeroSpanChanged = (state.SafeGet<IFrequencyParameter>("Span").PreviousValue == 0) && ((depinfo is ZeroSpanDepInfo) || (depinfo is SpanDepInfo)) && state.SafeGetIfExists<IBooleanParameter>("WideBandwidth").PreviousValue;

            // True when an EMC standard was set before, the EMC standard rule fired, and wideband
            // is on now.
            bool wasEMCStdChanged = !state.SafeGet<IEnumParameter<EmcStandard>>(BriroDor.Names.EmcStandard).PreviousValue.Equals(EmcStandard.None) //It was previously on
                && (depinfo is EmcStandardDepInfo) // WB was on and the Emc Standard was changed so it needs to be turned off
                && state.SafeGetIfExists<IBooleanParameter>("WideBandwidth").Value; //We want to turnoff WB only if bWideband reso => bEmcOn


            return firedWidebandwidthDepinfo || wasZeroSpanChanged || wasEMCStdChanged; //Any of this condition is causing a change in the Wb reso
        }
    }
}
