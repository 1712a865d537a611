/*
 * Date cell that edits through a CalendarEditingControl and picks its starting date from the cell
 * value. A null value gives the current time, an empty string gives the row Tag's Date property,
 * and anything else is parsed as text. The result is then clamped into MinDate..MaxDate.
 */
using System;
using System.Windows.Forms;

namespace PresentationControls
{
	public class DataGridViewCalendarCell : DataGridViewTextBoxCell
	{
        /// <summary>
        /// These bounds only clamp the initial editor value; the control's own limits are set to
        /// the full DateTimePicker range.
        /// </summary>
        public DateTime MinDate = DateTime.MinValue;
        public DateTime MaxDate = DateTime.MaxValue;

        public DataGridViewCalendarCell() : base()
        {
            this.Style.Format = "dddd d MMMM yyyy";
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            if (Type.GetType("Mono.Runtime") == null)
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            CalendarEditingControl ctl = this.DataGridView.EditingControl as CalendarEditingControl;
            if (Value == null)
            {
                ctl.Value = System.DateTime.Now;
            }
            else
            {
                System.DateTime dt = System.DateTime.Now;
                // If Tag has no property named Date, dt keeps the current time, and a Date
                // property that is not a DateTime makes the cast throw.
                if ("".Equals(Value))
                {
                    foreach (System.Reflection.PropertyInfo property in DataGridView.CurrentRow.Tag.GetType().GetProperties())
                    {
                        if (property.Name == "Date")
                        {
                            dt = (DateTime)property.GetValue(DataGridView.CurrentRow.Tag, null);
                        }
                    }
                }
                else
                {
                    // DateTime.Parse uses the current culture and throws FormatException on text
                    // it cannot read.
                    dt = DateTime.Parse(Value.ToString());
                }

                if (dt > MaxDate) dt = MaxDate;
                else if (dt < MinDate) dt = MinDate;

                ctl.Value = dt;
            }

            // These limits are set after the value, so the user can pick dates outside
            // MinDate..MaxDate.
            ctl.MinDate = DateTimePicker.MinimumDateTime;
            ctl.MaxDate = DateTimePicker.MaximumDateTime;
        }

        public override Type EditType
        {
            get
            {
                return typeof(CalendarEditingControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(DateTime);
            }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                return null;
            }
        }
    }
}
