/*
 * Swaps the button's background among three images from its image list: index 0 while enabled and
 * not hovered, 1 while the pointer is over an enabled button, and 2 while disabled. The
 * constructor picks the starting image. The mouse enter and leave overrides switch between 0 and
 * 1, and OnEnabledChanged moves between 0 and 2. Every path tiles the image.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class C_Button : DKButton
    {
        private System.ComponentModel.IContainer components = null;
        private ImageList imgButton;

        public C_Button()
        {
            // Must run first, because it creates imgButton, which the lines below index into.
            InitializeComponent();

            this.ForeColor = System.Drawing.Color.White;

            if (this.Enabled)
            {
                this.BackgroundImage = this.imgButton.Images[0];
            }
            else
            {
                this.BackgroundImage = this.imgButton.Images[2];
            }
             
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            
        }

        protected override void OnMouseEnter(EventArgs e)
        {
      
            // A disabled button keeps image 2 on hover, so the pointer gives no highlight.
            if (this.Enabled)
            {
              this.BackgroundImage = this.imgButton.Images[1];
            }
            
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
          
            // Leaving restores image 0 only when the button is enabled, so it cannot replace the
            // disabled image.
            if (this.Enabled)
            {
              this.BackgroundImage = this.imgButton.Images[0];
            }
          
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;

            base.OnMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
           
            // Re-enabling returns to image 0 even if the pointer is over the button at that
            // moment.
            if (!this.Enabled)
            {
              this.BackgroundImage = this.imgButton.Images[2];
            }
            else
            {
              this.BackgroundImage = this.imgButton.Images[0];
            }
           
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
           
            base.OnEnabledChanged(e);

        }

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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_Button));
            this.imgButton = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imgButton
            // 
            this.imgButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgButton.ImageStream")));
            this.imgButton.TransparentColor = System.Drawing.Color.Transparent;
            this.imgButton.Images.SetKeyName(0, "lanlevo_system-z2q_15-03.png");
            this.imgButton.Images.SetKeyName(1, "lanlevo_system-z2q_15-02.png");
            this.imgButton.Images.SetKeyName(2, "lanlevo_system-z2q_15.png");
            // 
            // C_Button
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Size = new System.Drawing.Size(85, 33);
            this.UseVisualStyleBackColor = false;
            
            this.ResumeLayout(false);
        }

        #endregion
    }
}
