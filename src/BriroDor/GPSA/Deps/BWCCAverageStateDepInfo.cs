using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
	/// <summary>
	/// BWCC Trace Average
	/// When in BWCC mode, switching the 'Average' ON/Off softkey
	/// sets every updating trace to average or to write-through.
	/// </summary>
	public class BWCCAverageStateDepInfo : DataObjDepInfo
	{
		#region Private Members

		/// <summary>
		/// Average State   instance
		/// </summary>
		private readonly IBooleanParameter _averageState;
		/// <summary>
		/// Indexed in step with _traceUpdate; both arrays are walked with the size of this one, so
		/// they must hold the same number of traces.
		/// </summary>
		private readonly IEnumParameterArray _traceType;
		private readonly IBooleanParameterArray _traceUpdate;

		/// <summary>
		/// Contains the superior types TraceTypeDepInfo
		/// and TraceUpdateDepInfo
		/// </summary>
		static Type[] _sups = new Type[] { typeof(TraceTypeDepInfo), 
										   typeof(TraceUpdateDepInfo) };

		#endregion


		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="info">Data dictionary instance</param>
		public BWCCAverageStateDepInfo(IDataDictionary info)
			: base((IBooleanParameter)info["BWCCAverageState"], info, _sups)
		{
			_averageState = (IBooleanParameter)_externalObj;
			_traceType = (IEnumParameterArray)info["Trace Type"];
			_traceUpdate = (IBooleanParameterArray)info["Trace Update"];
		}



		/// <summary>
		/// First Change...
		/// Override First Change
		/// process the first change notification
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			// Only traces whose update flag is set are switched; traces not updating keep their
			// current type, so a frozen trace is never overwritten by toggling Average.
			if (_averageState.Value)
			{
				for (int i = 0; i < _traceType.Size; i++)
				{
					if (_traceUpdate[i].Value)
						_traceType[i].Value = TraceType.Average;
				}
			}
			else
			{
				for (int i = 0; i < _traceType.Size; i++)
				{
					if (_traceUpdate[i].Value)
						_traceType[i].Value = TraceType.BWCCWriteThrough;
				}
			}
		}//End of First Change


	}


}
