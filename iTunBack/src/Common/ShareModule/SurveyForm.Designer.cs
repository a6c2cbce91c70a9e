namespace iTunBack.Common.ShareModule
{
    partial class SurveyForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlInput = new WUL.Ctrls.GPanel();
            this.lbl_Survery_Tips2 = new WUL.Ctrls.GLabel();
            this.pnl4 = new WUL.Ctrls.GPanel();
            this.gLabel4 = new WUL.Ctrls.GLabel();
            this.gLabel5 = new WUL.Ctrls.GLabel();
            this.rdbFourth1 = new WUL.Ctrls.GRadioButton();
            this.rdbFourth2 = new WUL.Ctrls.GRadioButton();
            this.rdbFourth3 = new WUL.Ctrls.GRadioButton();
            this.rdbFourth5 = new WUL.Ctrls.GRadioButton();
            this.rdbFourth4 = new WUL.Ctrls.GRadioButton();
            this.rdbFourth6 = new WUL.Ctrls.GRadioButton();
            this.rdbFourth7 = new WUL.Ctrls.GRadioButton();
            this.rdbFourth8 = new WUL.Ctrls.GRadioButton();
            this.pnl6 = new WUL.Ctrls.GPanel();
            this.lblThree = new WUL.Ctrls.GLabel();
            this.tbSuggestion = new WUL.Ctrls.GRichTextBox();
            this.pnl2 = new WUL.Ctrls.GPanel();
            this.chbSecond1 = new WUL.Ctrls.GCheckBox();
            this.chbSecond3 = new WUL.Ctrls.GCheckBox();
            this.chbSecond2 = new WUL.Ctrls.GCheckBox();
            this.lblSecond = new WUL.Ctrls.GLabel();
            this.lbRequired2 = new WUL.Ctrls.GLabel();
            this.chbSecond6 = new WUL.Ctrls.GCheckBox();
            this.chbSecond5 = new WUL.Ctrls.GCheckBox();
            this.chbSecond4 = new WUL.Ctrls.GCheckBox();
            this.pnl1 = new WUL.Ctrls.GPanel();
            this.chbFrist1 = new WUL.Ctrls.GCheckBox();
            this.chbFrist3 = new WUL.Ctrls.GCheckBox();
            this.chbFrist2 = new WUL.Ctrls.GCheckBox();
            this.chbFrist4 = new WUL.Ctrls.GCheckBox();
            this.edtFrist = new WUL.Ctrls.GEdit();
            this.lblFrist = new WUL.Ctrls.GLabel();
            this.lbRequired1 = new WUL.Ctrls.GLabel();
            this.chbFrist8 = new WUL.Ctrls.GCheckBox();
            this.chbFrist7 = new WUL.Ctrls.GCheckBox();
            this.chbFrist6 = new WUL.Ctrls.GCheckBox();
            this.chbFrist5 = new WUL.Ctrls.GCheckBox();
            this.chbFrist9 = new WUL.Ctrls.GCheckBox();
            this.lbNote1 = new WUL.Ctrls.GLabel();
            this.pnl5 = new WUL.Ctrls.GPanel();
            this.gLabel7 = new WUL.Ctrls.GLabel();
            this.gLabel8 = new WUL.Ctrls.GLabel();
            this.lbRequired4 = new WUL.Ctrls.GLabel();
            this.rdbfifth1 = new WUL.Ctrls.GRadioButton();
            this.rdbfifth5 = new WUL.Ctrls.GRadioButton();
            this.rdbfifth2 = new WUL.Ctrls.GRadioButton();
            this.rdbfifth3 = new WUL.Ctrls.GRadioButton();
            this.rdbfifth4 = new WUL.Ctrls.GRadioButton();
            this.edtFifth = new WUL.Ctrls.GEdit();
            this.edtThree = new WUL.Ctrls.GEdit();
            this.edtFourth = new WUL.Ctrls.GEdit();
            this.lbnote3 = new WUL.Ctrls.GLabel();
            this.pnl3 = new WUL.Ctrls.GPanel();
            this.chbThree6 = new WUL.Ctrls.GCheckBox();
            this.chbThree1 = new WUL.Ctrls.GCheckBox();
            this.chbThree4 = new WUL.Ctrls.GCheckBox();
            this.chbThree2 = new WUL.Ctrls.GCheckBox();
            this.edtThirthed = new WUL.Ctrls.GEdit();
            this.gLabel1 = new WUL.Ctrls.GLabel();
            this.gLabel2 = new WUL.Ctrls.GLabel();
            this.lbRequired3 = new WUL.Ctrls.GLabel();
            this.chbThree5 = new WUL.Ctrls.GCheckBox();
            this.chbThree3 = new WUL.Ctrls.GCheckBox();
            this.lbNote2 = new WUL.Ctrls.GLabel();
            this.gPanel4 = new WUL.Ctrls.GPanel();
            this.gLabel10 = new WUL.Ctrls.GLabel();
            this.edtEmail = new WUL.Ctrls.GEdit();
            this.lbl_Survery_Welecome = new WUL.Ctrls.GLabel();
            this.lbl_Survery_Tips1 = new WUL.Ctrls.GLabel();
            this.gImage1 = new WUL.Ctrls.GImage();
            this.gImage2 = new WUL.Ctrls.GImage();
            this.gImage3 = new WUL.Ctrls.GImage();
            this.gControlHost1 = new WUL.Ctrls.GControlHost();
            this.pnlResult = new WUL.Ctrls.GPanel();
            this.lblResult = new WUL.Ctrls.GLabel();
            this.imgResult = new WUL.Ctrls.GImage();
            this.btnSubmit = new WUL.Ctrls.GButton();
            this.pnlInput.SuspendLayout();
            this.pnl4.SuspendLayout();
            this.pnl6.SuspendLayout();
            this.pnl2.SuspendLayout();
            this.pnl1.SuspendLayout();
            this.pnl5.SuspendLayout();
            this.pnl3.SuspendLayout();
            this.gPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage3)).BeginInit();
            this.pnlResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgResult)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlInput
            // 
            this.pnlInput.AutoScroll = true;
            this.pnlInput.BackColor = System.Drawing.Color.Silver;
            this.pnlInput.GControls.Add(this.lbl_Survery_Tips2);
            this.pnlInput.GControls.Add(this.pnl4);
            this.pnlInput.GControls.Add(this.pnl6);
            this.pnlInput.GControls.Add(this.pnl2);
            this.pnlInput.GControls.Add(this.pnl1);
            this.pnlInput.GControls.Add(this.pnl5);
            this.pnlInput.GControls.Add(this.pnl3);
            this.pnlInput.GControls.Add(this.gPanel4);
            this.pnlInput.GControls.Add(this.lbl_Survery_Welecome);
            this.pnlInput.GControls.Add(this.lbl_Survery_Tips1);
            this.pnlInput.GControls.Add(this.gImage1);
            this.pnlInput.GControls.Add(this.gImage2);
            this.pnlInput.GControls.Add(this.gImage3);
            this.pnlInput.Location = new System.Drawing.Point(4, 10);
            this.pnlInput.Name = "pnlInput";
            this.pnlInput.Size = new System.Drawing.Size(750, 623);
            this.pnlInput.TabIndex = 0;
            this.pnlInput.TabStop = false;
            // 
            // lbl_Survery_Tips2
            // 
            this.lbl_Survery_Tips2.Location = new System.Drawing.Point(16, 59);
            this.lbl_Survery_Tips2.Name = "lbl_Survery_Tips2";
            this.lbl_Survery_Tips2.Size = new System.Drawing.Size(0, 13);
            this.lbl_Survery_Tips2.TabIndex = 20;
            this.lbl_Survery_Tips2.TabStop = false;
            // 
            // pnl4
            // 
            this.pnl4.GControls.Add(this.gLabel4);
            this.pnl4.GControls.Add(this.gLabel5);
            this.pnl4.GControls.Add(this.rdbFourth1);
            this.pnl4.GControls.Add(this.rdbFourth2);
            this.pnl4.GControls.Add(this.rdbFourth3);
            this.pnl4.GControls.Add(this.rdbFourth5);
            this.pnl4.GControls.Add(this.rdbFourth4);
            this.pnl4.GControls.Add(this.rdbFourth6);
            this.pnl4.GControls.Add(this.rdbFourth7);
            this.pnl4.GControls.Add(this.rdbFourth8);
            this.pnl4.Location = new System.Drawing.Point(393, 64);
            this.pnl4.Name = "pnl4";
            this.pnl4.Size = new System.Drawing.Size(339, 204);
            this.pnl4.TabIndex = 46;
            this.pnl4.TabStop = false;
            // 
            // gLabel4
            // 
            this.gLabel4.AutoSize = false;
            this.gLabel4.Location = new System.Drawing.Point(3, 3);
            this.gLabel4.Name = "gLabel4";
            this.gLabel4.Size = new System.Drawing.Size(345, 13);
            this.gLabel4.TabIndex = 0;
            this.gLabel4.TabStop = false;
            this.gLabel4.Text = "4.Which range includes your age?";
            // 
            // gLabel5
            // 
            this.gLabel5.ForeColor = System.Drawing.Color.Red;
            this.gLabel5.Location = new System.Drawing.Point(3, 112);
            this.gLabel5.Name = "gLabel5";
            this.gLabel5.Size = new System.Drawing.Size(0, 13);
            this.gLabel5.TabIndex = 0;
            this.gLabel5.TabStop = false;
            // 
            // rdbFourth1
            // 
            this.rdbFourth1.Location = new System.Drawing.Point(12, 27);
            this.rdbFourth1.Name = "rdbFourth1";
            this.rdbFourth1.Size = new System.Drawing.Size(109, 17);
            this.rdbFourth1.TabIndex = 0;
            this.rdbFourth1.TabStop = true;
            this.rdbFourth1.Text = "Younger than 18 ";
            // 
            // rdbFourth2
            // 
            this.rdbFourth2.Location = new System.Drawing.Point(12, 49);
            this.rdbFourth2.Name = "rdbFourth2";
            this.rdbFourth2.Size = new System.Drawing.Size(60, 17);
            this.rdbFourth2.TabIndex = 16;
            this.rdbFourth2.TabStop = true;
            this.rdbFourth2.Text = "18 - 24";
            // 
            // rdbFourth3
            // 
            this.rdbFourth3.Location = new System.Drawing.Point(12, 71);
            this.rdbFourth3.Name = "rdbFourth3";
            this.rdbFourth3.Size = new System.Drawing.Size(60, 17);
            this.rdbFourth3.TabIndex = 17;
            this.rdbFourth3.TabStop = true;
            this.rdbFourth3.Text = "25 - 34";
            // 
            // rdbFourth5
            // 
            this.rdbFourth5.Location = new System.Drawing.Point(12, 115);
            this.rdbFourth5.Name = "rdbFourth5";
            this.rdbFourth5.Size = new System.Drawing.Size(63, 17);
            this.rdbFourth5.TabIndex = 18;
            this.rdbFourth5.TabStop = true;
            this.rdbFourth5.Text = "45 - 54 ";
            // 
            // rdbFourth4
            // 
            this.rdbFourth4.Location = new System.Drawing.Point(12, 93);
            this.rdbFourth4.Name = "rdbFourth4";
            this.rdbFourth4.Size = new System.Drawing.Size(60, 17);
            this.rdbFourth4.TabIndex = 19;
            this.rdbFourth4.TabStop = true;
            this.rdbFourth4.Text = "35 - 44";
            // 
            // rdbFourth6
            // 
            this.rdbFourth6.Location = new System.Drawing.Point(12, 137);
            this.rdbFourth6.Name = "rdbFourth6";
            this.rdbFourth6.Size = new System.Drawing.Size(63, 17);
            this.rdbFourth6.TabIndex = 20;
            this.rdbFourth6.TabStop = true;
            this.rdbFourth6.Text = "55 - 64 ";
            // 
            // rdbFourth7
            // 
            this.rdbFourth7.Location = new System.Drawing.Point(12, 159);
            this.rdbFourth7.Name = "rdbFourth7";
            this.rdbFourth7.Size = new System.Drawing.Size(78, 17);
            this.rdbFourth7.TabIndex = 21;
            this.rdbFourth7.TabStop = true;
            this.rdbFourth7.Text = "65 or older";
            // 
            // rdbFourth8
            // 
            this.rdbFourth8.Location = new System.Drawing.Point(12, 181);
            this.rdbFourth8.Name = "rdbFourth8";
            this.rdbFourth8.Size = new System.Drawing.Size(126, 17);
            this.rdbFourth8.TabIndex = 22;
            this.rdbFourth8.TabStop = true;
            this.rdbFourth8.Text = "Prefer not to answer";
            // 
            // pnl6
            // 
            this.pnl6.GControls.Add(this.lblThree);
            this.pnl6.GControls.Add(this.tbSuggestion);
            this.pnl6.Location = new System.Drawing.Point(393, 439);
            this.pnl6.Name = "pnl6";
            this.pnl6.Size = new System.Drawing.Size(336, 118);
            this.pnl6.TabIndex = 49;
            this.pnl6.TabStop = false;
            // 
            // lblThree
            // 
            this.lblThree.Location = new System.Drawing.Point(3, 4);
            this.lblThree.Name = "lblThree";
            this.lblThree.Size = new System.Drawing.Size(175, 13);
            this.lblThree.TabIndex = 1;
            this.lblThree.TabStop = false;
            this.lblThree.Text = "6.Your comments and suggestions:";
            // 
            // tbSuggestion
            // 
            this.tbSuggestion.BackColor = System.Drawing.Color.Transparent;
            this.tbSuggestion.Location = new System.Drawing.Point(6, 22);
            this.tbSuggestion.Name = "tbSuggestion";
            this.tbSuggestion.ReadOnlyBackColor = System.Drawing.Color.Transparent;
            this.tbSuggestion.RichTextMode = false;
            this.tbSuggestion.Size = new System.Drawing.Size(315, 90);
            this.tbSuggestion.TabIndex = 11;
            this.tbSuggestion.TabStop = true;
            // 
            // pnl2
            // 
            this.pnl2.GControls.Add(this.chbSecond1);
            this.pnl2.GControls.Add(this.chbSecond3);
            this.pnl2.GControls.Add(this.chbSecond2);
            this.pnl2.GControls.Add(this.lblSecond);
            this.pnl2.GControls.Add(this.lbRequired2);
            this.pnl2.GControls.Add(this.chbSecond6);
            this.pnl2.GControls.Add(this.chbSecond5);
            this.pnl2.GControls.Add(this.chbSecond4);
            this.pnl2.Location = new System.Drawing.Point(17, 215);
            this.pnl2.Name = "pnl2";
            this.pnl2.Size = new System.Drawing.Size(316, 204);
            this.pnl2.TabIndex = 53;
            this.pnl2.TabStop = false;
            // 
            // chbSecond1
            // 
            this.chbSecond1.Location = new System.Drawing.Point(10, 50);
            this.chbSecond1.Name = "chbSecond1";
            this.chbSecond1.Size = new System.Drawing.Size(55, 17);
            this.chbSecond1.TabIndex = 6;
            this.chbSecond1.TabStop = true;
            this.chbSecond1.Text = "0-500";
            // 
            // chbSecond3
            // 
            this.chbSecond3.Location = new System.Drawing.Point(10, 102);
            this.chbSecond3.Name = "chbSecond3";
            this.chbSecond3.Size = new System.Drawing.Size(79, 17);
            this.chbSecond3.TabIndex = 8;
            this.chbSecond3.TabStop = true;
            this.chbSecond3.Text = "1000-3000";
            // 
            // chbSecond2
            // 
            this.chbSecond2.Location = new System.Drawing.Point(10, 76);
            this.chbSecond2.Name = "chbSecond2";
            this.chbSecond2.Size = new System.Drawing.Size(73, 17);
            this.chbSecond2.TabIndex = 7;
            this.chbSecond2.TabStop = true;
            this.chbSecond2.Text = "500-1000";
            // 
            // lblSecond
            // 
            this.lblSecond.AutoSize = false;
            this.lblSecond.Location = new System.Drawing.Point(3, 3);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Size = new System.Drawing.Size(237, 44);
            this.lblSecond.TabIndex = 0;
            this.lblSecond.TabStop = false;
            this.lblSecond.Text = "2.*How many songs do you usually store on your device (the one which stores the mo" +
    "st songs if you have many devices)?";
            // 
            // lbRequired2
            // 
            this.lbRequired2.ForeColor = System.Drawing.Color.Red;
            this.lbRequired2.Location = new System.Drawing.Point(254, 3);
            this.lbRequired2.Name = "lbRequired2";
            this.lbRequired2.Size = new System.Drawing.Size(58, 13);
            this.lbRequired2.TabIndex = 0;
            this.lbRequired2.TabStop = false;
            this.lbRequired2.Text = "(Required)";
            this.lbRequired2.Visible = false;
            // 
            // chbSecond6
            // 
            this.chbSecond6.Location = new System.Drawing.Point(10, 180);
            this.chbSecond6.Name = "chbSecond6";
            this.chbSecond6.Size = new System.Drawing.Size(84, 17);
            this.chbSecond6.TabIndex = 13;
            this.chbSecond6.TabStop = true;
            this.chbSecond6.Text = "Over 10000";
            // 
            // chbSecond5
            // 
            this.chbSecond5.Location = new System.Drawing.Point(10, 154);
            this.chbSecond5.Name = "chbSecond5";
            this.chbSecond5.Size = new System.Drawing.Size(79, 17);
            this.chbSecond5.TabIndex = 12;
            this.chbSecond5.TabStop = true;
            this.chbSecond5.Text = "5000-10000";
            // 
            // chbSecond4
            // 
            this.chbSecond4.Location = new System.Drawing.Point(10, 128);
            this.chbSecond4.Name = "chbSecond4";
            this.chbSecond4.Size = new System.Drawing.Size(79, 17);
            this.chbSecond4.TabIndex = 11;
            this.chbSecond4.TabStop = true;
            this.chbSecond4.Text = "3000-5000";
            // 
            // pnl1
            // 
            this.pnl1.GControls.Add(this.chbFrist1);
            this.pnl1.GControls.Add(this.chbFrist3);
            this.pnl1.GControls.Add(this.chbFrist2);
            this.pnl1.GControls.Add(this.chbFrist4);
            this.pnl1.GControls.Add(this.edtFrist);
            this.pnl1.GControls.Add(this.lblFrist);
            this.pnl1.GControls.Add(this.lbRequired1);
            this.pnl1.GControls.Add(this.chbFrist8);
            this.pnl1.GControls.Add(this.chbFrist7);
            this.pnl1.GControls.Add(this.chbFrist6);
            this.pnl1.GControls.Add(this.chbFrist5);
            this.pnl1.GControls.Add(this.chbFrist9);
            this.pnl1.GControls.Add(this.lbNote1);
            this.pnl1.Location = new System.Drawing.Point(17, 64);
            this.pnl1.Name = "pnl1";
            this.pnl1.Size = new System.Drawing.Size(316, 140);
            this.pnl1.TabIndex = 64;
            this.pnl1.TabStop = false;
            // 
            // chbFrist1
            // 
            this.chbFrist1.Location = new System.Drawing.Point(10, 27);
            this.chbFrist1.Name = "chbFrist1";
            this.chbFrist1.Size = new System.Drawing.Size(47, 17);
            this.chbFrist1.TabIndex = 1;
            this.chbFrist1.TabStop = true;
            this.chbFrist1.Text = "iPad";
            // 
            // chbFrist3
            // 
            this.chbFrist3.AllowDrop = true;
            this.chbFrist3.Location = new System.Drawing.Point(83, 27);
            this.chbFrist3.Name = "chbFrist3";
            this.chbFrist3.Size = new System.Drawing.Size(77, 17);
            this.chbFrist3.TabIndex = 3;
            this.chbFrist3.TabStop = true;
            this.chbFrist3.Text = "iPod touch";
            // 
            // chbFrist2
            // 
            this.chbFrist2.Location = new System.Drawing.Point(10, 52);
            this.chbFrist2.Name = "chbFrist2";
            this.chbFrist2.Size = new System.Drawing.Size(59, 17);
            this.chbFrist2.TabIndex = 2;
            this.chbFrist2.TabStop = true;
            this.chbFrist2.Text = "iPhone";
            // 
            // chbFrist4
            // 
            this.chbFrist4.AllowDrop = true;
            this.chbFrist4.Location = new System.Drawing.Point(181, 52);
            this.chbFrist4.Name = "chbFrist4";
            this.chbFrist4.Size = new System.Drawing.Size(74, 17);
            this.chbFrist4.TabIndex = 4;
            this.chbFrist4.TabStop = true;
            this.chbFrist4.Text = "iPod nano";
            // 
            // edtFrist
            // 
            this.edtFrist.BackColor = System.Drawing.Color.Transparent;
            this.edtFrist.Enabled = false;
            this.edtFrist.Location = new System.Drawing.Point(73, 100);
            this.edtFrist.Name = "edtFrist";
            this.edtFrist.ReadOnlyBackColor = System.Drawing.Color.Transparent;
            this.edtFrist.Size = new System.Drawing.Size(228, 20);
            this.edtFrist.TabIndex = 5;
            this.edtFrist.TabStop = true;
            // 
            // lblFrist
            // 
            this.lblFrist.Location = new System.Drawing.Point(3, 3);
            this.lblFrist.Name = "lblFrist";
            this.lblFrist.Size = new System.Drawing.Size(218, 13);
            this.lblFrist.TabIndex = 0;
            this.lblFrist.TabStop = false;
            this.lblFrist.Text = "1.*What kind of iOS device(s) do you have?";
            // 
            // lbRequired1
            // 
            this.lbRequired1.ForeColor = System.Drawing.Color.Red;
            this.lbRequired1.Location = new System.Drawing.Point(254, 3);
            this.lbRequired1.Name = "lbRequired1";
            this.lbRequired1.Size = new System.Drawing.Size(58, 13);
            this.lbRequired1.TabIndex = 0;
            this.lbRequired1.TabStop = false;
            this.lbRequired1.Text = "(Required)";
            this.lbRequired1.Visible = false;
            // 
            // chbFrist8
            // 
            this.chbFrist8.AllowDrop = true;
            this.chbFrist8.Location = new System.Drawing.Point(83, 77);
            this.chbFrist8.Name = "chbFrist8";
            this.chbFrist8.Size = new System.Drawing.Size(68, 17);
            this.chbFrist8.TabIndex = 9;
            this.chbFrist8.TabStop = true;
            this.chbFrist8.Text = "iPod mini";
            // 
            // chbFrist7
            // 
            this.chbFrist7.AllowDrop = true;
            this.chbFrist7.Location = new System.Drawing.Point(10, 77);
            this.chbFrist7.Name = "chbFrist7";
            this.chbFrist7.Size = new System.Drawing.Size(76, 17);
            this.chbFrist7.TabIndex = 8;
            this.chbFrist7.TabStop = true;
            this.chbFrist7.Text = "iPod video";
            // 
            // chbFrist6
            // 
            this.chbFrist6.Location = new System.Drawing.Point(181, 27);
            this.chbFrist6.Name = "chbFrist6";
            this.chbFrist6.Size = new System.Drawing.Size(84, 17);
            this.chbFrist6.TabIndex = 7;
            this.chbFrist6.TabStop = true;
            this.chbFrist6.Text = "iPod Shuffle";
            // 
            // chbFrist5
            // 
            this.chbFrist5.Location = new System.Drawing.Point(83, 52);
            this.chbFrist5.Name = "chbFrist5";
            this.chbFrist5.Size = new System.Drawing.Size(82, 17);
            this.chbFrist5.TabIndex = 6;
            this.chbFrist5.TabStop = true;
            this.chbFrist5.Text = "iPod Classic";
            // 
            // chbFrist9
            // 
            this.chbFrist9.AllowDrop = true;
            this.chbFrist9.Location = new System.Drawing.Point(10, 102);
            this.chbFrist9.Name = "chbFrist9";
            this.chbFrist9.Size = new System.Drawing.Size(55, 17);
            this.chbFrist9.TabIndex = 10;
            this.chbFrist9.TabStop = true;
            this.chbFrist9.Text = "Other";
            this.chbFrist9.CheckedChanged += new System.EventHandler(this.chbFrist9_CheckedChanged);
            // 
            // lbNote1
            // 
            this.lbNote1.ForeColor = System.Drawing.Color.Red;
            this.lbNote1.Location = new System.Drawing.Point(12, 122);
            this.lbNote1.Name = "lbNote1";
            this.lbNote1.Size = new System.Drawing.Size(25, 13);
            this.lbNote1.TabIndex = 53;
            this.lbNote1.TabStop = false;
            this.lbNote1.Text = "111";
            this.lbNote1.Visible = false;
            // 
            // pnl5
            // 
            this.pnl5.GControls.Add(this.gLabel7);
            this.pnl5.GControls.Add(this.gLabel8);
            this.pnl5.GControls.Add(this.lbRequired4);
            this.pnl5.GControls.Add(this.rdbfifth1);
            this.pnl5.GControls.Add(this.rdbfifth5);
            this.pnl5.GControls.Add(this.rdbfifth2);
            this.pnl5.GControls.Add(this.rdbfifth3);
            this.pnl5.GControls.Add(this.rdbfifth4);
            this.pnl5.GControls.Add(this.edtFifth);
            this.pnl5.GControls.Add(this.edtThree);
            this.pnl5.GControls.Add(this.edtFourth);
            this.pnl5.GControls.Add(this.lbnote3);
            this.pnl5.Location = new System.Drawing.Point(393, 277);
            this.pnl5.Name = "pnl5";
            this.pnl5.Size = new System.Drawing.Size(338, 155);
            this.pnl5.TabIndex = 65;
            this.pnl5.TabStop = false;
            // 
            // gLabel7
            // 
            this.gLabel7.AutoSize = false;
            this.gLabel7.Location = new System.Drawing.Point(3, 3);
            this.gLabel7.Name = "gLabel7";
            this.gLabel7.Size = new System.Drawing.Size(345, 13);
            this.gLabel7.TabIndex = 0;
            this.gLabel7.TabStop = false;
            this.gLabel7.Text = "5.*Will you pay for this software?";
            // 
            // gLabel8
            // 
            this.gLabel8.ForeColor = System.Drawing.Color.Red;
            this.gLabel8.Location = new System.Drawing.Point(3, 112);
            this.gLabel8.Name = "gLabel8";
            this.gLabel8.Size = new System.Drawing.Size(0, 13);
            this.gLabel8.TabIndex = 0;
            this.gLabel8.TabStop = false;
            // 
            // lbRequired4
            // 
            this.lbRequired4.ForeColor = System.Drawing.Color.Red;
            this.lbRequired4.Location = new System.Drawing.Point(250, 3);
            this.lbRequired4.Name = "lbRequired4";
            this.lbRequired4.Size = new System.Drawing.Size(58, 13);
            this.lbRequired4.TabIndex = 0;
            this.lbRequired4.TabStop = false;
            this.lbRequired4.Text = "(Required)";
            this.lbRequired4.Visible = false;
            // 
            // rdbfifth1
            // 
            this.rdbfifth1.Location = new System.Drawing.Point(12, 27);
            this.rdbfifth1.Name = "rdbfifth1";
            this.rdbfifth1.Size = new System.Drawing.Size(89, 17);
            this.rdbfifth1.TabIndex = 0;
            this.rdbfifth1.TabStop = true;
            this.rdbfifth1.Text = "No. Because ";
            this.rdbfifth1.CheckedChanged += new System.EventHandler(this.rdbfifth1_CheckedChanged);
            // 
            // rdbfifth5
            // 
            this.rdbfifth5.Location = new System.Drawing.Point(12, 116);
            this.rdbfifth5.Name = "rdbfifth5";
            this.rdbfifth5.Size = new System.Drawing.Size(54, 17);
            this.rdbfifth5.TabIndex = 16;
            this.rdbfifth5.TabStop = true;
            this.rdbfifth5.Text = "Other";
            this.rdbfifth5.CheckedChanged += new System.EventHandler(this.rdbfifth5_CheckedChanged);
            // 
            // rdbfifth2
            // 
            this.rdbfifth2.Location = new System.Drawing.Point(12, 49);
            this.rdbfifth2.Name = "rdbfifth2";
            this.rdbfifth2.Size = new System.Drawing.Size(290, 17);
            this.rdbfifth2.TabIndex = 17;
            this.rdbfifth2.TabStop = true;
            this.rdbfifth2.Text = "Probably yes. I want to copy more songs, videos, etc. ";
            // 
            // rdbfifth3
            // 
            this.rdbfifth3.Location = new System.Drawing.Point(12, 71);
            this.rdbfifth3.Name = "rdbfifth3";
            this.rdbfifth3.Size = new System.Drawing.Size(244, 17);
            this.rdbfifth3.TabIndex = 18;
            this.rdbfifth3.TabStop = true;
            this.rdbfifth3.Text = "Definitely yes. Thank your for saving my life. ";
            // 
            // rdbfifth4
            // 
            this.rdbfifth4.Location = new System.Drawing.Point(12, 93);
            this.rdbfifth4.Name = "rdbfifth4";
            this.rdbfifth4.Size = new System.Drawing.Size(186, 17);
            this.rdbfifth4.TabIndex = 21;
            this.rdbfifth4.TabStop = true;
            this.rdbfifth4.Text = "Have no idea now. It depends on";
            this.rdbfifth4.CheckedChanged += new System.EventHandler(this.rdbfifth4_CheckedChanged);
            // 
            // edtFifth
            // 
            this.edtFifth.BackColor = System.Drawing.Color.Transparent;
            this.edtFifth.Enabled = false;
            this.edtFifth.Location = new System.Drawing.Point(72, 116);
            this.edtFifth.Name = "edtFifth";
            this.edtFifth.ReadOnlyBackColor = System.Drawing.Color.Transparent;
            this.edtFifth.Size = new System.Drawing.Size(243, 20);
            this.edtFifth.TabIndex = 22;
            this.edtFifth.TabStop = true;
            // 
            // edtThree
            // 
            this.edtThree.BackColor = System.Drawing.Color.Transparent;
            this.edtThree.Enabled = false;
            this.edtThree.Location = new System.Drawing.Point(98, 26);
            this.edtThree.Name = "edtThree";
            this.edtThree.ReadOnlyBackColor = System.Drawing.Color.Transparent;
            this.edtThree.Size = new System.Drawing.Size(217, 20);
            this.edtThree.TabIndex = 23;
            this.edtThree.TabStop = true;
            // 
            // edtFourth
            // 
            this.edtFourth.BackColor = System.Drawing.Color.Transparent;
            this.edtFourth.Enabled = false;
            this.edtFourth.Location = new System.Drawing.Point(200, 91);
            this.edtFourth.Name = "edtFourth";
            this.edtFourth.ReadOnlyBackColor = System.Drawing.Color.Transparent;
            this.edtFourth.Size = new System.Drawing.Size(115, 20);
            this.edtFourth.TabIndex = 24;
            this.edtFourth.TabStop = true;
            // 
            // lbnote3
            // 
            this.lbnote3.ForeColor = System.Drawing.Color.Red;
            this.lbnote3.Location = new System.Drawing.Point(14, 136);
            this.lbnote3.Name = "lbnote3";
            this.lbnote3.Size = new System.Drawing.Size(35, 13);
            this.lbnote3.TabIndex = 49;
            this.lbnote3.TabStop = false;
            this.lbnote3.Text = "note2";
            this.lbnote3.Visible = false;
            // 
            // pnl3
            // 
            this.pnl3.GControls.Add(this.chbThree6);
            this.pnl3.GControls.Add(this.chbThree1);
            this.pnl3.GControls.Add(this.chbThree4);
            this.pnl3.GControls.Add(this.chbThree2);
            this.pnl3.GControls.Add(this.edtThirthed);
            this.pnl3.GControls.Add(this.gLabel1);
            this.pnl3.GControls.Add(this.gLabel2);
            this.pnl3.GControls.Add(this.lbRequired3);
            this.pnl3.GControls.Add(this.chbThree5);
            this.pnl3.GControls.Add(this.chbThree3);
            this.pnl3.GControls.Add(this.lbNote2);
            this.pnl3.Location = new System.Drawing.Point(17, 430);
            this.pnl3.Name = "pnl3";
            this.pnl3.Size = new System.Drawing.Size(316, 180);
            this.pnl3.TabIndex = 67;
            this.pnl3.TabStop = false;
            // 
            // chbThree6
            // 
            this.chbThree6.Location = new System.Drawing.Point(11, 143);
            this.chbThree6.Name = "chbThree6";
            this.chbThree6.Size = new System.Drawing.Size(64, 17);
            this.chbThree6.TabIndex = 9;
            this.chbThree6.TabStop = true;
            this.chbThree6.Text = "Others:";
            this.chbThree6.CheckedChanged += new System.EventHandler(this.chbThree6_CheckedChanged);
            // 
            // chbThree1
            // 
            this.chbThree1.Location = new System.Drawing.Point(11, 38);
            this.chbThree1.Name = "chbThree1";
            this.chbThree1.Size = new System.Drawing.Size(108, 17);
            this.chbThree1.TabIndex = 6;
            this.chbThree1.TabStop = true;
            this.chbThree1.Text = "Friends && Family ";
            // 
            // chbThree4
            // 
            this.chbThree4.Location = new System.Drawing.Point(11, 101);
            this.chbThree4.Name = "chbThree4";
            this.chbThree4.Size = new System.Drawing.Size(114, 17);
            this.chbThree4.TabIndex = 8;
            this.chbThree4.TabStop = true;
            this.chbThree4.Text = "Buy from Amazon ";
            // 
            // chbThree2
            // 
            this.chbThree2.Location = new System.Drawing.Point(11, 59);
            this.chbThree2.Name = "chbThree2";
            this.chbThree2.Size = new System.Drawing.Size(92, 17);
            this.chbThree2.TabIndex = 7;
            this.chbThree2.TabStop = true;
            this.chbThree2.Text = "Rip from CDs ";
            // 
            // edtThirthed
            // 
            this.edtThirthed.BackColor = System.Drawing.Color.Transparent;
            this.edtThirthed.Enabled = false;
            this.edtThirthed.Location = new System.Drawing.Point(78, 141);
            this.edtThirthed.Name = "edtThirthed";
            this.edtThirthed.ReadOnlyBackColor = System.Drawing.Color.Transparent;
            this.edtThirthed.Size = new System.Drawing.Size(234, 20);
            this.edtThirthed.TabIndex = 10;
            this.edtThirthed.TabStop = true;
            // 
            // gLabel1
            // 
            this.gLabel1.AutoSize = false;
            this.gLabel1.Location = new System.Drawing.Point(3, 3);
            this.gLabel1.Name = "gLabel1";
            this.gLabel1.Size = new System.Drawing.Size(237, 30);
            this.gLabel1.TabIndex = 0;
            this.gLabel1.TabStop = false;
            this.gLabel1.Text = "3.*Where do you usually get the songs/videos? (check all that apply)";
            // 
            // gLabel2
            // 
            this.gLabel2.ForeColor = System.Drawing.Color.Red;
            this.gLabel2.Location = new System.Drawing.Point(3, 112);
            this.gLabel2.Name = "gLabel2";
            this.gLabel2.Size = new System.Drawing.Size(0, 13);
            this.gLabel2.TabIndex = 0;
            this.gLabel2.TabStop = false;
            // 
            // lbRequired3
            // 
            this.lbRequired3.ForeColor = System.Drawing.Color.Red;
            this.lbRequired3.Location = new System.Drawing.Point(254, 3);
            this.lbRequired3.Name = "lbRequired3";
            this.lbRequired3.Size = new System.Drawing.Size(58, 13);
            this.lbRequired3.TabIndex = 0;
            this.lbRequired3.TabStop = false;
            this.lbRequired3.Text = "(Required)";
            this.lbRequired3.Visible = false;
            // 
            // chbThree5
            // 
            this.chbThree5.Location = new System.Drawing.Point(11, 122);
            this.chbThree5.Name = "chbThree5";
            this.chbThree5.Size = new System.Drawing.Size(147, 17);
            this.chbThree5.TabIndex = 12;
            this.chbThree5.TabStop = true;
            this.chbThree5.Text = "Download from websites ";
            // 
            // chbThree3
            // 
            this.chbThree3.Location = new System.Drawing.Point(11, 80);
            this.chbThree3.Name = "chbThree3";
            this.chbThree3.Size = new System.Drawing.Size(136, 17);
            this.chbThree3.TabIndex = 11;
            this.chbThree3.TabStop = true;
            this.chbThree3.Text = "Buy from iTunes Store ";
            // 
            // lbNote2
            // 
            this.lbNote2.ForeColor = System.Drawing.Color.Red;
            this.lbNote2.Location = new System.Drawing.Point(8, 162);
            this.lbNote2.Name = "lbNote2";
            this.lbNote2.Size = new System.Drawing.Size(44, 13);
            this.lbNote2.TabIndex = 13;
            this.lbNote2.TabStop = false;
            this.lbNote2.Text = "gLabel6";
            this.lbNote2.Visible = false;
            // 
            // gPanel4
            // 
            this.gPanel4.GControls.Add(this.gLabel10);
            this.gPanel4.GControls.Add(this.edtEmail);
            this.gPanel4.Location = new System.Drawing.Point(393, 558);
            this.gPanel4.Name = "gPanel4";
            this.gPanel4.Size = new System.Drawing.Size(338, 58);
            this.gPanel4.TabIndex = 69;
            this.gPanel4.TabStop = false;
            // 
            // gLabel10
            // 
            this.gLabel10.Location = new System.Drawing.Point(3, 4);
            this.gLabel10.Name = "gLabel10";
            this.gLabel10.Size = new System.Drawing.Size(216, 13);
            this.gLabel10.TabIndex = 1;
            this.gLabel10.TabStop = false;
            this.gLabel10.Text = "7.Your e-mail address (strictly confidential):";
            // 
            // edtEmail
            // 
            this.edtEmail.BackColor = System.Drawing.Color.Transparent;
            this.edtEmail.Location = new System.Drawing.Point(8, 23);
            this.edtEmail.Name = "edtEmail";
            this.edtEmail.ReadOnlyBackColor = System.Drawing.Color.Transparent;
            this.edtEmail.Size = new System.Drawing.Size(316, 20);
            this.edtEmail.TabIndex = 11;
            this.edtEmail.TabStop = true;
            // 
            // lbl_Survery_Welecome
            // 
            this.lbl_Survery_Welecome.Font = new System.Drawing.Font("Tahoma", 14.25F);
            this.lbl_Survery_Welecome.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbl_Survery_Welecome.Location = new System.Drawing.Point(220, 4);
            this.lbl_Survery_Welecome.Name = "lbl_Survery_Welecome";
            this.lbl_Survery_Welecome.Size = new System.Drawing.Size(359, 23);
            this.lbl_Survery_Welecome.TabIndex = 70;
            this.lbl_Survery_Welecome.TabStop = false;
            this.lbl_Survery_Welecome.Text = "Syromex iTunBack: Customer Survey";
            // 
            // lbl_Survery_Tips1
            // 
            this.lbl_Survery_Tips1.Location = new System.Drawing.Point(18, 29);
            this.lbl_Survery_Tips1.Name = "lbl_Survery_Tips1";
            this.lbl_Survery_Tips1.Size = new System.Drawing.Size(695, 13);
            this.lbl_Survery_Tips1.TabIndex = 71;
            this.lbl_Survery_Tips1.TabStop = false;
            this.lbl_Survery_Tips1.Text = "Dear customer! We appreciate you kindness if you would like to spend a few seconds" +
    ", finishing this survey. You feedback is a great help for us.";
            // 
            // gImage1
            // 
            this.gImage1.Location = new System.Drawing.Point(17, 54);
            this.gImage1.Name = "gImage1";
            this.gImage1.Size = new System.Drawing.Size(714, 1);
            this.gImage1.SkinName = "ImgTop";
            this.gImage1.TabIndex = 0;
            this.gImage1.TabStop = false;
            this.gImage1.Visible = false;
            // 
            // gImage2
            // 
            this.gImage2.Location = new System.Drawing.Point(15, 617);
            this.gImage2.Name = "gImage2";
            this.gImage2.Size = new System.Drawing.Size(714, 1);
            this.gImage2.SkinName = "ImgBotton";
            this.gImage2.TabIndex = 72;
            this.gImage2.TabStop = false;
            this.gImage2.Visible = false;
            // 
            // gImage3
            // 
            this.gImage3.Location = new System.Drawing.Point(357, 56);
            this.gImage3.Name = "gImage3";
            this.gImage3.Size = new System.Drawing.Size(2, 557);
            this.gImage3.SkinName = "Imgmidlleline";
            this.gImage3.TabIndex = 73;
            this.gImage3.TabStop = false;
            // 
            // gControlHost1
            // 
            this.gControlHost1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.gControlHost1.BackgroundSkin = "";
            this.gControlHost1.Location = new System.Drawing.Point(0, 0);
            this.gControlHost1.Name = "gControlHost1";
            this.gControlHost1.Size = new System.Drawing.Size(150, 150);
            this.gControlHost1.TabIndex = 0;
            // 
            // pnlResult
            // 
            this.pnlResult.BackColor = System.Drawing.Color.Pink;
            this.pnlResult.GControls.Add(this.lblResult);
            this.pnlResult.GControls.Add(this.imgResult);
            this.pnlResult.Location = new System.Drawing.Point(4, 10);
            this.pnlResult.Name = "pnlResult";
            this.pnlResult.Size = new System.Drawing.Size(750, 623);
            this.pnlResult.TabIndex = 14;
            this.pnlResult.TabStop = false;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = false;
            this.lblResult.Font = new System.Drawing.Font("Tahoma", 14.25F);
            this.lblResult.Location = new System.Drawing.Point(62, 262);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(679, 23);
            this.lblResult.TabIndex = 0;
            this.lblResult.TabStop = false;
            this.lblResult.Text = "Thank you, we have received you survey.";
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imgResult
            // 
            this.imgResult.Location = new System.Drawing.Point(366, 204);
            this.imgResult.Name = "imgResult";
            this.imgResult.Size = new System.Drawing.Size(49, 50);
            this.imgResult.SkinName = "ImgSuccess";
            this.imgResult.TabIndex = 0;
            this.imgResult.TabStop = false;
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(650, 639);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(71, 26);
            this.btnSubmit.TabIndex = 16;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // SurveyForm
            // 
            this.AppearTransition.AnimateType = WUL.Forms.WindowAnimateType.Blend;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(757, 667);
            this.ExitTransition.AnimateType = WUL.Forms.WindowAnimateType.Blend;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.FullSkin = true;
            this.GControls.Add(this.pnlResult);
            this.GControls.Add(this.pnlInput);
            this.GControls.Add(this.btnSubmit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SurveyForm";
            this.ShowInTaskbar = false;
            this.SkinName = "LiveupSkinForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Survey";
            this.pnlInput.ResumeLayout(false);
            this.pnlInput.PerformLayout();
            this.pnl4.ResumeLayout(false);
            this.pnl4.PerformLayout();
            this.pnl6.ResumeLayout(false);
            this.pnl6.PerformLayout();
            this.pnl2.ResumeLayout(false);
            this.pnl2.PerformLayout();
            this.pnl1.ResumeLayout(false);
            this.pnl1.PerformLayout();
            this.pnl5.ResumeLayout(false);
            this.pnl5.PerformLayout();
            this.pnl3.ResumeLayout(false);
            this.pnl3.PerformLayout();
            this.gPanel4.ResumeLayout(false);
            this.gPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage3)).EndInit();
            this.pnlResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgResult)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
        private WUL.Ctrls.GPanel pnlInput;
        private WUL.Ctrls.GLabel lbl_Survery_Tips2;
        private WUL.Ctrls.GControlHost gControlHost1;
        private WUL.Ctrls.GPanel pnlResult;
        private WUL.Ctrls.GLabel lblResult;
        private WUL.Ctrls.GImage imgResult;
        private WUL.Ctrls.GPanel pnl4;
        private WUL.Ctrls.GLabel gLabel4;
        private WUL.Ctrls.GLabel gLabel5;
        private WUL.Ctrls.GRadioButton rdbFourth1;
        private WUL.Ctrls.GRadioButton rdbFourth2;
        private WUL.Ctrls.GRadioButton rdbFourth3;
        private WUL.Ctrls.GRadioButton rdbFourth5;
        private WUL.Ctrls.GRadioButton rdbFourth4;
        private WUL.Ctrls.GRadioButton rdbFourth6;
        private WUL.Ctrls.GRadioButton rdbFourth7;
        private WUL.Ctrls.GRadioButton rdbFourth8;
        private WUL.Ctrls.GPanel pnl6;
        private WUL.Ctrls.GLabel lblThree;
        private WUL.Ctrls.GRichTextBox tbSuggestion;
        private WUL.Ctrls.GButton btnSubmit;
        private WUL.Ctrls.GPanel pnl2;
        private WUL.Ctrls.GCheckBox chbSecond1;
        private WUL.Ctrls.GCheckBox chbSecond3;
        private WUL.Ctrls.GCheckBox chbSecond2;
        private WUL.Ctrls.GLabel lblSecond;
        private WUL.Ctrls.GLabel lbRequired2;
        private WUL.Ctrls.GCheckBox chbSecond6;
        private WUL.Ctrls.GCheckBox chbSecond5;
        private WUL.Ctrls.GCheckBox chbSecond4;
        private WUL.Ctrls.GPanel pnl1;
        private WUL.Ctrls.GCheckBox chbFrist1;
        private WUL.Ctrls.GCheckBox chbFrist3;
        private WUL.Ctrls.GCheckBox chbFrist2;
        private WUL.Ctrls.GCheckBox chbFrist4;
        private WUL.Ctrls.GEdit edtFrist;
        private WUL.Ctrls.GLabel lblFrist;
        private WUL.Ctrls.GLabel lbRequired1;
        private WUL.Ctrls.GCheckBox chbFrist8;
        private WUL.Ctrls.GCheckBox chbFrist7;
        private WUL.Ctrls.GCheckBox chbFrist6;
        private WUL.Ctrls.GCheckBox chbFrist5;
        private WUL.Ctrls.GCheckBox chbFrist9;
        private WUL.Ctrls.GLabel lbNote1;
        private WUL.Ctrls.GPanel pnl5;
        private WUL.Ctrls.GLabel gLabel7;
        private WUL.Ctrls.GLabel gLabel8;
        private WUL.Ctrls.GLabel lbRequired4;
        private WUL.Ctrls.GRadioButton rdbfifth1;
        private WUL.Ctrls.GRadioButton rdbfifth5;
        private WUL.Ctrls.GRadioButton rdbfifth2;
        private WUL.Ctrls.GRadioButton rdbfifth3;
        private WUL.Ctrls.GRadioButton rdbfifth4;
        private WUL.Ctrls.GEdit edtFifth;
        private WUL.Ctrls.GEdit edtThree;
        private WUL.Ctrls.GEdit edtFourth;
        private WUL.Ctrls.GLabel lbnote3;
        private WUL.Ctrls.GPanel pnl3;
        private WUL.Ctrls.GCheckBox chbThree6;
        private WUL.Ctrls.GCheckBox chbThree1;
        private WUL.Ctrls.GCheckBox chbThree4;
        private WUL.Ctrls.GCheckBox chbThree2;
        private WUL.Ctrls.GEdit edtThirthed;
        private WUL.Ctrls.GLabel gLabel1;
        private WUL.Ctrls.GLabel gLabel2;
        private WUL.Ctrls.GLabel lbRequired3;
        private WUL.Ctrls.GCheckBox chbThree5;
        private WUL.Ctrls.GCheckBox chbThree3;
        private WUL.Ctrls.GLabel lbNote2;
        private WUL.Ctrls.GPanel gPanel4;
        private WUL.Ctrls.GLabel gLabel10;
        private WUL.Ctrls.GEdit edtEmail;
        private WUL.Ctrls.GLabel lbl_Survery_Welecome;
        private WUL.Ctrls.GLabel lbl_Survery_Tips1;
        private WUL.Ctrls.GImage gImage1;
        private WUL.Ctrls.GImage gImage2;
        private WUL.Ctrls.GImage gImage3;



    }
}
