/*
 * Defines the IF path selection parameters and decides which IF path commands are shared and which
 * path a platform uses without extensions. The constructor creates the path mode, its auto flag,
 * the IF type and a current maximum IF bandwidth, each set to its default. The static
 * SharingCollection maps the path mode and auto flag to SCPI commands under the shared SENSE node.
 * It returns an empty collection when the platform database says the IF path is not selectable.
 * GetUnextendedIFPath reads that same kind of platform table to choose a bandwidth mode.
 */
using System.Collections.Specialized;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.SAPhysics;

using Keysight.SA.Data;


namespace BriroDor.Measurements.VSA
{
    #region IFPathStateFactory

    /// <summary>
    /// This Utility manages application parameters which are not specific to any one measurement. Settings which are
    /// VSA specific go in the VsaStateFactoryBase class since it is not directly derived from ApplicationBase.
    /// </summary>
    [DesignerCategory("")]
    class IFPathStateFactory : VsaStateFactoryBase
    {
        #region Private Data

        // IF Path section
        private IEnumParameter _IFPathMode;
        private IBooleanParameter _IFPathModeAuto;
        private IEnumParameter _IFTypeSet;
        private IDoubleParameter _IFMaxBwCurrent; // Not Scpi shared
        #endregion

        /// <summary>
        /// Constructor for IF path parameters.
        /// </summary>
        /// <param name="meas"></param>
        public IFPathStateFactory(VsaMeasurementBase meas) : base(meas, "IFPathStateFactory")
        {
            #region IF Path section
            _IFPathMode = new EnumParameter<VsaIFPathMode>();
            _IFPathMode.Key = NameStringIFPath.VsaIFPathMode;
            _IFPathMode.DefaultValue = VsaIFPathMode.B10M;
            _IFPathMode.Value = _IFPathMode.DefaultValue;

            _IFPathModeAuto = new BooleanParameter();
            // This key is a literal string rather than a NameStringIFPath entry. SharingCollection
            // repeats the same literal, so both must be changed together.
            _IFPathModeAuto.Key = "IFPathModeAuto";
            _IFPathModeAuto.DefaultValue = true;
            _IFPathModeAuto.Value = _IFPathModeAuto.DefaultValue;

            _IFTypeSet = new EnumParameter<VsaIFType>();
            _IFTypeSet.Key = NameStringIFPath.IFType;
            _IFTypeSet.DefaultValue = VsaIFType.Auto;
            _IFTypeSet.Value = _IFTypeSet.DefaultValue;

            _IFMaxBwCurrent = new DoubleParameter();
            _IFMaxBwCurrent.Key = NameStringIFPath.IFBwCurrent;
            // It starts at double.MaxValue and has SaveRecallType.None, so its value is left out
            // of saved state and it begins at that default each time the factory is built.
            _IFMaxBwCurrent.DefaultValue = double.MaxValue;
            _IFMaxBwCurrent.Value = _IFMaxBwCurrent.DefaultValue;
            _IFMaxBwCurrent.SaveRecallType = SaveRecallType.None;
            #endregion
            SetupScpiCommand();
        }

        public static NameValueCollection SharingCollection(IDataDictionary data=null )
        {
            // With no data dictionary the check is skipped and both commands are shared. With a
            // dictionary, the platform database's IfPathSelectable flag decides whether they are
            // shared.
            if (data != null)
            {
                System.Collections.Hashtable _platformDB = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

                if (!_platformDB.SafeGet<bool>("IfPathSelectable"))
                    return new NameValueCollection();
            }
            string SENSEshared = VsaStateFactoryBase.SENSEshared;
            NameValueCollection tempCollection = new NameValueCollection();
            #region IF Path section
            // The IF type and maximum bandwidth parameters are not listed, so only the path mode
            // and its auto flag get SCPI commands here.
            VsaStateFactoryBase.MyShare(tempCollection, NameStringIFPath.VsaIFPathMode, SENSEshared, ":IFPath");
            VsaStateFactoryBase.MyShare(tempCollection, "IFPathModeAuto", SENSEshared, ":IFPath:AUTO");
            #endregion
            return tempCollection;
        }
        public static VsaIFPathMode GetUnextendedIFPath(System.Collections.Hashtable _platformDB)
        {
            // A null table, or WBDIFAvailable being false, gives B10M. Otherwise IsWBDIF125MHz is
            // checked first, then IsWBDIF85MHz, and any other case yields B140M. If both helpers
            // returned true, B125M would win because of this order.
            if (_platformDB != null && (bool)_platformDB["WBDIFAvailable"])
            {
                  if (IFPathStateHelpers.IsWBDIF125MHz(_platformDB))  //125M
                  {
                      return VsaIFPathMode.B125M;                  
                  }
                  else if (IFPathStateHelpers.IsWBDIF85MHz(_platformDB))  //85M
                  {
                      return VsaIFPathMode.B85M;                  
                  } 
                    else //140M
                  {
                      return VsaIFPathMode.B140M;                                          
                  }
            }
            else
                return VsaIFPathMode.B10M;
        }

        /// <summary>
        /// setup SCPI interfaces
        /// </summary>
        protected void SetupScpiCommand()
        {
        }
    }
    #endregion

    #region NameString
    /// <summary>
    /// Identifiers and default values needed to define parameters
    /// </summary>
    [DesignerCategory("")]
    public class NameStringIFPath
    {
        #region private Data
        // IF Path Section
        public static readonly string IFType = "IFType";
        public static readonly string IFBwCurrent = "VsaMaxIfBw";
        public static readonly string VsaIFPathMode = "VsaIFPathMode";
        #endregion

    }
    #endregion

}
