using Keysight.Ccl.Api.UI;
using System.Xml;

/// <summary>
/// Defines the BriroDor.Measurements namespace.
/// </summary>
namespace BriroDor.Measurements
{
    /// <summary>
    /// Base class of the services used to create parameter, parameter information and other information in the Xml file.
    /// Subclasses must implement "Create" method.
    /// </summary>
    internal class InfoBase
    {
        /// <summary>
        /// Define the event to propertegate the Xml node.
        /// </summary>
        public event AutoStateFactoryParsingErrorEventHandler ParsingError;

        /// <summary>
        /// The root Xml node.
        /// </summary>
        protected XmlNode _rootNode;

        /// <summary>
        /// The string translater.
        /// </summary>
        protected AutoStateFactoryTranslater _translator;

        #region Construcors

        /// <summary>
        /// Contructor that protected derived clasess only.
        /// </summary>
        protected InfoBase()
        {
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="node">The parent node.</param>
        /// <param name="translator">The string translater.</param>
        protected InfoBase(XmlNode node, AutoStateFactoryTranslater translator) : this()
        {
            _rootNode = node;
            _translator = translator;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The services entry in this services objet.
        /// </summary>
        public void Execute()
        {
            // Execute just forwards the stored root node to Create; the base Create does nothing.
            Create(_rootNode);
        }

        #endregion

        #region Protected Abstract and Virtual Methods

        /// <summary>
        /// This method is the entry for all service object. 
        /// Derived class must have this method.
        /// </summary>
        /// <param name="xmlNode">The Xml node this method will parse.</param>
        protected virtual void Create(XmlNode xmlNode)
        {
        }

        /// <summary>
        /// Fire Parsing Error and throw exception with string and node.
        /// </summary>
        /// <param name="errorStrings">The error string.</param>
        /// <param name="errorNode">The error node.</param>
        protected AutoStateFactoryParsingErrorEventArgs FireException(string errorStrings, XmlNode errorNode)
        {
            // Reports against the stored root node and always gives listeners the chance to skip.
            return FireException(errorStrings, this._rootNode, errorNode, true);
        }

        /// <summary>
        /// Fire Parsing Error and throw exception with string and node.
        /// </summary>
        /// <param name="errorStrings">The error string.</param>
        /// <param name="errorNode">The error node.</param>
        protected AutoStateFactoryParsingErrorEventArgs FireException(string errorStrings, XmlNode rootNode, XmlNode errorNode)
        {
            return FireException(errorStrings, rootNode, errorNode, true);
        }

        /// <summary>
        /// Fire Parsing Error and throw exception with string and node.
        /// </summary>
        /// <param name="errorStrings">The error string.</param>
        /// <param name="errorNode">The error node.</param>
        /// <param name="allowSkip">Flag to allow skip.</param>
        protected AutoStateFactoryParsingErrorEventArgs FireException(string errorStrings, XmlNode errorNode, bool allowSkip)
        {
            // Here the error node also serves as the root node in the event arguments.
            return FireException(errorStrings, errorNode, errorNode, allowSkip);
        }

        /// <summary>
        /// Fire Parsing Error and throw exception with string and node.
        /// </summary>
        /// <param name="errorStrings">The error string.</param>
        /// <param name="errorNode">The error node.</param>
        /// <param name="allowSkip">Flag to allow skip.</param>
        protected AutoStateFactoryParsingErrorEventArgs FireException(string errorStrings, XmlNode rootNode, XmlNode errorNode, bool allowSkip)
        {
            // The default is to throw; only a listener setting Skip on a skippable error avoids
            // it.
            bool throwException = true;
            AutoStateFactoryParsingErrorEventArgs eventArgs = new AutoStateFactoryParsingErrorEventArgs(rootNode, errorNode);
            // When skipping is not allowed, listeners are never notified and the exception is
            // always thrown.
            if (allowSkip)
            {
                if (ParsingError != null)
                {
                    // Handlers run synchronously in order, and the last one to set Skip decides.
                    ParsingError(this, eventArgs);
                }
                if (eventArgs.Skip)
                {
                    throwException = false;
                }
            }
            if (throwException)
            {
                throw new AutoStateFactoryHelperException(errorStrings, errorNode);
            }
            // The event arguments come back only when the error was skipped, so a caller receiving
            // them knows to move on.
            return eventArgs;
        }

        #endregion
    }
}
