#region Namespace Imports

using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// Defines a dependency relationship for <see cref="IFPathSelectionBaseDepInfo"/>
    /// on the <see cref="IDataDictionary"/>.
    /// </summary>
    public class IFPathSelectionBaseDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructs a new <see cref="IFPathSelectionBaseDepInfo"/> object from specified
        /// <paramref name="data"/> dictionary.
        /// </summary>
        /// <param name="data">The data dictionary containing data objects.</param>
        /// <param name="superiors">Superior terminal list</param>
        public IFPathSelectionBaseDepInfo(IDataDictionary data, Type[] superiors)
            : base(data.SafeGet<IEnumParameter>("IFPathSelection"), data, superiors)
        {
        }
        #endregion
    }
}
