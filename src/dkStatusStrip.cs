/*
 * A status bar with three labels: a stretching message label, a communication label that shows an
 * icon and status text, and a clock label refreshed by a WinForms timer. InitializeComponent must
 * run before Init, because Init starts the timer that it creates. IsCommunicate switches the
 * communication label on or off, and StatusText appears there only while communicating. The
 * setters reach the labels through methods that re-invoke themselves on the UI thread when they
 * are called from another thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Brisalin.LANLEVO.PRD.Basics.BaseResources;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class dkStatusStrip : StatusStrip
    {
        #region 构造
        private ToolStripStatusLabel lblTitle = null;
        private ToolStripStatusLabel lblImage = null;
        private ToolStripStatusLabel lblTime = null;
        private Boolean _isTimer = true;
        /// <summary>
        /// Shown in the communication label only while IsCommunicate is true; if set while not
        /// communicating, it is kept and shown by the next StartCommunicate.
        /// </summary>
        private String _statusText = "  通信中···";
        /// <summary>
        /// Starts false, so the communication label stays empty until IsCommunicate is set to true.
        /// </summary>
        private Boolean _isCommunicate;
        private System.Windows.Forms.Timer timerDateText;
         
        public dkStatusStrip()
            : base()
        {
            this.InitializeComponent();

            //通信状态图标    
            lblTitle = new ToolStripStatusLabel();
            lblTitle.BackgroundImage = Resource.bg;
            lblImage = new ToolStripStatusLabel();
            lblImage.BackgroundImage = Resource.bg;
            lblTime = new ToolStripStatusLabel();
            lblTime.BackgroundImage = Resource.bg;
            // Init adds the labels in the order title, image, time, so the time label sits at the
            // right after the springing title.
            this.Init();
        }
        #endregion

        #region 属性
        [DefaultValue("True")]
        [Description("通信状态的设定和取得。")]
        public Boolean IsCommunicate
        {
            get
            {
                return this._isCommunicate;
            }
            set
            {
                this._isCommunicate = value;

                if (_isCommunicate)
                {
                    // Setting true again re-applies the status text and icon. Setting false clears
                    // both the icon and the label text but keeps StatusText for the next start.
                    StartCommunicate();
                }
                else
                {
                    StopCommunicate();
                }
            }
        }

        [DefaultValue("状态栏消息")]
        [Description("状态栏消息Lable的值设定和取得。")]
        public String TitleText
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                SetTitleText(value);
            }
        }

        [DefaultValue("True")]
        public Boolean IsTimer
        {
            get
            {
                return this._isTimer;
            }

            set
            {
                this._isTimer = value;
                if (value)
                {
                    // Turning the timer on does not write the time at once; the label only updates
                    // on the next tick.
                    timerDateText.Interval = ControlsConst.TIMER_INTERVAL; //1秒间隔  
                    timerDateText.Start();
                }
                else
                {
                    timerDateText.Stop();
                    // Stopping also blanks the clock so no stale time stays on screen.
                    lblTime.Text = string.Empty;
                }
            }
        }

        [Description("状态栏通信状态Lable的值设定和取得。")]
        [Browsable(true)]
        public String StatusText
        {
            get
            {
                return this._statusText;
            }
            set
            {
                this._statusText = value;
                SetStatusText(this._statusText);
            }
        }
        #endregion

        #region 方法
        
        private void Init()
        {
            this.lblTitle.Text = "状态栏消息";
            this.lblTitle.Spring = true;
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;

            this.lblImage.Text = "";
            this.lblImage.TextAlign = ContentAlignment.MiddleCenter;

            if (this._isTimer)
            {
                // The time is written here once so the label is filled before the first tick.
                this.lblTime.Text = DateTime.Now.ToString(ControlsConst.DATETIME_FORMAT_YYYYMMDDHHMM);
                this.lblTime.TextAlign = ContentAlignment.MiddleRight;
            }
            else
            {
                this.lblTime.Text = string.Empty;
                this.lblTime.TextAlign = ContentAlignment.MiddleRight;
            }

            this.Items.Add(this.lblTitle);
            this.Items.Add(this.lblImage);
            this.Items.Add(this.lblTime);

            if (_isTimer)
            {
                timerDateText.Interval = ControlsConst.TIMER_INTERVAL; //1秒间隔  
                timerDateText.Start();
            }

        }

        /// <summary>
        /// 开始通信
        /// </summary>
        private void StartCommunicate()
        {
            if (this.InvokeRequired)
            {
                // Re-runs on the UI thread, as StopCommunicate does.
                this.Invoke(new MethodInvoker(() => { StartCommunicate(); }));
                return;
            }
            SetStatusText(this._statusText);
            lblImage.Image = BaseResources.Icon.communicating;
        }

        /// <summary>
        /// 停止通信
        /// </summary>
        private void StopCommunicate()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has run the call, so the labels are
                    // updated by the time the setter returns.
                    this.Invoke(new MethodInvoker(() => { StopCommunicate(); }));
                }
                else
                {
                    lblImage.Image = null;
                    lblImage.Text = "";
                }
            }
            catch (Exception ers)
            {
                throw ers;
            }
        }

        /// <summary>
        /// 状态栏消息
        /// </summary>
        /// <param name="text"></param>
        private void SetTitleText(string text)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() => { SetTitleText(text); }));
                }
                else
                {

                    lblTitle.Text = text;
                }
            }
            catch (Exception ers)
            {
                throw ers;
            }
        }

        /// <summary>
        /// 状态栏通讯
        /// </summary>
        /// <param name="status"></param>
        private void SetStatusText(string status)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() => { SetStatusText(status); }));
                }
                else
                {
                    // Only while communicating; otherwise the text is only remembered in
                    // _statusText. The label shows the field rather than the parameter, and every
                    // caller here passes that same field.
                    if (this._isCommunicate)
                    {
                        lblImage.Text = this._statusText;
                    }
                }
            }
            catch (Exception ers)
            {
                throw ers;
            }
        }
        #endregion

        #region 事件
        private void timerDateText_Tick(object sender, EventArgs e)
        {
            // WinForms timer ticks arrive on the UI thread, so the label is written directly.
            lblTime.Text = DateTime.Now.ToString(ControlsConst.DATETIME_FORMAT_YYYYMMDDHHMM);
        }
        #endregion

        #region 自动生成
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // The timer was created inside components, so disposing the container also stops and
            // frees it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerDateText = new System.Windows.Forms.Timer(this.components);

            this.SuspendLayout();

            this.timerDateText.Tick += new System.EventHandler(this.timerDateText_Tick);

            this.ResumeLayout(false);

        }
        #endregion
    
    }
}
