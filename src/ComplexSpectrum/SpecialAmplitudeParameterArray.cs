using System;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Infrastructure;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	/// <summary>
	/// Holds exactly two parameters: a relative amplitude at index 0 and an absolute amplitude at
	/// index 1.
	/// </summary>
	[DesignerCategory("")]
	public class SpecialAmplitudeParameterArray : DoubleParameterArray
	{
		/// <summary>
		/// Alternates between creating a relative and an absolute amplitude parameter
		/// </summary>
		private int _createCount = 0;

		/// <summary>
		/// Returns an <see cref="IParameterArray"/> representing a new
		/// <see cref="SpecialAmplitudeParameterArray"/>.
		/// </summary>
		/// <returns>Returns an <see cref="IParameterArray"/>.</returns>
		protected override IParameterArray CreateSimilar()
		{
			// Subclasses are created by reflection, so each one needs a public parameterless
			// constructor.
			if (GetType() == typeof(SpecialAmplitudeParameterArray))
			{
				return new SpecialAmplitudeParameterArray();
			}

			return Activator.CreateInstance(GetType()) as IParameterArray;
		}

		/// <summary>
		/// Create and return a single <see cref="IParameter">parameter</see> object based on the concrete
		/// sub-class
		/// </summary>
		/// <returns></returns>
		protected override IParameter CreateParameter()
		{
			IQuantityParameter parameter;

			// Creation alternates, relative then absolute, so two calls fill index 0 and index 1
			// in that order. A third call would start again with a relative parameter.
			if (_createCount == 0)
			{
				parameter = new RelativeAmplitudeParameter();
				_createCount++;
			}
			else
			{
				parameter = new AmplitudeParameter();
				_createCount = 0;
			}

			// Initialize the new parameter
			parameter.MaxValue = MaximumValue;
			parameter.MinValue = MinimumValue;
			parameter.Key = Key;
			parameter.Enabled = Enabled;

			// Config
			parameter.DefaultValue = DefaultValue;
			// Value starts at the default so a new parameter never begins outside the array's
			// limits.
			parameter.Value = DefaultValue;

			return parameter;
		}

		/// <summary>
		/// Public implementation of array access
		/// </summary>
		new public IQuantityParameter this[int index]
		{
			get
			{
				// Only indices 0 and 1 are valid; any other index throws
				// ArgumentOutOfRangeException instead of reaching the base indexer.
				switch (index)
				{
					case 0:
						return (IRelativeAmplitudeParameter)base[index];
					case 1:
						return (IAmplitudeParameter)base[index];
					default:
						throw new ArgumentOutOfRangeException("index", index, "must be either 0 or 1");
				}

			}
		}
	}
}
