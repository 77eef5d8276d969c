/*
 * Holds one row of a grid: a project and task selection, a task number and seven decimal values,
 * Time0 through Time6. Each setter stores its value and raises a change notification through the
 * Observable base. Validation messages are attached to individual properties with AddError and
 * removed with RemoveError. Callers switch each message on or off by passing true or false to the
 * matching method. ProjectId and TaskId start as String.Empty rather than null.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
	public class WeekRowViewModel : Observable
	{
		/// <summary>
		/// Each AddError call below is paired with a RemoveError call that uses the same constant,
		/// so editing a string here keeps both sides in step.
		/// </summary>
		private static class DataErrorMessages
		{
			public const string InvalidProjectId = "Project ID not found or not allowed";
			public const string InvalidTaskId = "Task ID not found or not allowed";
			public const string SelectAProject = "Select a Project ID";
			public const string SelectAProjectAndTask = "Select a Project ID and Task ID";
		}
		
		public WeekRowViewModel()
		{

		}

		private String projectIdField = String.Empty;
		public String ProjectId
		{
			get
			{
				return projectIdField;
			}
			set
			{
				projectIdField = value;
				// ProjectId and TaskId pass an extra true argument to OnPropertyChanged that the
				// TaskNumber and Time setters do not; keep that difference if these setters are
				// copied.
				OnPropertyChanged("ProjectId", true);
			}
		}

		private String taskIdField = String.Empty;
		public String TaskId
		{
			get
			{
				return taskIdField;
			}
			set
			{
				taskIdField = value;
				OnPropertyChanged("TaskId", true);
			}
		}
		
		private Int32 taskNumberField;
		public Int32 TaskNumber
		{
			get
			{
				return taskNumberField;
			}
			set
			{
				taskNumberField = value;
				OnPropertyChanged("TaskNumber");
			}
		}

		private Decimal time0Field;
		public Decimal Time0
		{
			get
			{
				return time0Field;
			}
			set
			{
				time0Field = value;
				OnPropertyChanged("Time0");
			}
		}

		private Decimal time1Field;
		public Decimal Time1
		{
			get
			{
				return time1Field;
			}
			set
			{
				time1Field = value;
				OnPropertyChanged("Time1");
			}
		}

		private Decimal time2Field;
		public Decimal Time2
		{
			get
			{
				return time2Field;
			}
			set
			{
				time2Field = value;
				OnPropertyChanged("Time2");
			}
		}

		private Decimal time3Field;
		public Decimal Time3
		{
			get
			{
				return time3Field;
			}
			set
			{
				time3Field = value;
				OnPropertyChanged("Time3");
			}
		}

		private Decimal time4Field;
		public Decimal Time4
		{
			get
			{
				return time4Field;
			}
			set
			{
				time4Field = value;
				OnPropertyChanged("Time4");
			}
		}

		private Decimal time5Field;
		public Decimal Time5
		{
			get
			{
				return time5Field;
			}
			set
			{
				time5Field = value;
				OnPropertyChanged("Time5");
			}
		}

		private Decimal time6Field;
		public Decimal Time6
		{
			get
			{
				return time6Field;
			}
			set
			{
				time6Field = value;
				OnPropertyChanged("Time6");
			}
		}

		/// <summary>
		/// Always returns 2; it has no backing field and raises no notification.
		/// </summary>
		public Int32 TimeRoundTo
		{
			get { return 2; }
		}

		/// <summary>
		/// Removes only the SelectAProjectAndTask message from each of the seven Time properties;
		/// errors added under any other message stay in place.
		/// </summary>
		public void ClearTimeErrors()
		{
			RemoveError("Time0", DataErrorMessages.SelectAProjectAndTask);
			RemoveError("Time1", DataErrorMessages.SelectAProjectAndTask);
			RemoveError("Time2", DataErrorMessages.SelectAProjectAndTask);
			RemoveError("Time3", DataErrorMessages.SelectAProjectAndTask);
			RemoveError("Time4", DataErrorMessages.SelectAProjectAndTask);
			RemoveError("Time5", DataErrorMessages.SelectAProjectAndTask);
			RemoveError("Time6", DataErrorMessages.SelectAProjectAndTask);
		}

		/// <summary>
		/// Passing false removes only the InvalidProjectId message, so any other error on ProjectId
		/// is left alone.
		/// </summary>
		public void InvalidProjectId(Boolean isInvalid)
		{
			if (isInvalid)
			{
				AddError("ProjectId", DataErrorMessages.InvalidProjectId);
			}
			else
			{
				RemoveError("ProjectId", DataErrorMessages.InvalidProjectId);
			}
		}

		public void InvalidTaskId(Boolean isInvalid)
		{
			if (isInvalid)
			{
				AddError("TaskId", DataErrorMessages.InvalidTaskId);
			}
			else
			{
				RemoveError("TaskId", DataErrorMessages.InvalidTaskId);
			}
		}

		/// <summary>
		/// The message is attached to TaskId, not ProjectId, so it can appear alongside
		/// InvalidTaskId on the same property; clearing one leaves the other.
		/// </summary>
		public void SelectAProject(Boolean select)
		{
			if (select)
			{
				AddError("TaskId", DataErrorMessages.SelectAProject);
			}
			else
			{
				RemoveError("TaskId", DataErrorMessages.SelectAProject);
			}
		}

		/// <summary>
		/// Time0Error through Time6Error differ only in the property name. Each toggles the same
		/// SelectAProjectAndTask message that ClearTimeErrors removes all at once.
		/// </summary>
		public void Time0Error(Boolean hasError)
		{
			if (hasError)
			{
				AddError("Time0", DataErrorMessages.SelectAProjectAndTask);
			}
			else
			{
				RemoveError("Time0", DataErrorMessages.SelectAProjectAndTask);
			}
		}

		public void Time1Error(Boolean hasError)
		{
			if (hasError)
			{
				AddError("Time1", DataErrorMessages.SelectAProjectAndTask);
			}
			else
			{
				RemoveError("Time1", DataErrorMessages.SelectAProjectAndTask);
			}
		}

		public void Time2Error(Boolean hasError)
		{
			if (hasError)
			{
				AddError("Time2", DataErrorMessages.SelectAProjectAndTask);
			}
			else
			{
				RemoveError("Time2", DataErrorMessages.SelectAProjectAndTask);
			}
		}

		public void Time3Error(Boolean hasError)
		{
			if (hasError)
			{
				AddError("Time3", DataErrorMessages.SelectAProjectAndTask);
			}
			else
			{
				RemoveError("Time3", DataErrorMessages.SelectAProjectAndTask);
			}
		}

		public void Time4Error(Boolean hasError)
		{
			if (hasError)
			{
				AddError("Time4", DataErrorMessages.SelectAProjectAndTask);
			}
			else
			{
				RemoveError("Time4", DataErrorMessages.SelectAProjectAndTask);
			}
		}

		public void Time5Error(Boolean hasError)
		{
			if (hasError)
			{
				AddError("Time5", DataErrorMessages.SelectAProjectAndTask);
			}
			else
			{
				RemoveError("Time5", DataErrorMessages.SelectAProjectAndTask);
			}
		}

		public void Time6Error(Boolean hasError)
		{
			if (hasError)
			{
				AddError("Time6", DataErrorMessages.SelectAProjectAndTask);
			}
			else
			{
				RemoveError("Time6", DataErrorMessages.SelectAProjectAndTask);
			}
		}
	}
}
