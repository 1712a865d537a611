/*
 * Time cell shown in the current UI culture's short time pattern and edited through a
 * TimeEditingControl. Its start value comes from the cell value and is clamped into
 * MinDate..MaxDate. The control's limits are then set to those same bounds.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace PresentationControls
{
	public class DataGridViewTimeCell : DataGridViewTextBoxCell
	{
        public DateTime MinDate = DateTimePicker.MinimumDateTime;
        public DateTime MaxDate = DateTimePicker.MaximumDateTime;

		public DataGridViewTimeCell() : base()
		{
			this.Style.Format = Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern;
		}

		public override void InitializeEditingControl(int rowIndex,
			object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			if(Type.GetType("Mono.Runtime") == null)
			base.InitializeEditingControl(rowIndex,
				initialFormattedValue, dataGridViewCellStyle);

			TimeEditingControl ctl
				= this.DataGridView.EditingControl as TimeEditingControl;
			if(Value == null)
			{
				ctl.Value = DateTime.Now;
			}
            else
            {
                System.DateTime dt ;
                // This compares references, so only a Value holding that same empty string
                // instance takes the parse branch, which reads the formatted text passed in.
                if (Value == (object)"")
                {
                    dt = DateTime.Parse((string)initialFormattedValue);
                }
                else
                {
                    if (Value is DateTime)
                    {
                        dt = (DateTime)Value;
                    }
                    else
                    {
                        // A value that is neither empty nor a DateTime leaves the control's
                        // current value, which is then clamped.
                        dt = ctl.Value;
                    }
                }

                if (dt > MaxDate) dt = MaxDate;
                else if (dt < MinDate) dt = MinDate;

                ctl.Value = dt;
            }

            // Unlike the calendar cell, the picker's own limits match the clamp bounds.
            ctl.MinDate = MinDate;
            ctl.MaxDate = MaxDate;
        }

        public override Type EditType
		{
			get
			{
				return typeof(TimeEditingControl);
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
