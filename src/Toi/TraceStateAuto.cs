/*
 * Defines the TOI trace type parameter. It allows only average RMS, the default, and max hold, and
 * can be set through both TOI and TOINtercept SCPI forms.
 */
using System.ComponentModel;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements.Toi
{
	[DesignerCategory("")]
	public class TraceStateAuto : StateFactoryBase
	{
		#region StateFactory members

		protected IEnumParameter _TraceType;

		public TraceStateAuto(IDataDictionary state) : base("TraceStateAuto")
		{        
			//  Trace Type
			_TraceType = new EnumParameter<TraceType>(false);
			_TraceType.Members.AddMember(BriroDor.Types.TraceType.AverageRms, true);
			_TraceType.Members.AddMember(BriroDor.Types.TraceType.MaxHold, true);
			// AutoTune looks up this key, sets max hold while searching and presets it afterwards.
			_TraceType.Key = "Trace Type";
			_TraceType.DefaultValue = BriroDor.Types.TraceType.AverageRms;
			_TraceType.Value = _TraceType.DefaultValue;
			
			// Trace
			SetScpiCommand(_TraceType, "TRACe<>:TOI:TYPE");
			SetScpiCommand(_TraceType, "TRACe<>:TOINtercept:TYPE");
		}
		#endregion
	}
}
