using System;
using System.Collections;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.SmiTools
{

/// <summary>
/// Dependency class to do simple selection between DataObjects, typically where the list is an enum value.
/// Of course, list doesn't have to be enum, it can be any value.
/// The selected value is shadowed in DataObject ShadowObject.  A DataObject, Selector, is refrenced to determine the
/// selection.
/// </summary>
public class MuxDep
{
	/// <summary>Current Selection</summary>
	private IDataObject m_selected;
	/// <summary>Current Sub Selection</summary>
	private IDataObject m_selectedSub;
	/// <summary>Selector object that determines selection</summary>
	private IDataObject m_selector;
	/// <summary>Output object is "mirror" of selection.</summary>
	private IDataObject m_shadowObject;
	/// <summary>Collection of Items to Select from, Key object to IDataObject items</summary>
	private Hashtable m_items;
	/// <summary>Collection of Sub Items to Select from, Key object to IDataObject items</summary>
	private Hashtable m_itemsSub;
	/// <summary>value to set when items are invalid</summary>
	private object m_unfoundValue;
	/// <summary>Superior Items cross reference to selector keys</summary>
	private Hashtable m_itemsSuperiors;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="shadowObject">Output object changed with selected object value</param>
	/// <param name="selector">Selector object that determines selection</param>
	public MuxDep (IDataObject shadowObject, IDataObject selector)
	{
		m_items = new Hashtable();
		m_itemsSub = new Hashtable();
		m_itemsSuperiors = new Hashtable();

		m_shadowObject = shadowObject;
		m_selector = selector;
		m_selected = null;
		m_selectedSub = null;
		m_unfoundValue = null;
	}

	/// <summary>
	/// Add Item to Select
	/// </summary>
	/// <param name="key">Key object</param>
	/// <param name="entry">IDataObject to select</param>
	public void Add (object key, IDataObject entry)
	{
		m_items[key] = entry;

		// Recomputes the selection after each add, so adding the item for the current selector
		// value makes it selected at once.
		m_selected = m_items[m_selector.Value] as IDataObject;
	}

	/// <summary>
	/// Add Sub Item to Select
	/// </summary>
	/// <param name="key">Key object</param>
	/// <param name="entry">IDataObject to select</param>
	public void AddSub(object key, IDataObject entry)
	{
		m_itemsSub[key] = entry;

		// Unlike m_items, the sub selection is only replaced when a matching key exists, so a
		// previous sub selection may persist.
		if (m_itemsSub != null && m_itemsSub.ContainsKey(m_selector.Value))
		{
			m_selectedSub = m_itemsSub[m_selector.Value] as IDataObject;
		}
	}

	/// <summary>
	/// Add superior selector to selection logic mux dependency
	/// </summary>
	/// <param name="entry">Key object</param>
	/// <param name="key">superior selection object</param>
	public void AddSuperior (object entry, IDataObject key)
	{
		// Maps the superior data object to the selector value for which its change should refresh
		// the shadow.
		m_itemsSuperiors[key] = entry;
	}

	/// <summary>
	/// Add superior selector to selection logic mux dependency
	/// </summary>
	/// <param name="entry">Key object</param>
	/// <param name="depInfo">superior selection object dep info</param>
	/// <param name="dr">Dependency resolver</param>
	public void AddSuperior(object entry, DataObjDepInfo depInfo, IDependencyResolver dr)
	{
		foreach (string superiorName in depInfo.SuperiorList)
		{
			// Each listed superior is looked up by name in the resolver and registered with the
			// same selector value.
			depInfo = (DataObjDepInfo)dr.GetDependencyInfo(superiorName);
			IDataObject test = depInfo.ExternalObject;
			AddSuperior(entry, test);
		}
	}

	/// <summary>
	/// Set an output values all items to specific value
	/// </summary>
	/// <param name="newValue">Value to set for all enties</param>
	public void SetAllValues(object newValue)
	{
		System.Collections.IDictionaryEnumerator get = m_items.GetEnumerator();
		while (get.MoveNext())
		{
			IDataObject target = (IDataObject) get.Value;
			// Changes every item, whether or not it is selected; the shadow is not updated here.
			target.Value = newValue;
		}
	}

	/// <summary>
	/// Handle Change in data Object
	/// </summary>
	/// <param name="instigator">Which DataObject changed, null assumes selector changed</param>
	public void HandleChange(DataObjDepInfo instigator)
	{
		IDataObject test = null;
		if (instigator != null)
			test = instigator.ExternalObject;

		HandleChange(test);
	}

	/// <summary>
	/// Handle Change in data Object
	/// </summary>
	/// <param name="instigator">Which DataObject changed, null assumes selector changed</param>
	public void HandleChange(IDataObject instigator)
	{
		// Select new view
		if (instigator == null)
			instigator = m_selector;

		// Reference comparison: the selector changed, so selection is recomputed from its current
		// value.
		if (instigator == (object) m_selector)
		{
			m_selected = m_items[m_selector.Value] as IDataObject;

			if (m_itemsSub != null && m_itemsSub.ContainsKey(m_selector.Value))
			{
				m_selectedSub = m_itemsSub[m_selector.Value] as IDataObject;
			}

			// Refresh shadow object
			if (m_selected != null)
			{
				m_shadowObject.Value = m_selected.Value;
			}
			// This is unexpected, should put in test point, feature is to set to given value.
			else if (m_unfoundValue != null)
			{
				m_shadowObject.Value = m_unfoundValue;
			}
		}
		else if (instigator == m_selected)
		{
			if (m_selected != null)
			{
				m_shadowObject.Value = m_selected.Value;
			}
		}
		else if (m_selectedSub != null && instigator == m_selectedSub)
		{
			if (m_selected != null)
			{
				m_shadowObject.Value = m_selected.Value;
			}
		}
		else if (m_itemsSuperiors.ContainsKey(instigator) && m_itemsSuperiors[instigator].Equals(m_selector.Value))
		{
			if (m_selected != null)
			{
				m_shadowObject.Value = m_selected.Value;
			}
		}
	}

	/// <summary>Accessor To Current Chosen Object</summary>
	public IDataObject Selected
	{
		get
		{
			return m_selected;
		}
	}

	/// <summary>
	/// Accessor To Selector Object
	/// </summary>
	public IDataObject Selector
	{
		get
		{
			return m_selector;
		}
	}

	/// <summary>Accessor To Shadow Output Object</summary>
	public IDataObject ShadowObject 
	{
		get
		{
			return m_shadowObject;
		}
	}

	/// <summary>Accessor To Unfind value</summary>
	public object UnfoundValue
	{
		get
		{
			return m_unfoundValue;
		}
		set
		{
			m_unfoundValue = value;
		}
	}

	/// <summary>
	/// Get the Item Collection
	/// </summary>
	public Hashtable Items
	{
		get
		{
			return m_items;
		}
	}
}
}
