/*
 * Stacks pages as child controls and keeps at most one of them visible, fading each newly
 * activated page in from transparent. Pages come in through PageCollection, whose insert hook
 * parents and hides them and activates the first one. The ActivePage setter then hides the other
 * pages and restarts a single shared storyboard aimed at the new page.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using WUL.Ctrls;
using WUL.Animation;

namespace iTunBack.Common.Forms
{
    /// <summary>
    /// 带动画效果的页面控件：同一时间只显示一个页面，切换时新页面渐显
    /// The switch itself is immediate, so ActivePage reads back the page just set; only its opacity
    /// follows over 500 ms.
    /// </summary>
    public class AnimatedPageControl : GControl, ISupportInitialize
    {
        /// <summary>
        /// 页面集合：加入的页面成为本控件的子控件；没有当前页面时，第一个加入的页面成为当前页面，其余先隐藏
        /// </summary>
        public class PageCollection : Collection<GUserControl>
        {
            private AnimatedPageControl owner;

            public PageCollection(AnimatedPageControl owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, GUserControl page)
            {
                base.InsertItem(index, page);
                // This test runs before the first-page check below, so a new page is visible here
                // only if it is already the active one.
                page.Visible = page == owner.activePage;
                owner.Controls.Add(page);
                // Only the first page added to an empty control becomes active and fades in; later
                // pages stay hidden until ActivePage is set.
                if (owner.activePage == null)
                {
                    owner.ActivePage = page;
                }
            }
        }

        private PageCollection pages;
        private GUserControl activePage = null;
        private DoubleAnimation opacityActiveAnimation;
        private DoublePropertySetter activeAnimationSetter;
        private Storyboard opacityStoryboard;

        public AnimatedPageControl()
        {
            pages = new PageCollection(this);
            opacityActiveAnimation = new DoubleAnimation();
            opacityActiveAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(500));
            opacityActiveAnimation.FromValue = 0.0;
            opacityActiveAnimation.ToValue = 1.0;
            // One setter, one animation and one storyboard serve every switch, and only Target
            // changes; a page that is disposed during its fade is skipped rather than written to.
            activeAnimationSetter = new DoublePropertySetter(null, delegate(Object target, double value)
            {
                GControl gControl = target as GControl;
                if (gControl != null && !gControl.IsDisposed)
                    gControl.Opacity = value;
            });
            opacityActiveAnimation.PropertySetter = activeAnimationSetter;
            opacityStoryboard = new Storyboard();
            opacityStoryboard.AddChild(opacityActiveAnimation);
        }

        public PageCollection Pages
        {
            get { return pages; }
        }

        /// <summary>
        /// 当前页面；null 时不显示任何页面
        /// </summary>
        public GUserControl ActivePage
        {
            get { return activePage; }
            set
            {
                // Setting the current page again does nothing, so it doesn't fade a second time.
                if (value == activePage) return;
                activePage = value;
                foreach (GUserControl page in pages)
                {
                    page.Visible = page == value;
                }
                if (value != null && !this.DesignMode)
                {
                    value.BringToFront();
                    // The running fade is stopped before Target moves. Opacity is reset to 0 so
                    // the fade starts from transparent rather than from the page's last value.
                    opacityStoryboard.Stop();
                    value.Opacity = 0;
                    activeAnimationSetter.Target = value;
                    opacityStoryboard.Begin();
                }
            }
        }

        #region ISupportInitialize Members

        /// <summary>
        /// Initialization calls are accepted and ignored.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        #endregion
    }
}
