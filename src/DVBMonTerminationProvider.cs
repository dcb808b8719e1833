/*
 * Builds a termination provider over a data dictionary that keeps all base behaviour except that
 * it clears the y-axis unit field.
 */
using BriroDor.InstInterfaces;
using BriroDor.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Class for Custom Termination in DVBMON
	/// </summary>
	public class DVBMonTerminationProvider : SOAppsTerminationProvider
	{
		//****************************Constructor************************
		public DVBMonTerminationProvider(IDataDictionary data) : base (data)
		{
			m_yAxisUnit = null;
		}		
	}
}
