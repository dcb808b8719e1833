using System;
using System.Xml;

/// <summary>
/// Defines the BriroDor.Measurements namespace.
/// </summary>
namespace BriroDor.Measurements
{
    /// <summary>
    /// Parameter information in Parameter block in the Xml file.
    /// Node: PARAMETERS.
    /// </summary>
    internal class ParaItem
    {
        #region Attributes

        #region Protected Attributes

        /// <summary>
        /// The key of this parameter.
        /// </summary>
        protected string _key;

        /// <summary>
        /// The field of this parameter.
        /// </summary>
        protected string _field;

        /// <summary>
        /// The original string value of "TYPE" node.
        /// </summary>
        protected string _stringValue;

        /// <summary>
        /// The object value of "TYPE" node.
        /// </summary>
        protected object _objValue;

        /// <summary>
        /// The valid flag.
        /// </summary>
        protected bool _valid;

        /// <summary>
        /// The translator used to get parameter key from string and etc.
        /// </summary>
        protected AutoStateFactoryTranslater _translator;

        #endregion

        #region Properties

        /// <summary>
        /// Get the valid bool value.
        /// </summary>
        /// <returns>If valid, then true; otherwise false.</returns>
        public virtual bool Valid
        {
            get
            {
                return _valid;
            }
        }

        /// <summary>
        /// Get the value.
        /// </summary>
        /// <returns>The value.</returns>
        public object Value
        {
            get
            {
                return _objValue;
            }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a ParaItem with node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        public ParaItem(XmlNode paraNode)
        {
            // ParseNode is virtual and runs from the base constructor, so derived overrides run
            // before derived field initializers and constructor bodies.
            ParseNode(paraNode);
        }

        /// <summary>
        /// Construct a ParaItem with key and node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        public ParaItem(XmlNode paraNode, string key)
        {
            // Key, translator and field are set before ParseNode because overrides read them
            // during parsing.
            this._key = key;
            ParseNode(paraNode);
        }

        /// <summary>
        /// Construct a ParaItem with translator, field and node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="field">The field.</param>
        public ParaItem(XmlNode paraNode, AutoStateFactoryTranslater translator, string field)
        {
            this._translator = translator;
            this._field = field;
            ParseNode(paraNode);
        }

        /// <summary>
        /// Construct a ParaItem with key, translator, field and node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="field">The field.</param>
        public ParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field)
        {
            this._key = key;
            this._translator = translator;
            this._field = field;
            ParseNode(paraNode);
        }
         
        #endregion

        #region Protected Virtual

        /// <summary>
        /// Parse the node. Sub classes will override this method.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected virtual void ParseNode(XmlNode paraNode)
        {
            // Valid is assumed true until a check fails.
            _valid = true;
            this._stringValue = null;
            // InnerText and Trim never return null, so the null test below never triggers; an
            // empty element has no children and fails the count check.
            _stringValue = paraNode.InnerText.Trim();
            // Exactly one child node is needed, so text split by comments or nested elements is
            // rejected. For example, "<TYPE>IntParameter</TYPE>" passes but
            // "<TYPE>A<!--x-->B</TYPE>" does not.
            if (_stringValue == null || paraNode.ChildNodes.Count != 1)
            {
                _valid = false;
                return;
            }
            // By default the value is the trimmed text itself.
            this._objValue = _stringValue;
        }

        #endregion
    }
}
