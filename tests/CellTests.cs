/*
 * Drives each cell through a real edit. Grid puts one column and one value per row into a grid on
 * a shown Form under en-US. Edit makes a row's cell current, starts editing and casts the hosted
 * control. Each test changes that control and ends or cancels the edit to check the cell. Colours
 * builds the red, green, blue check-box grid and Checks reads its boxes.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using PresentationControls;
using Xunit;

// Every test shows a grid on a Form, so they stay in this one class and run one at a time.
public class CellTests
{
	static DataGridView Grid(DataGridViewColumn column, params object[] values)
	{
		// Fixing the culture keeps the asserted dates and times the same on any machine.
		Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
		DataGridView grid = new DataGridView();
		grid.Columns.Add(column);
		foreach(object value in values)
		{
			grid.Rows.Add(value);
		}
		Form form = new Form();
		form.Controls.Add(grid);
		form.Show();
		return grid;
	}

	static T Edit<T>(DataGridView grid, int row) where T : Control
	{
		grid.CurrentCell = grid[0, row];
		// BeginEdit returns false when no edit starts, so the assert fails before the cast.
		Assert.True(grid.BeginEdit(false));
		return (T)grid.EditingControl;
	}

	static DataGridView Colours(params object[] values)
	{
		DataGridViewCheckBoxComboBoxColumn column = new DataGridViewCheckBoxComboBoxColumn();
		column.Items.Add("red");
		column.Items.Add("green");
		column.Items.Add("blue");
		return Grid(column, values);
	}

	static bool[] Checks(CheckBoxComboBoxEditingControl combo)
	{
		// One entry per item in item order: { true, false, true } means red and blue.
		return combo.CheckBoxItems.ConvertAll(box => box.Checked).ToArray();
	}

	[Fact]
	public void CheckedItemsGoBackIntoTheCell()
	{
		DataGridView grid = Colours("red, blue");
		CheckBoxComboBoxEditingControl combo = Edit<CheckBoxComboBoxEditingControl>(grid, 0);
		Assert.Equal(new[] { true, false, true }, Checks(combo));
		// Green is ticked before red is cleared, yet the text comes out in item order.
		combo.CheckBoxItems[1].Checked = true;
		combo.CheckBoxItems[0].Checked = false;
		Assert.True(grid.EndEdit());
		Assert.Equal("green, blue", grid[0, 0].Value);
	}

	[Fact]
	public void ReopenedAndNewRowCellsShowOnlyTheirOwnChoices()
	{
		DataGridView grid = Colours("red, blue", "green");
		Edit<CheckBoxComboBoxEditingControl>(grid, 0);
		grid.EndEdit();
		CheckBoxComboBoxEditingControl combo = Edit<CheckBoxComboBoxEditingControl>(grid, 1);
		// Row 1 holds only green, so no box may stay checked from row 0's edit.
		Assert.Equal(new[] { false, true, false }, Checks(combo));
		grid.EndEdit();
		// The new row's cell has no value, so the text is empty and nothing is checked.
		combo = Edit<CheckBoxComboBoxEditingControl>(grid, grid.NewRowIndex);
		Assert.Equal("", combo.Value);
		Assert.Equal(new[] { false, false, false }, Checks(combo));
	}

	[Fact]
	public void PickedDateGoesBackIntoTheCell()
	{
		DataGridView grid = Grid(new DataGridViewColumn(new DataGridViewCalendarCell()), new DateTime(2026, 3, 4));
		Assert.Equal("Wednesday 4 March 2026", grid[0, 0].FormattedValue);
		CalendarEditingControl picker = Edit<CalendarEditingControl>(grid, 0);
		Assert.Equal(new DateTime(2026, 3, 4), picker.Value);
		// Setting Value marks the cell dirty through OnValueChanged, so EndEdit commits the new
		// date.
		picker.Value = new DateTime(2027, 5, 6);
		Assert.True(grid.EndEdit());
		Assert.Equal(new DateTime(2027, 5, 6), grid[0, 0].Value);
		Assert.Equal("Thursday 6 May 2027", grid[0, 0].FormattedValue);
	}

	[Fact]
	public void PickedTimeGoesBackIntoTheCell()
	{
		DateTime today = DateTime.Today;
		DataGridView grid = Grid(new DataGridViewColumn(new DataGridViewTimeCell()), today.AddHours(9.5));
		TimeEditingControl picker = Edit<TimeEditingControl>(grid, 0);
		Assert.Equal(today.AddHours(9.5), picker.Value);
		picker.Value = today.AddHours(17.75);
		Assert.True(grid.EndEdit());
		Assert.Equal(today.AddHours(17.75), grid[0, 0].Value);
	}

	[Fact]
	public void EditorsOpenWithinTheCellsLimitsOrAtTheRowTagsDate()
	{
		DataGridView grid = Grid(new DataGridViewColumn(new DataGridViewCalendarCell()), new DateTime(2027, 2, 1), "");
		((DataGridViewCalendarCell)grid[0, 0]).MaxDate = new DateTime(2026, 12, 31);
		grid.Rows[1].Tag = new { Date = new DateTime(2025, 7, 8) };
		// 1 February 2027 is past the 31 December 2026 maximum, so the editor opens at the
		// maximum; row 1's empty value gives way to the Date in its Tag.
		Assert.Equal(new DateTime(2026, 12, 31), Edit<CalendarEditingControl>(grid, 0).Value);
		grid.CancelEdit();
		Assert.Equal(new DateTime(2025, 7, 8), Edit<CalendarEditingControl>(grid, 1).Value);

		DateTime today = DateTime.Today;
		grid = Grid(new DataGridViewColumn(new DataGridViewTimeCell()), today.AddHours(23.25));
		DataGridViewTimeCell cell = (DataGridViewTimeCell)grid[0, 0];
		cell.MinDate = today.AddHours(8);
		cell.MaxDate = today.AddHours(18);
		TimeEditingControl picker = Edit<TimeEditingControl>(grid, 0);
		// 23:15 lies past the 18:00 maximum, so the picker opens at 18:00 with the cell's limits.
		Assert.Equal(today.AddHours(18), picker.Value);
		Assert.Equal(cell.MinDate, picker.MinDate);
		Assert.Equal(cell.MaxDate, picker.MaxDate);
	}
}
