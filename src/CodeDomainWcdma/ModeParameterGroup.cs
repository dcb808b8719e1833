/*
 * Holds three mode-level parameter objects, one enum, one boolean and one double, for the
 * code-domain measurement. They are created once in the constructor and exposed through read-only
 * properties. Each property returns the same instance every time, so every caller shares and
 * changes the same values.
 */
using BriroDor.Serialize;
using System.Windows.Forms;
using Keysight.SAPhysics.Interfaces30;
using BriroDor.Types;
using BriroDor.Physics;
using BriroDor.Graph.DrawEngine;
using BriroDor.Application;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.TestModel;
using Xsa.Measurement.Core;
using Keysight.SA.Dsp;
using Keysight.SA.Data;
using BriroDor.SystemInternal;
using Keysight.SA.Hooks;


namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Mode param group.
    /// </summary>

    #region Mode param group

    public class ModeParameterGroup
    {
        private IEnumParameter<RadioDevice> m_deviceSelection;
        private IBooleanParameter m_hsdpaEnable;
        private IDoubleParameter m_captureIntervalScpi;

        public ModeParameterGroup()
        {
            // The false flag and null display-name delegate differ from the
            // PostProcessParameterGroup enums, which pass true.
            m_deviceSelection = new EnumParameter<RadioDevice>(false, (EnumDisplayNameDelegate)null);
            m_hsdpaEnable = new BooleanParameter();
            m_captureIntervalScpi = new DoubleParameter();
        }
        /// <summary>
        /// Returned as the non-generic IEnumParameter, so callers lose the RadioDevice typing and
        /// must cast Value themselves.
        /// </summary>
        public IEnumParameter DeviceSelection { get { return m_deviceSelection; } }
        public IBooleanParameter HsdpaEnable { get { return m_hsdpaEnable; } }
        public IDoubleParameter CaptureIntervalScpi { get { return m_captureIntervalScpi; } }

    }

    #endregion
}
