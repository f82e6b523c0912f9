using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// The container of a pop-up list: it draws a resize grip in its bottom-right corner, and
    /// dragging the grip resizes the pop-up when the pop-up is Resizable.
    /// </summary>
    public class ListControlContainer : UserControl
    {
        /// <summary>
        /// 调整大小用的区域的大小。
        /// </summary>
        private const int GRIP_SIZE = 12;

        /// <summary>
        /// 拖动开始的位置，未拖动时为 null。
        /// </summary>
        private Point? _dragStart = null;

        /// <summary>
        /// 拖动开始时下拉框的大小。
        /// </summary>
        private Size _dragStartSize;

        /// <summary>
        /// 构造函数。
        /// </summary>
        public ListControlContainer()
        {
            ResizeRedraw = true;
        }

        /// <summary>
        /// 调整大小用的区域。
        /// </summary>
        private Rectangle GripBounds
        {
            get
            {
                return new Rectangle(ClientSize.Width - GRIP_SIZE, ClientSize.Height - GRIP_SIZE, GRIP_SIZE, GRIP_SIZE);
            }
        }

        /// <summary>
        /// 可以调整大小的下拉框，没有时为 null。
        /// </summary>
        private Popup ResizablePopup
        {
            get
            {
                Popup popup = Parent as Popup;
                return (popup != null && popup.Resizable) ? popup : null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ResizablePopup != null)
            {
                ControlPaint.DrawSizeGrip(e.Graphics, BackColor, GripBounds);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Popup popup = ResizablePopup;
            if (popup != null && e.Button == MouseButtons.Left && GripBounds.Contains(e.Location))
            {
                _dragStart = e.Location;
                _dragStartSize = popup.Size;
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Popup popup = ResizablePopup;
            if (popup == null)
            {
                return;
            }

            if (_dragStart.HasValue)
            {
                // The container's origin does not move, so the pointer's offset from where the
                // drag began is the change in size.
                popup.Size = new Size(
                    Math.Max(GRIP_SIZE, _dragStartSize.Width + e.X - _dragStart.Value.X),
                    Math.Max(GRIP_SIZE, _dragStartSize.Height + e.Y - _dragStart.Value.Y));
            }
            Cursor = (_dragStart.HasValue || GripBounds.Contains(e.Location)) ? Cursors.SizeNWSE : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragStart = null;
            Capture = false;
        }
    }
}
