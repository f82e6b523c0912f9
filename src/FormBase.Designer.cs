namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    partial class FormBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dkStatusStrip = new dkStatusStrip();
            this.toolTipStatusStrip = new System.Windows.Forms.ToolTip(this.components);
            this.timerDateText = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // dkStatusStrip
            // 
            this.dkStatusStrip.BackgroundImage = Resource.bg;
            this.dkStatusStrip.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dkStatusStrip.IsCommunicate = false;
            this.dkStatusStrip.IsTimer = true;
            this.dkStatusStrip.Location = new System.Drawing.Point(0, 241);
            this.dkStatusStrip.Name = "dkStatusStrip";
            this.dkStatusStrip.Size = new System.Drawing.Size(284, 22);
            this.dkStatusStrip.StatusText = "  通信中···";
            this.dkStatusStrip.TabIndex = 0;
            this.dkStatusStrip.Text = "dkStatusStrip";
            this.dkStatusStrip.TitleText = "";
            // 
            // FormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Resource.bg;
            this.ClientSize = new System.Drawing.Size(284, 263);
            this.Controls.Add(this.dkStatusStrip);
            this.Name = "FormBase";
            this.Text = "FormBase";
            this.SizeChanged += new System.EventHandler(this.FormBase_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private dkStatusStrip dkStatusStrip;
        private System.Windows.Forms.ToolTip toolTipStatusStrip;
        private System.Windows.Forms.Timer timerDateText;
    }
}
