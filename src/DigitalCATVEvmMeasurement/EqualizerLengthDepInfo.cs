using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// Keeps the equalizer tap count odd.
    /// </summary>
    public class EqualizerLengthDepInfo : DataObjDepInfo
    {
        IIntParameter m_equalizerLength;

        public EqualizerLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("EqualizerLength"), data)
        {
            m_equalizerLength = data.SafeGet<IIntParameter>("EqualizerLength");
        }
		/// <summary>
		/// Adjust the length at the final stage.
		/// </summary>
		public override void FirstChange()
		{
			// Even length equalizer tap not selectable. Hence add one if equalizer tap
			// length is even. 
			if ((m_equalizerLength.Value % 2) == 0)
				m_equalizerLength.Value++;
		}
    }
}
