using System;
using System.ComponentModel;
using System.Windows.Forms;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// StateFactoryAverage is a what is termed in our framework as
    /// a StaticStateFactory.  It is a couple of things.
    ///
    /// It has a private class that defines the state class with it's Dynamic
    /// and Static capabilities.  It also contains a collection of references
    /// to the StateObject.  This is what you use to actually create the 
    /// state instances.  You create the state object the first substate.
    /// This state collection is bound against and implicitly updates itself 
    /// via setting it's parameter to the now global active state.
    /// </summary>
    /// 
    /// It's methods contain the logic called upon for a static activation 
    /// and deactivation.
    [DesignerCategory("")]
    public class StateFactoryAverage : AverageStateFactory
    {
        #region constructors
        /// <summary>
        /// Constructor for this object, which is also a StateFactory.
        /// </summary>
        /// <param name="data">IDataDictionary in use.</param>
        public StateFactoryAverage(BriroDor.InstInterfaces.IDataDictionary data, String measNode) :
            base(data, measNode, null)
        {
            // Initialize must run before SetupScpi because the remote command binds to the average
            // type object that Initialize creates.
            Initialize();
            SetupScpi(measNode);
        }
        #endregion

        /// <summary>
        /// Initialize
        /// Initialization for this object.
        /// </summary>
        private void Initialize()
        {
            // The default is assigned to Value right away so the first reading matches the default
            // before any recall.
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 10000;
            _averageNumber.DefaultValue = 10;
            _averageNumber.Value = _averageNumber.DefaultValue;

            _averageState.DefaultValue = false;
            _averageState.Value = _averageState.DefaultValue;

            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.Value = _averageMode.DefaultValue;

            // A PvT-specific average type enum replaces the base type, so its key and remote
            // command are set up here.
            _averageType = new EnumParameter<AverageTypePvT>();
            _averageType.Key = NameStringAvg.AverageType;

            _averageType.DefaultValue = AverageTypePvT.Rms;
            _averageType.Value = _averageType.DefaultValue;
            // This setting is kept with the user's saved state across save and recall.
            _averageType.SaveRecallType = SaveRecallType.UserPersistent;
            
        }

        /// <summary>
        /// Set up SCPI feature on the parameters under this program 
        /// </summary>
        /// <param name="measNode">base SCPI node</param>
        private void SetupScpi(String measNode)
        {
            // The square brackets mark the SENSe node as optional in the command path, for example
            // [:SENSe]:PVTime:AVERage:TYPE.
            String avgPathString = "[:SENSe]:" + measNode;
            this.SetScpiCommand(_averageType, avgPathString + ":AVERage:TYPE");            
        }      
    }
}
