/*
 * Exposes the "Input Coupling" enum parameter as a dependency node with no added behavior; it is
 * one of the superiors listed by PvTRestartDepInfo.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	/// <summary>
	/// Input Coupling dependency info
	/// </summary>
	public class InputCouplingDepInfo : DataObjDepInfo
	{
		#region Constructors

		public InputCouplingDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("Input Coupling"), data)
		{}
		#endregion
	}
}
