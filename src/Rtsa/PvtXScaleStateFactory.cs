/*
 * Defines the PVT time (X) axis settings, all saved and recalled as state variables: a reference
 * value, a scale per division, a reference position and an auto-scale flag. It also holds two step
 * providers that work out the next value from a scale. SetupScpiCommand attaches each setting to a
 * command path under a node the caller supplies, and the constructor binds nothing to SCPI.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.AppCommon;
using BriroDor.Data;

namespace BriroDor.Measurements.Rtsa
{
    [DesignerCategory("")]
    /// <summary>
    /// Class responsible for the x scale setting for the RTSA
    /// </summary>
    public class PvtXScaleStateFactory : StateFactoryBase
    {
        private ITimeParameter m_XRefLevel;
        private ITimeParameter m_XScalePerDiv;
        private IEnumParameter m_XRefPosition;
        private IBooleanParameter m_XScaleAuto;

        /// <summary>
        /// These knob-tick rates are shared by all instances and read only while the constructor
        /// runs, so changing them affects only parameters built afterwards.
        /// </summary>
        private static int m_refLevelRpgRate = 24;
        private static int m_scalePdivRpgRate = 24;

        /// <summary>
        /// Constructor for the PvtXScaleStateFactory
        /// </summary>
        /// <param name="data">The Measurements data dictionary</param>
        public PvtXScaleStateFactory(IDataDictionary data) : base("PvtXScaleStateFactory")
        {
            // The reference value ranges over -1..40 s with a default of 0, and both its step
            // provider and its knob provider are built with 0.0002.
            m_XRefLevel = new TimeParameter
            {
                Key = "PvtXRefValue",
                FormatString = "{0:A4}s",
                FormattedValue = "-10.000 s",
                StepProvider = new LinearSequenceProvider(0.0002),
                RpgProvider = new LinearSequenceProvider(0.0002),
                DefaultValue = 0.0,
                Value = 0.0,
                RpgTicksPerRevolution = m_refLevelRpgRate,
                SaveRecallType = SaveRecallTypes.StateVariable,
                MaxValue = 40,
                MinValue = -1,
                DisplayName = "X Ref"
            };

            // The upper bound comes from the reference range, 40 / 10 = 4 s per division; the
            // lower bound is 1 ns and the default is 3 ms.
            m_XScalePerDiv = new TimeParameter
            {
                Key = "PvtXScalePerDiv",
                FormatString = "{0:A4}s",
                FormattedValue = "1.0 s",
                MaxValue = m_XRefLevel.MaxValue / 10.0,
                MinValue = 1e-9,
                StepProvider = new ThreePPDStepProvider(),
                RpgProvider = new ScaleDivRpgProvider(),
                RpgTicksPerRevolution = m_scalePdivRpgRate,
                DefaultValue = .003,
                Value = .003,
                SaveRecallType = SaveRecallTypes.StateVariable,
                DisplayName = "X Scale/Div"
            };

            m_XRefPosition = new EnumParameter<XRefPositionIQ>(true)
            {
                DefaultValue = XRefPositionIQ.LEFT,
                Value = XRefPositionIQ.LEFT,
                Key = "PvtXRefPosition",
                SaveRecallType = SaveRecallTypes.StateVariable
            };

            m_XScaleAuto = new BooleanParameter { Key = "PvtXAutoScale", DefaultValue = true };
            m_XScaleAuto.Value = m_XScaleAuto.DefaultValue;
            m_XScaleAuto.SaveRecallType = SaveRecallTypes.StateVariable;
        }

        /// <summary>
        /// For example, a parentNode of :DISPlay:WINDow2 gives
        /// :DISPlay:WINDow2:TRACe:X[:SCALe]:RLEVel for the reference value; the auto flag maps to
        /// the COUPle node.
        /// </summary>
        protected void SetupScpiCommand(string parentNode)
        {
            SetScpiCommand(m_XRefLevel, string.Format("{0}:TRACe:X[:SCALe]:RLEVel", parentNode), true, true);
            SetScpiCommand(m_XScalePerDiv, string.Format("{0}:TRACe:X[:SCALe]:PDIVision", parentNode), true, true);
            SetScpiCommand(m_XRefPosition, string.Format("{0}:TRACe:X[:SCALe]:RPOSition", parentNode), true, true);
            SetScpiCommand(m_XScaleAuto, string.Format("{0}:TRACe:X[:SCALe]:COUPle", parentNode), true, true);
        }

        [DesignerCategory("")]
        public class RefLevelStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private IDoubleParameter m_ScaleDiv;

            public RefLevelStepProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            /// Moves the value by exactly one scale division, whatever the size of stepCount: with
            /// curVal 0.010 and a scale of 0.003, stepCount -3 gives 0.007, and stepCount 0 or 5
            /// gives 0.013.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                var sf = m_ScaleDiv.Value;

                double val = 0.0;
                if (stepCount < 0)
                {
                    val = curVal - sf;
                }
                else
                {
                    val = curVal + sf;
                }
                return val;
            }
        }

        [DesignerCategory("")]
        public class ScaleDivRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            public ScaleDivRpgProvider()
            {
            }

            /// <summary>
            /// Each tick changes the value by a tenth of its current size, worked out from curVal
            /// alone: 0.003 with 2 ticks gives 0.003 + 2 × 0.0003 = 0.0036, and with -1 tick gives
            /// 0.0027; a value of zero stays zero.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {
                var incr = curVal / 10;

                var newVal = numTicks * incr;

                return (curVal + newVal);
            }
        }
    }
}
