/*
 * Finds a window's parent handle by looking up WinForms controls instead of making a native call.
 */
using System;
using System.Windows.Forms;

namespace WinFormDesigner
{
    /// <summary>
    /// 窗口句柄相关的帮助方法 (Mono下user32不可用, 由控件查找)
    /// </summary>
    internal static class WinAPI
    {
        /// <summary>
        /// 取得窗口的父窗口句柄, 没有时为IntPtr.Zero
        /// </summary>
        public static IntPtr GetParent(IntPtr hWnd)
        {
            // Returns IntPtr.Zero both for handles that belong to no WinForms control and for
            // controls without a parent.
            Control ctrl = Control.FromHandle(hWnd);
            if (ctrl == null || ctrl.Parent == null)
            {
                return IntPtr.Zero;
            }
            return ctrl.Parent.Handle;
        }
    }
}
