/*
 * Base form that saves and restores its size and position for each form Name through user-scoped
 * application settings, and blocks closing while background work runs. RestoreFormData runs in
 * OnLoad and SaveFormData in OnFormClosed, both through the lazily created FormSettings object.
 * DoAsync runs a delegate on another thread while pumping the message loop. It brackets that work
 * with StartProgress and EndProgress, which clear and set _canClosing and walk the control tree
 * calling BeginAsync or EndAsync on each IDKControl. The GetControls overloads collect descendant
 * controls recursively, optionally filtered by exact type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// 用于继承的Form。
    /// </summary>
    public class DKForm : Form
    {
        /// <summary>
        /// 数据操作完成标识。
        /// </summary>
        private bool _canClosing = true;

        /// <summary>
        /// 窗体大小。
        /// </summary>
        private bool _isSaveFormSize = true;

        /// <summary>
        /// 窗体位置。
        /// </summary>
        private bool _isSaveFormLocation = true;

        /// <summary>
        /// 窗体变更属性设置的SettingsBase对象。
        /// 可能有些窗体不需要保存窗体大小及位置，所以在需要的时候才初始化SettingsBase对象。
        /// </summary>
        private FormSettings _settings = null;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 画面生成方法。
        /// </summary>
        public DKForm()
        {
            InitializeComponent();
            Font = ControlsConst.FONT_SYSTEM_DEFAULT;
            // Both this handler and OnFormClosing test _canClosing, so a close request is
            // cancelled while DoAsync is running.
            FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
        }


        /// <summary>
        /// 获取或设置是否在窗体关闭的时候保存窗体的大小。
        /// </summary>
        [DefaultValue(typeof(bool), "true")]
        [Description("窗体关闭的时候，窗体的尺寸是否保存。")]
        public bool IsSaveFormSize
        {
            get
            {
                // Forms with a fixed border never restore or save their size, whatever was
                // assigned; only sizable borders honour the flag.
                if (FormBorderStyle.Fixed3D.Equals(FormBorderStyle) ||
                    FormBorderStyle.FixedDialog.Equals(FormBorderStyle) ||
                    FormBorderStyle.FixedSingle.Equals(FormBorderStyle) ||
                    FormBorderStyle.FixedToolWindow.Equals(FormBorderStyle))
                {
                    return false;
                }

                return _isSaveFormSize;
            }
            set
            {
                _isSaveFormSize = value;
            }
        }

        /// <summary>
        /// 获取或设置是否在窗体关闭的时候保存窗体的位置。
        /// </summary>
        [DefaultValue(typeof(bool), "true")]
        [Description("窗体关闭的时候，窗体的位置是否保存。")]
        public bool IsSaveFormLocation
        {
            get
            {
                return _isSaveFormLocation;
            }
            set
            {
                _isSaveFormLocation = value;
            }
        }

        /// <summary>
        /// 窗体相关设置内容的取得。
        /// </summary>
        [Description("窗体相关设置内容的取得。")]
        private FormSettings FormSetting
        {
            get
            {
                // Created on first use, so forms that save neither size nor location never touch
                // settings storage. SettingsKey is the form's Name, so each Name keeps its own
                // stored values, and forms that share a Name share them.
                if (_settings == null)
                {
                    _settings = FormSettings.Synchronized(new FormSettings()) as FormSettings;
                    _settings.SettingsKey = this.Name;
                }

                return _settings;
            }
        }

        /// <summary>
        /// 检测当前是否可以关闭窗体。
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_canClosing)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 窗体生成处理。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Restoring after base.OnLoad means saved values override whatever Load handlers set.
            RestoreFormData();
        }

        /// <summary>
        /// 窗体显示出来之后的处理。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Pulls the form back on screen when a restored coordinate is negative; for example,
            // (-8, 20) becomes (0, 20).
            Point location = Location;
            if (location.X < 0)
            {
                location.X = 0;
            }
            if (location.Y < 0)
            {
                location.Y = 0;
            }

            Location = location;
        }

        /// <summary>
        /// 窗体关闭方法。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // While work is running, the base method isn't called, so FormClosing subscribers are
            // not notified of the cancelled close.
            if (!_canClosing)
            {
                e.Cancel = true;
            }
            else
            {
                base.OnFormClosing(e);
            }

        }

        /// <summary>
        /// 窗体关闭完成的处理。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Settings are saved before the base call raises FormClosed.
            SaveFormData();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// 执行异步操作。
        /// </summary>
        /// <param name="method">回调委托。</param>
        /// <returns>回调委托的返回值。</returns>
        public object DoAsync(BaseAsyncMethod method)
        {
            object result = null;

            try
            {
                // StartProgress disables controls and blocks closing. The finally block makes sure
                // EndProgress runs even when the delegate throws.
                StartProgress();

                //必须通过BeginInvoke异步调用，否则进度条不会显示。
                IAsyncResult ar = method.BeginInvoke(null, null);
                // Polls until the delegate finishes. DoEvents keeps the window painting and
                // responsive, and the 1 ms sleep avoids a busy spin.
                while (!ar.IsCompleted)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1);
                }

                // EndInvoke returns the delegate's result and rethrows any exception it raised on
                // the worker thread.
                result = method.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                EndProgress();
            }

            return result;
        }

        /// <summary>
        /// 用递归获取窗体里的所有控件。
        /// 不能获取菜单栏里的控件。
        /// </summary>
        /// <returns>得到的所有控件。</returns>
        public Control[] GetControls()
        {
            return GetControls(this, null);
        }

        /// <summary>
        /// 用递归获取某个Control里的所有控件。
        /// </summary>
        /// <param name="topControl">取得topControl层次以下的子控件。</param>
        /// <returns>得到的所有控件。</returns>
        public Control[] GetControls(Control topControl)
        {
            return GetControls(topControl, null);
        }

        /// <summary>
        /// 用递归获取窗体里指定类型的控件。
        /// </summary>
        /// <param name="type">指定类型。</param>
        /// <returns>得到的所有控件。</returns>
        public Control[] GetControls(Type type)
        {
            return GetControls(this, type);
        }

        /// <summary>
        /// 用递归获取某个Control里指定类型的控件。
        /// </summary>
        /// <param name="topControl">取得topControl层次以下指定类型的子控件。</param>
        /// <param name="type">指定类型。</param>
        /// <returns>得到的所有控件。</returns>
        public Control[] GetControls(Control topControl, Type type)
        {
            if (topControl == null)
            {
                // A null top control means the whole form.
                return GetControls(this, type);
            }

            ArrayList allControl = new ArrayList();

            foreach (Control control in topControl.Controls)
            {
                // The type must match exactly, so asking for typeof(TextBox) does not return
                // subclasses of TextBox.
                if (type == null || type.Equals(control.GetType()))
                {
                    allControl.Add(control);
                }
                // Every child is searched whether or not it matched, so the result lists each
                // control before its descendants, depth-first.
                allControl.AddRange(GetControls(control, type));
            }

            return (Control[])allControl.ToArray(typeof(Control));
        }

        /// <summary>
        /// 开启进度条。
        /// 禁掉后台操作。
        /// </summary>
        public virtual void StartProgress()
        {
            _canClosing = false;
            BeginAsyncControls(this);
        }

        /// <summary>
        /// 禁用窗体上的控件。
        /// </summary>
        /// <param name="control">控件树的据点</param>
        public virtual void BeginAsyncControls(Control control)
        {
            // An IDKControl handles itself, and its children are not visited. Other controls are
            // only walked into, so only IDKControl instances are disabled.
            if (control == null)
            {
            }
            else if (control is IDKControl)
            {
                (control as IDKControl).BeginAsync();
            }
            else
            {
                if (control.Controls == null || control.Controls.Count == 0)
                {
                    return;
                }
                foreach (Control tempControl in control.Controls)
                {
                    BeginAsyncControls(tempControl);
                }
            }
        }


        /// <summary>
        /// 关闭进度条。
        /// 启用后台操作。
        /// </summary>
        public virtual void EndProgress()
        {
            _canClosing = true;

            EndAsyncControls(this);
        }

        /// <summary>
        /// 启用窗体上的控件。
        /// </summary>
        /// <param name="control">控件树的据点</param>
        public virtual void EndAsyncControls(Control control)
        {
            if (control == null)
            {
            }
            else if (control is IDKControl)
            {
                (control as IDKControl).EndAsync();
            }
            else
            {
                if (control.Controls == null || control.Controls.Count == 0)
                {
                    return;
                }
                foreach (Control tempControl in control.Controls)
                {
                    EndAsyncControls(tempControl);
                }
            }
        }

        /// <summary>
        /// 从Settings存储文件中读取Form每次保存的数据。
        /// </summary>
        private void RestoreFormData()
        {
            if (!IsSaveFormSize && !IsSaveFormLocation)
            {
                return;
            }

            if (IsSaveFormSize)
            {
                // An empty saved size, such as on first run, keeps the designer size.
                if (!FormSetting.Size.IsEmpty)
                {
                    Size = FormSetting.Size;
                }
            }
            if (IsSaveFormLocation)
            {
                // With no saved location, the form falls back to being centred on screen.
                if (FormSetting.Location.IsEmpty)
                {
                    StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    Location = FormSetting.Location;
                }
            }
        }

        /// <summary>
        /// 将每次Form的数据保存到Settings存储文件。
        /// </summary>
        private void SaveFormData()
        {
            if (!IsSaveFormSize && !IsSaveFormLocation)
            {
                return;
            }

            // Minimized or maximized bounds are not saved, so the last stored normal size and
            // position remain.
            if (FormWindowState.Minimized.Equals(WindowState) || FormWindowState.Maximized.Equals(WindowState))
            {
                return;
            }

            if (IsSaveFormSize)
            {
                FormSetting.Size = Size;
            }
            if (IsSaveFormLocation)
            {
                FormSetting.Location = Location;
            }
            if (IsSaveFormSize || IsSaveFormLocation)
            {
                FormSetting.Save();

            }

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DKForm));
            this.SuspendLayout();
            // 
            // DKForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DKForm";
            this.Text = "DKForm";
            this.ResumeLayout(false);
        }

        #endregion

        #region Form'setting

        /// <summary>
        /// 窗体的设置类型
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("brisalin.lanlevo.Framework.Controls.FormEx", "0.0.0.0")]
        internal sealed partial class FormSettings : global::System.Configuration.ApplicationSettingsBase
        {
            /// <summary>
            /// A shared, thread-synchronized instance; FormSetting creates a separate instance for
            /// each form instead.
            /// </summary>
            private static FormSettings _defaultInstance = ((FormSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FormSettings())));

            /// <summary>
            /// 默认的静态对象
            /// </summary>
            public static FormSettings Default
            {
                get
                {
                    return _defaultInstance;
                }
            }

            /// <summary>
            /// 窗体大小设置保存项目
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("")]
            public global::System.Drawing.Size Size
            {
                get
                {
                    // Values are stored under the keys "Size" and "Location" within the form's
                    // SettingsKey.
                    return ((global::System.Drawing.Size)(this["Size"]));
                }
                set
                {
                    this["Size"] = value;
                }
            }

            /// <summary>
            /// 窗体位置设置保存项目
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("")]
            public global::System.Drawing.Point Location
            {
                get
                {
                    return ((global::System.Drawing.Point)(this["Location"]));
                }
                set
                {
                    this["Location"] = value;
                }
            }
        }


        #endregion
    }
}
