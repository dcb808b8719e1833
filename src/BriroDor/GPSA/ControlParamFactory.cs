/*
 * Builds the six boolean flags behind a measurement's control UI and passes the factory name
 * "ControlUI" to the base class. Each flag is identified only by its Key string, so code that
 * finds these flags by name must use the same spelling.
 */
using System.ComponentModel;

using Keysight.SA.Data;
using MeasAppCommon = BriroDor.Application;


namespace BriroDor.GPSA
{
    /// <summary>
    /// Creates and registers parameter objects needed to show control UI elements of a measurement
    /// </summary>
    public class ControlParamFactory : MeasAppCommon.StateFactoryBase
    {
        IBooleanParameter m_restart;
        IBooleanParameter m_measurementStarted;
        IBooleanParameter m_sweptSaActive;
        IBooleanParameter m_escCalculatingOpenShort;
        IBooleanParameter m_escOpenCalcActive;
        IBooleanParameter m_escShortCalcActive;

        public ControlParamFactory()
            : base("ControlUI")
        {
            // Only Restart and SweptSAActive are marked SaveRecallType.None; MeasurementStarted
            // sets both Value and DefaultValue, while the three Esc flags set just DefaultValue.
            m_restart = new BooleanParameter { Key = "Restart", Value = false, SaveRecallType = (int)SaveRecallType.None };
            m_measurementStarted = new BooleanParameter { Key = "MeasurementStarted", Value = false, DefaultValue = false };
            m_sweptSaActive = new BooleanParameter { Key = "SweptSAActive", SaveRecallType = (int)SaveRecallType.None, Value = false };
            m_escCalculatingOpenShort = new BooleanParameter { Key = "EscCalculatingOpenShort", DefaultValue = false };
            m_escOpenCalcActive       = new BooleanParameter { Key = "EscOpenCalcActive",       DefaultValue = false };
            m_escShortCalcActive = new BooleanParameter { Key = "EscShortCalcActive", DefaultValue = false };
        }
    }
}
