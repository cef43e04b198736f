/*
 * A WinForms user control that wraps a borderless text box, with an optional read-only unit box to
 * its right, inside a padded background whose colors depend on a three-way color scheme and on the
 * enabled and focus state. SetColorScheme fills six state color fields from the scheme, then the
 * Enter, Leave and EnabledChanged handlers copy one text/background pair into _textColor and
 * _backgroundColor, and DrawColors pushes that pair to the control and both inner boxes.
 * UpdateLayout places the boxes inside an 8-pixel padding and sets the control height from the
 * text box height. It reruns on size, layout, unit, font and ShowUnit changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalbeLor
{
    public class VelrolioTextBox : UserControl
    {
        /// <summary>
        /// Starts as Yes, the enum's zero value; UpdateLayout reads it to decide whether to reserve
        /// room for the unit box.
        /// </summary>
        private YesNoAnswer _showUnit;
        /// <summary>
        /// Starts as normal, the enum's zero value; only SetColorScheme turns it into concrete
        /// colors.
        /// </summary>
        private ColorScheme _colorScheme;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The editable inner box; its Enter, Leave and KeyPress events drive the color changes.
        /// </summary>
        private System.Windows.Forms.TextBox textBox;
        /// <summary>
        /// Read-only box showing the unit; UpdateLayout sizes its width from the measured width of
        /// its text.
        /// </summary>
        private System.Windows.Forms.TextBox unitTextBox;
        // color settings for enabled but not selected text box
        private Color _textColorEnabledNotSelected = Color.DimGray;
        // color settings for enabled and selected text box
        private Color _textColorEnabledSelected = Color.White;
        // color settings for disabled text box
        private Color _textColorDisabled = Color.DimGray;
        // background-color settings for enabled and selected text box
        private Color _backgroundColorEnabledSelected = Color.DeepSkyBlue;
        // background color settings for enabled but not selected text box
        private Color _backgroundColorEnabledNotSelected = Color.WhiteSmoke;
        // background color settings for disabled text box
        private Color _backgroundColorDisabled = Color.White;
        // the actual text color setting
        private Color _textColor = Color.DimGray;
        // the actual background color setting
        private Color _backgroundColor = Color.WhiteSmoke;

        /// <summary>
        /// SetColorScheme must run before the pair is chosen, because the pair is copied from the
        /// state fields it fills.
        /// </summary>
        public VelrolioTextBox()
        {
            InitializeComponent();

            // set the colors depending on the property color scheme
            SetColorScheme();

            // set the initial colors of the text box
            _textColor = _textColorEnabledNotSelected;
            _backgroundColor = _backgroundColorEnabledNotSelected;
            DrawColors();

            // update layout
            UpdateLayout();

            // dirty fix to make sure the background will be drawn correctly
            textBox.Text = string.Empty;

            // Subscribed only after the initial colors are drawn, so later enable or disable
            // changes repaint through the handler.
            EnabledChanged += VelrolioTextBox_EnabledChanged;

            this.Refresh();
        }

        /// <summary>
        /// Also called directly with null arguments from the ControlColorScheme setter and
        /// textBox_Leave, so it must not use sender or e.
        /// </summary>
        private void VelrolioTextBox_EnabledChanged(object sender, EventArgs e)
        {
            // Reloads the state colors first so a scheme change made since the last draw is picked
            // up.
            SetColorScheme();

            // if we leave the text box, set the colors according to the enabled 
            // state of teh text box
            if (!Enabled)
            {
                _backgroundColor = _backgroundColorDisabled;
                _textColor = _textColorDisabled;
            }
            else
            {
                _textColor = _textColorEnabledNotSelected;
                _backgroundColor = _backgroundColorEnabledNotSelected;
            }
            DrawColors();
        }

        /// <summary>
        /// Forwards the caret position to the inner text box.
        /// </summary>
        public int SelectionStart
        {
            get
            {
                return textBox.SelectionStart;
            }
            set
            {
                textBox.SelectionStart = value;
            }
        }

        /// <summary>
        /// Reports focus of the inner text box rather than of this control, which is what
        /// ControlColorScheme uses to decide whether the selected colors apply.
        /// </summary>
        public override bool Focused
        {
            get
            {
                return textBox.Focused;
            }
        }


        /// <summary>
        /// Each value selects one color set in SetColorScheme.
        /// </summary>
        public enum ColorScheme
        {
            normal,
            warning,
            alert,
        };

        public enum YesNoAnswer
        {
            Yes,
            No
        }

        /// <summary>
        /// The setter also changes alignment: with a unit shown, text is right-aligned so it sits
        /// next to the unit box.
        /// </summary>
        [Description("Show Unit")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Velrolio Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public YesNoAnswer ShowUnit
        {
            get
            {
                return _showUnit;
            }
            set
            {
                _showUnit = value;
                if (_showUnit == YesNoAnswer.No)
                {
                    unitTextBox.Visible = false;
                    textBox.TextAlign = HorizontalAlignment.Left;
                }
                else
                {
                    unitTextBox.Visible = true;
                    textBox.TextAlign = HorizontalAlignment.Right;
                }
                UpdateLayout();
            }
        }

        /// <summary>
        /// Layout is rerun on set because the unit box width is measured from this text.
        /// </summary>
        [Description("Unit")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Velrolio Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public string Unit
        {
            get
            {
                return unitTextBox.Text;
            }
            set
            {
                unitTextBox.Text = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// The setter repaints at once by reusing the Enter or EnabledChanged handler, both of
        /// which call SetColorScheme first. Focused and enabled gives the selected pair; anything
        /// else gives the enabled or disabled pair.
        /// </summary>
        [Description("Color Scheme")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Velrolio Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public ColorScheme ControlColorScheme
        {
            get
            {
                return _colorScheme;
            }
            set
            {
                _colorScheme = value;
                // choose the pair for the current focus and Enabled state
                if (Enabled && Focused)
                {
                    textBox_Enter(null, null);
                }
                else
                {
                    VelrolioTextBox_EnabledChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Only overwrites the six state fields; it does not change _textColor or _backgroundColor
        /// or repaint, so callers pick a pair and call DrawColors afterwards. A value outside the
        /// three cases leaves the previous colors in place.
        /// </summary>
        private void SetColorScheme()
        {
            switch (_colorScheme)
            {
                case ColorScheme.normal:
                    // color settings for enabled but not selected text box
                    _textColorEnabledNotSelected = Color.DimGray;
                    // color settings for enabled and selected text box
                    _textColorEnabledSelected = Color.White;
                    // color settings for disabled text box
                    _textColorDisabled = Color.DimGray;
                    // background-color settings for enabled and selected text box
                    _backgroundColorEnabledSelected = Color.DeepSkyBlue;
                    // background color settings for enabled but not selected text box
                    _backgroundColorEnabledNotSelected = Color.WhiteSmoke;
                    // background color settings for disabled text box
                    _backgroundColorDisabled = Color.White;
                    break;
                case ColorScheme.alert:
                    // color settings for enabled but not selected text box
                    _textColorEnabledNotSelected = Color.White;
                    // color settings for enabled and selected text box
                    _textColorEnabledSelected = Color.White;
                    // color settings for disabled text box
                    _textColorDisabled = Color.Firebrick;
                    // background-color settings for enabled and selected text box
                    _backgroundColorEnabledSelected = Color.Firebrick;
                    // In alert the unselected background is OrangeRed, darkening to Firebrick when
                    // selected, with white text in both.
                    _backgroundColorEnabledNotSelected = Color.OrangeRed;
                    // background color settings for disabled text box
                    _backgroundColorDisabled = Color.White;
                    break;
                case ColorScheme.warning:
                    // color settings for enabled but not selected text box
                    _textColorEnabledNotSelected = Color.OrangeRed;
                    // color settings for enabled and selected text box
                    _textColorEnabledSelected = Color.OrangeRed;
                    // color settings for disabled text box
                    _textColorDisabled = Color.Gold;
                    // background-color settings for enabled and selected text box
                    _backgroundColorEnabledSelected = Color.Goldenrod;
                    // background color settings for enabled but not selected text box
                    _backgroundColorEnabledNotSelected = Color.Gold;
                    // background color settings for disabled text box
                    _backgroundColorDisabled = Color.White;
                    break;
            }
        }

        /// <summary>
        /// Both accessors use only _backgroundColor and never call the base property, so the Maroon
        /// set in InitializeComponent lands in this field and is replaced by the constructor before
        /// its first draw.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
            }
        }

        /// <summary>
        /// Forwards to the inner text box and repaints.
        /// </summary>
        [Description("Text")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Velrolio Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                textBox.Text = value;
                this.Refresh();
            }
        }
        
        /// <summary>
        /// Also called with null arguments from the ControlColorScheme setter when the inner box
        /// has focus.
        /// </summary>
        private void textBox_Enter(object sender, EventArgs e)
        {
            SetColorScheme();
            _textColor = _textColorEnabledSelected;
            _backgroundColor = _backgroundColorEnabledSelected;
            DrawColors();
        }

        /// <summary>
        /// Leaving uses the same path as an enabled change, restoring the not-selected or disabled
        /// pair.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            VelrolioTextBox_EnabledChanged(null, null);
        }

        private void DrawColors()
        {
            BackColor = _backgroundColor;
            textBox.BackColor = _backgroundColor;
            textBox.ForeColor = _textColor;
            unitTextBox.BackColor = _backgroundColor;
            unitTextBox.ForeColor = _textColor;
            this.Refresh();
        }

        /// <summary>
        /// The setter replaces both fonts with a fixed family at the given point size and reruns
        /// layout, because the text box height and so the control height follow the font.
        /// </summary>
        [Description("Font size")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Velrolio Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public float FontSize
        {
            get
            {
                return textBox.Font.Size;
            }
            set
            {
                textBox.Font = new Font("Microsoft Sans Serif", value,
                    FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                unitTextBox.Font = new Font("Microsoft Sans Serif", value,
                                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                UpdateLayout();
            }
        }

        private void VelrolioTextBox_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// base.OnKeyPress raises this control's own KeyPress event, so subscribers see keys typed
        /// in the inner box.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // when the return key is pressed, toggle the enabled property
            // of the text box to deselct the text
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                // Marking the Return key handled keeps the inner box from processing the
                // character; turning Enabled off and on raises EnabledChanged twice, ending with
                // the enabled, not-selected colors.
                e.Handled = true;
                Enabled = false;
                Enabled = true;
            }
        }

        /// <summary>
        /// Example with the default width 242, a unit measured at 30 pixels and a 16-pixel text
        /// box: text box width 242 - 30 - 16 - 5 = 191, unit box at x = 191 + 8 + 5 = 204, height
        /// 16 + 16 = 32.
        /// </summary>
        private void UpdateLayout()
        {
            int padding = 8;
            int space = 5;
            if (_showUnit == YesNoAnswer.No)
            {
                textBox.Location = new Point(padding, padding);
                textBox.Width = Width - 2 * padding;
                Height = textBox.Height + 2 * padding;
            }
            else
            {
                // A temporary Graphics measures the unit text in its font and is disposed right
                // after; the cast to int drops any fractional pixel.
                Graphics g = unitTextBox.CreateGraphics();
                int unitWidth = (int)g.MeasureString(unitTextBox.Text, unitTextBox.Font).Width;
                g.Dispose();
                unitTextBox.Width = unitWidth;
                textBox.Location = new Point(padding, padding);
                textBox.Width = Width - unitTextBox.Width - 2 * padding - space;
                unitTextBox.Location = new Point(textBox.Width + padding + space, padding);
                Height = textBox.Height + 2 * padding;
            }
            // update the display
            Refresh();
        }

        /// <summary>
        /// Layout events recompute positions as well, alongside SizeChanged.
        /// </summary>
        private void VelrolioTextBox_Layout(object sender, LayoutEventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Disposes the component container when present, then lets the base class release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets starting values for both boxes; the constructor and UpdateLayout later replace the
        /// colors, positions, widths and the placeholder text.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox = new System.Windows.Forms.TextBox();
            this.unitTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox.ForeColor = System.Drawing.Color.DimGray;
            this.textBox.Location = new System.Drawing.Point(8, 8);
            this.textBox.Margin = new System.Windows.Forms.Padding(8);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(169, 16);
            this.textBox.TabIndex = 0;
            this.textBox.Text = "TextBox";
            this.textBox.Enter += new System.EventHandler(this.textBox_Enter);
            this.textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.textBox.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // unitTextBox
            // 
            this.unitTextBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.unitTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.unitTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitTextBox.ForeColor = System.Drawing.Color.DimGray;
            this.unitTextBox.Location = new System.Drawing.Point(179, 8);
            this.unitTextBox.Name = "unitTextBox";
            this.unitTextBox.ReadOnly = true;
            this.unitTextBox.Size = new System.Drawing.Size(60, 16);
            this.unitTextBox.TabIndex = 1;
            this.unitTextBox.Text = "Unit";
            this.unitTextBox.Visible = false;
            // 
            // VelrolioTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Maroon;
            this.Controls.Add(this.unitTextBox);
            this.Controls.Add(this.textBox);
            this.Name = "VelrolioTextBox";
            this.Size = new System.Drawing.Size(242, 32);
            this.SizeChanged += new System.EventHandler(this.VelrolioTextBox_SizeChanged);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.VelrolioTextBox_Layout);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
    }
}
