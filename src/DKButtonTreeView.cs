/*
 * Builds a navigation panel with one button per dictionary entry, stacked above or below a single
 * TreeView that shows the menu for the button last clicked. ButtonAndTreeIni runs on Load and
 * again from SetMenuDictionart. It creates the buttons, docks them with SetSplitContainerDock and
 * loads the first entry's tree through GetModulesOfApplication. The tree's nodes come only from
 * subscribers of GetTreeViewNodes, which receive the clicked button's key. Tree double-click,
 * collapse and expand are re-raised as public events, and BeginAsync/EndAsync let a DKForm disable
 * the whole control during background work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class DKButtonTreeView : UserControl,IDKControl
    {
        /// <summary>
        /// 按钮和树形菜单的数据
        /// </summary>
        public Dictionary<String, String> dicButton;

        /// <summary>
        /// 按钮的高度
        /// </summary>
        private int buttonHight = 28;

        /// <summary>
        /// 按钮的个数
        /// </summary>
        private int buttonCount = 0;

        /// <summary>
        /// Holds both the buttons and the tree; its Layout event resizes the tree to the space the
        /// buttons leave.
        /// </summary>
        private Panel panelMemu;
        private TreeView tvMemu;
        /// <summary>
        /// Node icons by index: 0 is "close.png", 1 is "list.png" and 2 is "open.png"; the collapse
        /// and expand handlers switch nodes between 0 and 2.
        /// </summary>
        private ImageList imglstNavigation;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造
        /// </summary>
        public DKButtonTreeView()
        {
            InitializeComponent();
            // Starts empty, so Load creates no buttons until SetMenuDictionart supplies entries.
            dicButton = new Dictionary<String, String>();
        }

        /// <summary>
        /// 带参数的构造
        /// </summary>
        /// <param name="pDicButtons"></param>
        public DKButtonTreeView(Dictionary<String, String> pDicButtons)
        {
            InitializeComponent();
            // Keeps a reference to the caller's dictionary. It must not be null, because
            // ButtonAndTreeIni reads its Count on Load.
            dicButton = pDicButtons;
        }

        /// <summary>
        /// 加载菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DKButtonTreeView_Load(object sender, EventArgs e)
        {
            // Buttons are built on Load, once panelMemu has its docked width, because each button
            // and the tree take that width minus 2.
            this.ButtonAndTreeIni();
        }
        /// <summary>
        /// 设置树形菜单的宽度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMemu_Layout(object sender, LayoutEventArgs e)
        {
            tvMemu.Width = panelMemu.Width - 2;
            // The tree gets the height the stacked buttons leave: a 300-pixel panel with 4 buttons
            // of 28 gives 300 − 112 = 188.
            tvMemu.Height = panelMemu.Height - buttonCount * buttonHight;
        }

        /// <summary>
        /// 树形菜单选项的双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void TreeView_DoubleClick(object sender, EventArgs e);
        public event TreeView_DoubleClick TreeViewDoubleClick;

        private void tvMemu_DoubleClick(object sender, EventArgs e)
        {
            // The double-click is only forwarded; the control does nothing else with it.
            if (TreeViewDoubleClick != null)
            {
                TreeViewDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// 树形菜单将节点折叠时发生的事件，改变树形菜单的图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void TreeView_AfterCollapse(object sender, TreeViewEventArgs e);

        public event TreeView_AfterCollapse TreeViewAfterCollapse;

        private void tvMemu_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (TreeViewAfterCollapse != null)
            {
                // The subscriber runs first, then the node's icon is reset to index 0. Both steps
                // happen only when a subscriber is attached.
                TreeViewAfterCollapse(sender, e);
                e.Node.SelectedImageIndex = 0;
                e.Node.ImageIndex = 0;
            }
        }

        /// <summary>
        /// 树形菜单将节点展开时发生的事件，改变树形菜单的图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void TreeView_AfterExpand(object sender, TreeViewEventArgs e);
        public event TreeView_AfterExpand TreeViewAfterExpand;

        private void tvMemu_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (TreeViewAfterExpand != null)
            {

                // The icon is set to index 2 before the subscriber runs, so the handler already
                // sees the expanded image. With no subscriber the icon stays unchanged.
                e.Node.SelectedImageIndex = 2;
                e.Node.ImageIndex = 2;
                TreeViewAfterExpand(sender, e);

            }
        }

        /// <summary>
        /// 重新设置树形菜单或按钮组
        /// </summary>
        /// <param name="pDicButtons"></param>
        public void SetMenuDictionart(Dictionary<String, String> pDicButtons)
        {
            dicButton = pDicButtons;
            // Calling this again replaces the buttons; ButtonAndTreeIni removes the ones it made
            // before.
            ButtonAndTreeIni();
        }

        /// <summary>
        /// 设置菜单项的位置
        /// </summary>
        private void SetSplitContainerDock(int index)
        {
            // Positions are the 1-based TabIndex values set in ButtonAndTreeIni. Buttons at or
            // before index dock to the top and the rest to the bottom, leaving the tree between
            // them. With buttons 1, 2, 3 and index 2, buttons 1 and 2 go to the top and 3 goes to
            // the bottom.
            foreach (Control ctrl in panelMemu.Controls)
            {
                if (ctrl is Button)
                {
                    Button button = (Button)ctrl;

                    if (button.TabIndex > index)
                    {
                        if (button.Dock != DockStyle.Bottom)
                        {
                            button.Dock = DockStyle.Bottom;
                            // BringToFront moves a re-docked button to the front of the z-order,
                            // which WinForms docks last, so it sits on the inner side of its group
                            // next to the tree.
                            button.BringToFront();
                        }
                    }
                    else
                    {
                        if (button.Dock != DockStyle.Top)
                        {
                            button.Dock = DockStyle.Top;
                            button.BringToFront();
                        }
                    }
                }
            }
            tvMemu.Left = 0;
            // The tree is not docked; it is placed right under the top group, so index 2 gives Top
            // = 2 × 28 = 56.
            tvMemu.Top = index * buttonHight;
        }

        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="appID"></param>
        /// <returns></returns>
        public delegate TreeNode TreeView_GetTreeViewNodes(String appID);
        /// <summary>
        /// Must be subscribed for the tree to show anything. It maps a button's key to the root
        /// node to display.
        /// </summary>
        public event TreeView_GetTreeViewNodes GetTreeViewNodes;

        /// <summary>
        /// 根据系统ID，加载相应的菜单
        /// </summary>
        /// <param name="appId"></param>
        private void GetModulesOfApplication(String appId)
        {
            // Without a subscriber, the current nodes are left as they are.
            if (GetTreeViewNodes != null)
            {
                this.tvMemu.Nodes.Clear();
                // Only one root node is shown at a time, and a null result leaves the tree empty.
                TreeNode treeSelect = GetTreeViewNodes(appId);

                if (treeSelect != null)
                {
                    this.tvMemu.Nodes.Add(treeSelect);
                    // ExpandAll raises AfterExpand for each node it opens, so tvMemu_AfterExpand
                    // applies the open icon.
                    this.tvMemu.ExpandAll();

                    if(this.tvMemu.Nodes != null && this.tvMemu.Nodes.Count > 0)
                    {
                        this.tvMemu.Nodes[0].EnsureVisible();
                    }
                }
            }
        }

        /// <summary>
        /// 创建按钮和树形菜单
        /// </summary>
        private void ButtonAndTreeIni()
        {
            // The panel's current width is read once and applied to every new button.
            int width = panelMemu.Width;

            // The buttons made before are removed, so there is one button per entry.
            foreach (Button button in panelMemu.Controls.OfType<Button>().ToArray())
            {
                panelMemu.Controls.Remove(button);
                button.Dispose();
            }

            // n counts the buttons and gives each its 1-based TabIndex. i is the index passed to
            // SetSplitContainerDock; it becomes 1 once any button exists, so at first only the
            // first button sits at the top.
            int i = 0, n = 0;
            String appId = "01";
            // With an empty dictionary, only the removal above takes place.
            if (dicButton.Count > 0)
            {
                buttonCount = dicButton.Count;
                Button[] arrBtn = new Button[buttonCount];
                foreach (var item in dicButton)
                {
                    Button btn = new Button();
                    // The key travels in Tag and is handed to GetTreeViewNodes on click; the value
                    // is the caption.
                    btn.Tag = item.Key;
                    btn.Text = item.Value;
                    btn.Width = width - 2;
                    btn.Height = buttonHight;
                    btn.Dock = DockStyle.Top;
                    btn.BackColor = System.Drawing.SystemColors.Control;
                    btn.UseVisualStyleBackColor = false;
                    btn.TextAlign = ContentAlignment.MiddleCenter;
                    btn.TabIndex = n + 1;
                    // Each click re-docks the buttons around the clicked one, reloads the tree for
                    // its key and focuses the tree.
                    btn.Click += delegate(object s, EventArgs ex)
                    {
                        Button butSelect = (Button)s;
                        int index = butSelect.TabIndex;
                        this.SetSplitContainerDock(index);
                        String appID = butSelect.Tag.ToString();
                        this.GetModulesOfApplication(appID);
                        this.tvMemu.BringToFront();
                        this.tvMemu.Focus();
                    };
                    if (n == 0)
                    {
                        i = 1;
                        appId = btn.Tag.ToString();
                    }
                    arrBtn[n++] = btn;
                }
                // The array is reversed because WinForms docks the last-added control first. This
                // way the first entry ends up topmost and the buttons read in dictionary order.
                Array.Reverse(arrBtn);
                this.panelMemu.Controls.AddRange(arrBtn);
                SetSplitContainerDock(i);
                this.GetModulesOfApplication(appId);
                this.panelMemu.Padding = new Padding { Left = 0, Right = 0 };
                tvMemu.Width = width - 2;
                tvMemu.Height = panelMemu.Height - buttonCount * buttonHight;
                this.tvMemu.Focus();
            }
        }
        #region 实现IDKControl 接口

        /// <summary>
        /// Holds the Enabled value saved by BeginAsync for EndAsync to restore.
        /// </summary>
        private bool _beginAsyncStatus = false;

        /// <summary>
        /// 实现IDKControl 接口，不能输入。
        /// </summary>
        public void BeginAsync()
        {
            // Calls must be paired without nesting. A second BeginAsync before EndAsync would save
            // false, and EndAsync would then leave the control disabled.
            _beginAsyncStatus = Enabled;
            Enabled = false;
        }

        /// <summary>
        /// 实现IDKControl 接口
        /// </summary>
        public void EndAsync()
        {
            Enabled = _beginAsyncStatus;
        }
        #endregion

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
        /// 设计器支持所需的方法。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DKButtonTreeView));
            this.panelMemu = new System.Windows.Forms.Panel();
            this.tvMemu = new System.Windows.Forms.TreeView();
            this.imglstNavigation = new System.Windows.Forms.ImageList(this.components);
            this.panelMemu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMemu
            // 
            this.panelMemu.Controls.Add(this.tvMemu);
            this.panelMemu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMemu.Location = new System.Drawing.Point(0, 0);
            this.panelMemu.Name = "panelMemu";
            this.panelMemu.Size = new System.Drawing.Size(150, 150);
            this.panelMemu.TabIndex = 0;
            this.panelMemu.Layout += new System.Windows.Forms.LayoutEventHandler(this.panelMemu_Layout);
            // 
            // tvMemu
            // 
            this.tvMemu.ImageIndex = 0;
            this.tvMemu.ImageList = this.imglstNavigation;
            this.tvMemu.Indent = 20;
            this.tvMemu.ItemHeight = 20;
            this.tvMemu.Location = new System.Drawing.Point(14, 15);
            this.tvMemu.Name = "tvMemu";
            this.tvMemu.SelectedImageIndex = 0;
            this.tvMemu.Size = new System.Drawing.Size(121, 97);
            this.tvMemu.TabIndex = 0;
            this.tvMemu.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvMemu_AfterCollapse);
            this.tvMemu.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvMemu_AfterExpand);
            this.tvMemu.DoubleClick += new System.EventHandler(this.tvMemu_DoubleClick);
            // 
            // imglstNavigation
            // 
            this.imglstNavigation.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstNavigation.ImageStream")));
            this.imglstNavigation.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstNavigation.Images.SetKeyName(0, "close.png");
            this.imglstNavigation.Images.SetKeyName(1, "list.png");
            this.imglstNavigation.Images.SetKeyName(2, "open.png");
            // 
            // DKButtonTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMemu);
            this.Name = "DKButtonTreeView";
            this.Load += new System.EventHandler(this.DKButtonTreeView_Load);
            this.panelMemu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
