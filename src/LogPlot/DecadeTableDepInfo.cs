/*
 * Keeps the decade table off whenever the marker or spur table is on. It is passed to the base
 * constructor together with the MarkerTableDepInfo and SpurTableDepInfo types, which apply the
 * same rule to their own tables.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class DecadeTableDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _decadeTable;
        private IBooleanParameter _spurTable;
        private IBooleanParameter _markerTable;

        public DecadeTableDepInfo(IBooleanParameter decadeTable, IBooleanParameter spurTable, IBooleanParameter markerTable)
            : base(decadeTable, new Type[] { typeof(MarkerTableDepInfo), typeof(SpurTableDepInfo) })
        {
            _decadeTable = decadeTable;
            _spurTable = spurTable;
            _markerTable = markerTable;
        }

        public override void Adjust()
        {
            //Avoid race to infinity
            DataObjDepInfo instigator = _dependencyResolver.Instigator as DataObjDepInfo;
            // Acts only when the instigator is a DataObjDepInfo. With no such instigator, the
            // table is left as it is.
            if (instigator != null)
            {
                // For example, if the marker table is on and the decade table is on, the decade
                // table becomes false. If all three are off, nothing changes, and this code never
                // turns a table on.
                if (_markerTable.Value || _spurTable.Value)
                {
                    _decadeTable.Value = false;
                }
            }
        }
    }
}
