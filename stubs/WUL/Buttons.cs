// Stand-in for the maker's WUL library (not available here): labels, links, buttons, check boxes,
// radio buttons and text boxes of WUL.Ctrls, on plain WinForms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace WUL.Ctrls
{
    /// <summary>Text on a transparent background; AutoSize sizes the control to its text.</summary>
    public class GLabel : GControl
    {
        private ContentAlignment textAlign = ContentAlignment.TopLeft;
        private bool autoEllipsis;

        public ContentAlignment TextAlign
        {
            get { return textAlign; }
            set
            {
                textAlign = value;
                Invalidate();
            }
        }

        public string ToolTip
        {
            get { return TipText; }
            set { TipText = value; }
        }

        public TextRenderingHint TextRenderingHint { get; set; }

        /// <summary>Text is always drawn with GDI+ here.</summary>
        public bool UseCompatibleTextRendering { get; set; }

        public bool AutoEllipsis
        {
            get { return autoEllipsis; }
            set
            {
                autoEllipsis = value;
                Invalidate();
            }
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set
            {
                base.AutoSize = value;
                FitText();
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.TextRenderingHint = TextRenderingHint;
                Size text = Size.Ceiling(g.MeasureString(Text, Font));
                return new Size(text.Width + 2 * TextPad + Padding.Horizontal, Math.Max(text.Height, Font.Height) + Padding.Vertical);
            }
        }

        /// <summary>Room GDI+ on Windows keeps left and right of a line, 1/6 em at 96 dpi; libgdiplus keeps none.</summary>
        private int TextPad
        {
            get { return (int)Math.Round(Font.SizeInPoints / 4.5f); }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (AutoSize)
            {
                Size size = GetPreferredSize(Size.Empty);
                width = size.Width;
                height = size.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitText();
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitText();
        }

        private void FitText()
        {
            if (AutoSize)
            {
                Size = GetPreferredSize(Size.Empty);
            }
        }

        internal Rectangle TextRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                r.X += Padding.Left + TextPad;
                r.Y += Padding.Top;
                r.Width -= Padding.Horizontal + 2 * TextPad;
                r.Height -= Padding.Vertical;
                return r;
            }
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            DrawText(g, Text, ForeColor, TextRectangle, textAlign, autoEllipsis, TextRenderingHint);
        }
    }

    public delegate void GLinkLabelLinkClickedEventHandler(object sender, GLinkLabelLinkClickedEventArgs e);

    public class GLinkLabelLinkClickedEventArgs : EventArgs
    {
        private readonly GLinkLabel.Link link;

        public GLinkLabelLinkClickedEventArgs(GLinkLabel.Link link)
        {
            this.link = link;
        }

        public GLinkLabel.Link Link
        {
            get { return link; }
        }
    }

    /// <summary>
    /// Label with links: the whole text until LinkArea or Links say otherwise. A click on a link
    /// raises LinkClicked with that link; any click raises Click. Links outside the text are ignored.
    /// </summary>
    public class GLinkLabel : GLabel
    {
        private readonly LinkCollection links;
        private Color linkColor = Color.FromArgb(0, 0, 255);
        private Color activeLinkColor = Color.Red;
        private Color disabledLinkColor = Color.FromArgb(133, 133, 133);
        private LinkBehavior linkBehavior;
        private Link hotLink;
        private Link pressedLink;

        public GLinkLabel()
        {
            links = new LinkCollection(this);
            links.Add(0, -1);
            links.IsDefault = true;
        }

        /// <summary>A link: Length characters from Start (-1 = to the end of the text).</summary>
        public class Link
        {
            internal Link(int start, int length, object linkData)
            {
                Start = start;
                Length = length;
                LinkData = linkData;
            }

            public int Start { get; private set; }
            public int Length { get; private set; }
            public object LinkData { get; set; }
        }

        public class LinkCollection
        {
            private readonly List<Link> list = new List<Link>();
            private readonly GLinkLabel owner;

            internal LinkCollection(GLinkLabel owner)
            {
                this.owner = owner;
            }

            /// <summary>True while the collection holds only the whole-text link a new label starts with.</summary>
            internal bool IsDefault { get; set; }

            public int Count
            {
                get { return list.Count; }
            }

            public Link this[int index]
            {
                get { return list[index]; }
            }

            public void Add(int start, int length)
            {
                Add(start, length, null);
            }

            public void Add(int start, int length, object linkData)
            {
                if (IsDefault)
                {
                    Clear();
                }
                list.Add(new Link(start, length, linkData));
                owner.Invalidate();
            }

            public void Clear()
            {
                IsDefault = false;
                list.Clear();
                owner.Invalidate();
            }

            internal Link[] ToArray()
            {
                return list.ToArray();
            }
        }

        public LinkCollection Links
        {
            get { return links; }
        }

        /// <summary>Sets one link over the given area (none when its length is 0).</summary>
        public LinkArea LinkArea
        {
            get
            {
                Link[] all = links.ToArray();
                return all.Length > 0 ? new LinkArea(all[0].Start, all[0].Length) : new LinkArea(0, 0);
            }
            set
            {
                links.Clear();
                if (value.Length != 0)
                {
                    links.Add(value.Start, value.Length);
                }
            }
        }

        public Color LinkColor
        {
            get { return linkColor; }
            set
            {
                linkColor = value;
                Invalidate();
            }
        }

        public Color ActiveLinkColor
        {
            get { return activeLinkColor; }
            set
            {
                activeLinkColor = value;
                Invalidate();
            }
        }

        public Color DisabledLinkColor
        {
            get { return disabledLinkColor; }
            set
            {
                disabledLinkColor = value;
                Invalidate();
            }
        }

        public LinkBehavior LinkBehavior
        {
            get { return linkBehavior; }
            set
            {
                linkBehavior = value;
                Invalidate();
            }
        }

        public event GLinkLabelLinkClickedEventHandler LinkClicked;

        /// <summary>The links that lie in the text, each with the area its characters cover.</summary>
        private List<KeyValuePair<Link, Region>> LinkRegions(Graphics g)
        {
            List<KeyValuePair<Link, Region>> result = new List<KeyValuePair<Link, Region>>();
            List<CharacterRange> ranges = new List<CharacterRange>();
            List<Link> valid = new List<Link>();
            string text = Text ?? string.Empty;
            foreach (Link link in links.ToArray())
            {
                int length = link.Length < 0 ? text.Length - link.Start : Math.Min(link.Length, text.Length - link.Start);
                if (link.Start >= 0 && link.Start < text.Length && length > 0 && ranges.Count < 32)
                {
                    ranges.Add(new CharacterRange(link.Start, length));
                    valid.Add(link);
                }
            }
            if (ranges.Count == 0)
            {
                return result;
            }
            g.TextRenderingHint = TextRenderingHint;
            using (StringFormat format = Format(TextAlign, AutoEllipsis))
            {
                format.SetMeasurableCharacterRanges(ranges.ToArray());
                Region[] regions = g.MeasureCharacterRanges(text, Font, TextRectangle, format);
                for (int i = 0; i < regions.Length; i++)
                {
                    result.Add(new KeyValuePair<Link, Region>(valid[i], regions[i]));
                }
            }
            return result;
        }

        private Link LinkAt(Point p)
        {
            using (Graphics g = CreateGraphics())
            {
                foreach (KeyValuePair<Link, Region> pair in LinkRegions(g))
                {
                    if (pair.Value.IsVisible(p))
                    {
                        return pair.Key;
                    }
                }
            }
            return null;
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            List<KeyValuePair<Link, Region>> regions = LinkRegions(g);
            Region rest = new Region(ClientRectangle);
            foreach (KeyValuePair<Link, Region> pair in regions)
            {
                rest.Exclude(pair.Value);
            }
            Region old = g.Clip;
            g.Clip = rest;
            base.PaintContent(g, clip);
            foreach (KeyValuePair<Link, Region> pair in regions)
            {
                Color color = !LooksEnabled ? disabledLinkColor : pair.Key == pressedLink ? activeLinkColor : linkColor;
                bool underline = linkBehavior == LinkBehavior.SystemDefault || linkBehavior == LinkBehavior.AlwaysUnderline
                    || (linkBehavior == LinkBehavior.HoverUnderline && pair.Key == hotLink);
                g.Clip = pair.Value;
                using (Font font = new Font(Font, underline ? Font.Style | FontStyle.Underline : Font.Style))
                using (StringFormat format = Format(TextAlign, AutoEllipsis))
                using (Brush brush = new SolidBrush(color))
                {
                    g.DrawString(Text, font, brush, TextRectangle, format);
                }
                pair.Value.Dispose();
            }
            g.Clip = old;
            rest.Dispose();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Link link = LinkAt(e.Location);
            if (link != hotLink)
            {
                hotLink = link;
                Cursor = link != null ? Cursors.Hand : Cursors.Default;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hotLink = null;
            Cursor = Cursors.Default;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            pressedLink = LinkAt(e.Location);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Link link = pressedLink;
            pressedLink = null;
            Invalidate();
            if (link != null && e.Button == MouseButtons.Left && link == LinkAt(e.Location) && LinkClicked != null)
            {
                LinkClicked(this, new GLinkLabelLinkClickedEventArgs(link));
            }
        }
    }

    /// <summary>
    /// Push button: the BackgroundSkin image, or a plain flat button when there is no art, with the
    /// text centred. A click sets the form's DialogResult when DialogResult is set.
    /// </summary>
    public class GButton : GControl, IButtonControl
    {
        private string backgroundSkin;
        private bool hot;
        private bool pressed;
        private bool isDefault;

        public GButton()
        {
            SetStyle(ControlStyles.Selectable, true);
        }

        protected override Size DefaultSize
        {
            get { return new Size(75, 23); }
        }

        public string BackgroundSkin
        {
            get { return backgroundSkin; }
            set
            {
                backgroundSkin = value;
                Invalidate();
            }
        }

        public DialogResult DialogResult { get; set; }

        public string ToolTip
        {
            get { return TipText; }
            set { TipText = value; }
        }

        /// <summary>True: ignore the skin and draw a plain button.</summary>
        public bool UseSysBackground { get; set; }

        public TextRenderingHint TextRenderingHint { get; set; }

        public bool UseCompatibleTextRendering { get; set; }

        public void NotifyDefault(bool value)
        {
            isDefault = value;
            Invalidate();
        }

        public void PerformClick()
        {
            if (Enabled && Visible)
            {
                OnClick(EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            if (form != null && DialogResult != DialogResult.None)
            {
                form.DialogResult = DialogResult;
            }
            base.OnClick(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Space)
            {
                PerformClick();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            hot = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            pressed = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            pressed = false;
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            Image skin = UseSysBackground ? null : Skin.Get(backgroundSkin);
            if (skin != null)
            {
                g.DrawImage(skin, ClientRectangle);
            }
            else
            {
                // Light text (made for a dark skin) gets a dark face, dark text a light one.
                bool dark = ForeColor.GetBrightness() > 0.6f;
                Color face = dark ? Color.FromArgb(64, 120, 180) : Color.FromArgb(232, 232, 232);
                face = pressed ? ControlPaint.Dark(face, 0.1f) : hot ? ControlPaint.Light(face, 0.3f) : face;
                using (Brush brush = new SolidBrush(face))
                {
                    g.FillRectangle(brush, ClientRectangle);
                }
                using (Pen pen = new Pen(Focused || isDefault ? Color.FromArgb(30, 70, 120) : Color.Gray))
                {
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }
            DrawText(g, Text, ForeColor, ClientRectangle, ContentAlignment.MiddleCenter, false, TextRenderingHint);
        }
    }

    /// <summary>Check box; a click toggles Checked before the Click handlers run.</summary>
    public class GCheckBox : GControl
    {
        private bool isChecked;

        public GCheckBox()
        {
            SetStyle(ControlStyles.Selectable, true);
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (value != isChecked)
                {
                    isChecked = value;
                    Invalidate();
                    if (CheckedChanged != null)
                    {
                        CheckedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler CheckedChanged;

        public string ToolTip
        {
            get { return TipText; }
            set { TipText = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Space)
            {
                OnClick(EventArgs.Empty);
            }
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            Rectangle box = new Rectangle(0, (Height - 13) / 2, 13, 13);
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width - 1, box.Height - 1);
            if (isChecked)
            {
                ControlPaint.DrawMenuGlyph(g, box.X + 1, box.Y + 1, 11, 11, MenuGlyph.Checkmark, ForeColor, Color.White);
            }
            DrawText(g, Text, ForeColor, new Rectangle(17, 0, Width - 17, Height), ContentAlignment.MiddleLeft, false, TextRenderingHint.SystemDefault);
        }
    }

    /// <summary>Radio button; checking one unchecks the other radio buttons of the same parent.</summary>
    public class GRadioButton : GControl
    {
        private bool isChecked;

        public GRadioButton()
        {
            SetStyle(ControlStyles.Selectable, true);
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (value == isChecked)
                {
                    return;
                }
                isChecked = value;
                if (value && Parent != null)
                {
                    foreach (Control sibling in Parent.Controls)
                    {
                        GRadioButton radio = sibling as GRadioButton;
                        if (radio != null && radio != this)
                        {
                            radio.Checked = false;
                        }
                    }
                }
                Invalidate();
                if (CheckedChanged != null)
                {
                    CheckedChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler CheckedChanged;

        protected override void OnClick(EventArgs e)
        {
            Checked = true;
            base.OnClick(e);
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            Rectangle circle = new Rectangle(0, (Height - 13) / 2, 12, 12);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.FillEllipse(Brushes.White, circle);
            g.DrawEllipse(Pens.Gray, circle);
            if (isChecked)
            {
                using (Brush brush = new SolidBrush(ForeColor))
                {
                    g.FillEllipse(brush, circle.X + 3, circle.Y + 3, 6, 6);
                }
            }
            DrawText(g, Text, ForeColor, new Rectangle(17, 0, Width - 17, Height), ContentAlignment.MiddleLeft, false, TextRenderingHint.SystemDefault);
        }
    }

    /// <summary>Single-line text box (a WinForms TextBox inside, so the control itself may be transparent).</summary>
    public class GEdit : GControl
    {
        private readonly TextBox box = new TextBox();
        private Color readOnlyBackColor;

        public GEdit()
        {
            SetStyle(ControlStyles.Selectable, true);
            box.Dock = DockStyle.Fill;
            box.TextChanged += delegate(object sender, EventArgs e) { OnTextChanged(e); };
            Controls.Add(box);
            UpdateBoxColor();
        }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        public bool ReadOnly
        {
            get { return box.ReadOnly; }
            set
            {
                box.ReadOnly = value;
                UpdateBoxColor();
            }
        }

        public Color ReadOnlyBackColor
        {
            get { return readOnlyBackColor; }
            set
            {
                readOnlyBackColor = value;
                UpdateBoxColor();
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            UpdateBoxColor();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            box.Focus();
        }

        private void UpdateBoxColor()
        {
            Color color = box.ReadOnly && readOnlyBackColor.A == 255 ? readOnlyBackColor : BackColor;
            box.BackColor = color.A == 255 ? color : SystemColors.Window;
        }
    }

    /// <summary>Rich text box (a WinForms RichTextBox inside); read-only when EditMode is false.</summary>
    public class GRichTextBox : GControl
    {
        private readonly RichTextBox box = new RichTextBox();
        private BorderStyle borderStyle = BorderStyle.FixedSingle;
        private Color readOnlyBackColor;
        private bool editMode = true;

        public GRichTextBox()
        {
            SetStyle(ControlStyles.Selectable, true);
            box.BorderStyle = BorderStyle.None;
            box.Dock = DockStyle.Fill;
            box.TextChanged += delegate(object sender, EventArgs e) { OnTextChanged(e); };
            Controls.Add(box);
            Padding = new Padding(1);
            UpdateBoxColor();
        }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        /// <summary>Plain text is kept as it is; the box always allows formatting.</summary>
        public bool RichTextMode { get; set; }

        public bool EditMode
        {
            get { return editMode; }
            set
            {
                editMode = value;
                box.ReadOnly = !value;
                UpdateBoxColor();
            }
        }

        public Color ReadOnlyBackColor
        {
            get { return readOnlyBackColor; }
            set
            {
                readOnlyBackColor = value;
                UpdateBoxColor();
            }
        }

        /// <summary>Border skin; without art a plain line is drawn when BorderStyle is not None.</summary>
        public string SkinName { get; set; }

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                Padding = new Padding(value == BorderStyle.None ? 0 : 1);
                Invalidate();
            }
        }

        public int TextLength
        {
            get { return box.TextLength; }
        }

        public Font SelectionFont
        {
            get { return box.SelectionFont; }
            set { box.SelectionFont = value; }
        }

        public Color SelectionColor
        {
            get { return box.SelectionColor; }
            set { box.SelectionColor = value; }
        }

        /// <summary>Selects a range; a start outside the text (e.g. -1 from IndexOf) selects nothing.</summary>
        public void Select(int start, int length)
        {
            // Mono drops formatting made before the box has a window, so give it one first.
            GC.KeepAlive(box.Handle);
            if (start >= 0 && length >= 0 && start <= box.TextLength)
            {
                box.Select(start, Math.Min(length, box.TextLength - start));
            }
        }

        public void DeselectAll()
        {
            box.DeselectAll();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            UpdateBoxColor();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            UpdateBoxColor();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (editMode)
            {
                box.Focus();
            }
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            if (borderStyle != BorderStyle.None)
            {
                g.DrawRectangle(Pens.DarkGray, 0, 0, Width - 1, Height - 1);
            }
        }

        /// <summary>A RichTextBox cannot be transparent: it takes the colour of the first opaque parent.</summary>
        private void UpdateBoxColor()
        {
            Color color = box.ReadOnly && readOnlyBackColor.A == 255 ? readOnlyBackColor : BackColor;
            for (Control c = Parent; color.A != 255 && c != null; c = c.Parent)
            {
                color = c.BackColor;
            }
            box.BackColor = color.A == 255 ? color : SystemColors.Window;
        }
    }
}
