/*
 * Forces the timing estimation enum to GLOBAL whenever the multi-channel estimator flag is on,
 * with MultiChannelEstimatorDepInfo as its only superior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class TimingEstimationDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors =
            {
                typeof(MultiChannelEstimatorDepInfo),
            };
        public TimingEstimationDepInfo(IDataDictionary data, string key, string keyMultiChanEstimator)
            : base((IParameter)(IEnumParameter)DDUtil.NullCheck(data, key), data, m_superiors)
        {
            m_multiChannelEstimator = (IBooleanParameter)DDUtil.NullCheck(data, keyMultiChanEstimator);
        }
		public override void Adjust()
		{
			// With the flag off the current choice is kept, so turning the estimator off does not
			// restore an earlier value.
			if (m_multiChannelEstimator.Value)
			{
				// force Global Timing for Joint
				_externalObj.Value = WcdmaEnums.TimingEstimationType.GLOBAL;
			}
		}
        IBooleanParameter m_multiChannelEstimator;
    }
}
