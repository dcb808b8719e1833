/*
 * Keeps a group of view switches stored in the data dictionary mutually exclusive, and keeps a
 * view-type enum in step with them. Each view's dependency object adds its boolean to a shared
 * list stored under "ViewList" when it is constructed. When that boolean first changes,
 * DisableInactiveViews turns the other registered views off, or falls back to the APD trace view
 * if the changed view was switched off. ViewTypeDepInfo passes both view dependency types to its
 * base and sets "ViewType" from whichever switch is on.
 */
namespace BriroDor.Measurements.Apd
{
	using System.Collections.Generic;
	using Keysight.SA.Data;
	using BriroDor.InstInterfaces;
	
	public class ViewDisplayCommon
	{
		/// <summary>
		/// The list is fetched from the dictionary, not created, so "ViewList" must already hold a
		/// list. The Contains check stops a second construction from adding the same boolean twice.
		/// </summary>
		public static void AddList(IBooleanParameter viewOnBoolean, IDataDictionary data)
		{
			List<IBooleanParameter> viewList = data.SafeGet<List<IBooleanParameter>>("ViewList");

			if (!viewList.Contains(viewOnBoolean))
			{
				viewList.Add(viewOnBoolean);
			}
		}

		/// <summary>
		/// Switching a view on clears every other registered view, matched by Key, so only that
		/// view stays on. Switching it off forces the APD trace view on and all others off, so that
		/// view is the fallback.
		/// </summary>
		public static void DisableInactiveViews(IBooleanParameter firstChangeView, IDataDictionary data)
		{
			List<IBooleanParameter> viewList = data.SafeGet<List<IBooleanParameter>>("ViewList");

			if (firstChangeView.Value)
			{
				foreach (IBooleanParameter view in viewList)
				{
					if (view.Key != firstChangeView.Key)
					{
						view.Value = false;
					}
				}

			}
			else
			{
				foreach (IBooleanParameter view in viewList)
				{
					if (view.Key == NameStrings.APDTraceViewOn)
					{
						view.Value = true;
					}
					else
					{
						view.Value = false;
					}
				}
			}
		}
		
		
	}


	/// <summary>
	/// Dependency object for the APD trace view switch; it adds the switch to the shared view list.
	/// </summary>
	public class APDTraceViewStateDepInfo : global::Common.DR.DataObjDepInfo
	{
		private IBooleanParameter m_APDTraceViewOn;
		
		public APDTraceViewStateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>(NameStrings.APDTraceViewOn), data)
		{
			// The cast holds because the base was given this same boolean from the dictionary.
			m_APDTraceViewOn = (IBooleanParameter)_externalObj;

            ViewDisplayCommon.AddList(m_APDTraceViewOn, data);
		}

		public override void FirstChange()
		{
			base.FirstChange();
			// Enforces exclusivity with this view as the one that changed, after the base handling
			// has run.
			ViewDisplayCommon.DisableInactiveViews(m_APDTraceViewOn, _data);
	
		}
	}
	
	/// <summary>
	/// Dependency object for the limits table editor switch, keyed "LimitsTableEditorState"; it
	/// adds the switch to the shared view list.
	/// </summary>
	public class LimitLineTableViewDepInfo : global::Common.DR.DataObjDepInfo
	{
		private IBooleanParameter m_limitsTableViewOn;

		public LimitLineTableViewDepInfo(IDataDictionary data) 
			: base (data.SafeGet<IBooleanParameter>("LimitsTableEditorState"), data)
		{
			m_limitsTableViewOn = (IBooleanParameter)_externalObj;
            
			ViewDisplayCommon.AddList(m_limitsTableViewOn, data);
			
		}

		public override void FirstChange()
		{
			base.FirstChange();
			ViewDisplayCommon.DisableInactiveViews(m_limitsTableViewOn, _data);
                
		}

	}
	
	public class ViewTypeDepInfo : global::Common.DR.DataObjDepInfo
	{
		IEnumParameter m_viewType;
		IBooleanParameter m_apdTraceViewOn;
		IBooleanParameter m_limitsTableViewOn;

		List<IBooleanParameter> m_viewList;
		/// <summary>
		/// Both view dependency types are handed to the base constructor with the "ViewType" enum.
		/// </summary>
		private static System.Type[] m_sups = new System.Type[] { 
                                                                   typeof ( APDTraceViewStateDepInfo),
																   typeof (LimitLineTableViewDepInfo)};
		public ViewTypeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("ViewType"), data, m_sups)
		{
			m_viewType = (IEnumParameter)_externalObj;
			m_apdTraceViewOn = data.SafeGet<IBooleanParameter>(NameStrings.APDTraceViewOn);
			m_limitsTableViewOn = data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
			m_viewList = new List<IBooleanParameter>();
			
			m_viewList.Add(m_apdTraceViewOn);
			m_viewList.Add(m_limitsTableViewOn);
		}

		/// <summary>
		/// Does nothing when there is no instigator. Otherwise it checks the APD trace switch
		/// first, so it wins if both are on. If neither is on, the view type is left as it was.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			if (_dependencyResolver.Instigator == null)
			{
				return;
			}


			string changedView = "";

			if (m_apdTraceViewOn.Value)
			{
				changedView = m_apdTraceViewOn.Key;
				m_viewType.Value = ViewType.APDTrace;
				return;
			}

			if (m_limitsTableViewOn.Value)
			{
				changedView = m_limitsTableViewOn.Key;
				m_viewType.Value = ViewType.LimitEditor;
				return;
			}
		}

	}
}
