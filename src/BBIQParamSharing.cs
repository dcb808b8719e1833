using BriroDor.Data;
using Keysight.SA.Data;
using System;
using System.Collections;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Stateless holder for one static registration method, so it is never instantiated to be used.
    /// </summary>
    public class BBIQParamSharing
    {
        #region Public methods
        /// <summary>
        /// Hashtable.Add throws ArgumentException on a key already present, so this must run once
        /// per table and must not follow code that added any of these keys. A failure partway
        /// leaves the entries added before it in the table.
        /// </summary>
        public static void AddSharingInfo(Hashtable sharingTable)
        {
            // Range
            sharingTable.Add("BBIQ Range Auto",             new SharingInfo(ScpiStrings.SensVoltIqRangAuto, null, true, true, null));
            sharingTable.Add("BBIQ Range QSameAsI",         new SharingInfo(ScpiStrings.SensVoltIqMirr, null, true, true, null));
            sharingTable.Add("BBIQ I Range",                new SharingInfo(ScpiStrings.SensVoltIqIRangLev, null, true, true, null));
            sharingTable.Add("BBIQ Q Range",                new SharingInfo(ScpiStrings.SensVoltIqQRangLev, null, true, true, null));
            // Trigger
            sharingTable.Add("BBIQ Mag Trigger Level",      new SharingInfo(ScpiStrings.TrigSeqIqmLev, null, true, true, null));
            // Each trigger group has four entries in a fixed order: level, slope, delay and delay
            // state. The aux magnitude group adds two more.
            sharingTable.Add("BBIQ Mag Trigger Slope",      new SharingInfo(ScpiStrings.TrigSeqIqmSlop, null, true, true, null));
            sharingTable.Add("BBIQ Mag Trigger Delay",      new SharingInfo(ScpiStrings.TrigSeqIqmDel, null, true, true, null));
            sharingTable.Add("BBIQ Mag Trigger Delay State",new SharingInfo(ScpiStrings.TrigSeqIqmDelStat, null, true, true, null));

            sharingTable.Add("BBIQ I Trigger Level",        new SharingInfo(ScpiStrings.TrigSeqIdemLev, null, true, true, null));
            sharingTable.Add("BBIQ I Trigger Slope",        new SharingInfo(ScpiStrings.TrigSeqIdemSlop, null, true, true, null));
            sharingTable.Add("BBIQ I Trigger Delay",        new SharingInfo(ScpiStrings.TrigSeqIdemDel, null, true, true, null));
            sharingTable.Add("BBIQ I Trigger Delay State",  new SharingInfo(ScpiStrings.TrigSeqIdemDelStat, null, true, true, null));

            // Q channel trigger group, using the TrigSeqQdem commands.
            sharingTable.Add("BBIQ Q Trigger Level",        new SharingInfo(ScpiStrings.TrigSeqQdemLev, null, true, true, null));
            sharingTable.Add("BBIQ Q Trigger Slope",        new SharingInfo(ScpiStrings.TrigSeqQdemSlop, null, true, true, null));
            sharingTable.Add("BBIQ Q Trigger Delay",        new SharingInfo(ScpiStrings.TrigSeqQdemDel, null, true, true, null));
            sharingTable.Add("BBIQ Q Trigger Delay State",  new SharingInfo(ScpiStrings.TrigSeqQdemDelStat, null, true, true, null));

            sharingTable.Add("BBIQ I Input Trigger Level",        new SharingInfo(ScpiStrings.TrigSeqIinpLev, null, true, true, null));
            sharingTable.Add("BBIQ I Input Trigger Slope",        new SharingInfo(ScpiStrings.TrigSeqIinpSlop, null, true, true, null));
            sharingTable.Add("BBIQ I Input Trigger Delay",        new SharingInfo(ScpiStrings.TrigSeqIinpDel, null, true, true, null));
            sharingTable.Add("BBIQ I Input Trigger Delay State",  new SharingInfo(ScpiStrings.TrigSeqIinpDelStat, null, true, true, null));

            // Q input trigger group, using the TrigSeqQinp commands.
            sharingTable.Add("BBIQ Q Input Trigger Level",        new SharingInfo(ScpiStrings.TrigSeqQinpLev, null, true, true, null));
            sharingTable.Add("BBIQ Q Input Trigger Slope",        new SharingInfo(ScpiStrings.TrigSeqQinpSlop, null, true, true, null));
            sharingTable.Add("BBIQ Q Input Trigger Delay",        new SharingInfo(ScpiStrings.TrigSeqQinpDel, null, true, true, null));
            sharingTable.Add("BBIQ Q Input Trigger Delay State",  new SharingInfo(ScpiStrings.TrigSeqQinpDelStat, null, true, true, null));

            // The aux magnitude group has the same four entries as the others.
            sharingTable.Add("BBIQ Aux Mag Trigger Level",      new SharingInfo(ScpiStrings.TrigSeqAiqmLev, null, true, true, null));
            sharingTable.Add("BBIQ Aux Mag Trigger Slope",      new SharingInfo(ScpiStrings.TrigSeqAiqmSlop, null, true, true, null));
            sharingTable.Add("BBIQ Aux Mag Trigger Delay",      new SharingInfo(ScpiStrings.TrigSeqAiqmDel, null, true, true, null));
            sharingTable.Add("BBIQ Aux Mag Trigger Delay State",new SharingInfo(ScpiStrings.TrigSeqAiqmDelStat, null, true, true, null));
            // Extra center frequency and bandwidth entries that only the aux magnitude trigger
            // group has.
            sharingTable.Add("BBIQ Aux Mag Trigger CF",         new SharingInfo(ScpiStrings.TrigSeqAiqmCent, null, true, true, null));
            sharingTable.Add("BBIQ Aux Mag Trigger BW",         new SharingInfo(ScpiStrings.TrigSeqAiqmBand, null, true, true, null));
        }

        #endregion

    }
}
