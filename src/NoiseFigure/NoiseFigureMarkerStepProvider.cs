using System;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using System.ComponentModel;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	/// Steps the selected marker along the display frequency list, 10 points per step.
	/// </summary>
	[DesignerCategory("")]
	class NoiseFigureMarkerStepProvider : INumericStepProvider, INumericStepProvider<double>
	{
		private IListParameter m_displayFrequencyList;
		private IIntParameter m_selectedMarker;
		private IEnumParameterArray m_markerTypeArray;
		private IIntParameterArray m_relativeToArray;
		private IDoubleParameterArray m_markerAbsXArray;
		private IDoubleParameterArray m_markerXIndex;
		private double[] m_StepRule;

		public NoiseFigureMarkerStepProvider(IDataDictionary dd)
		{
			m_displayFrequencyList = dd.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
			m_markerTypeArray = dd.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			m_selectedMarker = dd.SafeGet<IIntParameter>("SelectedMarker");
			m_relativeToArray = dd.SafeGet<IIntParameterArray>("ReferenceTo");
			m_markerAbsXArray = dd.SafeGet<IDoubleParameterArray>("MarkerAbsX");
			m_markerXIndex = dd.SafeGet<IDoubleParameterArray>("MarkerXPosition");
			// The step table is filled here and refreshed whenever the frequency list changes.
			m_displayFrequencyList.ValueChanged += new EventHandler(frequencyList_ValueChanged);
			frequencyList_ValueChanged(this, EventArgs.Empty);
		}

		private void frequencyList_ValueChanged(object sender, EventArgs e)
		{
			m_StepRule = (double[])m_displayFrequencyList.Value.ToArray();
		}

		public double GetNextValue(double currentValue, int stepCount)
		{
			//get the index of the currently selected marker value & its marker type
			int selectedMarkerVal = m_selectedMarker.Value;
			// Marker numbers are 1-based, so every array is indexed at the selected marker minus
			// one.
			int referenceTo = m_relativeToArray[selectedMarkerVal - 1].Value;
			MarkerType mType = (MarkerType)m_markerTypeArray[selectedMarkerVal - 1].Value;
			double n = m_markerXIndex[selectedMarkerVal - 1].Value;
			int index;

			//if step count is > 0, we want to move up a level instead of 1,
			//so index should be advanced by 10 levels
			if (stepCount > 0)
			{
				if (n < 0)
				{
					// A negative position holds the bitwise complement of the insertion point, so
					// a marker between points moves to the next point above. For example, -4 gives
					// 3.
					index = ~(int)n;
				}
				else
				{
					// An exact position, or one that falls between points, moves up 10 points from
					// its floor.
					index = (int)Math.Floor(n) + 10;
				}
			}
			//if step count is < 0, we want to move down a level instead of 1,
			//so index should be decreased by 10 levels
			else if (stepCount < 0)
			{
				if (n < 0)
				{
					// When moving down, the step goes to the point below the insertion point.
					index = ~(int)n - 1;
				}
				else
				{
					index = (int)Math.Ceiling(n) - 10;
				}
			}
			//if step count = 0, we dont want to move up or down at all,
			//so the current index (n value) is returned
			else
			{
				index = (int)n;
			}

			// Out-of-range indices clamp to the first or last frequency.
			if (index < 0)
			{
				index = 0;
			}
			if (index >= m_StepRule.Length)
			{
				index = m_StepRule.Length - 1;
			}

			//if marker type is relative, the x index should be relative to the referenceTo index
			if (mType == MarkerType.RELATIVE)
			{
				// Relative markers return the distance from their reference marker's absolute X.
				return m_StepRule[index] - m_markerAbsXArray[referenceTo - 1].Value;
			}
			else
			{
				return m_StepRule[index];
			}

		}
	}
}
