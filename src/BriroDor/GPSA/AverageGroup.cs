/*
 * Fetches averaging parameters created elsewhere from the state dictionary and adds a
 * [:SENSe]:AVERage:CLEar SCPI command. AddScpi finds or creates the [:SENSe] node, then attaches a
 * new AVERage node with a CLEar child bound to an overlapped-operation action. When the command
 * runs, DoClearAverCount checks "Average State", a different parameter from the "BWCCAverageState"
 * held in a field. If averaging is on, it restarts the measurement through the parent application
 * and hands it the overlapped event; if not, it signals the event at once.
 */
using System;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Messaging;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

namespace BriroDor.GPSA
{

    public class AverageGroup
    {
        private IEnumParameter _averType;
        private IIntParameter _averageNumber;
        private IBooleanParameter _averTypeAuto;
        private GPSAMeasurement _gpsaMeas;
        private IDataDictionary _dataDictionary;
        private IBooleanParameter _averState;

        public IEnumParameter AverType { get { return _averType; } }

        public AverageGroup(GPSAMeasurement gpsaMeas, IDataDictionary state)
        {
            _gpsaMeas = gpsaMeas;
            _dataDictionary = state;
            _averType = state.SafeGet<IEnumParameter>("Average Type"); 
            _averTypeAuto = state.SafeGet<IBooleanParameter>("Average Type Auto"); // Avg Auto
            _averageNumber = state.SafeGet<IIntParameter>("Average Number"); 
            _averState = state.SafeGet<IBooleanParameter>("BWCCAverageState"); 

        }

        /// <summary>
        /// Add AverageGroup SCPI command
        /// </summary>
        /// <param name="tree"></param>
        public void AddScpi(ScpiTree tree)
        {
            // A null tree is ignored and no command is added.
            if (tree != null)
            {
                //Look for [:SENSe], create it if it doesn't exist                
                ScpiNode senseNode = tree.FindNode(ScpiConstants.Sense);
                if (senseNode == null)
                {
                    //if :SENSe isn't there, then create and add it.
                    senseNode = new ScpiNode(ScpiConstants.Sense, null);
                    tree.AddNodeToRoot(senseNode);
                }

                // Wrapping DoClearAverCount in an overlapped action ties completion of the SCPI
                // command to the event passed to it.
                OverlappedOperationUIAction uiAction = new OverlappedOperationUIAction(new DoClearAverDelegate(DoClearAverCount),
                    null, OverlappedOperationEventDataElement.Instance);  

                var scpiCom = new ScpiCommand(null, uiAction);

                // Only the CLEar leaf carries the command; the AVERage node exists purely as its
                // parent in the path.
                var clearNode = new ScpiNode("CLEar", scpiCom);
                var averageNode = new ScpiNode("AVERage", null);
                averageNode.AddChild(clearNode);
                //leave parent node as Sense 
                senseNode.AddChild(averageNode);
              
            }
        }

        private delegate void DoClearAverDelegate(OverlappedOperationEvent ooEv);

        public void DoClearAverCount(OverlappedOperationEvent ooEvent)
        {
            // Looked up on every call, so the current averaging state decides between restart and
            // immediate completion.
            IBooleanParameter averageState = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            if (averageState.Value)
            {
                ((ApplicationBase)_gpsaMeas.ParentApplication).InitRestart(ooEvent);
            }
            else
            {
                // With averaging off there is nothing to clear, so the event is set here to let
                // the overlapped command complete without a restart.
                ooEvent.Set();
            }
        }
    }
}
