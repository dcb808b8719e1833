/*
 * Wraps a clipping-level amplitude parameter whose superior types are given by the caller. Adjust
 * lets the base class update the level first, then overwrites it with -999 whenever the
 * DirtyMarker boolean is set.
 */
using BriroDor.InstInterfaces;
using Common;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements
{
    public class ClippingLevelDepInfo : DataObjDepInfo
    {
        private IAmplitudeParameter m_ClippingLevel;
        private IBooleanParameter m_DirtyMarker;

        public ClippingLevelDepInfo(IDataDictionary data, IAmplitudeParameter clippingLevel, Type[] superiors)
            : base(clippingLevel, data, superiors)
        {
            m_ClippingLevel = clippingLevel;
            m_DirtyMarker = data.SafeGet("DirtyMarker") as IBooleanParameter;
        }

        public override void Adjust()
        {
            // Called first so the -999 written below is the last value set during this Adjust.
            base.Adjust();

            if (m_DirtyMarker.Value)
            {
                m_ClippingLevel.Value = -999;
            }
        }
    }
}
