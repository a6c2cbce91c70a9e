/*
 * Shows a borderless, skinned tip window modally and closes it on its own. ShowMsg sets the
 * label's font, the text and the size by tip kind, then blocks in ShowDialog, and the Shown
 * handler starts a 100 ms timer. On each tick, a general tip counts ticks and closes on the
 * fourth, while a modal-dialog tip closes once no top-level window of class
 * iTunesCustomModalDialog is found. Closing goes through Close_Form, which moves to the UI thread
 * and sends WM_CLOSE; a mouse press also closes a general tip.
 */
using System;
using WUL.Ctrls;
using System.Drawing;
using System.Windows.Forms;
using iTunBack.Common.UtilityTools;
using iTunBack.iTransferMgr;
using System.Timers;

namespace iTunBack.UI
{
    /// <summary>
    /// 提示窗体种类：一般提示（自动关闭），iTunes 模态框提示（模态框消失后关闭）
    /// </summary>
    public enum TipsFormTpye
    {
        /// <summary>
        /// Closes by itself after a few timer ticks or on a mouse press.
        /// </summary>
        tfGeneral,
        /// <summary>
        /// Stays open until the watched modal window no longer exists.
        /// </summary>
        ftiTunesModalDialog
    }

    /// <summary>
    /// 提示信息窗体
    /// </summary>
    public class iTunesModalDialoagTipsForm : GHostForm
    {
        /// <summary>
        /// Elapsed runs on a thread-pool thread, not the UI thread, so the handler reaches the form
        /// only through Close_Form.
        /// </summary>
        private System.Timers.Timer timer;
        private TipsFormTpye tipsFormtype;
        private GLabel lbInfo;
        /// <summary>
        /// Ticks counted for general tips and compared against 2 in timer_Elapsed.
        /// </summary>
        private int times = 0;
        private bool isShow = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public iTunesModalDialoagTipsForm()
        {
            InitializeComponent();
            timer = new System.Timers.Timer();
            timer.Interval = 100;
            timer.Enabled = false;
            timer.Elapsed +=new ElapsedEventHandler(this.timer_Elapsed);
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        /// <param name="info"></param>
        public void ShowMsg(string info, TipsFormTpye tfType, Point Location)
        {
            // While the form is already shown, a further call does nothing.
            if (!isShow)
            {
                SizeF textSize;
                Font ft = null;
                // Used only to measure text; it is disposed in the finally block even if sizing
                // throws.
                Graphics gc = this.CreateGraphics();
                
                tipsFormtype = tfType;

                try
                {
                    switch (tfType)
                    {
                        case TipsFormTpye.tfGeneral:
                            ft = new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Point);
                            textSize = GetStringSize(info, ft, gc);
                            // Adds 50 px of padding to the measured width.
                            int width = Convert.ToInt32(textSize.Width)+50;
                            if (width > 600)
                            {
                                this.Width = 600;
                                // Above 600 px the text wraps, so the height grows by whole lines:
                                // a width of 700 gives (700+600)/600 = 2 lines of the measured
                                // height, and a width of 1250 gives 3.
                                this.Height = Convert.ToInt32(textSize.Height) * ((width + 600) / 600);
                            }
                            else
                                this.Width = width;
                            break;
                        case TipsFormTpye.ftiTunesModalDialog: 
                            //计算字符串长度
                            textSize = GetStringSize(info, this.lbInfo.Font, gc);
                            ft = new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Point);
                            // Centered and topmost so the tip stays in view above other windows.
                            this.StartPosition = FormStartPosition.CenterScreen;
                            this.TopMost = true;
                            break;
                    }

                    this.lbInfo.Font = ft;
                    this.lbInfo.Text = info;
                    // Point.Empty (0,0) keeps the position chosen by StartPosition.
                    if (!Location.IsEmpty)
                    {
                        this.Location = Location;
                    }
                }
                finally
                {
                    gc.Dispose();
                }

                // ShowDialog blocks until the form closes, which is why the timer is started from
                // the Shown handler and not here.
                this.ShowDialog();
                isShow = true;
            }
        }

