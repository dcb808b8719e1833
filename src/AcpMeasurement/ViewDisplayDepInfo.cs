/*
 * Dependency info for ViewSelect that adjusts after the MeasMethod dependency info. FirstChange
 * also runs Adjust, which this class leaves to the base.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement
{
    public class ViewDisplayDepInfo : DataObjDepInfo
    {
        private static System.Type[] sups = new System.Type[] { typeof(MeasMethodDepInfo) };

		public ViewDisplayDepInfo(IDataDictionary dd)
			: base((IParameter)dd["ViewSelect"], dd, sups)
		{ }

        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }
	}
}
