/*
 * Wraps the center frequency step auto state as a dependency with no superiors. It holds no
 * adjustment logic of its own.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Utils;
using BriroDor.Graph;
using BriroDor.Types;
using BriroDor.Measurements;

namespace BriroDor.GPSA.Deps
{
    public class CFStepAutoDepInfo : DataObjDepInfo
    {
        #region Public Methods
        public CFStepAutoDepInfo(IDataDictionary info)
            : base(info["Center Frequency Step State"], info, _sups, null)
        { }

        #endregion

        #region Private Methods
        #endregion

        #region Fields

        /// <summary>
        /// An empty list, so no other dependency is declared as a superior of this one.
        /// </summary>
        static Type[] _sups = {};
        #endregion
    }
}
