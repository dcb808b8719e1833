/*
 * Shared base for the trace list nodes; it only adds an integer ID, which the subclasses shown
 * here set to distinct values from -10 to -40.
 */
using BriroDor.Measurements.ComplexSpectrum;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class TraceBaseDepInfo : DataObjDepInfo
	{
		protected int _ID;
		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				_ID = value;
			}
		}

		public TraceBaseDepInfo(NativeSingleListParameter theTrace, BriroDor.InstInterfaces.IDataDictionary data)
			: base(theTrace, data)
		{
		}
	}
}
