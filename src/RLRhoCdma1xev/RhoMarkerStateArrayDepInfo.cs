/*
 * Wraps the marker state array as a dependency node with no superiors and no overrides, giving
 * RhoMarkerXArrayDepInfo a superior type to name, so marker X reacts to on/off changes.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.UI;
using BriroDor.InstInterfaces;
using BriroDor.Interfaces;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class RhoMarkerStateArrayDepInfo : ParameterArrayDepInfo
    {
        protected IBooleanParameterArray m_markerStateArray;

        public RhoMarkerStateArrayDepInfo(IBooleanParameterArray markerStateArray)
            : base((IParameterArray)markerStateArray, null,
                    new Type[] {})
        {
            m_markerStateArray = markerStateArray;
        }
    }
}
