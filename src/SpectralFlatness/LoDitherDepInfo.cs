/*
 * Enables the LO dither setting only when the platform database reports AuxWBDIFAvailable and the
 * information bandwidth is above 255 MHz. The info bandwidth comes from the data dictionary and
 * the flag from the platform database hashtable. InfoBWDepInfo is the only superior. Only Enabled
 * is changed; the dither value itself is never written here.
 */
using System;
using BriroDor.Common;
using BriroDor.Vsa;
using BriroDor.Vsa.Measurement;
using BriroDor.Dsp;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.UI;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.PlatformDatabase;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class LoDitherDepInfo : DataObjDepInfo
    {
        #region Fields

        static protected Type[] _superiors = new Type[] { typeof(InfoBWDepInfo) };
        protected IBooleanParameter _loDither;
        protected IFrequencyParameter _infoBw;
        private Hashtable _pdb;

        #endregion
        #region Public methods
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">dataDictionary</param>
        public LoDitherDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LoDither"), data, _superiors)
        {
            _loDither = _externalObj as IBooleanParameter;
            _infoBw = data.SafeGet<IFrequencyParameter>(NameStrings.InfoBw);
            _pdb = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        public override void Adjust()
        {
            base.Adjust();

            bool newState = false;

            // The check is strict and short-circuited, so the database flag is read first. For
            // example, 300e6 enables dither, but exactly 255000000 leaves it disabled.
            if (IsAuxWbDifAvailable() &&  _infoBw.Value > 255000000)
                newState = true;

            // Enabled is written only when the computed state differs from the current one.
            if (newState != _loDither.Enabled)
            {
                _loDither.Enabled = newState;
            }
        }

        private bool IsAuxWbDifAvailable()
        {
            bool on = false;

            // The Hashtable indexer returns object, so the entry is unboxed straight to bool. It
            // must exist and hold a bool, because a missing key gives null and the cast throws.
            if ((bool)_pdb["AuxWBDIFAvailable"])
            {
                on = true;
            }
            return on;
        }

        #endregion
    }
}
