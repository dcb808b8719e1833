using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Because the pattern used for adding a subnode to the MEASure:, READ:, and FETCh: nodes is common, this class helps
    /// encapsulate that functionality 
    /// </summary>
    public class MeasReadFetchAddSubnode
    {
        /// <summary>
        /// Delegates used for obtaining data from the functionality for the FETCh:, READ: and MEASure: with subnode nodes
        /// declared by ChannelPowerChanMeasCore.AddMeasReadFetchAddSubnode
        /// </summary>
        /// <param name="index">the index of the value queried</param>
        /// <returns>the new value queried</returns>
        public delegate ListValue ListValueQueryDelagate(int index);

        #region Public Data
        /// <summary>
        /// Called to get the value at a given index; the constructor stores it and nothing in this
        /// class invokes it.
        /// </summary>
        public ListValueQueryDelagate OnUpdate; //one for each class in my list (that I get data from)
        #endregion

        #region events
        /// <summary>
        /// ConnectScpi reads these events once, when it builds the nodes, so handlers must be
        /// attached before ConnectScpi runs. Handlers added later are not seen by the query nodes.
        /// </summary>
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnMeasureQuery;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnReadQuery;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnFetchQuery;
        #endregion

        #region Protected Members
        /// <summary>
        /// Highest numeric suffix the list query nodes accept; _isZeroBase sets whether suffixes
        /// count from 0 or 1.
        /// </summary>
        protected int _maxSuffix;
        protected bool _isZeroBase;

        protected string _nodeName;
        protected string _subNodeName;
        #endregion

        #region Public Methods
        /// <summary>
        /// ctor
        /// </summary>
        public MeasReadFetchAddSubnode(string measNodeName, string subNodeName, int maxSuffix, bool isZeroBase,
            ListValueQueryDelagate update)
        {
            _nodeName = measNodeName;
            _subNodeName = subNodeName;
            _maxSuffix = maxSuffix;
            _isZeroBase = isZeroBase;

            OnUpdate = update;
        }

        /// <summary>
        /// connects the SCPI commands required by this configuration
        /// </summary>
        /// <param name="theTree"></param>
        public virtual void ConnectScpi(ScpiTree theTree)
        {
            // establish MEASure:<meas-name>:Subnode
            ScpiNode measRoot = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "MEASure");

            // FindOrCreateScpiNode reuses a branch that already exists, so several subnodes can
            // share one MEASure:<meas-name> node.
            ScpiNode measName = ApplicationBase.FindOrCreateScpiNode(measRoot, _nodeName);
            // The event passes its current delegate list, which is null if no handler is attached
            // yet.
            measName.AddChild(ScpiListQuery.CreateScpiNode(_subNodeName, _isZeroBase, _maxSuffix, OnMeasureQuery));

            // establish READ:<meas-name>:Subnode
            measRoot = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "READ");

            measName = ApplicationBase.FindOrCreateScpiNode(measRoot, _nodeName);
            measName.AddChild(ScpiListQuery.CreateScpiNode(_subNodeName, _isZeroBase, _maxSuffix, OnReadQuery));

            // establish FETCh:<meas-name>:Subnode
            measRoot = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "FETCh");

            measName = ApplicationBase.FindOrCreateScpiNode(measRoot, _nodeName);
            measName.AddChild(ScpiListQuery.CreateScpiNode(_subNodeName, _isZeroBase, _maxSuffix, OnFetchQuery));



            #endregion

        }
    }
}
