/*
 * Base for dep infos that own one scalar data object and raise a marker-allowed flag when that
 * object first changes in a pass.
 */
using System;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Waveform
{
    public class MarkerScalarBaseDepInfo: DataObjDepInfo
    {
        bool m_MarkerAllowedFlag;

        /// <summary>
        /// Settable from outside, so other code can clear the flag set in FirstChange.
        /// </summary>
        public bool MarkerAllowedFlag
        {
            get { return m_MarkerAllowedFlag; }
            set { m_MarkerAllowedFlag = value; }
        }

        public MarkerScalarBaseDepInfo(IDataObject theObject, BriroDor.InstInterfaces.IDataDictionary data, Type[] superiorList)
            : base(theObject, data, superiorList)
        {
        }

        public override void FirstChange()
        {
            m_MarkerAllowedFlag = true;
        }

    }
}
