using System.Windows.Forms;

namespace PresentationControls
{
	/// <summary>
	/// Time picker with up-down buttons that a DataGridViewTimeCell hosts while it is edited.
	/// </summary>
	public class TimeEditingControl : CalendarEditingControl
	{
		public TimeEditingControl()
		{
			Format = DateTimePickerFormat.Time;
			ShowUpDown = true;
		}
	}
}
