/*
 * Works out the boolean extend-IF-flatness flag each time the dependency resolver re-runs it. The
 * constructor looks up the flag, the pre-FFT bandwidth and the two IF path enums from the shared
 * data dictionary. The flag is also the object this dependency owns. Adjust branches on which
 * dependency started the change. An IF path mode change sets the flag from whether the mode is
 * external IF. Any other instigator decides it from the IF path selection and, for the wideband
 * and external paths, from the pre-FFT bandwidth checked against the platform database.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class ExtendIfFlatnessDepInfo : DataObjDepInfo
    {
        #region Fields

        private IBooleanParameter _ExtendIfFlatness;
        private IFrequencyParameter _IFBW;
        private ActiveIFDatabase _ActiveIFDB;
        IEnumParameter _IfPathMode;
        IEnumParameter _IfPathSelection;
        #endregion

        public ExtendIfFlatnessDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IBooleanParameter>("SPEC_ExtendIfFlatness"),
            data,
            _superiors)
        {
            // This is the same object passed to the base constructor, kept here with its boolean
            // type so Adjust can write Value directly.
            _ExtendIfFlatness = _externalObj as IBooleanParameter;
            _IFBW = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
            _IfPathMode = data.SafeGet<IEnumParameter>("IFPathMode");
            _IfPathSelection = data.SafeGet<IEnumParameter>("IFPathSelection");
            _ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
        }

        #region DependencyInfo Overrides
        public override void Adjust()
        {
            base.Adjust();
            // With no instigator there is nothing to react to, so the flag keeps its current value
            // after the base adjustment.
            if (_dependencyResolver.Instigator == null)
                return;
            string instigatorName = _dependencyResolver.Instigator.Name;
            
            // Instigators are matched by type name, so this test depends on Instigator.Name
            // carrying the dependency class name.
            if (instigatorName == typeof(IFPathModeDepInfo).Name)
            {
                IFPathMode ifpathMode = (IFPathMode)_IfPathMode.Value;
                if (ifpathMode == IFPathMode.ExternalIF)
                {
                    _ExtendIfFlatness.Value = true; //IF flatness extended to 1MHz for External IF input
                }
                else
                {
                    _ExtendIfFlatness.Value = false;
                }
            }
            else // IFBW changed or IfPathSelection changed
            {
                // Only these three selections consult the bandwidth; every other selection forces
                // the flag off, whatever the pre-FFT bandwidth is.
                IFPathSelection ifPathSelection = (IFPathSelection)_IfPathSelection.Value;
                if (ifPathSelection == IFPathSelection.Wb ||
                    ifPathSelection == IFPathSelection.ExtDifOn ||
                    ifPathSelection == IFPathSelection.ExtDACOn)
                {
                    Hashtable pDB = _data.SafeGet<Hashtable>("PlatformDatabase");
                    // Turn on IfExtendFlatness if IF BW is greater than the limit specified in PDB. 
                    //Otherwise, turn off.
                    _ExtendIfFlatness.Value = PlatformUtils.GetWBExtendIfFlatness(_IFBW.Value, pDB);	//RFPN shakes off
                }
                else
                {
                    _ExtendIfFlatness.Value = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Changes to these dependencies make the resolver re-run Adjust. The array is static, so
        /// it is already initialized when the constructor passes it to the base class.
        /// </summary>
        static readonly Type[] _superiors = new Type[] {
            typeof(IFBwDepInfo),
            typeof(IFPathSelectionDepInfo) };
    }
}
