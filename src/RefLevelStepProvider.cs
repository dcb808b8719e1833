using System;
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
    /// Stepper/Rpg support for Reference Level controls
    /// </summary>
    // ATLAS Documented Class
	[System.ComponentModel.DesignerCategory("")]
    public class RefLevelStepProvider : INumericStepProvider, INumericStepProvider<Double>
    {
		#region Class Fields
		protected IDataDictionary _data;           
        protected ApplicationBase _app;
		protected string _scalePerDivName;
        protected string _scaleTypeName;

		#endregion

		#region Class Constructor
        // ATLAS Documented Method.
		public RefLevelStepProvider(IDataDictionary state, IApplication app, string ScalePerDiv, string ScaleType)
		{
			_data = state;                     
            _app = (ApplicationBase)app;
            _scalePerDivName = ScalePerDiv;
            _scaleTypeName = ScaleType;
		}
		#endregion
        /// <summary>
        /// _data references dictionary of base application from measurement.
        /// Since swtiching measurements does not create a new dictionary, the 
        /// _data item will still have the legacy from the previous measurement.
        /// This gets the proper, current dictionary of the current measurement.
        /// </summary>
        protected void UpdateDictionary()
        {
            // Re-reads the current measurement's dictionary on every step, because the one given
            // at construction can belong to a previous measurement.
            _data = _app.DataDictionary[_app.CurrentMeasurement.Name] as IDataDictionary;            
        }

        /// <summary>
        /// Get the next value from a stepper using the current value and step count.
        /// </summary>
        /// <param name="curVal">Current value in measurement units.</param>
        /// <param name="stepCount">The number of steps (sign indicates direction). </param>
        /// <returns>The new value a stepper would display.</returns>
        // ATLAS Documented Method
		public virtual double GetNextValue(double curVal, int stepCount)
		{
			// A zero step count steps up.
			if (stepCount < 0)
			{
				return curVal - RefLevelStepSize();
			}
			else
			{
				return curVal + RefLevelStepSize();
			}
		}
		#region Private Member Functions

		private double RefLevelStepSize()
		{
            UpdateDictionary();

            // Sets the DataDictionary property SearchUpper to true or false.  Upstream is being
            // set to false
            _data.SearchUpper = false;

            // The direct cast throws if the key maps to anything other than a ScaleTypeEnumParam.
            // A missing name is treated as log scale.
            ScaleTypeEnumParam scaleType = _scaleTypeName == null ? null : (ScaleTypeEnumParam)_data[_scaleTypeName];

            double stepSize;
            // On a log scale, one step equals one division. For example, 10 dB/div moves the
            // reference level by 10 dB. On a linear scale, the step is a fixed 1.
            if (scaleType == null || scaleType.Value == ScaleType.Log)
            {
                // This read happens while SearchUpper is false, so the value comes from this
                // dictionary level and not an upstream one.
                stepSize = (double)(_data[_scalePerDivName] as IRelativeAmplitudeParameter).Value;
            }
            else
            {
                stepSize = 1;
            }

            // Set SearchUpper back to True.
            _data.SearchUpper = true;

            return stepSize;           
		}
		#endregion

    }
}
