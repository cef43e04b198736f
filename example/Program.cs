/*
 * Builds a form holding four VelrolioTextBoxes that differ in unit display and color scheme,
 * stacks them vertically in a loop, and runs the form until it is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TalbeLor;

namespace TalbeLor.Example
{
    // Puts a few VelrolioTextBoxes on a form. Type into the first two, press Return or Tab, or
    // click another box to see the colors follow focus.
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs the UI thread to be in a single-threaded COM apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Visual styles have to be enabled before any controls are created.
            Application.EnableVisualStyles();
            Form form = new Form();
            form.Text = "VelrolioTextBox example";
            form.ClientSize = new Size(310, 200);

            VelrolioTextBox weight = new VelrolioTextBox();
            weight.ShowUnit = VelrolioTextBox.YesNoAnswer.Yes;
            weight.Unit = "kg";
            weight.Text = "12.5";

            VelrolioTextBox name = new VelrolioTextBox();
            name.ShowUnit = VelrolioTextBox.YesNoAnswer.No;
            name.Text = "Name";

            VelrolioTextBox warning = new VelrolioTextBox();
            warning.ShowUnit = VelrolioTextBox.YesNoAnswer.No;
            warning.ControlColorScheme = VelrolioTextBox.ColorScheme.warning;
            warning.Text = "Warning";

            VelrolioTextBox alert = new VelrolioTextBox();
            alert.ShowUnit = VelrolioTextBox.YesNoAnswer.Yes;
            alert.Unit = "bar";
            alert.ControlColorScheme = VelrolioTextBox.ColorScheme.alert;
            alert.Text = "Alert";

            VelrolioTextBox[] boxes = { weight, name, warning, alert };
            for (int i = 0; i < boxes.Length; i++)
            {
                // Rows start at y = 10 and sit 46 pixels apart, so the fourth box (i = 3) lands at
                // y = 148, inside the 200-pixel client height.
                boxes[i].Location = new Point(14, 10 + i * 46);
                // TabIndex follows the array order, so Tab moves from weight to name to warning to
                // alert.
                boxes[i].TabIndex = i;
                form.Controls.Add(boxes[i]);
            }
            Application.Run(form);
        }
    }
}
