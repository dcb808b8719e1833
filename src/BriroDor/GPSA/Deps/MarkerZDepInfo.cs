/*
 * Resets the Z value of every marker whose mode is Off to that parameter's default once marker
 * modes have been resolved. Markers in other modes keep their Z value unchanged.
 */
using BriroDor.Types;
namespace BriroDor.GPSA.Deps
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;

    public class MarkerZDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray m_markerMode;
        private static Type[] m_sups = new Type[] { typeof(MarkerModeDepInfo) };
        private IDoubleParameterArray m_markerZ;

        /// <summary>
        /// The array comes from the dictionary's "MarkerZ" entry and must be a double parameter
        /// array for the cast to succeed.
        /// </summary>
        public MarkerZDepInfo(IDataDictionary info) : base((IParameterArray) info["MarkerZ"], info, m_sups)
        {
            this.m_markerZ = (IDoubleParameterArray) base._externalObj;
            this.m_markerMode = info.SafeGet<IEnumParameterArray>("MarkerMode");
        }

        public override void Adjust()
        {
            base.Adjust();
            for (int i = 0; i < this.m_markerZ.Size; i++)
            {
                if ((MarkerMode)this.m_markerMode[i].Value == MarkerMode.Off)
                {
                    this.m_markerZ[i].Value = this.m_markerZ[i].DefaultValue;
                }
            }
        }
    }
}
