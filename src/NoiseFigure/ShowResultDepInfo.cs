/*
 * Keeps a caller-named boolean show-result parameter in line with the data types of trace 1 and
 * trace 2, which are listed by name as its superiors. Each instance is bound to one
 * NFTraceDataType. When either trace uses that type, the parameter is forced to true and locked by
 * disabling it. Otherwise it is only re-enabled and keeps whatever value it had.
 */
using Agilent.Common.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	/// only enabled in Maunal->scpi control when any trace data is set to raw.
	/// </summary>
	public class ShowResultDepInfo : global::Common.DR.DataObjDepInfo
	{
		/// <summary>
		/// The superiors are given as parameter names rather than as dependency types.
		/// </summary>
		private static string[] superiorNames = new[]
                                              {
                                                  NameStrings.Trace1DataType,
                                                  NameStrings.Trace2DataType
                                              };
        private Keysight.SA.Data.IEnumParameter m_Trace1DataType;
		private Keysight.SA.Data.IEnumParameter m_Trace2DataType;
		private BriroDor.Types.NFTraceDataType m_ShowResultType;

		public ShowResultDepInfo(string name, IDataDictionary dict, BriroDor.Types.NFTraceDataType traceType)
            : base(dict.SafeGet<Keysight.SA.Data.IBooleanParameter>(name), dict, superiorNames, name)
		{
			m_Trace1DataType = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.Trace1DataType);
			m_Trace2DataType = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.Trace2DataType);
			m_ShowResultType = traceType;
		}

		public override void Adjust()
		{
			base.Adjust();
            // A match on either trace is enough, and both traces are compared against the same
            // type given to the constructor.
            if ((BriroDor.Types.NFTraceDataType)m_Trace1DataType.Value == m_ShowResultType
                || (BriroDor.Types.NFTraceDataType)m_Trace2DataType.Value == m_ShowResultType)
			{
				// The value is written while the parameter is enabled and only then disabled,
				// which leaves it true and locked until neither trace uses the type.
				_externalObj.Enabled = true;
				_externalObj.Value = true;
				_externalObj.Enabled = false;
			}
			else
			{
				_externalObj.Enabled = true;
			}
		}
	}
}
