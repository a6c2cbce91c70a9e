/*
 * Wraps the wizard's page switching in a cross-fade. Setting ActivePage on an animated control
 * stores the current page as the fade-out target and the requested page as the fade-in target,
 * then starts one storyboard that holds both animations. The fade-out takes the old page's opacity
 * from 1 to 0 over 500 ms. Its Completed handler makes the new page the base active page at
 * opacity 0, and the second animation, delayed 500 ms, raises it to 1 over 1000 ms. In design
 * mode, or with NeedAnimation false, pages switch at once with no animation.
 */
using System;
using WUL.Ctrls;
using WUL.Animation;

namespace iTunBack.Common.Forms
{
    /// <summary>
    /// 带动画效果的向导控件
    /// </summary>
    public class AnimationWizardControl : GWizardControl
    {
        #region 私有字段

        /// <summary>
        /// 渐隐动画
        /// </summary>
        private DoubleAnimation opacityFadeAnimation;

        /// <summary>
        /// 渐隐动画属性设置器
        /// </summary>
        private DoublePropertySetter fadeAnimationSetter;

        /// <summary>
        /// 激活动画
        /// </summary>
        private DoubleAnimation opacityActiveAnimation;

        /// <summary>
        /// 激活动画属性设置器
        /// </summary>
        private DoublePropertySetter activeAnimationSetter;

        /// <summary>
        /// 动画故事板
        /// </summary>
        private Storyboard opacityStoryboard;

        /// <summary>
        /// 需要动画
        /// </summary>
        private bool needAnimation = true;

        #endregion
        /// <summary>
        /// 向导控件构造函数
        /// </summary>
        public AnimationWizardControl()
        {
            #region 属性动画初始化

            //隐藏动画
            opacityFadeAnimation = new DoubleAnimation();
            opacityFadeAnimation.AutoReverse = false;
            // These 500 ms equal the fade-in's BeginTime below, so the two animations play one
            // after the other.
            opacityFadeAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(500));
            opacityFadeAnimation.FromValue = 1.0;
            opacityFadeAnimation.ToValue = 0.0;
            opacityFadeAnimation.Completed += new EventHandler(opacityFadeAnimation_Completed);
            // The setter starts with no target; the ActivePage setter assigns the outgoing page
            // before each run, and this one setter object is reused for every transition.
            fadeAnimationSetter = new DoublePropertySetter(null, delegate(Object target, double value)
            {
                GControl gControl = (GControl)target;
                // When there was no active page, the cast of a null target yields null and the
                // opacity update is skipped.
                if (gControl != null)
                    gControl.Opacity = value;
            });
            opacityFadeAnimation.PropertySetter = fadeAnimationSetter;


            //激活动画
            opacityActiveAnimation = new DoubleAnimation();
            opacityActiveAnimation.AutoReverse = false;
            opacityActiveAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(1000));
            // Delays the fade-in by 500 ms, until the fade-out has finished, so one transition
            // spans 500 + 1000 = 1500 ms.
            opacityActiveAnimation.BeginTime = TimeSpan.FromMilliseconds(500);
            opacityActiveAnimation.FromValue = 0.0;
            opacityActiveAnimation.ToValue = 1.0;
            activeAnimationSetter = new DoublePropertySetter(null, delegate(Object target, double value)
            {
                GControl gControl = (GControl)target;
                if (gControl != null)
                    gControl.Opacity = value;
            });
            opacityActiveAnimation.PropertySetter = activeAnimationSetter;

            #endregion

            #region 故事板初始化

            //故事板
            opacityStoryboard = new Storyboard();

            //加入第一个时间线
            opacityStoryboard.AddChild(opacityFadeAnimation);

            //加入第二个时间线
            opacityStoryboard.AddChild(opacityActiveAnimation);

            #endregion
        }

        #region 动画事件处理器
        /// <summary>
        /// 渐隐动画完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void opacityFadeAnimation_Completed(object sender, EventArgs e)
        {
            ((GWizardPage)(activeAnimationSetter.Target)).Opacity = 0;
            // The actual page swap happens here, not in the ActivePage setter; the page's opacity
            // is set to 0 first, so it appears invisible and the fade-in then raises it.
            base.ActivePage = (GWizardPage)(activeAnimationSetter.Target);
        }
        #endregion

        #region 属性实现

        /// <summary>
        /// 是否需要动画效果
        /// </summary>
        public bool NeedAnimation
        {
            get { return needAnimation; }
            set { needAnimation = value; }
        }
        /// <summary>
        /// 向导控件的活动页面
        /// </summary>
        public new GWizardPage ActivePage
        {
            // Reads the base page, so while the fade-out runs this still returns the old page.
            get { return base.ActivePage; }
            set
            {
                // In the designer the page switches immediately and no animation runs.
                if (!this.DesignMode && NeedAnimation)
                {
                    // In animated mode, a null value, a page not in Pages, or the page already
                    // shown is ignored, and no switch happens.
                    if (value != null && this.Pages.Contains(value) && value != this.ActivePage)
                    {
                        //初始化渐隐动画设置器的目标
                        fadeAnimationSetter.Target = base.ActivePage;
                        // Both targets are set before Begin, so each run animates the pair of
                        // pages for this call.
                        activeAnimationSetter.Target = value;
                        //开始动画演示
                        opacityStoryboard.Begin();
                    }
                }
                else
                {
                    // The unanimated path passes the value to the base setter unchecked, including
                    // null.
                    base.ActivePage = value;
                }
            }
        }
        #endregion
    }
}
