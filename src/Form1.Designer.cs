namespace ExcelMerge
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        private System.Windows.Forms.Button btn_Convert;
        private System.Windows.Forms.TextBox tb_ImagePath;
        private System.Windows.Forms.Button btn_ChooseImage;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Timer ti_ZendetecUsageCount;
        private System.Windows.Forms.PictureBox weixinQRCodePb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.btn_Convert = new System.Windows.Forms.Button();
            this.tb_ImagePath = new System.Windows.Forms.TextBox();
            this.btn_ChooseImage = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.ti_ZendetecUsageCount = new System.Windows.Forms.Timer(this.components);
            this.weixinQRCodePb = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.weixinQRCodePb)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Convert
            // 
            this.btn_Convert.Location = new System.Drawing.Point(693, 53);
            this.btn_Convert.Margin = new System.Windows.Forms.Padding(4);
            this.btn_Convert.Name = "btn_Convert";
            this.btn_Convert.Size = new System.Drawing.Size(81, 29);
            this.btn_Convert.TabIndex = 5;
            this.btn_Convert.Text = "转换";
            this.btn_Convert.UseVisualStyleBackColor = true;
            this.btn_Convert.Click += new System.EventHandler(this.btn_Convert_Click);
            // 
            // tb_ImagePath
            // 
            this.tb_ImagePath.Location = new System.Drawing.Point(13, 58);
            this.tb_ImagePath.Margin = new System.Windows.Forms.Padding(4);
            this.tb_ImagePath.Name = "tb_ImagePath";
            this.tb_ImagePath.Size = new System.Drawing.Size(489, 21);
            this.tb_ImagePath.TabIndex = 3;
            // 
            // btn_ChooseImage
            // 
            this.btn_ChooseImage.Location = new System.Drawing.Point(510, 53);
            this.btn_ChooseImage.Margin = new System.Windows.Forms.Padding(4);
            this.btn_ChooseImage.Name = "btn_ChooseImage";
            this.btn_ChooseImage.Size = new System.Drawing.Size(139, 29);
            this.btn_ChooseImage.TabIndex = 2;
            this.btn_ChooseImage.Text = "选择图片";
            this.btn_ChooseImage.UseVisualStyleBackColor = true;
            this.btn_ChooseImage.Click += new System.EventHandler(this.btn_ChooseImage_Click);
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.Control;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox2.Location = new System.Drawing.Point(0, 275);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(585, 312);
            this.textBox2.TabIndex = 24;
            this.textBox2.Text = resources.GetString("textBox2.Text");
            // 
            // ti_ZendetecUsageCount
            // 
            this.ti_ZendetecUsageCount.Interval = 60000;
            this.ti_ZendetecUsageCount.Tick += new System.EventHandler(this.ti_ZendetecUsageCount_Tick);
            // 
            // weixinQRCodePb
            // 
            this.weixinQRCodePb.Location = new System.Drawing.Point(591, 275);
            this.weixinQRCodePb.Name = "weixinQRCodePb";
            this.weixinQRCodePb.Size = new System.Drawing.Size(290, 317);
            this.weixinQRCodePb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.weixinQRCodePb.TabIndex = 25;
            this.weixinQRCodePb.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(589, 260);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(299, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "若软件对您有帮助,可微信支付表示感谢!金额随意!";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 199);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(863, 12);
            this.label2.TabIndex = 29;
            this.label2.Text = "-----------------------------------------------------------------------------------------------------------------------------------------------";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 602);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_Convert);
            this.Controls.Add(this.tb_ImagePath);
            this.Controls.Add(this.btn_ChooseImage);
            this.Controls.Add(this.weixinQRCodePb);
            this.Controls.Add(this.textBox2);
            this.Name = "Form1";
            this.Text = "图片底色透明转换工具 v1.0";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.weixinQRCodePb)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
