/*
 * Links a time-domain measurement's marker parameter arrays so that a change in one updates the
 * others. The arrays are state, type, trace, relative-to, absolute X, displayed X and Y. Each
 * class wraps one parameter array, passes it to its base, and names the dependency-info types it
 * depends on. When the resolver runs Adjust, each class reads the resolver's Instigator and its
 * ChangedIndex to decide which element to recompute. Marker positions in the arrays are
 * zero-based, but trace numbers and relative-to values are stored one-based, so the code subtracts
 * or adds 1 when moving between them. Type changes cascade across markers: a delta marker whose
 * reference is DeltaAuto turns that reference on as a Normal marker, and setting a marker to
 * DeltaAuto turns its DeltaManual dependents back into Normal markers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.SystemInternal;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.MarkerDepInfos
{
	/// <summary>
	/// Owns the marker Y array and recomputes Y from trace samples at each marker's absolute X; it
	/// depends on the result trace and on every marker array that affects which sample is read.
	/// </summary>
	public class TDMarkerYArrayDepInfo : ParameterArrayDepInfo
	{
		/// <summary>
		/// One trace per trace number; a marker's trace number is one-based, so trace number 1 is
		/// m_traceArray[0].
		/// </summary>
		protected IListParameterArray					m_traceArray;
		protected IBooleanParameterArray				m_markerStateArray;
		protected IDoubleParameterArray					m_markerYArray;
		protected IDoubleParameterArray					m_markerAbsXArray;
		protected IIntParameterArray					m_markerTraceArray;
		protected IEnumParameterArray					m_markerTypeArray;
		protected IIntParameterArray					m_relativeToArray;
		protected IBooleanParameterArray				m_isMarkerFctnOnArray;
		protected IBooleanParameter						m_isAnyMarkerOn;
		protected IDoubleParameter						m_startTime;
		protected IDoubleParameter						m_stopTime;

		//special case, insifgater is resultTrace arrayDepInof
		public TDMarkerYArrayDepInfo(IListParameterArray resultTrace, IDoubleParameterArray markerYArray, IDoubleParameterArray markerAbsXArray,
									 IIntParameterArray markerTraceArray, IBooleanParameterArray markerStateArray, IEnumParameterArray markerTypeArray, 
									 IIntParameterArray relativeToArray, IBooleanParameterArray isMarkerFctnOnArray, IBooleanParameter isAnyMarkerOn,
									 IDoubleParameter startTime, IDoubleParameter stopTime) : base(markerYArray, null, new Type[] {typeof(TDResultTraceDepInfo),
																										 typeof(TDMarkerAbsXArrayDepInfo),
																										 typeof(TDMarkerStateArrayDepInfo), 
																										 typeof(TDMarkerTraceArrayDepInfo),
																										 typeof(TDMarkerTypeArrayDepInfo),
																										 typeof(TDRelativeToArrayDepInfo), 
																										 typeof(TDIsMarkerFctnOnArrayDepInfo)})
		{
			m_traceArray = resultTrace;
			m_markerStateArray = markerStateArray;
			m_markerYArray = markerYArray;
			m_markerAbsXArray = markerAbsXArray;
			m_markerTraceArray = markerTraceArray;
			m_markerTypeArray = markerTypeArray;
			m_relativeToArray = relativeToArray;
			m_isMarkerFctnOnArray = isMarkerFctnOnArray;
			m_isAnyMarkerOn = isAnyMarkerOn;
			m_startTime = startTime;
			m_stopTime = stopTime;
		}

		/// <summary>
		/// When the result trace instigates, ChangedIndex is a trace index and every marker on that
		/// trace is redone; otherwise ChangedIndex is a marker index. Instigators that are not
		/// ParameterArrayDepInfo cause no update.
		/// </summary>
		public override void Adjust()
		{
			//special case, if resultTraceDepInfo is instigator, need adjust all markes
			//else just adjust changed maker Y.
			ParameterArrayDepInfo	param = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			if (param != null)
			{
				if (param is TDResultTraceDepInfo)
				{
					AdjustMarkerYArray(param.ChangedIndex);
				}
				else
				{
					AdjustMarkerY(param.ChangedIndex);
				}
			}
		}

		/// <summary>
		/// traceIndex is zero-based, so it is compared with traceIndex+1; for example, traceIndex 0
		/// updates the markers whose trace value is 1. Markers that are off, or whose marker
		/// function is on, keep their Y.
		/// </summary>
		protected virtual void AdjustMarkerYArray(int traceIndex)
		{
			
			if (m_isAnyMarkerOn.Value)
			{
				for (int i = 0; i < m_markerYArray.Size; i ++)
				{
					if (m_markerStateArray[i].Value && !m_isMarkerFctnOnArray[i].Value && m_markerTraceArray[i].Value == (traceIndex+1))
					{
						CalculateMarkerY(i, m_traceArray[traceIndex].Value);
					}
				}
			}
		}

		/// <summary>
		/// Public because the type and relative-to dependency infos call it directly after forcing
		/// a reference marker on. If the marker is off, nothing is recomputed, not even its
		/// dependents. Exceptions are logged and not rethrown.
		/// </summary>
		public virtual void AdjustMarkerY(int markerIndex)
		{
			if (m_markerStateArray[markerIndex].Value)
			{
				try
				{
					// Converts the one-based trace number to an index into m_traceArray.
					int		traceNumber = (int)(m_markerTraceArray[markerIndex].Value - 1);

					if (!m_isMarkerFctnOnArray[markerIndex].Value)
					{
						CalculateMarkerY(markerIndex, m_traceArray[traceNumber].Value);
					}

					//if changed marker's Ref marker still exists, also need recalculte.
					for (int i = 0; i < m_markerYArray.Size; i ++)
					{
						// A DeltaManual marker's Y is a difference taken against its reference, so
						// it goes stale when the reference moves.
						if (m_markerStateArray[i].Value &&
							(m_markerTypeArray[i].Value).Equals(MarkerType.DeltaManual) &&
							!m_isMarkerFctnOnArray[i].Value)
						{
							// The relative-to value is one-based; for example, a value of 1 refers
							// to markerIndex 0.
							if (m_relativeToArray[i].Value-1 == (int)markerIndex)
							{
								traceNumber = (int)(m_markerTraceArray[i].Value - 1);

								CalculateMarkerY(i, m_traceArray[traceNumber].Value);

							}
						}
					}
				}
				catch (Exception ex)
				{
					MessageLogger.Instance.Publish("TDMarkerYArrayDepInfo.AdjustMarkerY", EventLogEntryType.Error, ex.ToString());
				}
			}
		}

		/// <summary>
		/// Maps the marker's absolute X linearly onto the trace's sample range, rounds to a sample,
		/// and stores either that sample (Normal) or that sample minus the reference marker's
		/// sample (DeltaManual). Samples may be boxed float or double; any other sample type leaves
		/// Y unchanged. Every exception is logged here, so callers never see one.
		/// </summary>
		protected virtual void CalculateMarkerY(int markerIndex, ListValue trace)
		{
			try
			{
				// An empty trace has no sample to read, so Y becomes NaN before any indexing.
				if (trace.Length == 0)
				{
					m_markerYArray[markerIndex].Value = double.NaN;
					return;
				}

				double		startTime = m_startTime.Value;
				double		stopTime = m_stopTime.Value;
				double		index = 0;
				double		absX = m_markerAbsXArray[markerIndex].Value;

				// At absX equal to startTime the formula would also give 0, so index keeps its
				// initial 0.
				if (m_markerAbsXArray[markerIndex].Value != startTime)
				{
					// A stopTime of zero is treated as having no usable span, and Y is marked NaN.
					if (stopTime != 0)
					{
						// Index scales the offset from startTime by the span
						// (stopTime - startTime). Example: 1001 points, startTime 0, stopTime
						// 2e-3, absX 1e-3 gives index 500.
						index = (trace.Length - 1) * ((absX - startTime) / (stopTime - startTime));
					}
					else
					{
						m_markerYArray[markerIndex].Value = double.NaN;
					}
				}
				// Outside the time range there is no sample to show, so Y is NaN.
				if ((m_markerTypeArray[markerIndex].Value).Equals(MarkerType.Normal))
				{
					if (HelperFunctions.IsInTheTimeRange(m_markerAbsXArray[markerIndex].Value, startTime, stopTime))
					{
						// Math.Round rounds halves to even, so an index of 2.5 reads sample 2 and
						// 3.5 reads sample 4.
						if (trace[(int) Math.Round(index)] is float)
						{
							float value = (float) trace[(int) Math.Round(index)];

							m_markerYArray[markerIndex].Value = (double) value;
						}
						else if (trace[(int) Math.Round(index)] is double)
						{
							m_markerYArray[markerIndex].Value = (double) trace[(int) Math.Round(index)];
						}
					}
					else
					{
						m_markerYArray[markerIndex].Value = double.NaN;
					}
				}
				else if ((m_markerTypeArray[markerIndex].Value).Equals(MarkerType.DeltaManual))
				{
					// Zero-based position of the reference marker, taken from the one-based
					// relative-to value.
					int		refIndex = m_relativeToArray[markerIndex].Value - 1;
					double	index2 = 0;

					// Both the delta marker and its reference must lie in the time range;
					// otherwise Y is NaN.
					if (HelperFunctions.IsInTheTimeRange(m_markerAbsXArray[markerIndex].Value, startTime, stopTime)
						&& HelperFunctions.IsInTheTimeRange(m_markerAbsXArray[refIndex].Value, startTime, stopTime))
					{
						ListValue	refTrace = null;
						
						// The reference marker may sit on a different trace. Its own one-based
						// trace number selects that trace.
						if (m_markerTraceArray[markerIndex].Value == m_markerTraceArray[refIndex].Value)
						{
							refTrace = trace;
						}
						else
						{
							refTrace = m_traceArray[m_markerTraceArray[refIndex].Value - 1].Value;
						}
						// The reference marker's sample index is computed on its own trace's
						// length scale using the same formula.
						if (m_markerAbsXArray[refIndex].Value != startTime)
						{
							// Example: refTrace length 501, startTime 0, stopTime 2e-3 and
							// reference X 5e-4 give index2 = 500 * 0.25 = 125.
							index2 = (refTrace.Length - 1) * (m_markerAbsXArray[refIndex].Value - startTime) / (stopTime - startTime);
						}

						// trace is already known to be non-empty, so this guards refTrace. If
						// refTrace is empty, Y keeps its previous value.
						if (trace.Length != 0 && refTrace.Length != 0)
						{
							// The reference sample is unboxed as the same type as this trace's
							// sample. Mixed sample types raise InvalidCastException, which the
							// catch below logs.
							if (trace[(int)Math.Round(index)] is float)
							{
								float f1 = (float) trace[(int) Math.Round(index)];
								float f2 = (float) refTrace[(int) Math.Round(index2)];

								m_markerYArray[markerIndex].Value = (double) f1 - (double) f2;
							}
							else if (trace[(int) Math.Round(index)] is double)
							{
								m_markerYArray[markerIndex].Value = (double) trace[(int) Math.Round(index)] - (double) refTrace[(int) Math.Round(index2)];
							}
						}
					}
					else
					{
						m_markerYArray[markerIndex].Value = double.NaN;
					}
				}
				else
				{
					// DeltaAuto and any other type land here. The catch below logs the exception
					// and Y stays as it was.
					throw new Exception("TDMarkerYArrayDepInfo.CalculateMarkerY: Unspecified MarkerType.");
				}
			}
			catch (Exception ex)
			{
				MessageLogger.Instance.Publish("TDMarkerYArrayDepInfo.CalculateMarkerY", EventLogEntryType.Error, ex.ToString());
			}
		}
	}

	/// <summary>
	/// Keeps marker state consistent with marker type: a DeltaAuto marker is off and any other type
	/// is on. It clears a marker's results when it is switched off.
	/// </summary>
	public class TDMarkerStateArrayDepInfo : ParameterArrayDepInfo
	{
		IBooleanParameterArray		m_markerStateArray;
		IDoubleParameterArray		m_markerYArray;
		IDoubleParameterArray		m_markerXIndexArray;
		IEnumParameterArray			m_markerTypeArray;

		public TDMarkerStateArrayDepInfo(IBooleanParameterArray markerStateArray, IDoubleParameterArray markerYArray, IDoubleParameterArray markerXIndexArray, IEnumParameterArray markerTypeArray) :
										 base(markerStateArray, null, new Type[] {typeof(TDMarkerTypeArrayDepInfo)})
		{
			m_markerStateArray = markerStateArray;
			m_markerYArray = markerYArray;
			m_markerXIndexArray = markerXIndexArray;
			m_markerTypeArray = markerTypeArray;
		}

		/// <summary>
		/// Turning a marker off sets its Y and X index to NaN, so stale readouts are not shown.
		/// </summary>
		public override void ElementChanged(int indexThatChanged)
		{
			if (!m_markerStateArray[indexThatChanged].Value)
			{
				m_markerYArray[indexThatChanged].Value = double.NaN;
				m_markerXIndexArray[indexThatChanged].Value = double.NaN;
			}
		}

		/// <summary>
		/// The instigator's ChangedIndex is read as a marker index into the type array.
		/// </summary>
		public override void Adjust()
		{
			ParameterArrayDepInfo	param = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			if (param != null)
			{
				if ((m_markerTypeArray[param.ChangedIndex].Value).Equals(MarkerType.DeltaAuto))
				{
					m_markerStateArray[param.ChangedIndex].Value = false;
				}
				else
				{
					m_markerStateArray[param.ChangedIndex].Value = true;
				}
			}
		}
	}

	/// <summary>
	/// Reacts to marker type changes by initialising X, setting display names and fixing reference
	/// or dependent markers; it also changes type when state or relative-to changes.
	/// </summary>
	public class TDMarkerTypeArrayDepInfo : ParameterArrayDepInfo
	{
		protected IEnumParameterArray				m_markerTypeArray;
		protected IDoubleParameterArray				m_markerAbsXArray;
		protected IDoubleParameterArray				m_markerXArray;
		protected IIntParameterArray				m_relativeToArray;
		protected IBooleanParameterArray			m_markerStateArray;
		protected IDoubleParameter					m_captureTime;
		protected IBooleanParameter					m_isMarkerCoupling;
		protected MeasurementBase					m_theMeas;
		/// <summary>
		/// Set by ElementFirstChanged. When ElementChanged follows for the same change, it skips
		/// MarkerTypeChanged once and clears the flag, so the work is not done twice.
		/// </summary>
		protected bool								m_isFirstChanged;
		/// <summary>
		/// True between the application's StateRecalling and StateRecalled events. While it is set,
		/// MarkerTypeChanged does nothing, so recalled values are not overwritten.
		/// </summary>
		protected bool								m_IsStateRecallingFlag;

		/// <summary>
		/// This constructor takes no measurement, so no recall events are subscribed and the recall
		/// flag stays false.
		/// </summary>
		public TDMarkerTypeArrayDepInfo(IEnumParameterArray markerTypeArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray,
			IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter captureTime) :
			base(markerTypeArray, null, m_superiors)
		{
			m_markerTypeArray = markerTypeArray;
			m_markerAbsXArray = markerAbsXArray;
			m_markerXArray = markerXArray;
			m_relativeToArray = relativeToArray;
			m_markerStateArray = markerStateArray;
			m_isMarkerCoupling = isMarkerCoupling;
			m_captureTime = captureTime;
		}

		public TDMarkerTypeArrayDepInfo(MeasurementBase meas, IEnumParameterArray markerTypeArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray,
										IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter captureTime) :
										base(markerTypeArray, null, m_superiors)
		{
			m_theMeas = meas;
			m_markerTypeArray = markerTypeArray;
			m_markerAbsXArray = markerAbsXArray;
			m_markerXArray = markerXArray;
			m_relativeToArray = relativeToArray;
			m_markerStateArray = markerStateArray;
			m_isMarkerCoupling = isMarkerCoupling;
			m_captureTime = captureTime;

			// Recall suppression works only when a measurement is supplied.
			if (m_theMeas != null)
			{
				m_theMeas.ParentApplication.StateRecalling += new EventHandler(app_StateRecalling);
				m_theMeas.ParentApplication.StateRecalled += new EventHandler(app_StateRecalled);
			}
		}

		public override void ElementFirstChanged(int indexThatChanged)
		{
			m_isFirstChanged = true;

			MarkerTypeChanged(indexThatChanged);
		}

		public override void ElementChanged(int indexThatChanged)
		{
			if (!m_isFirstChanged)
			{
				MarkerTypeChanged(indexThatChanged);
			}

			m_isFirstChanged = false;
		}

		/// <summary>
		/// Instigators are recognised by comparing the instigator's Name with the dependency-info
		/// type names.
		/// </summary>
		public override void Adjust()
		{
			ParameterArrayDepInfo	param = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			if (param == null)
			{
				return;
			}

			string		insigatorName = _dependencyResolver.Instigator.Name;
			int			changedIndex = param.ChangedIndex;
			MarkerType	previousType = (MarkerType) m_markerTypeArray[changedIndex].PreviousValue;
			MarkerType	currentType = (MarkerType) m_markerTypeArray[changedIndex].Value;

			//if relative to changed
			if (insigatorName == typeof(TDRelativeToArrayDepInfo).Name)
			{
				//set marker type to delta
				m_markerTypeArray[changedIndex].Value = MarkerType.DeltaManual;

				//when marker3's reference is marker1, but marker1 is Delta1, set marker1 to Normal
				int		relativeIndex = m_relativeToArray[changedIndex].Value - 1;

				// Example: marker 3 set relative to 1 gives relativeIndex 0; if marker 1 is
				// DeltaAuto, it becomes Normal.
				if ((MarkerType) m_markerTypeArray[relativeIndex].Value == MarkerType.DeltaAuto)
				{
					m_markerTypeArray[relativeIndex].Value = MarkerType.Normal;
				}
			}
			else if (insigatorName == typeof(TDMarkerStateArrayDepInfo).Name)
			{
				// A marker switched on while its type is DeltaAuto becomes Normal. A marker
				// switched off becomes DeltaAuto.
				if (m_markerStateArray[changedIndex].Value)
				{
					if (currentType == MarkerType.DeltaAuto)
					{
						m_markerTypeArray[changedIndex].Value = MarkerType.Normal;
					}
				}
				else
				{
					if (currentType != MarkerType.DeltaAuto)
					{
						m_markerTypeArray[changedIndex].Value = MarkerType.DeltaAuto;
					}
				}
			}
		}

		/// <summary>
		/// Coupling is saved, forced false for the X writes below, and restored at the end.
		/// </summary>
		protected virtual void MarkerTypeChanged(int indexThatChanged)
		{
			if (m_IsStateRecallingFlag)
				return;

			bool	isMarkerCoupling = m_isMarkerCoupling.Value;

			//temporarily set marker coupling false
			m_isMarkerCoupling.Value = false;

			// Runs first so that absolute X is valid before the delta X below is computed.
			InitMarkerXValue(indexThatChanged);

			if (m_markerTypeArray[indexThatChanged].Value.Equals(MarkerType.Normal))
			{
				//normal marker, set normal display name
				m_markerXArray[indexThatChanged].DisplayName = CommonMarkerStateFactory.GetNormalMarkerDisplayName(indexThatChanged);
			}
			else if (m_markerTypeArray[indexThatChanged].Value.Equals(MarkerType.DeltaManual))
			{
				//delta marker
				int		relativeIndex = m_relativeToArray[indexThatChanged].Value - 1;

				// The reference is placed at this marker's absolute X and its Y and X index are
				// recomputed at once. As a result, the delta X computed below starts at 0.
				if (m_markerTypeArray[relativeIndex].Value.Equals(MarkerType.DeltaAuto))
				{
					//reference marker is off, turn it on as normal marker at this marker's position
					m_markerTypeArray[relativeIndex].Value = MarkerType.Normal;
					m_markerStateArray[relativeIndex].Value = true;
					m_markerXArray[relativeIndex].Value = m_markerAbsXArray[indexThatChanged].Value;
					m_markerAbsXArray[relativeIndex].Value = m_markerAbsXArray[indexThatChanged].Value;

					((TDMarkerYArrayDepInfo)_dependencyResolver.GetDependencyInfo(typeof(TDMarkerYArrayDepInfo))).AdjustMarkerY(relativeIndex);
					((TDMarkerXIndexArrayDepInfo)_dependencyResolver.GetDependencyInfo(typeof(TDMarkerXIndexArrayDepInfo))).CalcMarkerXIndex(relativeIndex);
				}

				// Example: absolute X 3e-3 with the reference at 1e-3 gives a displayed X of 2e-3.
				m_markerXArray[indexThatChanged].Value = m_markerAbsXArray[indexThatChanged].Value - m_markerAbsXArray[relativeIndex].Value;
				m_markerXArray[indexThatChanged].DisplayName = CommonMarkerStateFactory.GetDeltaMarkerDisplayName(indexThatChanged);
			}
			else if (m_markerTypeArray[indexThatChanged].Value.Equals(MarkerType.DeltaAuto))
			{
				//delta markers referring to this marker become normal markers
				for (int i = 0; i < m_markerTypeArray.Size; i ++)
				{
					// The relative-to value is one-based, so a marker refers to indexThatChanged
					// through indexThatChanged + 1.
					if (m_markerTypeArray[i].Value.Equals(MarkerType.DeltaManual) && m_relativeToArray[i].Value == indexThatChanged + 1)
					{
						m_markerTypeArray[i].Value = MarkerType.Normal;
						m_markerStateArray[i].Value = true;
						// Once the marker is Normal, its displayed X is the absolute X rather than
						// a difference.
						m_markerXArray[i].Value = m_markerAbsXArray[i].Value;
						m_markerXArray[i].DisplayName = CommonMarkerStateFactory.GetNormalMarkerDisplayName(i);
						((TDMarkerYArrayDepInfo)_dependencyResolver.GetDependencyInfo(typeof(TDMarkerYArrayDepInfo))).AdjustMarkerY(i);
					}
				}
			}
			else
			{
				throw new Exception("TDMarkerTypeArrayDepInfo: Unsupported Marker Type is specified");
			}

			//restore marker coupling
			m_isMarkerCoupling.Value = isMarkerCoupling;
		}

		/// <summary>
		/// A marker coming from DeltaAuto starts mid-capture. For example, a captureTime of 10e-3
		/// places it at 5e-3.
		/// </summary>
		protected virtual void InitMarkerXValue(int index)
		{
			//when marker was off before, set its X to captureTime / 2
			if ((m_markerTypeArray[index].PreviousValue).Equals(MarkerType.DeltaAuto))
			{
				m_markerAbsXArray[index].Value = m_captureTime.Value / 2;
			}
		}

		#region event handler

		protected void app_StateRecalling(object sender, EventArgs e)
		{
			m_IsStateRecallingFlag = true;
		}

		

		protected void app_StateRecalled(object sender, EventArgs e)
		{
			m_IsStateRecallingFlag = false;
		}
		#endregion

		/// <summary>
		/// Static, so it is initialised before any constructor passes it to the base.
		/// </summary>
		static private Type[] m_superiors = new Type[] {typeof(TDMarkerStateArrayDepInfo), typeof(TDRelativeToArrayDepInfo)}; 
	}

	/// <summary>
	/// Has no superiors and no adjustments; its type is named in TDMarkerYArrayDepInfo's superior
	/// list.
	/// </summary>
	public class TDIsMarkerFctnOnArrayDepInfo : ParameterArrayDepInfo
	{

		public TDIsMarkerFctnOnArrayDepInfo(IBooleanParameterArray isMarkerFctnOnArray) : base(isMarkerFctnOnArray, null, null)
		{
		}
	}

	/// <summary>
	/// Has no superiors and no adjustments; its type is named in TDMarkerYArrayDepInfo's superior
	/// list.
	/// </summary>
	public class TDMarkerTraceArrayDepInfo : ParameterArrayDepInfo
	{

		public TDMarkerTraceArrayDepInfo(IIntParameterArray markerTraceArray) : base(markerTraceArray, null, null)
		{
		}
	}

	/// <summary>
	/// Checks each new relative-to value. It rejects a marker referring to itself, and turns on a
	/// reference marker that is off.
	/// </summary>
	public class TDRelativeToArrayDepInfo : ParameterArrayDepInfo
	{
		IIntParameterArray			m_markerRefArray;

		IBooleanParameterArray		m_markerStateArray;
		IEnumParameterArray			m_markerTypeArray;
		IDoubleParameterArray		m_markerXArray;
		IDoubleParameterArray		m_markerAbsXArray;

		/// <summary>
		/// With this constructor the state, type and X arrays stay null, so only the self-reference
		/// check runs.
		/// </summary>
		public TDRelativeToArrayDepInfo(IIntParameterArray relativeToArray) : base(relativeToArray, null, null)
		{
			m_markerRefArray = relativeToArray;
		}

		public TDRelativeToArrayDepInfo(IIntParameterArray relativeToArray, IBooleanParameterArray stateArray, IEnumParameterArray typeArray,
										IDoubleParameterArray xArray, IDoubleParameterArray absXArray) : base(relativeToArray, null, null)
		{
			m_markerRefArray = relativeToArray;

			m_markerStateArray = stateArray;
			m_markerTypeArray = typeArray;
			m_markerXArray = xArray;
			m_markerAbsXArray = absXArray;
		}

		/// <summary>
		/// Example: the marker at index 2 set relative to 3 refers to itself, so a
		/// settings-conflict warning is posted and the previous value is written back.
		/// </summary>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			int		oldValue = m_markerRefArray[indexThatChanged].PreviousValue;
			IMessageService	msgSrv = InstrumentServiceProvider.GetService<IMessageService>();

			if (indexThatChanged + 1	== m_markerRefArray[indexThatChanged].Value)
			{
				if (msgSrv != null)
				{
					msgSrv.PostWarningMsg(ScpiStatusNumber.SettingsConflict,
						ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.ErrorOnRelativeToMySelf),
						ResourceCatalog.files.Common.CommonResources.ErrorOnRelativeToMySelf);
				}

				m_markerRefArray[indexThatChanged].Value = oldValue;
			}
			//the calculation of relative marker goes wrong when marker1 off.
			else	if (m_markerStateArray!= null && m_markerStateArray[m_markerRefArray[indexThatChanged].Value - 1].Value == false)
			{
				int	markerIndex = m_markerRefArray[indexThatChanged].Value - 1;

				m_markerTypeArray[markerIndex].Value = MarkerType.Normal;
				m_markerStateArray[markerIndex].Value = true;
				m_markerXArray[markerIndex].Value = m_markerAbsXArray[indexThatChanged].Value;
				m_markerAbsXArray[markerIndex].Value = m_markerAbsXArray[indexThatChanged].Value;
				((TDMarkerYArrayDepInfo)_dependencyResolver.GetDependencyInfo(typeof(TDMarkerYArrayDepInfo))).AdjustMarkerY(markerIndex);
				((TDMarkerXIndexArrayDepInfo)_dependencyResolver.GetDependencyInfo(typeof(TDMarkerXIndexArrayDepInfo))).CalcMarkerXIndex(markerIndex);
			}
		}
	}

	/// <summary>
	/// Derives the any-marker-on flag from the state array. The flag is true as soon as one state
	/// is on, and false when none is on or the array is empty.
	/// </summary>
	public class TDIsAnyMarkerOnDepInfo : DataObjDepInfo
	{
		IBooleanParameter			m_isAnyMarkerOn;
		IBooleanParameterArray		m_markerStateArray;

		public TDIsAnyMarkerOnDepInfo(IBooleanParameter isAnyMarkerOn, IBooleanParameterArray markerStateArray) :
									  base(isAnyMarkerOn, typeof(TDMarkerStateArrayDepInfo))
		{
			m_isAnyMarkerOn = isAnyMarkerOn;
			m_markerStateArray = markerStateArray;
		}

		public override void Adjust()
		{
			foreach (IBooleanParameter state in m_markerStateArray)
			{
				if (state.Value)
				{
					m_isAnyMarkerOn.Value = true;
					return;
				}
			}

			m_isAnyMarkerOn.Value = false;
		}
	}

	/// <summary>
	/// Maintains the displayed marker X. For DeltaManual markers it is the absolute X minus the
	/// reference's absolute X; for all other types it equals the absolute X.
	/// </summary>
	public class TDMarkerRelXArrayDepInfo : ParameterArrayDepInfo
	{
		IDoubleParameterArray		m_markerXArray;
		IDoubleParameterArray		m_markerAbsXArray;
		IEnumParameterArray			m_markerTypeArray;
		IIntParameterArray			m_markerRefArray;

		public TDMarkerRelXArrayDepInfo(IDoubleParameterArray markerXArray, IDoubleParameterArray markerAbsXArray, IEnumParameterArray markerTypeArray,
										IIntParameterArray markerRefArray) : base(markerXArray, null, new Type[] {typeof(TDMarkerAbsXArrayDepInfo),
																												  typeof(TDMarkerTypeArrayDepInfo),
																												  typeof(TDRelativeToArrayDepInfo)})
		{
			m_markerXArray = markerXArray;
			m_markerAbsXArray = markerAbsXArray;
			m_markerTypeArray = markerTypeArray;
			m_markerRefArray = markerRefArray;
		}

		public override void Adjust()
		{
			ParameterArrayDepInfo	param = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			if (param == null)
			{
				return;
			}

			// ChangedIndex is used as a marker index for every superior: absolute X, type and
			// relative-to.
			int		changedIndex = param.ChangedIndex;

			if ((m_markerTypeArray[changedIndex].Value).Equals(MarkerType.DeltaManual))
			{
				int	refIndex = m_markerRefArray[changedIndex].Value - 1;

				// Example: marker X 4e-3 with the reference at 1e-3 displays 3e-3.
				m_markerXArray[changedIndex].Value = m_markerAbsXArray[changedIndex].Value - m_markerAbsXArray[refIndex].Value;
			}
			else
			{
				m_markerXArray[changedIndex].Value = m_markerAbsXArray[changedIndex].Value;
			}
		}
	}
}
