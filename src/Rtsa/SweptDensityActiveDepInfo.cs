/*
 * Marks the swept density as active whenever more than one FFT is used per span, recomputed after
 * span and FFT settings.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.Rtsa
{
	public class SweptDensityActiveDepInfo : DataObjDepInfo
	{
        private IIntParameter m_ffts;

        public SweptDensityActiveDepInfo(IDataDictionary dict)
			: base(dict.SafeGet<Keysight.SA.Data.IParameter>("SweptDensityActive"), s_sups)
        {
            m_ffts = dict.SafeGet<IIntParameter>("FftPerSpan");
        }

		public override void Adjust()
		{
            // Example: FftPerSpan 1 gives false, 4 gives true.
            bool b = m_ffts.Value > 1;

            // Writes only when the value differs, so an unchanged result sets nothing.
            if ((bool)_externalObj.Value != b) _externalObj.Value = b;
        } 

		static string[] s_sups = new string[]
		{
			typeof(SpanDepInfo).Name,
            typeof(FftPerSpanDepInfo).Name,
            typeof(FftWidthDepInfo).Name,
    	};
	}
}
