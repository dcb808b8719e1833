using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
	/// <summary>
	/// The kind of measurement results the swept analyzer saves and exports (peak table, marker
	/// table, spectrogram...), read by its exporters, serializer and results file.
	/// </summary>
	[ DesignerCategory("") ] // => don't show this class on the main form designer surface.
	public class MeasResultTypeParamFactory : StateFactoryBase
	{
		private IEnumParameter m_measResultType;

		public MeasResultTypeParamFactory(IDataDictionary state) : base("MeasResultTypeGroup")
		{
			m_measResultType = new EnumParameter<GpsaMeasResultType>();
			m_measResultType.Key = "GpsaMeasResultType";
			m_measResultType.DefaultValue = GpsaMeasResultType.PeakTable;
			m_measResultType.Value = m_measResultType.DefaultValue;
		}
	}
}
