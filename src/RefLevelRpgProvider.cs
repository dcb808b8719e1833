using System.Linq;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Rpg support for Reference Level controls
    /// </summary>
    // ATLAS Documented Class
	[System.ComponentModel.DesignerCategory("")]
    public class RefLevelRpgProvider : RefLevelStepProvider
    {
		#region Class Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="state">Measurement data dictionary</param>
        /// <param name="app">Owning application</param>
        /// <param name="ScalePerDiv">Key of the scale-per-division parameter</param>
        /// <param name="ScaleType">Key of the scale type parameter</param>
        public RefLevelRpgProvider(IDataDictionary state, IApplication app, string ScalePerDiv, string ScaleType)
			: base(state, app, ScalePerDiv, ScaleType)
		{                        
		}
		#endregion

        /// <summary>
        /// Get the next value from a RPG using the current value and rotary step count.
        /// </summary>
        /// <param name="curVal">Current value in measurement units.</param>
        /// <param name="numTicks">The number of rotary steps</param>
        // ATLAS Documented Method
		public override double GetNextValue(double curVal, int numTicks)
		{
            // This override never calls RefLevelStepSize, so SearchUpper is not turned off here,
            // and the lookups may resolve upstream.
            UpdateDictionary();
            
            double stepSize;

            ScaleTypeEnumParam scaleType = _scaleTypeName == null ? null : (ScaleTypeEnumParam)_data[_scaleTypeName];

            if (scaleType == null || scaleType.Value == BriroDor.Types.ScaleType.Log)
            {
                // One knob tick is a tenth of a division. For example, 10 dB/div gives 1 dB per
                // tick, and 24 ticks, one full turn, gives 24 dB.
                stepSize = (double)_data.SafeGet<IDataObject>(_scalePerDivName).Value / 10;
            }
            else
            {
                stepSize = 0.1;
            }

            // Keeps the minimum at 0.1 dB per tick. For example, 0.5 dB/div would otherwise give
            // 0.05.
            if(stepSize < 0.1)
            {
                stepSize = 0.1;
            }

            // The result is not clamped here. Limits are left to the parameter's MinValue and
            // MaxValue.
            return curVal + numTicks * stepSize;
		}
    }
}
