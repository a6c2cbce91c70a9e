/*
 * A skinned device tile with a picture, a name label and a check mark. Entering it lifts the
 * picture 5 pixels through an auto-reversing animation. The animation pauses at the top while the
 * pointer stays, and leaving resumes it so the picture drops back. A skin helper kept on the same
 * skin as BackgroundSkin draws a selected-state overlay over the base painting, and its cache is
 * cleared whenever the skin changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WUL.Animation;
using WUL.Forms;

namespace iTunBack.UI 
{
    /// <summary>
    /// DeviceList控件Item
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public partial class DeviceListItem : WUL.Ctrls.GCustomListItem
    {
        WUL.Ctrls.GControlSkinHelper skinPart;

        /// <summary>
        /// 构造方法
        /// </summary>
        public DeviceListItem()
        {
            // Must exist before InitializeComponent, because the designer sets BackgroundSkin and
            // that setter writes to this helper.
            this.skinPart = new WUL.Ctrls.GControlSkinHelper(this);
            InitializeComponent();
            // Read after the designer layout so the rest position is the picture's designed Top;
            // OnMouseEnter always animates relative to this value, not the current Top.
            this.imageTop = this.image.Top;
            this.Disposed += new EventHandler(DeviceListItem_Disposed);

            //图片放大动画 
            liftAnimation.FrameRate = 10.0d;
            liftAnimation.AutoReverse = true;
            // Fires when the rising half ends; if the pointer is still inside, the storyboard is
            // paused so the picture stays raised until OnMouseLeave resumes it.
            liftAnimation.Reverseing += delegate(object sender, EventArgs e)
            {
                if (this.mouseIn) 
                {
                    liftStoryboard.Pause();
                }
            };
            // Writes each animated value, truncated to int, into the picture's Top, and skips the
            // write once the picture is disposed.
            liftAnimation.PropertySetter = new DoublePropertySetter(this.image, delegate(object target, double value)
            {
                WUL.Ctrls.GControl image = (WUL.Ctrls.GControl)target;

                if (!image.IsDisposed && image != null)
                {
                    image.Top = (int)value;
                }
            });
            this.liftStoryboard.AddChild(liftAnimation);
        }

        /// <summary>
        /// The full text becomes the tooltip while the label shows a shortened form; skinName picks
        /// the picture's skin.
        /// </summary>
        public DeviceListItem(string text, string skinName) : this()
        {
            this.SkinName = skinName;
            this.ToolTip = text;
            this.lblName.Text = iTunBack.Common.UtilityTools.StringUtil.optimizeStr(text, "...", 15, 8);
        }

        void DeviceListItem_Disposed(object sender, EventArgs e)
        {
            // Stops the storyboard so the animation no longer drives the picture after disposal.
            this.liftStoryboard.Stop();
        }

        public override void PaintWindow(SkinPaintEventArgs args)
        {
            base.PaintWindow(args);
            // The overlay is drawn after the base paint and covers the whole client area, only for
            // a selected item whose Selected skin state loads.
            if (base.Selected)
            {
                WUL.Engine.SkinItemState _skinState = skinPart.LoadSkinState((int)WUL.Engine.ControlState.Selected);

                if (_skinState != null)
                {
                    _skinState.Draw(args.DC, base.ClientRectangle);
                }
            }
        }

        public override void OnSkinChanged()
        {
            base.OnSkinChanged();
            // Drops cached skin states so the next selected paint loads them from the new skin.
            skinPart.ClearCache();
        }

        [System.ComponentModel.Category("WUL")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(WUL.Design.SkinNameAndPartTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string BackgroundSkin
        {
            get { return base.BackgroundSkin; }
            set 
            {
                this.skinPart.SkinName = value;
                base.BackgroundSkin = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SkinName
        {
            get { return this.image.SkinName; }
            set { this.image.SkinName= value; }
        }

        public string ToolTip
        {
            get { return this.image.ToolTip; }
            set 
            {
                this.image.ToolTip = value;
                this.lblName.ToolTip = value; 
            }
        }

        /// <summary>
        /// Only shows or hides the check mark; the selected overlay follows base.Selected instead.
        /// </summary>
        public bool isSelected
        {
            set { this.imgChecked.Visible = value; }
        }

        /// <summary>
        /// 动画：放大
        /// </summary>
        private DoubleAnimation liftAnimation = new DoubleAnimation(1, 1.05, new Duration(TimeSpan.FromMilliseconds(50)), FillBehavior.HoldEnd);
        private Storyboard liftStoryboard = new Storyboard();

        private bool mouseIn = false;
        private int imageTop;   // the picture's rest position

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.mouseIn = true;
            liftStoryboard.Reset();
            // Starts from the picture's rest position and rises 5 pixels, e.g. from 0 to -5, even
            // when the drop back down is not over yet.
            liftAnimation.FromValue = this.imageTop;
            liftAnimation.ToValue = this.imageTop-5;
            liftStoryboard.Begin();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.mouseIn = false;
            // Resumes a storyboard paused at the top, so the reversed half brings the picture back
            // to its rest position.
            this.liftStoryboard.Resume();
        }
    }
}
