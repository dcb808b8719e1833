using System;
using System.Xml;

/// <summary>
/// Defines the BriroDor.Measurements namespace.
/// </summary>
namespace BriroDor.Measurements
{
    /// <summary>
    /// Defines the auto state factory parsing error event handler.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arges.</param>
    public delegate void AutoStateFactoryParsingErrorEventHandler(object sender, AutoStateFactoryParsingErrorEventArgs e);

    /// <summary>
    /// Contains the event properties of the parsing error events.
    /// </summary>
    public class AutoStateFactoryParsingErrorEventArgs : EventArgs
    {
        #region Attribute

        /// <summary>
        /// Define the Xml node.
        /// </summary>
        private XmlNode _rootNode;

        /// <summary>
        /// Define the Xml node.
        /// </summary>
        private XmlNode _errorNode;

        /// <summary>
        /// Define the skip flag.
        /// </summary>
        private bool _skip;

        /// <summary>
        /// Define the error node name.
        /// </summary>
        private string _name;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct event with the root and error Xml node.
        /// </summary>
        /// <param name="rootNode">Parent node.</param>
        public AutoStateFactoryParsingErrorEventArgs(XmlNode rootNode) : this(rootNode, rootNode)
        {
        }

        /// <summary>
        /// Construct event with the root and error Xml node.
        /// </summary>
        /// <param name="rootNode">Parent node.</param>
        /// <param name="errorNode">Error node.</param>
        public AutoStateFactoryParsingErrorEventArgs(XmlNode rootNode, XmlNode errorNode)
        {
            // With the single-argument constructor the root and error nodes are the same object.
            this._rootNode = rootNode;
            this._errorNode = errorNode;
            // The name is copied once here, so errorNode must not be null or construction throws
            // NullReferenceException.
            this._name = errorNode.Name;
            // Skip starts false, so a listener must opt in to skipping; doing nothing lets the
            // exception be thrown.
            this._skip = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the root node.
        /// </summary>
        /// <returns>The root node.</returns>
        public XmlNode RootNode
        {
            get
            {
                return _rootNode;
            }
        }

        /// <summary>
        /// Get the error node.
        /// </summary>
        /// <returns>The error node.</returns>
        public XmlNode ErrorNode
        {
            get
            {
                return _errorNode;
            }
        }

        /// <summary>
        /// Get or set the Skip property.
        /// </summary>
        /// <returns>Skip flag.</returns>
        public bool Skip
        {
            get
            {
                return _skip;
            }
            // Setting this to true inside a ParsingError handler suppresses the exception, but
            // only when the raiser allowed skipping.
            set
            {
                _skip = value;
            }
        }

        /// <summary>
        /// Get the name.
        /// </summary>
        /// <returns>The error node name.</returns>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        #endregion
    }
}
