/*
 * Fits a DateTimePicker to the grid's editing-control contract. The grid moves its value in and
 * out as invariant round-trip text and copies the cell's font onto it. Any change of the picked
 * value flags the edit and marks the current cell dirty.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace PresentationControls
{
	/// <summary>
	/// Date picker that a DataGridViewCalendarCell hosts in its grid while the cell is edited.
	/// </summary>
	public class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
	{
		public DataGridView EditingControlDataGridView { get; set; }

		public int EditingControlRowIndex { get; set; }

		public bool EditingControlValueChanged { get; set; }

		// Round-trip text, so that the grid parses back the same date and time.
		public object EditingControlFormattedValue
		{
			get
			{
				return Value.ToString("o", CultureInfo.InvariantCulture);
			}
			set
			{
				// The cast throws on non-string values; text from the getter, such as
				// 2026-03-04T00:00:00.0000000, parses back to the same value.
				Value = DateTime.Parse((string)value, CultureInfo.InvariantCulture);
			}
		}

		public Cursor EditingPanelCursor
		{
			get
			{
				return Cursor;
			}
		}

		public bool RepositionEditingControlOnValueChange
		{
			get
			{
				return false;
			}
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			Font = dataGridViewCellStyle.Font;
		}

		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// KeyCode strips Shift, Control and Alt, so arrows, Home and End stay with the picker
			// even when modified; other keys go to the grid when it wants them.
			switch(keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Home:
				case Keys.End:
					return true;
				default:
					return !dataGridViewWantsInputKey;
			}
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		protected override void OnValueChanged(EventArgs eventargs)
		{
			base.OnValueChanged(eventargs);
			EditingControlValueChanged = true;
			// The grid is null until it attaches the control, so value changes before then only
			// set the flag.
			if(EditingControlDataGridView != null)
			{
				EditingControlDataGridView.NotifyCurrentCellDirty(true);
			}
		}
	}
}
