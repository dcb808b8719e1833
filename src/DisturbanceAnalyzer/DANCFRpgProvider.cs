/*
 * Gives the next center-frequency value when the knob turns in the disturbance analyzer. The base
 * frequency provider computes the raw step, and LimitCenter then clamps it to the allowed center
 * range.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using A = BriroDor;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.SAPhysics;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
[SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification="Class is a Designer")]
[System.ComponentModel.DesignerCategory("")]
public class DANCFRpgProvider : DANFrequencyRpgProvider
{
    public DANCFRpgProvider(
        IDataDictionary state, 
        double divToStep, 
        IApplication app) 
        : base(state, app)
    {

    }

    public DANCFRpgProvider(
        IDataDictionary state, 
        IApplication app) 
        : base(state, app)
    {
    }

    /// <summary>
    /// Overridden because the "center frequency" setting is different from the
    /// measure receive path.
    /// </summary>
    public override double GetNextValue(double curVal, int rawTicks)
    {
        // Runs before the base step, so the step is computed only after the dictionary has been
        // refreshed.
        UpdateDictionary();
        double hardStep = base.GetNextValue(curVal, rawTicks);

        // Both branches return LimitCenter(hardStep): when the limit changes nothing, hardStep
        // already equals it. A NaN step also takes the limited branch, because NaN != NaN.
        double limited = LimitCenter(hardStep);
        if (limited != hardStep)
        {
            return limited;
        }
        else
        {
            return hardStep;
        }
    }
} // class DANCFRpgProvider
} // namespace BriroDor.Measurements.DisturbanceAnalyzer
