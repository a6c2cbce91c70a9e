/*
 * Lets the user type a message for sharing and keeps a count of the characters left. Each change
 * to the rich text box runs CheckInputLength, which subtracts the typed length and the length of
 * the localized product info from 420, shows the result and turns the share button on or off. A
 * click on share is passed to whatever handler is stored in OnClickShare, and the host can then
 * read the typed text through GetShareContent. ProduceInfo is set only in OnLoad, so the count
 * relies on the control having loaded before the text changes.
 */
namespace iTunBack.Common.ShareModule
{
    using System;
    using System.Text;
    using WUL.Localization;
    using WUL.Ctrls;

    [System.ComponentModel.ToolboxItem(true)]
    public class FacebookShareProduce : GUserControl
    {
        GImage imgWeb;
        GLabel lbl1;
        GLabel lbl2;
        GLabel lbl3;
        GLabel lbl4;
        GLabel lbl5;
        GLabel lbl6;
        GRichTextBox edit;
        GButton btnShare;
        GLabel lbRemainChars;

        /// <summary>
        /// Localized product info text. It stays null until OnLoad assigns it, and only its length
        /// is used.
        /// </summary>
        string ProduceInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl1 = new WUL.Ctrls.GLabel();
            this.lbl2 = new WUL.Ctrls.GLabel();
            this.lbl3 = new WUL.Ctrls.GLabel();
            this.lbl4 = new WUL.Ctrls.GLabel();
            this.lbl5 = new WUL.Ctrls.GLabel();
            this.lbl6 = new WUL.Ctrls.GLabel();
            this.edit = new WUL.Ctrls.GRichTextBox();
            this.imgWeb = new WUL.Ctrls.GImage();
            this.btnShare = new WUL.Ctrls.GButton();
            this.lbRemainChars = new WUL.Ctrls.GLabel();
            ((System.ComponentModel.ISupportInitialize)(this.imgWeb)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl1
            // 
            this.lbl1.AutoSize = true;
            this.lbl1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl1.Location = new System.Drawing.Point(183, 57);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(0, 15);
            this.lbl1.TabIndex = 0;
            this.lbl1.TabStop = false;
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl2.Location = new System.Drawing.Point(183, 80);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new System.Drawing.Size(0, 15);
            this.lbl2.TabIndex = 1;
            this.lbl2.TabStop = false;
            // 
            // lbl3
            // 
            this.lbl3.AutoSize = true;
            this.lbl3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbl3.Location = new System.Drawing.Point(183, 103);
            this.lbl3.Name = "lbl3";
            this.lbl3.Size = new System.Drawing.Size(0, 15);
            this.lbl3.TabIndex = 2;
            this.lbl3.TabStop = false;
            // 
            // lbl4
            // 
            this.lbl4.AutoSize = true;
            this.lbl4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl4.Location = new System.Drawing.Point(183, 126);
            this.lbl4.Name = "lbl4";
            this.lbl4.Size = new System.Drawing.Size(0, 15);
            this.lbl4.TabIndex = 3;
            this.lbl4.TabStop = false;
            // 
            // lbl5
            // 
            this.lbl5.AutoSize = true;
            this.lbl5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl5.Location = new System.Drawing.Point(183, 149);
            this.lbl5.Name = "lbl5";
            this.lbl5.Size = new System.Drawing.Size(0, 15);
            this.lbl5.TabIndex = 4;
            this.lbl5.TabStop = false;
            // 
            // lbl6
            // 
            this.lbl6.AutoSize = true;
            this.lbl6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl6.Location = new System.Drawing.Point(183, 172);
            this.lbl6.Name = "lbl6";
            this.lbl6.Size = new System.Drawing.Size(0, 15);
            this.lbl6.TabIndex = 5;
            this.lbl6.TabStop = false;
            // 
            // edit
            // 
            this.edit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edit.Location = new System.Drawing.Point(34, 206);
            this.edit.Name = "edit";
            this.edit.Size = new System.Drawing.Size(490, 53);
            this.edit.TabIndex = 0;
            this.edit.TabStop = true;
            this.edit.TextChanged += new System.EventHandler(this.edit_TextChanged);
            // 
            // imgWeb
            // 
            this.imgWeb.Location = new System.Drawing.Point(34, 57);
            this.imgWeb.Name = "imgWeb";
            this.imgWeb.Size = new System.Drawing.Size(128, 123);
            this.imgWeb.SkinName = "ImgProduct";
            this.imgWeb.TabIndex = 0;
            this.imgWeb.TabStop = false;
            // 
            // btnShare
            // 
            this.btnShare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShare.Location = new System.Drawing.Point(450, 269);
            this.btnShare.Name = "btnShare";
            this.btnShare.Size = new System.Drawing.Size(71, 26);
            this.btnShare.TabIndex = 0;
            this.btnShare.Click += new System.EventHandler(this.btnShare_Click);
            // 
            // lbRemainChars
            // 
            this.lbRemainChars.AutoSize = true;
            this.lbRemainChars.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbRemainChars.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbRemainChars.Location = new System.Drawing.Point(477, 188);
            this.lbRemainChars.Name = "lbRemainChars";
            this.lbRemainChars.Size = new System.Drawing.Size(0, 15);
            this.lbRemainChars.TabIndex = 0;
            this.lbRemainChars.TabStop = false;
            // 
            // FacebookShareProduce
            // 
            this.GControls.Add(this.imgWeb);
            this.GControls.Add(this.lbl1);
            this.GControls.Add(this.lbl2);
            this.GControls.Add(this.lbl3);
            this.GControls.Add(this.lbl4);
            this.GControls.Add(this.lbl5);
            this.GControls.Add(this.lbl6);
            this.GControls.Add(this.edit);
            this.GControls.Add(this.btnShare);
            this.GControls.Add(this.lbRemainChars);
            this.Name = "FacebookShareProduce";
            this.Size = new System.Drawing.Size(536, 316);
            ((System.ComponentModel.ISupportInitialize)(this.imgWeb)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public FacebookShareProduce()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The info text is read here, and CheckInputLength depends on it for the count.
            ProduceInfo = WUL.Localization.ML.GetText("INF_Facebook_ShareProduce_Info", "http://www.vendor.example/mobile/ipod-to-itunes/");
        }


        private void btnShare_Click(object sender, EventArgs e)
        {
            // The event is raised only when a handler is attached. Without one, the click does
            // nothing.
            if (OnClickShare != null)
            {
                OnClickShare(sender, e);
            }
        }

        /// <summary>
        /// This is a public delegate field rather than an event, so outside code can assign,
        /// replace or invoke it directly, and a plain assignment replaces any handler already
        /// stored.
        /// </summary>
        public EventHandler OnClickShare;

        private void edit_TextChanged(object sender, EventArgs e)
        {
            // This runs on every text change, so the count and the button state follow typing,
            // pasting and deleting alike.
            CheckInputLength();
        }

        /// <summary>
        /// 检查输入的字数限制
        /// </summary>
        private void CheckInputLength()
        {
            // Characters left are 420 minus the typed text minus the length of the localized
            // product info, which the post carries along. For example, 50 characters of info and
            // 100 typed give 270.
            int remainingChars = 420 - edit.TextLength - GetProduceInfoLength();
            lbRemainChars.Text = remainingChars.ToString();
            // Share is enabled only while the count is between 0 and 419, so it turns off once the
            // limit is overrun.
            btnShare.Enabled = (remainingChars < 420) && (remainingChars >= 0);
        }

        /// <summary>
        /// 获取工具信息的长度
        /// </summary>
        /// <returns></returns>
        private int GetProduceInfoLength()
        {
            // The length of the product info text loaded in OnLoad.
            return ProduceInfo.Length;
        }

        internal string GetShareContent()
        {
            StringBuilder sb = new StringBuilder();
            // Only the typed text is returned. The product info is counted against the limit but
            // is not added here.
            sb.AppendFormat("{0}", edit.Text);
            return sb.ToString();
        }
    }
}
