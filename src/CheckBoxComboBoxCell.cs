/*
 * Edits a comma-separated string value through a CheckBoxComboBoxEditingControl. When editing
 * starts, the editor is refilled from the owning column's items. Each item whose text matches a
 * token of the cell value is checked, and the editor then receives the whole string.
 */
using System;
using System.Windows.Forms;

namespace PresentationControls
{
    public class CheckBoxComboBoxCell : DataGridViewTextBoxCell
	{
		public CheckBoxComboBoxCell() : base()
		{
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
			DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Base initialization runs only when the Mono.Runtime type cannot be loaded.
			if(Type.GetType("Mono.Runtime") == null)
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			CheckBoxComboBoxEditingControl editor
				= DataGridView.EditingControl as CheckBoxComboBoxEditingControl;
			DataGridViewCheckBoxComboBoxColumn col
				= OwningColumn as DataGridViewCheckBoxComboBoxColumn;

			// Clearing first keeps items from an earlier edit from piling up in the reused editor.
			editor.Items.Clear();

			foreach(object item in col.Items)
			{
				editor.Items.Add(item);
				if(Value != null)
				{
					string[] tokens = Value.ToString().Split(',');
					// Count - 1 addresses the checkbox entry of the item just added. It is
					// unchecked first, then checked if any trimmed token equals its text, so "A,
					// B" checks items "A" and "B".
					editor.CheckBoxItems[editor.CheckBoxItems.Count - 1].Checked = false;
					foreach(string s in tokens)
					{
						if(s.Trim() == item.ToString())
						{
							editor.CheckBoxItems[editor.CheckBoxItems.Count - 1].Checked
								= true;
						}
					}
				}
			}

			if(Value == null)
			{
				editor.Value = (string)DefaultNewRowValue;
			}
			else
			{
				editor.Value = Value.ToString();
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
