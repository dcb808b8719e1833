/*
 * Keeps the spur table off whenever the marker or decade table is on. It is passed to the base
 * constructor with the DecadeTableDepInfo and MarkerTableDepInfo types, which apply the same rule
 * to their tables.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class SpurTableDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _decadeTable;
        private IBooleanParameter _spurTable;
        private IBooleanParameter _markerTable;

        public SpurTableDepInfo(IBooleanParameter spurTable, IBooleanParameter decadeTable, IBooleanParameter markerTable)
            : base(spurTable, new Type[] { typeof(DecadeTableDepInfo), typeof(MarkerTableDepInfo) })
        {
            _decadeTable = decadeTable;
            _spurTable = spurTable;
            _markerTable = markerTable;
        }

        public override void Adjust()
        {
            //Avoid race to infinity
            DataObjDepInfo instigator = _dependencyResolver.Instigator as DataObjDepInfo;
            // Acts only when the instigator is a DataObjDepInfo. Otherwise the spur table is left
            // untouched.
            if (instigator != null)
            {
                // For example, if the decade table is on, the spur table becomes false. If neither
                // is on, its value is kept.
                if (_markerTable.Value || _decadeTable.Value)
                {
                    _spurTable.Value = false;
                }
            }
        }
    }
}
