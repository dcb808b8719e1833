/*
 * Steps a frequency by knob ticks, each tick moving it by one twentieth of the
 * resolution-bandwidth parameter read from the shared data dictionary; the dictionary and
 * application also go to the base limit provider.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using System.ComponentModel;
using BriroDor.Common;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Provide the center step size
    /// </summary>
    [DesignerCategoryAttribute("")]

    public class DANFrequencyRpgProvider : CFLimitProvider, INumericStepProvider, INumericStepProvider<double>
    {
        private IDataDictionary m_data;
        private IFrequencyParameter m_rbwx;

        public DANFrequencyRpgProvider(IDataDictionary data, IApplication app)
            : base(data, app)
        {
            this.m_data = data;
        }

        public virtual double GetNextValue(double curVal, int rawTicks)
        {
            // The parameter is looked up again on every call, so a bandwidth change applies from
            // the next tick; a missing or non-frequency entry leaves the field null.
            this.m_rbwx = this.m_data["Gaussian3dBRbw"] as IFrequencyParameter;
            // With a 9 kHz bandwidth each tick is 450 Hz, so -2 ticks from 150 kHz give 149.1 kHz.
            return curVal + rawTicks * (m_rbwx.Value / 20.0);
        }
    }
}
