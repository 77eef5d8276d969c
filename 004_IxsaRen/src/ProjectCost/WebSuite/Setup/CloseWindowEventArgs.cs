using System;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
	/// <summary>
	/// EventArgs for use with DialogWindowRequestClose events.
	/// </summary>
	internal class CloseWindowEventArgs : EventArgs
	{
		#region Functions
		/// <summary>
		/// Create some EventArgs for DialogWindowRequestClose events.
		/// </summary>
		/// <param name="dialogResult">The value that will be used to populate the Window.DialogResult property.</param>
		public CloseWindowEventArgs(bool? dialogResult)
		{
			DialogResult = dialogResult;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Get the value that will be used to populate the Window.DialogResult property.
		/// </summary>
		public bool? DialogResult { get; private set; }
		#endregion
	}


}
