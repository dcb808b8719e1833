#region Using Declarations

using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Application;
using Common.DR;
using BriroDor.Application.ResourceCatalog.files.Common;
#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes dependency between the input port and geography.
    /// </summary>
    /// <remarks>
    /// Whenever the input port changes this class enables or disables Geography.
    /// </remarks>
    public class BTGeographyDepInfo : DataObjDepInfo
    {
        #region Constructors

        /// <summary>
        /// This method is the constructor for BTGeographyDepInfo class.
        /// Contains the required updations of the class properties by 
        /// call to its base class constructors.
        /// </summary>
        /// <param name="dd">
        /// Variable which stores the data dictionary.
        /// </param>
        public BTGeographyDepInfo(IDataDictionary dd)
            : base(
            (IParameter)dd["Geography"],
            dd,
            sups)
        {
        }

        #endregion

        /// <summary>
        /// This rule runs again after a preset and after every input port change.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(BTPresetEventDepInfo),
                                                   typeof(SignalInputPortDepInfo)};

        #region Overrides

        public override void Adjust()
        {
            base.Adjust();
            // With the antenna input, Geography is disabled and shows the input-path message; any
            // other input enables it.
            SignalInput s = IoUtils.InputPortValue;
            if(s== SignalInput.Antenna)
            {
                _externalObj.Enabled = false;
                _externalObj.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.ConnectorDisabledDueToInputPath);
            }
            else
            {
                _externalObj.Enabled = true;               
            }
        }        

        #endregion
    }
}
