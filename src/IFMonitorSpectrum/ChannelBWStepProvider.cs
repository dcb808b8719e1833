using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.IFMonitorSpectrum
{

	/// <summary>
	/// Steps channel bandwidth through the platform RBW flattop table rather than by arithmetic.
	/// </summary>
	[DesignerCategory("")]
	public class ChannelBWStepProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider
	{
		Hashtable m_GPSADB;
		
		public ChannelBWStepProvider(IDataDictionary state)
		{
			// The table is read from this database on each step, so later changes to it are seen.
			m_GPSADB = state.SafeGet<Hashtable>("PlatformDatabase");
		}
		
		public double GetNextValue(double currentValue, int stepCount)
		{
			double[] rbwFlattopTable = (double[])m_GPSADB["RbwFlattopTable"];
			
			// Search for closest RBW
			int currentIndex = 0;
        	// Finds the first entry >= currentValue. A value above the last entry stops at the
        	// last entry of the array.
        	for (; currentIndex < rbwFlattopTable.Length - 1 && currentValue > rbwFlattopTable[currentIndex]; currentIndex++);
			
			// Adjust RBW by 7 steps in requested direction
			int nextIndex = currentIndex + (stepCount * 7);
			
			// Make sure array index is within array bounds
			nextIndex = Math.Max(nextIndex, 0);
			// Clamps to the table ends. For example, index 2 with stepCount -1 gives -5, which
			// clamps to 0.
			nextIndex = Math.Min(nextIndex, rbwFlattopTable.Length - 1);
			
			currentValue = rbwFlattopTable[nextIndex];
			
			return currentValue;
		}
	}
}
