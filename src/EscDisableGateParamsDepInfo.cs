/*
 * Locks the gate parameters while source tracking is enabled and unlocks them when it is not. The
 * constructor looks up the tracking flag and thirteen gate parameters in the data dictionary. Any
 * gate parameter may be absent, so Adjust tests each one for null before touching it. With
 * tracking on, every gate parameter that is present is disabled with the same tracking message,
 * gating is switched off and gate view goes back to its default. With tracking off, each present
 * parameter is only re-enabled.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class EscDisableGateParamsDepInfo : DependencyInfo
    {
        //members
        private static Type[] m_sups = new Type[]
        {
            typeof(EscTrackingEnabledDepInfo),
        };

        /// <summary>
        /// Adjust reads this flag without a null test, so the dictionary must supply it; the other
        /// fields below are all null-checked before use.
        /// </summary>
        private IBooleanParameter m_escTrackingEnabled;
        /// <summary>
        /// This is the only field fetched through the indexer with a direct cast. An object of
        /// another type makes the cast throw, while a null result passes through and is skipped by
        /// the null tests in Adjust.
        /// </summary>
        private IEnumParameter m_gateDelayCompensation;
        private IEnumParameter m_gateControl;
        private ITimeParameter m_gateDelay;
        private ITimeParameter m_gateHoldoff;
        private IBooleanParameter m_gateHoldoffAuto;
        private ITimeParameter m_gateLength;
        private IEnumParameter m_gateMethod;
        private ITimeParameter m_gateMinFast;
        private IEnumParameter m_gatePolarity;
        private IEnumParameter m_gateSource;
        private IBooleanParameter m_gateState;
        private ITimeParameter m_gateViewSweepTime;
        private IBooleanParameter m_gateView;

        //constructor
        public EscDisableGateParamsDepInfo(IDataDictionary info) : base(m_sups)
        {          
            m_escTrackingEnabled = info.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            m_gateDelayCompensation = (IEnumParameter)info["GateDelayCompensation"];
            m_gateControl = info.SafeGet<IEnumParameter>("GateControl");
            m_gateDelay = info.SafeGet<ITimeParameter>("GateDelay");
            m_gateHoldoff = info.SafeGet<ITimeParameter>("GateHoldoff");
            m_gateHoldoffAuto = info.SafeGet<IBooleanParameter>("GateHoldoffAuto");
            m_gateLength = info.SafeGet<ITimeParameter>("GateLength");
            m_gateMethod = info.SafeGet<IEnumParameter>("GateMethod");
            m_gateMinFast = info.SafeGet<ITimeParameter>("GateMinFast");
            m_gatePolarity = info.SafeGet<IEnumParameter>("GatePolarity");
            m_gateSource = info.SafeGet<IEnumParameter>("GateSource");
            m_gateState = info.SafeGet<IBooleanParameter>("GateState");
            m_gateViewSweepTime = info.SafeGet<ITimeParameter>("GateViewSweepTime");
            m_gateView = info.SafeGet<IBooleanParameter>("GateView");
        }

        //methods
        public override void Adjust()
        {
            // The base class runs its own adjustment first, before any gate parameter is locked or
            // unlocked here.
            base.Adjust();
            // This flag is the only input that decides the branch, and it matches the single
            // superior listed in m_sups.
            if (m_escTrackingEnabled.Value)
            {
                if (m_gateControl != null)
                {
                    m_gateControl.Enabled = false;
                    // The same tracking message is attached to every disabled gate parameter, so
                    // the user sees one reason whichever gate control they try to change.
                    m_gateControl.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gateDelay != null)
                {
                    m_gateDelay.Enabled = false;
                    m_gateDelay.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gateHoldoff != null)
                {
                    m_gateHoldoff.Enabled = false;
                    m_gateHoldoff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gateHoldoffAuto != null)
                {
                    m_gateHoldoffAuto.Enabled = false;
                    m_gateHoldoffAuto.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gateLength != null)
                {
                    m_gateLength.Enabled = false;
                    m_gateLength.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gateMethod != null)
                {
                    m_gateMethod.Enabled = false;
                    m_gateMethod.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gateMinFast != null)
                {
                    m_gateMinFast.Enabled = false;
                    m_gateMinFast.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gatePolarity != null)
                {
                    m_gatePolarity.Enabled = false;
                    m_gatePolarity.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gateSource != null)
                {
                    m_gateSource.Enabled = false;
                    m_gateSource.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                // Gate state is switched off as well as locked, so gating cannot stay active while
                // tracking. The value is written before the parameter is disabled.
                if (m_gateState != null)
                {
                    m_gateState.Value = false;
                    m_gateState.Enabled = false;
                    m_gateState.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gateViewSweepTime != null)
                {
                    m_gateViewSweepTime.Enabled = false;
                    m_gateViewSweepTime.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                if (m_gateView != null)
                {
                    // Gate view is reset to its default value rather than to a fixed false, so
                    // whatever the default is becomes the locked value during tracking.
                    m_gateView.Value = m_gateView.DefaultValue;
                    m_gateView.Enabled = false;
                    m_gateView.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }

                // Gate delay compensation is handled last, but it gets the same lock as the other
                // gate parameters.
                if (m_gateDelayCompensation != null)
                {
                    m_gateDelayCompensation.Enabled = false;
                    m_gateDelayCompensation.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamDisabledWhenTracking);
                }
            }
            else
            {
                // Re-enable the controls
                if (m_gateControl != null)
                {
                    // Re-enabling only clears the lock. Gate state stays false and gate view stays
                    // at its default after tracking ends, and the tracking message assigned
                    // earlier is not cleared here.
                    m_gateControl.Enabled = true;
                }
                if (m_gateDelay != null)
                {
                    m_gateDelay.Enabled = true;
                }
                if (m_gateHoldoff != null)
                {
                    m_gateHoldoff.Enabled = true;
                }
                if (m_gateHoldoffAuto != null)
                {
                    m_gateHoldoffAuto.Enabled = true;
                }
                if (m_gateLength != null)
                {
                    m_gateLength.Enabled = true;
                }
                if (m_gateMethod != null)
                {
                    m_gateMethod.Enabled = true;
                }
                if (m_gateMinFast != null)
                {
                    m_gateMinFast.Enabled = true;
                }
                if (m_gatePolarity != null)
                {
                    m_gatePolarity.Enabled = true;
                }
                if (m_gateSource != null)
                {
                    m_gateSource.Enabled = true;
                }
                if (m_gateState != null)
                {
                    m_gateState.Enabled = true;
                }
                if (m_gateViewSweepTime != null)
                {
                    m_gateViewSweepTime.Enabled = true;
                }
                if (m_gateView != null)
                {
                    m_gateView.Enabled = true;
                }
                if (m_gateDelayCompensation != null)
                {
                    m_gateDelayCompensation.Enabled = true;
                }                    
            }
        }
    }
}
