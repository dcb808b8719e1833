#region Using Declarations

using System;
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

#endregion

namespace BriroDor.Measurements
{
    /// <Summary>
    /// This Dependency Information class establishes a dependency between LO Dither & 
    /// IF Path Select. 
    /// For IF Path = fixed or wide bandwidth, LODither is enabled
    /// </Summary>
    public class LoDitherDepInfo : DataObjDepInfo
    {
        #region Constructors

        ///<summary>
        ///Constructor for LoDitherDepInfo
        ///</summary>
        ///<param name="data">data dictionary reference</param>
      
        public LoDitherDepInfo(IDataDictionary data)
            :base (
                (IParameter)data.SafeGet<IBooleanParameter>("LoDither"),
                data,_superiors)
        {
            // The base parameter is the LoDither boolean, so this cast gives the same object typed
            // as a boolean.
            _loDither = _externalObj as IBooleanParameter;
            _ifPathSelection = data.SafeGet<IEnumParameter>("IFPathSelection");
        }
        #endregion

        #region Overrides

        ///<summary>
        ///Adjust method of LoDitherDepInfo
        ///</summary>
        public override void Adjust()
        {
            base.Adjust();

            // Dither is enabled only for the Fixed and wide-bandwidth IF paths, and disabled for
            // every other path.
            IFPathSelection ifPathSelectVal = (IFPathSelection)_ifPathSelection.Value;
            if (ifPathSelectVal == IFPathSelection.Fixed || ifPathSelectVal == IFPathSelection.SpectrumAnalyzerWideBandwidth)
            {
                // Enabled is written only when it differs, so no change event fires when the state
                // is already correct.
                if (!_loDither.Enabled)
                {
                    _loDither.Enabled = true;
                }
            }
            else
            {
                if (_loDither.Enabled)
                {
                    _loDither.Enabled = false;
                }
            }
        }

        #endregion

        #region Private members

        ///<summary>
        ///Reference to the data
        ///</summary>
        protected IBooleanParameter _loDither;

        ///<summary>
        ///Reference to the IF path select
        ///</summary>
        protected IEnumParameter _ifPathSelection;

        ///<summary>
        ///Reference to the superiors
        ///</summary>
        static protected Type[] _superiors = new Type[] { typeof(IFPathSelectionDepInfo) };

        #endregion
    }
}
