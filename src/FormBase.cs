namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Brisalin.LANLEVO.PRD.Basics.Library;

    /// <summary>
    /// 所有FORM的基类
    /// </summary>
    public partial class FormBase : DKForm
    {
        /// <summary>
        /// 状态栏的Tip的字符串 
        /// </summary>
        private string _statusStripTip;

        /// <summary>
        /// Form的大小状态
        /// </summary>
        private FormWindowState _formWindowState = FormWindowState.Normal;

        /// <summary>
        /// 状态是否显示
        /// </summary>
        private bool _statusStripVisible = true;

        /// <summary>
        /// 窗体的数据源
        /// </summary>
        private DataSet _dataSource = null;

        /// <summary>
        /// Initializes a new instance of the FormBase class. 
        /// Sets up the information of the FormBase class.</summary>
        public FormBase()
        {
            // The constructor turns on saving form size and location and keeps the status strip
            // out of the tab order, so every derived form starts with these settings.
            this.InitializeComponent();

            // 最大化时需要的参数
            this.IsSaveFormSize = true;

            // 设定是否保存位置
            this.IsSaveFormLocation = true;

            // 状态栏不做焦点设定
            this.dkStatusStrip.TabStop = false;
        }

        #region "属性"

        /// <summary>
        /// Gets or sets the DataSource by the project.
        /// 窗体的数据源
        /// </summary>
        /// <returns>DataSource</returns>
        [Browsable(true)]
        [DefaultValue(null)]
        [Description("窗体的数据源的取得和设定。")]
        public DataSet DataSource
        {
            get { return this._dataSource; }
            set { this._dataSource = value; }
        }

        /// <summary>
        /// Gets or sets the status sizing grip by the project
        /// 设定或取得状态栏是否能够改变窗体的大小。
        /// </summary>
        /// <returns>状态栏是否能够改变窗体的大小。</returns>
        [Browsable(true)]
        [DefaultValue(true)]
        public bool StatusSizingGrip
        {
            get { return this.dkStatusStrip.SizingGrip; }
            set
            {
                // When the grip is turned off, the border is fixed and the maximize box is hidden
                // as well, so the form cannot be resized by any of these means.
                this.dkStatusStrip.SizingGrip = value;

                // 如果不能调整的话，边框设定为FixedSingle这样呢
                if (value)
                {
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                }
                else
                {
                    this.FormBorderStyle = FormBorderStyle.FixedSingle;
                }

                // 最大化按钮的控制
                this.MaximizeBox = value;
            }
        }

        /// <summary>
        /// Gets or sets the status title by the project
        /// 标题的设定和取得
        /// </summary>
        /// <returns>标题的设定和取得。</returns>
        [Browsable(true)]
        [DefaultValue("")]
        public string StatusStripTitle
        {
            get { return this.dkStatusStrip.TitleText; }
            set { this.dkStatusStrip.TitleText = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether status strip visible by the project
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("状态栏是否显示设定和取得。")]
        public bool StatusStripVisible
        {
            get
            {
                return this._statusStripVisible;
            }

            set
            {
                if (value)
                {
                    // The strip is really removed from Controls when hidden, not only made
                    // invisible. Re-adding it at child index 0 puts it first in the docking order.
                    this.Controls.Add(this.dkStatusStrip);

                    // 设定StatusStrip在Control里的位置
                    this.Controls.SetChildIndex(this.dkStatusStrip, 0);

                    // 状态栏的Timer是否显示的设定
                    this.dkStatusStrip.IsTimer = true;
                }
                else
                {
                    this.Controls.Remove(this.dkStatusStrip);

                    // 状态栏的Timer是否显示的设定
                    this.dkStatusStrip.IsTimer = false;
                }

                // Visible, the clock flag and the cached field are all set from the same value so
                // that they never disagree.
                this.dkStatusStrip.Visible = value;

                this._statusStripVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets the back color by the project
        /// 状态栏的背景颜色
        /// </summary>
        /// <returns>状态栏的背景颜色。</returns>
        [Browsable(true)]
        public Color StatusBackColor
        {
            get { return this.dkStatusStrip.BackColor; }
            set { this.dkStatusStrip.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the status Tip by the project
        /// 状态栏的Tip
        /// </summary>
        /// <returns>状态栏的Tip。</returns>
        [Browsable(true)]
        public string StatusStripTip
        {
            get
            {
                return this._statusStripTip;
            }

            set
            {
                this._statusStripTip = value;
                // The tooltip is attached to the whole status strip. Setting the tip to null or
                // empty removes it.
                this.toolTipStatusStrip.SetToolTip(this.dkStatusStrip, this._statusStripTip);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether status timer visible by the project
        /// 时间是否显示的设定和取得
        /// </summary>
        /// <returns>时间是否显示的设定和取得。</returns>
        [Browsable(true)]
        [DefaultValue(true)]
        public bool StatusTimerVisible
        {
            get { return this.dkStatusStrip.IsTimer; }
            set { this.dkStatusStrip.IsTimer = value; }
        }

        /// <summary>
        /// Gets or sets the statusStripCommunication text by the project
        /// 通信状态的设定和取得
        /// </summary>
        /// <returns>状态栏的Text设定和取得。</returns>
        [Browsable(true)]
        [Description("通信状态Lable的值设定和取得。")]
        public string StatusText
        {
            get { return this.dkStatusStrip.StatusText; }
            set { this.dkStatusStrip.StatusText = value; }
        }

        #endregion

        #region "方法"

        /// <summary>
        /// Starts the progress by the project
        /// 重写基类的此方法，并且状态栏通信为TRUE
        /// </summary>
        public override void StartProgress()
        {
            // 调用基类的方法
            base.StartProgress();

            // statusStripCommunication的值为"通信中..."
            this.dkStatusStrip.IsCommunicate = true;
        }

        /// <summary>
        /// Ends the progress by the project
        /// 重写基类的此方法
        /// </summary>
        public override void EndProgress()
        {
            // 调用基类的方法
            base.EndProgress();

            // statusStripCommunication的值为""
            this.dkStatusStrip.IsCommunicate = false;
        }

        /// <summary>
        /// Set the ProgressText by the project.
        /// </summary>
        /// <param name="text">进度栏显示的文字</param>
        public void SetProgressText(string text)
        {
            // Progress text is shown in the status strip title, so it replaces any title set
            // earlier.
            this.StatusStripTitle = text;
        }

        /// <summary>
        /// Activates the form by the project
        /// 激活画面
        /// </summary>
        public void ActivateForm()
        {
            // 如果该画面不是显示状态，将该画面变为显示状态
            this.Visible = true;

            // 如果该画面是最小化状态
            if (this.WindowState == FormWindowState.Minimized)
            {
                // 该画面恢复原来的大小
                this.WindowState = this._formWindowState;
            }

            // 激活该画面
            this.Activate();
        }

        #endregion

        #region "事件处理"

        /// <summary>
        /// 状态栏位置和大小变化时候
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Custom Arguments.</param>
        private void FormBase_SizeChanged(object sender, EventArgs e)
        {
            // 设定前窗体的状态
            if (this.WindowState != FormWindowState.Minimized)
            {
                // Only non-minimized states are remembered, so ActivateForm can restore a
                // minimized form to Normal or Maximized, whichever it was before.
                this._formWindowState = this.WindowState;
            }
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="e">Event Argument.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // 初始化表格设定
            Control[] controls = this.GetControls(this, typeof(C_DataGridView));
            // Only grids whose IsSaveDataGridViewSetting is true get a saved layout. The key is
            // the form name followed by the grid name, so two forms that hold grids with the same
            // name still keep separate layouts.
            foreach (C_DataGridView dataGridView in controls)
            {
                // 是否需要保存设定
                if (dataGridView.IsSaveDataGridViewSetting)
                {
                    // This runs after base.OnLoad, so the stored layout is applied once the
                    // derived form's own load handlers have finished.
                    GridSettingManager.InitializeGridSetting(dataGridView, this.Name + dataGridView.Name);
                }
            }
        }


        /// <summary>
        /// 关闭窗体的时候发生
        /// </summary>
        /// <param name="e">FormClosedEventArgs.</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // 保存窗体
            Control[] controls = this.GetControls(this, typeof(C_DataGridView));
            foreach (C_DataGridView dataGridView in controls)
            {
                // 是否需要保存设定
                if (dataGridView.IsSaveDataGridViewSetting)
                {
                    // Layouts are saved before base.OnFormClosed, while the grids are still in the
                    // control tree. The key must match the one used in OnLoad, or the saved layout
                    // will never be found again.
                    GridSettingManager.SaveGridSetting(dataGridView, this.Name + dataGridView.Name);
                }
            }

            // 进行基类的操作
            base.OnFormClosed(e);
        }

        #endregion
    }
}
