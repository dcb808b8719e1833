/*
 * Creates the strip chart's miscellaneous parameters with fixed defaults: the resolution bandwidth
 * filter shape (Gaussian), the auto-align type (Standard), a stop flag and a clear-traces flag.
 */
namespace BriroDor.Measurements.StripChart
{
	using System.ComponentModel;
	using System.Xml.Serialization;

	using Keysight.SA.Data;
	using BriroDor.Application;
	using BriroDor.InstInterfaces;
    using BriroDor.Types;

	[DesignerCategory("")]
	public class MiscStateFactory : StateFactoryBase
	{
		protected IEnumParameter m_filterType;
		protected IEnumParameter m_cisprPreset;
		protected IBooleanParameter m_stop;
		protected IBooleanParameter m_clearTraces;
        protected IEnumParameter m_autoAlignTypeSetting;

		public MiscStateFactory(IDataDictionary data, string measNode) : base("MiscStateFactory")
		{
			// Misc Stuff....
			m_filterType = new EnumParameter<FilterType>(true, null);
			m_filterType.Key = "Resolution Bandwidth Shape";
            m_filterType.Value = m_filterType.DefaultValue = FilterType.Gaussian;
			// The filter shape is registered with the SCPI extender for both set and query,
			// passing null as the command text.
			_scpiExtender.SetScpiCommand(m_filterType, null );
			_scpiExtender.SetScpiQuery(m_filterType, null);

            m_autoAlignTypeSetting = new EnumParameter<AutoAlignType>(true, null);
            m_autoAlignTypeSetting.Key = NameStrings.AutoAlignTypeSetting;
            m_autoAlignTypeSetting.Value = m_autoAlignTypeSetting.DefaultValue = AutoAlignType.Standard;

			// Stop flag starts false and, unlike the other parameters, is given no key.
			m_stop = new BooleanParameter();
			m_stop.Value = false;

			// Trace clearing starts enabled.
			m_clearTraces = new BooleanParameter();
			m_clearTraces.Value = true;
			m_clearTraces.Key = NameStrings.ClearTraces;

		}

	}
}
