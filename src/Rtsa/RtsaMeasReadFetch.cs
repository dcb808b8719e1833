using BriroDor.Application;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using BriroDor.Vsa.Interfaces;
using BriroDor.MacUtilities;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Graph.DrawEngine;
using BriroDor.Application.ResourceCatalog.files.Common;


using BriroDor.GPSA.Rules;
using BriroDor.Utils;
using Agilent.Vsa.Trace.Interop;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Implements MeasReadFetch for RTSA measurements.
    /// </summary>
    public class RtsaMeasReadFetch:MeasReadFetch
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the RtsaMeasReadFetch class
        /// </summary>
        public RtsaMeasReadFetch(string nodeName, int maxSuffix, bool isZeroBase, ListValueQueryDelagate update) : 
            base(nodeName, maxSuffix, isZeroBase, update)
        {

        }


        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Connects the scpi - override with RTSA specific commands
        /// </summary>
        /// <param name="theTree"></param>
        public override void ConnectScpi(ScpiTree theTree)
        {
            // RTSA specific commands
            //nothing to do.  Connecting None currently.

        }
        #endregion
    }
}
