/*
 * Builds the shared frequency state factory for this measurement. It passes a table holding the
 * keys "Center Frequency UI" and "Frequency Offset" to the base as its exclude list, along with
 * the BBIQ support flag and false as the last base argument.
 */
using System.Collections;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Instrument.Shared;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Do not delete this comment/Dev
    /// </summary>
    [DesignerCategory("")]
    public class BtCFStateFactory : SharedFreqStateFactory
    {
        #region CTORS
        public BtCFStateFactory(IDataDictionary data, IApplication app, bool supportBBIQ) : base(data, app, BuildExcludeList(), supportBBIQ, false)
        { }

        /// <summary>
        /// A new table is built on each call, so every factory gets its own copy. Each key maps to
        /// true, and adding the same key twice would throw.
        /// </summary>
        static Hashtable BuildExcludeList()
        {
            Hashtable list = new Hashtable();
            list.Add("Center Frequency UI", true);
            list.Add("Frequency Offset", true);
            return list;
        }
        #endregion
    }
}
