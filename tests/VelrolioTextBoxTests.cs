/*
 * Tests VelrolioTextBox through its public properties and through its two inner TextBoxes, which
 * are looked up by control name, on a form that also holds a plain TextBox used to pull focus
 * away. xUnit creates a new instance for each test, so every test gets a fresh form and box, and
 * Dispose releases the form afterwards. Tests that depend on focus or layout show the form first
 * and pump pending messages after each focus change, so the box's focus handling has run before
 * any assertion.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TalbeLor;
using Xunit;

namespace TalbeLor.Tests
{
    public class VelrolioTextBoxTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly VelrolioTextBox box = new VelrolioTextBox();
        // a second control on the form that takes focus away from the box
        private readonly TextBox other = new TextBox();
        private readonly TextBox textBox;
        private readonly TextBox unitTextBox;

        public VelrolioTextBoxTests()
        {
            other.Location = new Point(0, 100);
            form.Controls.Add(box);
            form.Controls.Add(other);
            // Indexing Controls by a string matches a child's Name, so these lookups only work
            // while the inner boxes are named textBox and unitTextBox.
            textBox = (TextBox)box.Controls["textBox"];
            unitTextBox = (TextBox)box.Controls["unitTextBox"];
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private void ShowForm()
        {
            form.Show();
            // DoEvents processes the queued window messages so the form is shown and laid out
            // before the test asserts anything.
            Application.DoEvents();
        }

        private void MoveFocus(Control control)
        {
            control.Focus();
            // Focus only queues the change, and DoEvents lets the enter and leave handlers run
            // before the colors are checked.
            Application.DoEvents();
        }

        private void AssertColors(Color background, Color text)
        {
            // ARGB values are compared because Color equality also compares whether a color is a
            // named color, so equal shades could otherwise fail.
            Assert.Equal(background.ToArgb(), box.BackColor.ToArgb());
            foreach (TextBox inner in new[] { textBox, unitTextBox })
            {
                Assert.Equal(background.ToArgb(), inner.BackColor.ToArgb());
                Assert.Equal(text.ToArgb(), inner.ForeColor.ToArgb());
            }
        }

        [Fact]
        public void TextAndSelectionStartReachTheInnerBox()
        {
            box.Text = "12.5";
            Assert.Equal("12.5", textBox.Text);
            textBox.Text = "typed";
            Assert.Equal("typed", box.Text);
            box.SelectionStart = 2;
            Assert.Equal(2, textBox.SelectionStart);
        }

        [Fact]
        public void LayoutFollowsUnitAndWidth()
        {
            ShowForm();
            box.ShowUnit = VelrolioTextBox.YesNoAnswer.Yes;
            box.Unit = "kg";
            Assert.True(unitTextBox.Visible);
            Assert.Equal(HorizontalAlignment.Right, textBox.TextAlign);
            // For example, a 100-pixel box with a 30-pixel unit box gives a value box 49 pixels
            // wide, and the unit box then starts at x = 62.
            Assert.Equal(box.Width - unitTextBox.Width - 21, textBox.Width);
            Assert.Equal(textBox.Width + 13, unitTextBox.Left);

            box.ShowUnit = VelrolioTextBox.YesNoAnswer.No;
            Assert.False(unitTextBox.Visible);
            Assert.Equal(HorizontalAlignment.Left, textBox.TextAlign);
            Assert.Equal(box.Width - 16, textBox.Width);

            box.Width = 300;
            // With the unit hidden, the value box is 16 pixels narrower than the box: 300 - 16 =
            // 284.
            Assert.Equal(284, textBox.Width);
        }

        [Theory]
        [InlineData(VelrolioTextBox.ColorScheme.normal, "WhiteSmoke", "DimGray")]
        [InlineData(VelrolioTextBox.ColorScheme.warning, "Gold", "OrangeRed")]
        [InlineData(VelrolioTextBox.ColorScheme.alert, "OrangeRed", "White")]
        public void ColorSchemeGivesItsNotSelectedPair(VelrolioTextBox.ColorScheme scheme,
            string background, string text)
        {
            box.ControlColorScheme = scheme;
            AssertColors(Color.FromName(background), Color.FromName(text));
        }

        [Fact]
        public void FocusChoosesTheSelectedPair()
        {
            ShowForm();
            // Focus starts on the other control so that moving to the inner box is a real change
            // of focus into the box.
            MoveFocus(other);
            MoveFocus(textBox);
            Assert.True(box.Focused);
            AssertColors(Color.DeepSkyBlue, Color.White);

            MoveFocus(other);
            Assert.False(box.Focused);
            AssertColors(Color.WhiteSmoke, Color.DimGray);
        }

        [Fact]
        public void EnabledChoosesTheDisabledPair()
        {
            box.Enabled = false;
            AssertColors(Color.White, Color.DimGray);
            // The box is not focused, so re-enabling it returns it to the normal not-selected
            // pair.
            box.Enabled = true;
            AssertColors(Color.WhiteSmoke, Color.DimGray);
        }

        [Fact]
        public void FontSizeResizesBothBoxesAndTheHeight()
        {
            box.FontSize = 16F;
            Assert.Equal(16F, textBox.Font.Size);
            Assert.Equal(16F, unitTextBox.Font.Size);
            Assert.Equal(textBox.Height + 16, box.Height);
        }

        [Fact]
        public void ReturnEndsEditingAndOtherKeysPassOn()
        {
            ShowForm();
            MoveFocus(textBox);
            int raised = 0;
            box.KeyPress += (sender, e) => raised++;
            // OnKeyPress is protected, so it is fetched by reflection and invoked on the inner box
            // to act as a typed key.
            MethodInfo onKeyPress = typeof(TextBox).GetMethod("OnKeyPress",
                BindingFlags.Instance | BindingFlags.NonPublic);

            KeyPressEventArgs returnKey = new KeyPressEventArgs('\r');
            onKeyPress.Invoke(textBox, new object[] { returnKey });
            // The inner box's key press is re-raised as the box's own KeyPress event.
            Assert.Equal(1, raised);
            Assert.True(returnKey.Handled);
            // Return is consumed and leaves the box showing the not-selected colors.
            AssertColors(Color.WhiteSmoke, Color.DimGray);

            KeyPressEventArgs letter = new KeyPressEventArgs('a');
            onKeyPress.Invoke(textBox, new object[] { letter });
            Assert.Equal(2, raised);
            Assert.False(letter.Handled);
        }
    }
}
