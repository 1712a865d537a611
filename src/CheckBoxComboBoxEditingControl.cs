/*
 * Turns a combo box into a multi-select. Each item added to Items gets a CheckBox, held at the
 * same index in CheckBoxItems and, wrapped in a ToolStripControlHost, in a drop-down shown instead
 * of the native list. Ticking or clearing a box rebuilds Value, the combo's Text, from the checked
 * boxes. Each Text change flags the edit and marks the grid's current cell dirty, and the grid
 * moves the cell's value in and out as that text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace PresentationControls
{
	/// <summary>
	/// Combo box whose drop-down holds a check box per item; its Value is the checked items' texts
	/// joined by ", ". A CheckBoxComboBoxCell hosts it in its grid while the cell is edited.
	/// </summary>
	public class CheckBoxComboBoxEditingControl : ComboBox, IDataGridViewEditingControl
	{
		private readonly ToolStripDropDown dropDown = new ToolStripDropDown();

		public CheckBoxComboBoxEditingControl()
		{
			Items.CollectionChanged += ItemsChanged;
		}

		/// <summary>
		/// Hides ComboBox.Items, so items never reach the native list; the initializer runs before
		/// the constructor subscribes ItemsChanged.
		/// </summary>
		public new ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

		public List<CheckBox> CheckBoxItems { get; } = new List<CheckBox>();

		public string Value
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		public DataGridView EditingControlDataGridView { get; set; }

		public int EditingControlRowIndex { get; set; }

		public bool EditingControlValueChanged { get; set; }

		public object EditingControlFormattedValue
		{
			get
			{
				return Value;
			}
			set
			{
				Value = (string)value;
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
			return Value;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			Font = dataGridViewCellStyle.Font;
		}

		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			return !dataGridViewWantsInputKey;
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		private void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if(e.Action == NotifyCollectionChangedAction.Reset)
			{
				CheckBoxItems.Clear();
				dropDown.Items.Clear();
			}
			else if(e.Action == NotifyCollectionChangedAction.Add)
			{
				CheckBox box = new CheckBox();
				// Add and Insert raise one event per item, so only the first is read;
				// NewStartingIndex keeps both lists aligned with Items.
				box.Text = e.NewItems[0].ToString();
				box.CheckedChanged += CheckBoxChanged;
				CheckBoxItems.Insert(e.NewStartingIndex, box);
				dropDown.Items.Insert(e.NewStartingIndex, new ToolStripControlHost(box));
			}
		}

		private void CheckBoxChanged(object sender, EventArgs e)
		{
			List<string> texts = new List<string>();
			foreach(CheckBox box in CheckBoxItems)
			{
				if(box.Checked)
				{
					texts.Add(box.Text);
				}
			}
			// Order follows the items, not the clicks: with red and blue checked this gives "red,
			// blue", and with none checked it gives an empty string.
			Value = string.Join(", ", texts);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			EditingControlValueChanged = true;
			if(EditingControlDataGridView != null)
			{
				EditingControlDataGridView.NotifyCurrentCellDirty(true);
			}
		}

		// Shows the check boxes under the box in place of the combo box's own list.
		protected override void OnDropDown(EventArgs e)
		{
			base.OnDropDown(e);
			// Deferred until the drop-down event is handled, then the native list is closed and
			// the boxes are shown Height pixels down, under the combo.
			BeginInvoke((Action)delegate
			{
				DroppedDown = false;
				dropDown.Show(this, 0, Height);
			});
		}
	}
}
