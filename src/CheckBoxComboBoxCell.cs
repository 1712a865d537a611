using System;
using System.Windows.Forms;

namespace PresentationControls
{
    /// <summary>
    /// Grid cell holding several choices from the column's Items as comma-separated text.
    /// </summary>
    public class CheckBoxComboBoxCell : DataGridViewTextBoxCell
	{
		public CheckBoxComboBoxCell() : base()
		{
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
			DataGridViewCellStyle dataGridViewCellStyle)
		{
			if(Type.GetType("Mono.Runtime") == null)
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			CheckBoxComboBoxEditingControl orec
				= DataGridView.EditingControl as CheckBoxComboBoxEditingControl;
			DataGridViewCheckBoxComboBoxColumn col
				= OwningColumn as DataGridViewCheckBoxComboBoxColumn;

			// Clears first so reopening the editor does not duplicate items from the previous
			// edit.
			orec.Items.Clear();

			foreach(object var in col.Items)
			{
				orec.Items.Add(var);
				if(Value != null)
				{
					string[] tokens = Value.ToString().Split(',');
					// Each just-added item starts unchecked and is checked if any trimmed token
					// equals its text; matching is case-sensitive.
					orec.CheckBoxItems[orec.CheckBoxItems.Count - 1].Checked = false;
					foreach(string s in tokens)
					{
						if(s.Trim() == var.ToString())
						{
							orec.CheckBoxItems[orec.CheckBoxItems.Count - 1].Checked
								= true;
						}
					}
				}
			}

			if(Value == null)
			{
				// A null value opens the editor with an empty string rather than null.
				orec.Value = (string)DefaultNewRowValue;
			}
			else
			{
				orec.Value = Value.ToString();
			}
		}

		public override Type EditType
		{
			get
			{
				return typeof(CheckBoxComboBoxEditingControl);
			}
		}

		public override Type ValueType
		{
			get
			{
				return typeof(string);
			}
		}

		public override object DefaultNewRowValue
		{
			get
			{
				return string.Empty;
			}
		}
    }
}
