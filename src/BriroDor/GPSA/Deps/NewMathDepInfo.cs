/*
 * Registers the NewFFTRoutine, FftPeakFixes and LegacyAverageHold parameters as dependency
 * objects. Only NewMathDepInfo adds behavior.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
    public class NewMathDepInfo : DataObjDepInfo
    {
        public NewMathDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameter>("NewFFTRoutine"), s_sups)
        {
        }

        /// <summary>
        /// The body is empty and does not call base.Adjust, so the base class's Adjust never runs
        /// for this parameter.
        /// </summary>
        public override void Adjust()
        {
        }

        /// <summary>
        /// Superiors are given by name as strings, unlike the Type arrays other classes pass, and
        /// the list is empty here.
        /// </summary>
        static string[] s_sups = { };
    }

    public class FftPeakFixesDepInfo : DataObjDepInfo
    {
        public FftPeakFixesDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameter>("FftPeakFixes"), s_sups)
        {

        }

        static string[] s_sups = { };
    }

    /// <summary>
    /// Dependency info for the LegacyAverageHold parameter.
    /// </summary>
    class LegacyAverageHoldDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">The data dictionary of the measurement.</param>
        public LegacyAverageHoldDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info["LegacyAverageHold"], info)
        {
        }
    }
}
