using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using Agilent.Physics;

namespace BriroDor.Measurements
{
    public class GateControlDepInfo : DataObjDepInfo
    {
        private static string[] m_sups = new string[] {"GateMethodDepInfo",
                                                        "GateSourceDepInfo"};
        private IEnumParameter m_gateControl;
        private IEnumParameter m_gateMethod;
        private IEnumParameter m_gateSource;
        
        public GateControlDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("GateControl"), m_sups)
        {
            // Get the parameters we're interested in
            m_gateMethod = dict.SafeGet<IEnumParameter>("GateMethod");
            m_gateSource = dict.SafeGet<IEnumParameter>("GateSource");

            // Cast as an enum parameter, since everything is an Enum
            m_gateControl = (IEnumParameter)_externalObj;
        }

        /// <summary>
        /// Gate control is forced to edge trigger and locked whenever Fast gating is selected, or
        /// when the gate source is Immediate, PeriodicTimer or RfBurst.
        /// </summary>
        public override void Adjust()
        {
            GateMethod gateMeth = (GateMethod)m_gateMethod.Value;

            if (gateMeth == GateMethod.Fast)
            {
                // Fast Gate requires edge triggering

                // If this control was Enabled & not set to edge trigger
                if (m_gateControl.Enabled)
                {
                    if ((GateControl)m_gateControl.Value != GateControl.EdgeTrigger)
                    {
                        // Enable, then force to edge trigger
                        m_gateControl.Enabled = true;
                        m_gateControl.Value = GateControl.EdgeTrigger;
                    }
                    m_gateControl.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(
                        ResourceCatalog.files.Common.CommonResources.GateControlDisabledFastGate);
                    m_gateControl.Enabled = false;
                }
            }
            else
            {
                // Non-fast gate cases
                TriggerSource gateSrc = (TriggerSource)m_gateSource.Value;
                if (gateSrc == TriggerSource.Immediate ||
                     gateSrc == TriggerSource.PeriodicTimer ||
                     gateSrc == TriggerSource.RfBurst)
                {
                    // Gate Control has no use for these gate sources.
                    // If it's not set to Edge, force it to Edge
                    if ((GateControl)m_gateControl.Value != GateControl.EdgeTrigger)
                    {
                        // Enable, then force to edge trigger
                        m_gateControl.Enabled = true;
                        m_gateControl.Value = GateControl.EdgeTrigger;
                    }
                    m_gateControl.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(
                        ResourceCatalog.files.Common.CommonResources.GateControlDisabledOta);
                    m_gateControl.Enabled = false;
                }
                else if (!m_gateControl.Enabled)
                {
                    // Restore for any other source case, if it is disabled
                    m_gateControl.Enabled = true;
                }
            }
        }
    }
}
