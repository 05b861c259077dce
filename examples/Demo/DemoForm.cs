/*
 * Demo window that puts each of the library's controls on one form and wires its change event to
 * Report, so every edit, selection, sort or key lookup shows in the status label and on the
 * console. The constructor sets each control up, hooks its events and places it with Place. The
 * grid uses all three ExtGrid hooks: BeginCellEdit picks an editor for each column, SortKeyNeeded
 * adjusts the keys of a multi column sort, and CellFormatting shows the IP column in dotted form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalrator.ExtendedCSharpItems.Classes;
using Zalrator.ExtendedCSharpItems.Controls;
using Zalrator.ExtendedCSharpItems.ExtGrid;

namespace Demo
{
    /// <summary>
    /// One form with the library's controls; each change is shown in the status label and printed.
    /// </summary>
    public class DemoForm : Form
    {
        /// <summary>
        /// Holds only the latest change, because every call to Report overwrites it.
        /// </summary>
        Label status = new Label();
        NumberBox number = new NumberBox();
        FloatBox real = new FloatBox();
        IPBox address = new IPBox();
        IPBox mask = new IPBox();
        ColorCombo color = new ColorCombo();
        PureCheckBox check = new PureCheckBox();
        TreeViewExt tree = new TreeViewExt();
        ExtGrid grid = new ExtGrid();
        ListBox names = new ListBox();
        Lookup lookup = new Lookup();

        public DemoForm()
        {
            Text = "Zalrator.ExtendedCSharpItems";
            ClientSize = new Size(720, 440);

            number.Min = 10;
            number.Max = 500;
            number.Default = 100;
            number.Value = 100;
            number.ValueChanged += delegate { Report("NumberBox", number.Value); };
            real.ValueChanged += delegate { Report("FloatBox", real.Value); };
            address.Value = 0xC0A8010A;
            mask.Mask = 24;
            // The two IP boxes report when the focus leaves them, not on every keystroke.
            address.Leave += delegate { Report("IPBox", Ip(address.Value)); };
            mask.Leave += delegate { Report("IPBox mask", mask.Mask); };
            color.EmptyColor = true;
            color.TransparentColor = true;
            color.SelectedIndexChanged += delegate { Report("ColorCombo", color.SelectedColor); };
            check.TriState = true;
            check.CheckedChanged += delegate { Report("PureCheckBox", check.CheckState); };

            Place(number, 10, 10, 120);
            Place(real, 140, 10, 120);
            Place(address, 270, 10, 106);
            Place(mask, 390, 10, 106);
            Place(color, 510, 10, 120);
            Place(check, 640, 10, 21);

            tree.Nodes.Add(new TreeNodeExt("Fruit", new TreeNodeExt[] { new TreeNodeExt("Apple"), new TreeNodeExt("Pear") }));
            tree.Nodes.Add(new TreeNodeExt("Vegetables", new TreeNodeExt[] { new TreeNodeExt("Carrot"), new TreeNodeExt("Leek") }));
            tree.ExpandAll();
            // Both events are hooked because TreeViewExt changes the selection on a mouse click,
            // with or without Ctrl, and on a keyboard move before these events are raised, so
            // ShowTree always sees the new selection.
            tree.NodeMouseClick += delegate { ShowTree(); };
            tree.AfterSelect += delegate { ShowTree(); };
            Place(tree, 10, 50, 150);
            tree.Height = 200;

            grid.AllowUserToAddRows = false;
            AddColumn("Text", typeof(string));
            AddColumn("Number", typeof(uint));
            AddColumn("Float", typeof(double));
            AddColumn("IP", typeof(uint));
            AddColumn("Bool", typeof(bool));
            grid.CellFormatting += delegate(object sender, DataGridViewCellFormattingEventArgs e)
            {
                // Only column 3 holds addresses as uint; FormattingApplied tells the grid that the
                // dotted text is final.
                if (e.ColumnIndex == 3 && e.Value is uint) { e.Value = Ip((uint)e.Value); e.FormattingApplied = true; }
            };
            grid.Rows.Add("beta", 20u, 2.5, 0xC0A80001u, true);
            grid.Rows.Add("alpha", 100u, 0.125, 0x0A000001u, false);
            grid.Rows.Add("alpha", 3u, 10.0, 0x7F000001u, true);
            grid.BeginCellEdit += Grid_BeginCellEdit;
            grid.CellValueChanged += delegate(object sender, DataGridViewCellEventArgs e)
            {
                if (e.RowIndex >= 0) Report("ExtGrid " + grid.Columns[e.ColumnIndex].Name, grid[e.ColumnIndex, e.RowIndex].Value);
            };
            // With Ctrl held, a header click sorts through ExtGrid's multi column sort; a plain
            // click keeps the grid's own single column sort.
            grid.SortColumns = new ExtGridSortColumns(Keys.Control);
            grid.SortKeyNeeded += delegate(object sender, ExtGridSortKeyEventArgs e)
            {
                // Sort keys are compared as strings, so the Number column is padded with zeros: 3,
                // 20 and 100 become 0000000003, 0000000020 and 0000000100, which sort in numeric
                // order instead of 100, 20, 3.
                if (e.Column.Index == 1) e.Key = e.Key.PadLeft(10, '0');
            };
            // Reports the Text and Number of the first row after any sort.
            grid.Sorted += delegate { Report("ExtGrid sorted", grid[0, 0].Value + ", " + grid[1, 0].Value); };
            Place(grid, 170, 50, 540);
            grid.Height = 200;

            names.Items.AddRange(new object[] { "Anna", "Boris", "Bella", "Carl", "Dina", "Daniel" });
            // The names are their own keys; Sort is called once, after every item has been added.
            lookup.SortKey += delegate(object item) { return (string)item; };
            foreach (object item in names.Items)
                lookup.Add(item, false);
            lookup.Sort();
            names.KeyPress += delegate(object sender, KeyPressEventArgs e)
            {
                // Every key press is marked handled, found or not, so the ListBox does not run its
                // own search on it and only Lookup chooses the item.
                object found = lookup.Process(e.KeyChar);
                if (found != null) { names.SelectedItem = found; Report("Lookup", found); }
                e.Handled = true;
            };
            Place(names, 10, 260, 150);
            names.Height = 120;

            Place(status, 170, 260, 540);
            status.Height = 40;
        }

        /// <summary>
        /// Replaces the text editor that ExtGrid.BeginEdit offers with one that fits the column,
        /// while column 0 keeps the text editor. The casts rely on the values given to Rows.Add:
        /// uint in columns 1 and 3, double in column 2. If the column 4 editor is not a Control,
        /// BeginEdit turns a bool value over and writes it back at once without showing anything.
        /// </summary>
        void Grid_BeginCellEdit(object sender, ExtGridEditEventArgs e)
        {
            object v = e.Cell.Value;
            switch (e.Cell.ColumnIndex)
            {
                case 1: e.Editor = new ExtGridNumberEditor(grid, 0, (uint)v, 1000); break;
                case 2: e.Editor = new ExtGridFloatEditor(grid, (double)v) { InvalidErrorMessage = "Not a number" }; break;
                case 3: e.Editor = new ExtGridIPEditor(grid, (uint)v); break;
                case 4: e.Editor = new ExtGridCheckboxVirtualEditor(v); break;
            }
        }

        void AddColumn(string name, Type type)
        {
            DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
            c.Name = name;
            c.HeaderText = name;
            c.ValueType = type;
            grid.Columns.Add(c);
        }

        void Place(Control c, int x, int y, int width)
        {
            c.Location = new Point(x, y);
            c.Width = width;
            Controls.Add(c);
        }

        void ShowTree()
        {
            // Lists the selected nodes in tree order, each followed by a space; with none selected
            // the report is empty.
            string s = "";
            foreach (TreeNodeExt n in tree.SelectedNodes)
                s += n.Text + " ";
            Report("TreeViewExt selected", s);
        }

        static string Ip(uint v)
        {
            // Each byte from the highest down becomes one part: 0x7F000001 gives 127, 0, 0 and 1,
            // shown as 127.0.0.1.
            return (v >> 24) + "." + ((v >> 16) & 0xFF) + "." + ((v >> 8) & 0xFF) + "." + (v & 0xFF);
        }

        void Report(string what, object value)
        {
            string s = what + ": " + value;
            status.Text = s;
            Console.WriteLine(s);
        }

        /// <summary>
        /// Windows Forms needs the UI thread to run in a single threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new DemoForm());
        }
    }
}
