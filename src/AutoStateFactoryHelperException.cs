using System;
using System.Xml;

/// <summary>
/// Defines the BriroDor.Measurements namespace.
/// </summary>
namespace BriroDor.Measurements
{
    /// <summary>
    /// Generic exceptions class used in this package. 
    /// The error message contents the tags where the exception happens.
    /// </summary>
    public class AutoStateFactoryHelperException : System.ApplicationException
    {
        #region Attribute

        /// <summary>
        /// The XmlNode where the exception happens. 
        /// </summary>
        private XmlNode _xmlNode;

        #endregion

        #region Constructor


        /// <summary>
        /// Construct the exception
        /// </summary>
        /// <param name="errorString">The error string.</param>
        /// <param name="node">The Xml node where the exception happens.</param>
        public AutoStateFactoryHelperException(string errorString, XmlNode node) : base(("Auto State Factory Parsing Error: " + errorString))
        {
            // The node is kept as given and may be null; the message already carries the fixed
            // parsing-error prefix added by the base constructor.
            this._xmlNode = node;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the Xml node where the exception happens.
        /// </summary>
        /// <returns>The Xml node where the exception happens.</returns>
        public XmlNode XmlNode
        {
            get
            {
                // Handlers and callers use this node to locate the failing part of the
                // description.
                return _xmlNode;
            }
        }

        #endregion
    }
}
