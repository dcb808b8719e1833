/*
 * Enables or disables scale-per-division and normalize state to match the Y scale type. Its only
 * superior is the preset event. FirstChange and Adjust both run the same Update logic.
 */
using System;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class YScaleTypeDepInfo : DataObjDepInfo
    {
        private static Type[] _sups ={typeof(PresetEventDepInfo)};
        private IDoubleParameter _scalePdiv;
        private IBooleanParameter _normState;

        public YScaleTypeDepInfo(IDataDictionary info) 
            : base(info["Y Scale Type"], info, _sups) 
        {
            // Cast as a relative amplitude parameter but stored through its IDoubleParameter view.
            // Update only touches Enabled and DisabledErrorMessage.
            _scalePdiv = (IRelativeAmplitudeParameter)info["YScalePerDiv"];
            _normState = (IBooleanParameter)info["NormalizeState"];
            ConnectDataTouchedEvent();
        }
        
        public override void FirstChange() 
        {
            Update();
        }
        
        /// <summary>
        /// Linear disables both controls and sets messages to explain why. Log re-enables them but
        /// leaves the messages as they were. Any other scale type changes nothing.
        /// </summary>
        private void Update() 
        {
            if ((ScaleType)((IDataObject)_externalObj).Value == ScaleType.Linear) {
                _scalePdiv.Enabled = false;
                _scalePdiv.DisabledErrorMessage = 
                    ApplicationResourceHelper.GetMessage(CommonResources.LinearScaleDualDefaultsDisabledErrorMessage);
                _normState.Enabled = false;
                _normState.DisabledErrorMessage =
                    ApplicationResourceHelper.GetMessage(CommonResources.NormStateDisabledErrorMessage);                
            } else if ((ScaleType)((IDataObject)_externalObj).Value == ScaleType.Log) {
                _scalePdiv.Enabled = true;
                _normState.Enabled = true;
            }
        }
        
        /// <summary>
        /// The base adjustment runs first, then the enable states are set from the resulting scale
        /// type.
        /// </summary>
        public override void Adjust() 
        {
            base.Adjust();
            Update();
        }
    }
}
