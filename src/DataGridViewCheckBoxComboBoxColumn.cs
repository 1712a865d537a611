using System.Collections.Generic;
using System.Windows.Forms;

namespace PresentationControls
{
	/// <summary>
	/// Grid column of CheckBoxComboBoxCells whose choices are its Items.
	/// </summary>
	public class DataGridViewCheckBoxComboBoxColumn : DataGridViewColumn
	{
		public DataGridViewCheckBoxComboBoxColumn() : base(new CheckBoxComboBoxCell())
		{
		}

		public List<object> Items { get; } = new List<object>();
	}
}
