// Stand-in for the maker's WUL library (not available here): the base of the WUL.Ctrls controls,
// skin lookup, containers, images, the progress bar and the skinned form, on plain WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using WUL.Forms;

namespace WUL.Ctrls
{
    /// <summary>
    /// Skin art: a skin name is the file Skin/Default/&lt;name&gt;.png beside the program, matched
    /// without regard to case. No art ships, so a missing name simply gives no image.
    /// </summary>
    internal static class Skin
    {
        private static readonly Dictionary<string, Image> cache = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);

        internal static Image Get(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            lock (cache)
            {
                Image image;
                if (!cache.TryGetValue(name, out image))
                {
                    string dir = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Skin"), "Default");
                    if (Directory.Exists(dir))
                    {
                        foreach (string file in Directory.GetFiles(dir, "*.png"))
                        {
                            if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
                            {
                                try
                                {
                                    image = Image.FromFile(file);
                                }
                                catch (OutOfMemoryException)
                                {
                                    // GDI+ reports a file that is not an image this way: no art.
                                }
                                break;
                            }
                        }
                    }
                    cache[name] = image;
                }
                return image;
            }
        }
    }

    /// <summary>
    /// Base of every WUL control. WUL's controls are windowless and see-through: here each is a
    /// transparent WinForms control that paints its parent under itself (a label also the labels under
    /// it), and Opacity fades the control and its WUL children (0 leaves only the parent's background).
    /// </summary>
    public class GControl : ScrollableControl
    {
        private static ToolTip tips;
        private double opacity = 1;
        private string toolTip;

        public GControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            BackColor = Color.Transparent;
        }

        public double Opacity
        {
            get { return opacity; }
            set
            {
                value = Math.Max(0, Math.Min(1, value));
                if (value != opacity)
                {
                    opacity = value;
                    Invalidate(true);
                }
            }
        }

        /// <summary>Opacity times the opacity of the WUL parents.</summary>
        internal double EffectiveOpacity
        {
            get
            {
                GControl parent = Parent as GControl;
                return parent == null ? opacity : opacity * parent.EffectiveOpacity;
            }
        }

        /// <summary>Text of the tool tip shown on hover (backs the ToolTip property of the controls that have one).</summary>
        internal string TipText
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                if (tips == null)
                {
                    tips = new ToolTip();
                }
                tips.SetToolTip(this, value);
            }
        }

        /// <summary>True when the parents clip the control away entirely (Mono still paints it).</summary>
        private bool OutOfView
        {
            get
            {
                Rectangle r = new Rectangle(Point.Empty, Size);
                for (Control c = this; c.Parent != null; c = c.Parent)
                {
                    r.Offset(c.Left, c.Top);
                    r.Intersect(c.Parent.ClientRectangle);
                    if (r.IsEmpty)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (OutOfView)
            {
                return;
            }
            double o = EffectiveOpacity;
            if (o >= 1 && BackColor.A == 255)
            {
                base.OnPaintBackground(e);
                return;
            }
            PaintParent(e.Graphics, e.ClipRectangle);
            if (BackColor.A > 0 && o > 0)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb((int)(BackColor.A * o), BackColor)))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintFaded(e.Graphics, e.ClipRectangle, OutOfView ? 0 : EffectiveOpacity);
            base.OnPaint(e);
        }

        /// <summary>Paints the content with opacity o.</summary>
        private void PaintFaded(Graphics g, Rectangle clip, double o)
        {
            if (o >= 1)
            {
                PaintContent(g, clip);
            }
            else if (o > 0 && Width > 0 && Height > 0)
            {
                // Painted off-screen, then blended with the control's opacity.
                using (Bitmap bitmap = new Bitmap(Width, Height))
                {
                    using (Graphics bg = Graphics.FromImage(bitmap))
                    {
                        PaintContent(bg, ClientRectangle);
                    }
                    DrawImage(g, bitmap, ClientRectangle, o);
                }
            }
        }

        /// <summary>A label's window hides the labels under it: repaint the labels over the changed part.</summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            Control parent = Parent;
            if (!(this is GLabel) || parent == null)
            {
                return;
            }
            Rectangle r = e.InvalidRect;
            r.Offset(Left, Top);
            for (int i = parent.Controls.IndexOf(this) - 1; i >= 0; i--)
            {
                GLabel over = parent.Controls[i] as GLabel;
                Rectangle part = Rectangle.Intersect(r, parent.Controls[i].Bounds);
                if (over != null && !part.IsEmpty)
                {
                    part.Offset(-over.Left, -over.Top);
                    over.Invalidate(part);
                }
            }
        }

        /// <summary>Draws what the control shows, over its background.</summary>
        internal virtual void PaintContent(Graphics g, Rectangle clip)
        {
        }

        /// <summary>Paints the parent's background and content under this control.</summary>
        private void PaintParent(Graphics g, Rectangle clip)
        {
            Control parent = Parent;
            if (parent == null)
            {
                return;
            }
            GraphicsState state = g.Save();
            g.TranslateTransform(-Left, -Top);
            clip.Offset(Left, Top);
            PaintEventArgs pe = new PaintEventArgs(g, clip);
            InvokePaintBackground(parent, pe);
            InvokePaint(parent, pe);
            g.Restore(state);
            int index = parent.Controls.IndexOf(this);
            if (!(this is GLabel) || index < 0)
            {
                return;
            }
            // WUL paints windowless in z-order, so the text of transparent labels under a label shows through it.
            for (int i = parent.Controls.Count - 1; i > index; i--)
            {
                GLabel under = parent.Controls[i] as GLabel;
                if (under != null && under.Visible && under.BackColor.A == 0 && under.Bounds.IntersectsWith(Bounds))
                {
                    state = g.Save();
                    g.TranslateTransform(under.Left - Left, under.Top - Top);
                    Rectangle r = clip;
                    r.Offset(-under.Left, -under.Top);
                    under.PaintFaded(g, r, under.EffectiveOpacity);
                    g.Restore(state);
                }
            }
        }

        internal static void DrawImage(Graphics g, Image image, Rectangle rect, double alpha)
        {
            if (alpha >= 1)
            {
                g.DrawImage(image, rect);
                return;
            }
            ColorMatrix matrix = new ColorMatrix();
            matrix.Matrix33 = (float)alpha;
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>Draws text in the control's font the way WUL labels and buttons do.</summary>
        internal void DrawText(Graphics g, string text, Color color, Rectangle rect, ContentAlignment align, bool ellipsis, TextRenderingHint hint)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            g.TextRenderingHint = hint;
            using (StringFormat format = Format(align, ellipsis))
            using (Brush brush = new SolidBrush(LooksEnabled ? color : SystemColors.GrayText))
            {
                g.DrawString(text, Font, brush, rect, format);
            }
        }

        /// <summary>False when disabled, but not merely because a modal dialog disabled the form (Mono does that).</summary>
        internal bool LooksEnabled
        {
            get
            {
                Form form = FindForm();
                return Enabled || (form != null && !form.Enabled);
            }
        }

        internal static StringFormat Format(ContentAlignment align, bool ellipsis)
        {
            StringFormat format = new StringFormat();
            int a = (int)align;
            // ContentAlignment: 0x007 top, 0x070 middle, 0x700 bottom; 0x111 left, 0x222 centre, 0x444 right.
            format.LineAlignment = (a & 0x007) != 0 ? StringAlignment.Near : (a & 0x070) != 0 ? StringAlignment.Center : StringAlignment.Far;
            format.Alignment = (a & 0x111) != 0 ? StringAlignment.Near : (a & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
            format.Trimming = ellipsis ? StringTrimming.EllipsisCharacter : StringTrimming.None;
            format.HotkeyPrefix = HotkeyPrefix.None;
            return format;
        }
    }

    /// <summary>Child list of a WUL container: a later child lies on top of the earlier ones.</summary>
    public class GControlCollection
    {
        private readonly Control owner;

        internal GControlCollection(Control owner)
        {
            this.owner = owner;
        }

        public void Add(GControl c)
        {
            owner.Controls.Add(c);
            c.BringToFront();
        }

        public void AddRange(GControl[] cs)
        {
            foreach (GControl c in cs)
            {
                Add(c);
            }
        }
    }

    public class GControlEventArgs : EventArgs
    {
    }

    /// <summary>Composite control (pages and parts of the program derive from it).</summary>
    public class GUserControl : GControl
    {
        private GControlCollection gControls;
        private bool loaded;

        public GControlCollection GControls
        {
            get { return gControls ?? (gControls = new GControlCollection(this)); }
        }

        /// <summary>The form that holds this control.</summary>
        public Control TopContainer
        {
            get { return FindForm(); }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!loaded)
            {
                loaded = true;
                OnLoad(EventArgs.Empty);
            }
        }

        /// <summary>Runs once, when the control is first created.</summary>
        protected virtual void OnLoad(EventArgs e)
        {
        }
    }

    public class GScrollableControl : GControl
    {
    }

    /// <summary>Container; draws its background skin stretched over itself.</summary>
    public class GPanel : GScrollableControl
    {
        private GControlCollection gControls;
        private string backgroundSkin;

        public GControlCollection GControls
        {
            get { return gControls ?? (gControls = new GControlCollection(this)); }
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

        /// <summary>Paints the panel's background skin into another surface at destRect.</summary>
        public void PaintControl(SkinPaintEventArgs e, Rectangle destRect, Rectangle clipRect)
        {
            Image image = Skin.Get(backgroundSkin);
            if (image != null && e.Graphics != null)
            {
                GraphicsState state = e.Graphics.Save();
                e.Graphics.IntersectClip(clipRect);
                e.Graphics.DrawImage(image, destRect);
                e.Graphics.Restore(state);
            }
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            Image image = Skin.Get(backgroundSkin);
            if (image != null)
            {
                g.DrawImage(image, ClientRectangle);
            }
        }
    }

    /// <summary>Scrolling host of windowed controls.</summary>
    public class GControlHost : GControl
    {
        public string BackgroundSkin { get; set; }
    }

    /// <summary>
    /// Keeps a windowed control (DockedControl, which stays in its own parent) over the docker's
    /// area and visible only while the docker is.
    /// </summary>
    public class GControlDocker : GControl
    {
        private Control dockedControl;

        public Control DockedControl
        {
            get { return dockedControl; }
            set
            {
                if (dockedControl != null)
                {
                    dockedControl.ParentChanged -= new EventHandler(Follow);
                }
                dockedControl = value;
                if (value != null)
                {
                    value.ParentChanged += new EventHandler(Follow);
                }
                Follow(this, EventArgs.Empty);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            Follow(this, e);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            HookParents(this, e);
        }

        /// <summary>A parent shown or hidden (a wizard page) shows or hides the docked control too.</summary>
        private void HookParents(object sender, EventArgs e)
        {
            for (Control c = Parent; c != null; c = c.Parent)
            {
                c.VisibleChanged -= new EventHandler(Follow);
                c.VisibleChanged += new EventHandler(Follow);
                c.ParentChanged -= new EventHandler(HookParents);
                c.ParentChanged += new EventHandler(HookParents);
            }
            Follow(sender, e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Follow(this, levent);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            Follow(this, e);
        }

        private void Follow(object sender, EventArgs e)
        {
            if (dockedControl == null || dockedControl.Parent == null)
            {
                return;
            }
            dockedControl.Visible = Visible;
            if (Visible)
            {
                dockedControl.Bounds = dockedControl.Parent.RectangleToClient(RectangleToScreen(ClientRectangle));
                dockedControl.BringToFront();
            }
        }
    }

    /// <summary>Created by the program but never shown.</summary>
    public class GTrackBar : GControl
    {
    }

    /// <summary>Bar showing Value of Maximum; out-of-range values are clamped.</summary>
    public class GProgressBar : GControl
    {
        private int value;
        private int maximum = 100;
        private bool showPercent;

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = Math.Max(0, value);
                this.value = Math.Min(this.value, maximum);
                Invalidate();
            }
        }

        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(0, Math.Min(maximum, value));
                Invalidate();
            }
        }

        /// <summary>Look option of the skinned bar.</summary>
        public bool NewStyle { get; set; }

        public bool ShowPercent
        {
            get { return showPercent; }
            set
            {
                showPercent = value;
                Invalidate();
            }
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            g.FillRectangle(Brushes.White, r);
            if (maximum > 0)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(40, 165, 230)))
                {
                    g.FillRectangle(brush, 1, 1, (int)((long)(Width - 2) * value / maximum), Height - 2);
                }
            }
            g.DrawRectangle(Pens.DarkGray, r);
            if (showPercent)
            {
                DrawText(g, (maximum > 0 ? 100L * value / maximum : 0) + "%", ForeColor, ClientRectangle, ContentAlignment.MiddleCenter, false, TextRenderingHint.AntiAlias);
            }
        }
    }

    /// <summary>Picture: Image, or else the skin image SkinName, placed by SizeMode.</summary>
    public class GImage : GControl, ISupportInitialize
    {
        private Image image;
        private string skinName;
        private PictureBoxSizeMode sizeMode;

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Invalidate();
            }
        }

        public Image ErrorImage { get; set; }
        public Image InitialImage { get; set; }

        public string SkinName
        {
            get { return skinName; }
            set
            {
                skinName = value;
                Invalidate();
            }
        }

        public PictureBoxSizeMode SizeMode
        {
            get { return sizeMode; }
            set
            {
                sizeMode = value;
                Invalidate();
            }
        }

        /// <summary>The picture never draws outside the control here.</summary>
        public bool ClipToBounds { get; set; }

        public string ToolTip
        {
            get { return TipText; }
            set { TipText = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            Image picture = image ?? Skin.Get(skinName);
            if (picture == null)
            {
                return;
            }
            Rectangle r = new Rectangle(Point.Empty, picture.Size);
            switch (sizeMode)
            {
                case PictureBoxSizeMode.StretchImage:
                    r = ClientRectangle;
                    break;
                case PictureBoxSizeMode.CenterImage:
                    r.Offset((Width - r.Width) / 2, (Height - r.Height) / 2);
                    break;
                case PictureBoxSizeMode.Zoom:
                    float scale = Math.Min((float)Width / r.Width, (float)Height / r.Height);
                    r.Size = new Size((int)(r.Width * scale), (int)(r.Height * scale));
                    r.Offset((Width - r.Width) / 2, (Height - r.Height) / 2);
                    break;
            }
            g.DrawImage(picture, r);
        }
    }

    /// <summary>Loads the state images of a skin part, named &lt;SkinName&gt;_&lt;ControlState&gt; (e.g. DeviceItem_Selected).</summary>
    public class GControlSkinHelper : IDisposable
    {
        public GControlSkinHelper(GControl owner)
        {
        }

        public string SkinName { get; set; }

        /// <summary>The state image, or null when the skin has none.</summary>
        public WUL.Engine.SkinItemState LoadSkinState(int state)
        {
            Image image = Skin.Get(SkinName + "_" + (WUL.Engine.ControlState)state);
            return image == null ? null : new WUL.Engine.SkinItemState(image);
        }

        /// <summary>Skin images are cached once for the whole program; nothing to drop per helper.</summary>
        public void ClearCache()
        {
        }

        public void Dispose()
        {
        }
    }

    public static class SkinUtils
    {
        /// <summary>Vertical resolution of the screen (96 at 100 %).</summary>
        public static int PixelsPerInch
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return (int)g.DpiY;
                }
            }
        }
    }

    /// <summary>
    /// Skinned top-level window. The system frame stays; the SkinName image is the client
    /// background; PaintWindow and OnPaintNC are called on every paint of the window.
    /// </summary>
    public class GHostForm : Form
    {
        private readonly WindowTransition appearTransition = new WindowTransition();
        private readonly WindowTransition exitTransition = new WindowTransition();
        private readonly WindowStateTransition stateTransition = new WindowStateTransition();
        private GControlCollection gControls;
        private string skinName;

        public GControlCollection GControls
        {
            get { return gControls ?? (gControls = new GControlCollection(this)); }
        }

        /// <summary>WUL draws the whole frame when true; the system frame is kept here.</summary>
        public bool FullSkin { get; set; }

        public string SkinName
        {
            get { return skinName; }
            set
            {
                skinName = value;
                Invalidate();
            }
        }

        public WindowTransition AppearTransition
        {
            get { return appearTransition; }
        }

        public WindowTransition ExitTransition
        {
            get { return exitTransition; }
        }

        public WindowStateTransition StateTransition
        {
            get { return stateTransition; }
        }

        public TextRenderingHint TextRenderingHint { get; set; }

        /// <summary>Repaints the whole window, which calls OnPaintNC and PaintWindow.</summary>
        public void InvalidateWindowFrame()
        {
            Invalidate();
        }

        /// <summary>Client point in coordinates of the whole window (frame included).</summary>
        public Point ClientToWindow(Point p)
        {
            Point screen = PointToScreen(p);
            return new Point(screen.X - Left, screen.Y - Top);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (SkinPaintEventArgs args = new SkinPaintEventArgs(e.Graphics, e.ClipRectangle))
            {
                OnPaintNC(args);
                PaintWindow(args);
            }
        }

        /// <summary>Paints the frame; the system draws it here.</summary>
        protected virtual void OnPaintNC(SkinPaintEventArgs args)
        {
        }

        /// <summary>Paints the window's skin.</summary>
        protected virtual void PaintWindow(SkinPaintEventArgs args)
        {
            Image image = Skin.Get(skinName);
            if (image != null)
            {
                args.Graphics.DrawImage(image, ClientRectangle);
            }
        }
    }
}
