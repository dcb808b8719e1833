/*
 * Maps the mirror frequency boolean onto the spectrum type enum. When the boolean changes, true
 * selects the inverted spectrum and false the normal one. Only this direction is handled; nothing
 * in this class sets the boolean from the enum.
 */
using Keysight.SA.Data;

using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Sets the spectrum type to inverted or normal following the mirror frequency state.
	/// </summary>
	public class MirrFreqStateDepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_mirrorFreqState;
		private IEnumParameter m_mirrorFreq;

		public MirrFreqStateDepInfo(IDataDictionary dd)
			: base(dd.SafeGet<IParameter>(NameStrings.MirrorFreqState),dd)
		{
			m_mirrorFreqState = _data.SafeGet<IBooleanParameter>(NameStrings.MirrorFreqState);
			m_mirrorFreq = _data.SafeGet<IEnumParameter>(NameStrings.MirrorFreq);
		}

		public override void FirstChange()
		{
			if(m_mirrorFreqState.Value)
			{
				m_mirrorFreq.Value = SpectrumType.INVERT;
			}
			else
			{
				m_mirrorFreq.Value = SpectrumType.NORMAL;
			}

		}
	}
}
