/*
 * Mirrors the SEM RBW shape setting onto the channel RBW filter type enum that this node wraps.
 * Its only superior is FilterTypeDepInfo, which wraps the same SemRbwShape parameter, so each
 * shape change re-runs Adjust.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.Sem
{
    using FilterType = BriroDor.MAC.Sem.FilterType;
    public class ChanRbwFilterTypeDepInfo : DataObjDepInfo
    {
        private static string[] m_superiors = new string[] { typeof(FilterTypeDepInfo).Name };

        public ChanRbwFilterTypeDepInfo(IEnumParameter chanRbwFilterType, IDataDictionary dic, string name)
            : base(chanRbwFilterType, dic, m_superiors, name)
        {
        }

        public override void Adjust()
        {

            // The wrapped object must be an enum parameter; anything else fails at once with the
            // message below.
            IEnumParameter externalObj = _externalObj as IEnumParameter;
            if (externalObj == null)
                throw new NullReferenceException("ExternalObj, OffsetFilterType, is null");

            IEnumParameter semShape = _data.SafeGet<IEnumParameter>("SemRbwShape");
            // For the channel filter, AutoSense and Gaussian both map to Gaussian and Flattop maps
            // to Flattop; any other shape value throws InvalidOperationException.
            switch ((SemFilterType)semShape.Value)
            {
                case SemFilterType.AutoSense:
                    externalObj.Value = FilterType.Gaussian;
                    break;
                case SemFilterType.Gaussian:
                    externalObj.Value = FilterType.Gaussian;
                    break;
                case SemFilterType.Flattop:
                    externalObj.Value = FilterType.Flattop;
                    break;
                default:
                    throw new System.InvalidOperationException("Unknown FilterType");
            }
        }
    }
}