        /// <summary>
        /// 判断itunes的模态窗口是否存在
        /// </summary>
        /// <returns></returns>
        public static bool IsExistsiTunesModalDialog()
        {
            // Matches on window class only, with any title; a nonzero handle means such a window
            // exists.
            if (WinApi.FindWindow("iTunesCustomModalDialog", null) != IntPtr.Zero)
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// 定时器事件 扫描模态对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            switch (tipsFormtype)
            { 
                case TipsFormTpye.tfGeneral:
                    // Ticks 1 to 3 raise times to 3, and the fourth tick closes the form, about
                    // 400 ms after it is shown.
                    if (times > 2)
                    {
                        DebugLog.WriteString("iTunBack UI iTunesModalDialoagTipsForm timer_Elapsed:Close_Form");
                        timer.Enabled = false;
                        timer.Stop();
                        Close_Form();
                    }
                    else
                        times++;
                    break;
                case TipsFormTpye.ftiTunesModalDialog:
                    if (IsExistsiTunesModalDialog() == false )
                    {
                        timer.Enabled = false;
                        timer.Stop();
                        Close_Form();
                    }
                    break;
            }
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        private void Close_Form()
        {
            try
            {
                // True when called from the timer thread; the call is then repeated on the UI
                // thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new VoidReturnHandler(Close_Form));
                }
                else
                    WinApi.SendMessage(this.Handle, WinApi.WM_CLOSE, 0, 0);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 初次显示窗体事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iTunesModalDialoagTipsForm_Shown(object sender, EventArgs e)
        {
            timer.Enabled = true;
            timer.Start();
            isShow = true;
        }

        private void iTunesModalDialoagTipsForm_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
          
        }

        /// <summary>
        /// 获取字符串的尺寸
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="graphics"></param>
        /// <returns></returns>
        public SizeF GetStringSize(string text, Font font, Graphics graphics)
        {
            // Both dimensions come from MeasureString with the given font; the caller owns and
            // disposes the Graphics.
            return new SizeF(graphics.MeasureString(text, font).Width, graphics.MeasureString(text, font).Height);
        }

        private void iTunesModalDialoagTipsForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Modal-dialog tips ignore clicks and close only when the watched window goes away.
            if (tipsFormtype == TipsFormTpye.tfGeneral)
            {
                timer.Enabled = false;
                timer.Stop();
                Close_Form();
            }
        }

        private void iTunesModalDialoagTipsForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            
        }

        #region Attrib

        /// <summary>
        /// 判断窗口是否已经显示
        /// </summary>
        /// <value></value>
        public bool IsShow
        {
            get { return isShow; }
            // A public setter lets callers clear the flag so that ShowMsg will show the form
            // again.
            set { isShow = value; }
        }
        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the label and the skinned, borderless, 424x34 window; the label's MouseDown uses
        /// the form's handler, so a press on the text also closes a general tip.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbInfo = new GLabel();
            this.SuspendLayout();
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.BackColor = Color.Transparent;
            this.lbInfo.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbInfo.ForeColor = Color.White;
            this.lbInfo.Location = new Point(34, 9);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new Size(351, 16);
            this.lbInfo.TabIndex = 0;
            this.lbInfo.TabStop = false;
            this.lbInfo.Text = "Please close the popup window of iTunes to continue.";
            this.lbInfo.TextAlign = ContentAlignment.MiddleLeft;
            this.lbInfo.MouseDown += new MouseEventHandler(this.iTunesModalDialoagTipsForm_MouseDown);
            // 
            // iTunesModalDialoagTipsForm
            // 
            this.AllowTransparency = true;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(424, 34);
            this.FormBorderStyle = FormBorderStyle.None;
            this.FullSkin = true;
            this.GControls.Add(this.lbInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "iTunesModalDialoagTipsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SkinName = "TipsForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "iTunesModalDialoagTipsForm";
            this.FormClosed += new FormClosedEventHandler(this.iTunesModalDialoagTipsForm_FormClosed);
            this.Shown += new EventHandler(this.iTunesModalDialoagTipsForm_Shown);
            this.MouseClick += new MouseEventHandler(this.iTunesModalDialoagTipsForm_MouseClick);
            this.MouseDown += new MouseEventHandler(this.iTunesModalDialoagTipsForm_MouseDown);
            this.ResumeLayout(false);
        }
    }
}
