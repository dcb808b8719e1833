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
    /// This class establishes dependency between the LMH channel, the input port and geography.
    /// </summary>
    /// <remarks>
    /// Whenever the input port or Geography is changed this class enables or disables the LMH channel.
    /// </remarks>
    public class BTLMHDepInfo : DataObjDepInfo
    {
        #region Constructors

        /// <summary>
        /// This method is the constructor for BTLMHDepInfo class.
        /// Contains the required updations of the class properties by 
        /// call to its base class constructors.
        /// </summary>
        /// <param name="dd">
        /// Variable which stores the data dictionary.
        /// </param>
        public BTLMHDepInfo(IDataDictionary dd)
            : base(
            (IParameter)dd["LMHChannel"],
            dd,
            sups)
        {
            // Geography is read on every Adjust, so the LMH channel follows region changes as well
            // as port changes.
            _geography = _data.SafeGet<IEnumParameter>("Geography");
            base.ConnectDataTouchedEvent();
        }
        #endregion
        /// <summary>
        /// Kept in a field so Adjust can read the current region without a dictionary lookup.
        /// </summary>
        private IEnumParameter _geography;
        private static Type[] sups = new Type[] { typeof(BTPresetEventDepInfo),
                                                   typeof(SignalInputPortDepInfo),
                                                    typeof(BTGeographyDepInfo)};

        #region Overrides

        public override void Adjust()
        {
            base.Adjust();
            SignalInput s = IoUtils.InputPortValue;
            // LMH is enabled only when the input is not the antenna and the region is not
            // US/Canada/Australia.
            bool inputPath = (s == SignalInput.Antenna ? false : true);
            bool geoCond = ((Measurements.BtModeStateFactory.Geography)_geography.Value == Measurements.BtModeStateFactory.Geography.UnitedStatesCanadaAustralia ? false : true);
            if (inputPath & geoCond) //Geography != US/Canada/Australia
            {
                _externalObj.Enabled = true;
            }
            else
            {
                _externalObj.Enabled = false;
            }
            // The message is set only for the antenna case, so a region-only disable keeps
            // whatever message was there before.
            if ((s == SignalInput.Antenna))
            {
                _externalObj.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.ConnectorDisabledDueToInputPath);
                
            }
            
        }

        #endregion
    }
}
