/*
 * Shows a message box whose text is the Messages resource string named after a DKMessageCode
 * value, formatted with the caller's arguments. SetStyle reads the icon, buttons and default
 * button from that same name. The caption is the owner form's text. The two ShowDialog overloads
 * differ only in that the second appends a detail line after the formatted message.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Brisalin.LANLEVO.PRD.Basics.BaseResources;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public static class DKMessageBox
    {
        /// <summary>
        /// 显示极简消息对话框
        /// </summary>
        /// <param name="owner">消息对话框的父级窗口</param>
        /// <param name="messageCode">消息代码</param>
        /// <param name="args">参数用于替换消息的参数</param>
        /// <returns></returns>
        public static DialogResult ShowDialog(Form owner, DKMessageCode messageCode, params string[] args)
        {
            string code = messageCode.ToString();
            MessageBoxIcon mIcon        = MessageBoxIcon.None;
            MessageBoxButtons mButtons  = MessageBoxButtons.OK;
            MessageBoxDefaultButton mDefaultButton = MessageBoxDefaultButton.Button1;

            // SetStyle overwrites only what the code name specifies, so no icon, an OK button and
            // the first button as default are the starting values.
            SetStyle(code, ref mIcon, ref mButtons, ref mDefaultButton);

            string messageFormat = Messages.ResourceManager.GetString(code);

            // The string array is passed as the params object array, so its elements fill {0}, {1}
            // and so on in order.
            string message = string.Format(messageFormat, args);

            return MessageBox.Show(owner, message, owner.Text, mButtons, mIcon, mDefaultButton);
        }

        /// <summary>
        /// 显示极简消息对话框
        /// </summary>
        /// <param name="owner">消息对话框的父级窗口</param>
        /// <param name="detail">补充消息</param>
        /// <param name="messageCode">消息代码</param>
        /// <param name="args">参数用于替换消息的参数</param>
        /// <returns></returns>
        public static DialogResult ShowDialog(Form owner, string detail, DKMessageCode messageCode, params string[] args)
        {
            string code = messageCode.ToString();
            MessageBoxIcon mIcon        = MessageBoxIcon.None;
            MessageBoxButtons mButtons  = MessageBoxButtons.OK;
            MessageBoxDefaultButton mDefaultButton = MessageBoxDefaultButton.Button1;

            SetStyle(code, ref mIcon, ref mButtons, ref mDefaultButton);

            string messageFormat = Messages.ResourceManager.GetString(code);

            // The detail goes on its own line below the formatted message.
            string message = string.Format(messageFormat, args) + Environment.NewLine + detail;

            return MessageBox.Show(owner, message, owner.Text, mButtons, mIcon, mDefaultButton);
        }

        /// <summary>
        /// 设定消息框属性
        /// <para>规则： XYXY_Z_MessageCode</para>
        /// <para>MessageCode表示定义的消息代码；</para>
        /// <para>XYXY表示消息框类型简写，X为I-提示，W-警告，E-错误，Q-询问，其后为按钮：YN-是否，YNC-是否取消，OC-确定取消，RC-重试取消，ARI-中断重试忽略；</para>      
        /// <para>Z表示默认按钮，1-第一个按钮，2-第二个按钮，3-第三个按钮；</para>
        /// <para>如果类型是Q，默认选中第二个按钮。</para>      
        /// <para>例如：QYN_2，QYNC_3</para>
        /// </summary>
        /// <param name="code">经过拆解的消息代码</param>
        /// <param name="mIcon">消息框输出参数</param>
        /// <param name="mButtons">消息框输出参数</param>
        /// <param name="mDefaultButton">消息框输出参数</param>
        private static void SetStyle(string code, ref MessageBoxIcon mIcon, ref MessageBoxButtons mButtons, ref MessageBoxDefaultButton mDefaultButton)
        {
            // Example: QYNC_3_X splits into QYNC, 3 and X. Q gives the question icon, YNC gives
            // Yes, No and Cancel, and 3 makes the third button the default.
            string[] codes = code.Split('_');

            // Only the first letter picks the icon, and any letter other than I, W, E or Q leaves
            // no icon. Q also presets Yes and No with the second button as the default.
            switch (codes[0][0])
            {
                case 'I':
                    {
                        mIcon = MessageBoxIcon.Asterisk;
                        break;
                    }
                case 'W':
                    {
                        mIcon = MessageBoxIcon.Exclamation;
                        break;
                    }
                case 'E':
                    {
                        mIcon = MessageBoxIcon.Hand;
                        break;
                    }
                case 'Q':
                    {
                        mIcon = MessageBoxIcon.Question;

                        mButtons = MessageBoxButtons.YesNo;
                        mDefaultButton = MessageBoxDefaultButton.Button2;
                        break;
                    }
            }


            // The letters after the first name the buttons. Each recognised set also picks its own
            // default button, and an unrecognised set keeps the earlier values.
            if (codes[0].Length > 1)
            {
                string btnStr = codes[0].Substring(1);
                if ("YN" == btnStr)
                {
                    mButtons = MessageBoxButtons.YesNo;
                    mDefaultButton = MessageBoxDefaultButton.Button2;
                }
                else if ("YNC" == btnStr)
                {
                    mButtons = MessageBoxButtons.YesNoCancel;
                    mDefaultButton = MessageBoxDefaultButton.Button3;
                }
                else if ("OC" == btnStr)
                {
                    mButtons = MessageBoxButtons.OKCancel;
                    mDefaultButton = MessageBoxDefaultButton.Button1;
                }
                else if ("RC" == btnStr)
                {
                    mButtons = MessageBoxButtons.RetryCancel;
                    mDefaultButton = MessageBoxDefaultButton.Button1;
                }
                else if ("ARI" == btnStr)
                {
                    mButtons = MessageBoxButtons.AbortRetryIgnore;
                    mDefaultButton = MessageBoxDefaultButton.Button2;
                }
            }


            // The second segment changes the default button only when it is exactly 1, 2 or 3. For
            // a code without that part, such as I_X, the second segment is X and the default
            // chosen above stays.
            if (codes.Length > 1)
            {
                if ("1" == codes[1])
                {
                    mDefaultButton = MessageBoxDefaultButton.Button1;
                }
                else if ("2" == codes[1])
                {
                    mDefaultButton = MessageBoxDefaultButton.Button2;
                }
                else if ("3" == codes[1])
                {
                    mDefaultButton = MessageBoxDefaultButton.Button3;
                }
            }
        }
    }
}
