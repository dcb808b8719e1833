using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	///	The NoiseFigureFrequencyResolver class resolves the start, stop, center and span
	/// values of each frequency context if applicable.
	/// The object handles the DoneResolving event of NoiseFigureMeasurement, and performs
	/// the resolution process if the flag NoiseFigureMeasurement.ResolveFrequency is set.
	/// </summary>
	public class NoiseFigureFrequencyResolver
	{
		private bool m_IsResolving;
		private global::Common.DR.DependencyResolver m_DepResolver;
		private IBooleanParameter m_ResolveFrequency;
        private IResolver m_SingleDUTFreqResolver;
		private IResolver m_MultiStageFreqResolver;
		private FrequencyListsResolver m_FreqListsResolver;
		private IResolver m_ActiveResolver;
		private IEnumParameter m_DUTType;

		public NoiseFigureFrequencyResolver(IDataDictionary info, global::Common.DR.DependencyResolver depResolver)
		{
			m_DepResolver = depResolver;
			m_DUTType = info.SafeGet<IEnumParameter>("DUT");
			m_ResolveFrequency = info.SafeGet<IBooleanParameter>(NameStrings.ResolveFrequency);
			m_FreqListsResolver = new FrequencyListsResolver(info);
			m_SingleDUTFreqResolver = new SingleStageFreqResolver(info, m_DepResolver, m_FreqListsResolver);
			m_MultiStageFreqResolver = new MultiStageFreqResolver(info, m_FreqListsResolver, m_DepResolver);
			m_ActiveResolver = m_SingleDUTFreqResolver;
		}

		/// <summary>
		///	This method is an Eventhandler which gets called after the resovling is complete.
		/// This method invokes the frequency resolution.
        /// </summary>
		public void OnDoneResolvingEvent(object sender, System.EventArgs e)
		{
			// Work is done only while the flag is set, and the flag is cleared afterwards, so each
			// request triggers one pass.
			if (m_ResolveFrequency.Value)
			{
				// Holds back dependency resolution so that the values changed by the frequency
				// pass are resolved together by the Resolve call below.
				m_DepResolver.DeferResolve();
				// Guards against running again if Resolve raises this event from inside the pass;
				// the flag is still cleared and resolution resumes in that case.
				if (!m_IsResolving)
				{
					m_IsResolving = true;
					Resolve();
				}
				m_ResolveFrequency.Value = false;
				m_DepResolver.Resolve();
				m_IsResolving = false;
			}
		}

		//Peforms frequency resolution.
		public void Resolve()
		{
			// The resolver is picked again on every pass because the DUT type may have changed
			// since the last one.
			DUTTypes dutType = (DUTTypes)m_DUTType.Value;
			if (dutType == DUTTypes.MultiStageDUT)
				m_ActiveResolver = m_MultiStageFreqResolver;
			else
				m_ActiveResolver = m_SingleDUTFreqResolver;
			m_ActiveResolver.Resolve();
		}
	}

}
