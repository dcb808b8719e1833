/*
 * Copies the boolean value of the base class's external object into the HighPassFilterMode
 * parameter each time FirstChange runs, so that parameter follows it.
 */
using Acme.SA.Application;
using Keysight.SA.Data;
using Acme.SA.InstInterfaces;
using Acme.SA.Names;
using Acme.SA.Types;

using Common.DR;
using Common.Debug;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.FrequencyScan;


namespace Acme.SA.Measurements.FrequencyScan
{
	public class FinalHighPassFilterModeDepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_highPassFilterMode;

		public FinalHighPassFilterModeDepInfo(IDataDictionary info)
			: base(info[NameStrings.FinalHighPassFilterMode], info)
		{
			m_highPassFilterMode = info.SafeGet<IBooleanParameter>("HighPassFilterMode");
		}

		public override void FirstChange()
		{
			// The (bool) unboxing throws InvalidCastException if the value is not a boolean, and
			// the write happens on every call, even when the value is unchanged.
			m_highPassFilterMode.Value = (bool)_externalObj.Value;
		}
	}
}
