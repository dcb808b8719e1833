using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using System.Collections;

namespace BriroDor.Measurements.StripChart {
	/// <summary>
	/// Steps a channel bandwidth through the platform's flat-top RBW table.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class ChannelBWStepProvider : INumericStepProvider, INumericSequenceProvider
	{
		Hashtable m_gpsadb;
		
		public ChannelBWStepProvider(IDataDictionary state)
		{					
			m_gpsadb = state.SafeGet<Hashtable>("PlatformDatabase");
		}
		
		public double GetNextValue(double currentValue, int stepCount)
		{
			double[] rbwTable = (double[])m_gpsadb["RbwFlattopTable"];
			int	bwc_index= 0;
			// Finds the first table entry at or above the current value, or the last entry if none is,
			// so a value between entries starts from the next larger one.
			while (bwc_index < rbwTable.Length - 1 && currentValue > rbwTable[bwc_index])
			{
				++bwc_index;
			}

			// Each step moves seven table entries. From index 10, stepCount 2 gives 24 and
			// stepCount -2 gives 0 after clamping.
			int index = bwc_index + (stepCount * 7);

			//check index value for out of bounds
			if (index < 0)
				index = 0;
			if (index > rbwTable.Length - 1)
				index = rbwTable.Length - 1;

			currentValue = rbwTable[index];

			return currentValue;
		}

	}
}
