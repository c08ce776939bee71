/*
 * Builds a settings editor by reflection: every public property of Models.Settings becomes a label
 * and a field, a NumericUpDown for int properties and a TextBox for all others. The constructor
 * loads sett once and records each field under its PropertyInfo in fields. Save_Click walks that
 * map to write the values back into the same sett, saves it, restarts the checked tasks and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DorvaZo.Controls;

namespace DorvaZo
{
    /// <summary>
    /// One field per Models.Settings property. Save stores them and restarts each ticked task, so
    /// it runs with the new values; Cancel closes without saving.
    /// </summary>
    public class SettingsForm : Form
    {
        private readonly List<TaskRunningMenuItem> tasks;
        private readonly Models.Settings sett = new Models.Settings();
        /// <summary>
        /// Keyed by the reflected property, so Save_Click writes each control back to the property
        /// it was filled from without matching names or labels.
        /// </summary>
        private readonly Dictionary<PropertyInfo, Control> fields = new Dictionary<PropertyInfo, Control>();

        public SettingsForm(List<TaskRunningMenuItem> _tasks)
        {
            tasks = _tasks;
            sett.Load();
            Text = "Settings";
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // With two columns, each label and field added in turn fill one row, and the Save and
            // Cancel buttons share the last row.
            var table = new TableLayoutPanel() { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            foreach (PropertyInfo p in typeof(Models.Settings).GetProperties())
            {
                Control field;
                // Only int gets a numeric box. Maximum is raised from the NumericUpDown default of
                // 100, so a stored number such as 250 can be shown.
                if (p.PropertyType == typeof(int))
                    field = new NumericUpDown() { Maximum = int.MaxValue, Value = (int)p.GetValue(sett) };
                else
                    field = new TextBox() { Text = (string)p.GetValue(sett), UseSystemPasswordChar = p.Name == "Password" };
                field.Width = 300;
                fields[p] = field;
                table.Controls.Add(new Label() { Text = p.Name, AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(field);
            }

            var save = new Button() { Text = "&Save" };
            save.Click += Save_Click;
            var cancel = new Button() { Text = "&Cancel" };
            cancel.Click += (s, e) => Close();
            table.Controls.Add(save);
            table.Controls.Add(cancel);
            // Enter runs Save_Click and Escape closes the form through the same handler as the
            // Cancel button, so nothing is written.
            AcceptButton = save;
            CancelButton = cancel;
            Controls.Add(table);
        }

        private void Save_Click(object sender, EventArgs e)
        {
            foreach (var field in fields)
            {
                // Mono's NumericUpDown does not take typed text into Value, so the text is read first.
                if (field.Value is NumericUpDown number)
                    field.Key.SetValue(sett, int.TryParse(number.Text, out int typed) ? typed : (int)number.Value);
                else
                    field.Key.SetValue(sett, field.Value.Text);
            }
            // The settings are stored before any task is restarted, and the restart loop reuses
            // the same sett object.
            sett.Save();
            foreach (TaskRunningMenuItem task in tasks)
            {
                // Unticked tasks are left alone; they are neither stopped nor started here.
                if (task.Checked)
                {
                    task.StopTask();
                    task.StartTask();
                }
            }
            Close();
        }
    }
}
