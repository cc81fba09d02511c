/*
 * Builds a new modal WinForms form on each call and disposes it once it closes, returning the
 * button that closed it. The Language, Icon, Buttons and Type enums each have a single member.
 */
using System.Drawing;
using System.Windows.Forms;

namespace pump_pressure_rev_1.class_lib.library_pump_press
{
    /// <summary>
    /// An input box: a message and a drop-down list of choices with OK and Cancel. The choice
    /// made with OK is left in ResultValue.
    /// </summary>
    public static class InputBoxComplete
    {
        public enum Language
        {
            English
        }

        public enum Icon
        {
            Nothing
        }

        public enum Buttons
        {
            OkCancel
        }

        public enum Type
        {
            ComboBox
        }

        /// <summary>
        /// Shared by all calls and reset at the start of each, so it is empty after Cancel or after
        /// the form is closed.
        /// </summary>
        public static string ResultValue = string.Empty;

        /// <summary>
        /// English is the only language offered, and the texts below are English.
        /// </summary>
        public static void SetLanguage(Language language)
        {
        }

        public static DialogResult ShowDialog(string message, string title, Icon icon, Buttons buttons, Type type, string[] items, bool showInTaskBar, Font font)
        {
            ResultValue = string.Empty;
            using (Form form = new Form())
            {
                Label label = new Label { Text = message, Font = font, AutoSize = true, Location = new Point(12, 12) };
                // DropDownList lets only listed items be chosen, so the text read on OK is one of
                // the items, or empty when there are none.
                ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Font = font, Location = new Point(12, 40), Width = 260 };
                comboBox.Items.AddRange(items);
                if (comboBox.Items.Count > 0)
                {
                    // The first item starts selected, so pressing OK without choosing returns it.
                    comboBox.SelectedIndex = 0;
                }
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 80) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(197, 80) };
                form.Text = title;
                form.ClientSize = new Size(284, 115);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowInTaskbar = showInTaskBar;
                // Enter presses OK and Escape presses Cancel; each button's DialogResult closes
                // the form with that result.
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Controls.AddRange(new Control[] { label, comboBox, ok, cancel });
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    ResultValue = comboBox.Text;
                }
                return result;
            }
        }
    }
}
