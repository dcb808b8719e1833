/*
 * Keeps the marker table off whenever the decade or spur table is on. It is passed to the base
 * constructor with the DecadeTableDepInfo and SpurTableDepInfo types, which apply the same rule to
 * their tables.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class MarkerTableDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _decadeTable;
        private IBooleanParameter _spurTable;
        private IBooleanParameter _markerTable;

        public MarkerTableDepInfo(IBooleanParameter markerTable, IBooleanParameter decadeTable, IBooleanParameter spurTable)
            : base(markerTable, new Type[] { typeof(DecadeTableDepInfo), typeof(SpurTableDepInfo) })
        {
            _markerTable = markerTable;
            _spurTable = spurTable;
            _decadeTable = decadeTable;
        }

        public override void Adjust()
        {
            //Avoid race to infinity
            DataObjDepInfo instigator = _dependencyResolver.Instigator as DataObjDepInfo;
            // Acts only when the instigator is a DataObjDepInfo. Otherwise the marker table is
            // left untouched.
            if (instigator != null)
            {
                // For example, if the spur table is on, the marker table becomes false. If neither
                // of the others is on, the marker table keeps its value.
                if (_decadeTable.Value || _spurTable.Value)
                {
                    _markerTable.Value = false;
                }
            }
        }
    }
}
