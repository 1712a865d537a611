/*
 * Builds a form whose grid has a check-box combo column offering red, green and blue, a date
 * column and a time column, adds two rows of values, and runs the form.
 */
using System;
using System.Windows.Forms;
using PresentationControls;

// A grid with a column of each of the library's cells, to try them by hand.
static class Program
{
	[STAThread]
	static void Main()
	{
		DataGridViewCheckBoxComboBoxColumn colours = new DataGridViewCheckBoxComboBoxColumn { HeaderText = "Colours" };
		colours.Items.Add("red");
		colours.Items.Add("green");
		colours.Items.Add("blue");
		DataGridView grid = new DataGridView { Dock = DockStyle.Fill };
		grid.Columns.Add(colours);
		grid.Columns.Add(new DataGridViewColumn(new DataGridViewCalendarCell()) { HeaderText = "Date", Width = 200 });
		grid.Columns.Add(new DataGridViewColumn(new DataGridViewTimeCell()) { HeaderText = "Time" });
		DateTime today = DateTime.Today;
		// Values follow column order; 9.5 hours after midnight today is 09:30, and 17.75 is 17:45.
		grid.Rows.Add("red, blue", new DateTime(2026, 3, 4), today.AddHours(9.5));
		grid.Rows.Add("green", new DateTime(2027, 5, 6), today.AddHours(17.75));
		Form form = new Form { Text = "PresentationControls", Width = 560 };
		form.Controls.Add(grid);
		Application.Run(form);
	}
}
