/*
 * A TextBox that shows a grey hint label while empty and checks its text as it changes. A key
 * filter blocks typed characters that the chosen TextType does not allow. After every text change,
 * check() parses the text and tests it against the optional ranges. The result is stored in
 * TextValid and shown by painting the text black or red. IntegerRange, FloatRange, MaxLength and
 * TextType are set by the owner and are read again on each change.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;


namespace HFT_Config_tool
{
    public class WaterTextBox : TextBox
    {
        /// <summary>
        /// An inclusive bound pair; a value passes if Min &lt;= value &lt;= Max.
        /// </summary>
        public struct Range<T>
        {
            public T Min;
            public T Max;
            public Range(T Min, T Max)
            {
                this.Min = Min;
                this.Max = Max;
            }
        }
        /// <summary>
        /// Chooses both the key filter in OnKeyPress and the rule in check(); NUMBER and
        /// NUMBER_FLOAT behave the same.
        /// </summary>
        public enum text_type_e
        {
            TEXTBOX_TYPE_NORMAL = 0,
            TEXTBOX_TYPE_NUMBER = 1,
            TEXTBOX_TYPE_NUMBER_INTEGER = 2,
            TEXTBOX_TYPE_NUMBER_FLOAT = 3,
            TEXTBOX_TYPE_NUMBER_HEX = 4,
            TEXTBOX_TYPE_NUMBER_RANGE = 5,
        };


        private text_type_e _text_type;
        /// <summary>
        /// Stays false until the text changes for the first time, since only OnTextChanged sets it.
        /// </summary>
        private bool _text_valid;

        /// <summary>
        /// A value is valid if it falls inside any one of these ranges. Null means no range limit,
        /// while an empty array rejects every value.
        /// </summary>
        public Range<int>[] IntegerRange = null;
        public Range<double>[] FloatRange = null;

        /// <summary>
        /// Child label laid over the box at its top-left corner and shown as the hint while the
        /// text is empty.
        /// </summary>
        private readonly Label lblwaterText = new Label();

        public WaterTextBox()
        {
            this.lblwaterText.BorderStyle = BorderStyle.None;
            this.lblwaterText.Enabled = false;
            this.lblwaterText.BackColor = base.BackColor;
            this.lblwaterText.AutoSize = false;
            this.lblwaterText.Top = 0;
            this.lblwaterText.Left = 0;
            this.lblwaterText.FlatStyle = FlatStyle.Flat;
            this.lblwaterText.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(this.lblwaterText);
        }


        public string WaterText
        {
            get
            {
                return this.lblwaterText.Text;
            }
            set
            {
                this.lblwaterText.Text = value;
            }
        }


        public text_type_e TextType
        {
            get
            {
                return _text_type;
            }
            set
            {
                _text_type = value;
            }
        }

        public bool TextValid
        {
            get
            {
                return _text_valid;
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Setting base.Text raises OnTextChanged, which sets the label visibility again and
            // runs validation.
            set
            {
                this.lblwaterText.Visible = (value == string.Empty);
                base.Text = value;
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The hint label takes the new background too, so it matches the box.
                this.lblwaterText.BackColor = value;
                base.BackColor = value;
            }
        }


        /// <summary>
        /// Returns false for unparsable text, so empty text is invalid for the numeric types but
        /// valid for NORMAL and RANGE. With IntegerRange {1..10, 20..30}, "25" matches the second
        /// range and passes, while "15" matches neither and falls through to false.
        /// </summary>
        private bool check()
        {
            int i;
            int buf_i;
            double buf_d;

            switch (_text_type)
            {
                case text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER:
                    try
                    {
                        // Parsing uses the current culture; an empty string, a lone "-" or an
                        // out-of-range int throws and counts as invalid.
                        buf_i = int.Parse(base.Text);
                    }
                    catch
                    {
                        return false;
                    }
                    if (IntegerRange != null)
                    {
                        for (i = 0; i < IntegerRange.Length; i++)
                        {
                            if (buf_i >= IntegerRange[i].Min && buf_i <= IntegerRange[i].Max)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        return true;
                    }
                    break;
                case text_type_e.TEXTBOX_TYPE_NUMBER_FLOAT:
                case text_type_e.TEXTBOX_TYPE_NUMBER:
                    try
                    {
                        // Parses with the invariant culture, so '.' is the decimal separator that
                        // the key filter lets through, whatever the machine settings.
                        buf_d = double.Parse(base.Text, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        return false;
                    }
                    if (FloatRange != null)
                    {
                        for (i = 0; i < FloatRange.Length; i++)
                        {
                            if (buf_d >= FloatRange[i].Min && buf_d <= FloatRange[i].Max)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        return true;
                    }
                    break;
                case text_type_e.TEXTBOX_TYPE_NUMBER_HEX:
                    // Hex text must be exactly MaxLength characters long: with MaxLength 8,
                    // "1A2B3C4D" passes and "1A2B" fails. At the default MaxLength, typed text is
                    // never long enough.
                    if (base.Text.Length != MaxLength)
                    {
                        return false;
                    }
                    foreach (char ch in base.Text)
                    {
                        if (ch < '0' || ch > '9')
                        {
                            if (ch < 'a' || ch > 'f')
                            {
                                if (ch < 'A' || ch > 'F')
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return true;
                // Range text is only filtered by key here; its syntax is never checked, so it
                // always counts as valid.
                case text_type_e.TEXTBOX_TYPE_NUMBER_RANGE:
                    return true;
                case text_type_e.TEXTBOX_TYPE_NORMAL:
                default:
                    return true;
            }

            // Reached only when a range list was given and no range matched.
            return false;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (this.Multiline && (this.ScrollBars == ScrollBars.Vertical || this.ScrollBars == ScrollBars.Both))
            {
                // Narrows the label by 20 pixels to leave room for a vertical scroll bar: a
                // 200-pixel-wide box gets a 180-pixel label.
                this.lblwaterText.Width = this.Width - 20;
            }
            else
            {
                this.lblwaterText.Width = this.Width;
            }

            // Two pixels shorter than the box, so the label does not cover the bottom of the box.
            this.lblwaterText.Height = this.Height - 2;
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Setting Handled drops the key before the TextBox inserts it. The filter does not check
        /// position, so "1-2" or "1..2" can still be typed, and check() then marks it red. Code 8
        /// is Backspace, which is kept in every mode.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char ch;

            switch (_text_type)
            {
                case text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER:
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != '-')
                    {
                        e.Handled = true;
                    }
                    break;
                case text_type_e.TEXTBOX_TYPE_NUMBER_FLOAT:
                case text_type_e.TEXTBOX_TYPE_NUMBER:
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != '-' && e.KeyChar != '.')
                    {
                        e.Handled = true;
                    }
                    break;
                case text_type_e.TEXTBOX_TYPE_NUMBER_HEX:
                    ch = e.KeyChar;
                    if (ch < '0' || ch > '9')
                    {
                        if (ch < 'a' || ch > 'f')
                        {
                            if (ch < 'A' || ch > 'F')
                            {
                                if (ch != 8)
                                {
                                    e.Handled = true;
                                }
                            }
                        }
                    }
                    break;
                case text_type_e.TEXTBOX_TYPE_NUMBER_RANGE:
                    ch = e.KeyChar;
                    if (ch < '0' || ch > '9')
                    {
                        // Besides digits, range text may use '-', '~' and ',', so lists such as
                        // "1~5,8" can be typed.
                        if (ch != 8 && ch != '-' && ch != '~' && ch != ',')
                        {
                            e.Handled = true;
                        }
                    }
                    break;
                default:
                    break;
            }

            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Keeps the hint in step with changes made by typing or by code.
            this.lblwaterText.Visible = (base.Text == string.Empty);

            // Overwrites any ForeColor the owner set, with black for valid text and red for
            // invalid text.
            if (check() == true)
            {
                _text_valid = true;
                ForeColor = Color.Black;
            }
            else
            {
                _text_valid = false;
                ForeColor = Color.Red;
            }

            base.OnTextChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Hides the hint as soon as the box is clicked, even before anything is typed.
            this.lblwaterText.Visible = false;
            base.OnMouseDown(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            // Brings the hint back on leaving the box if the text is still empty.
            this.lblwaterText.Visible = (base.Text == string.Empty);
            base.OnLeave(e);
        }
    }
}
