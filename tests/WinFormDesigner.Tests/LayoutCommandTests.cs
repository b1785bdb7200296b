/*
 * Checks the layout commands of the design surface's context menu by building three buttons of
 * different sizes on a new form, selecting them all, and clicking menu items through MenuCommand.
 * Each assertion compares positions or sizes after a command against the primary selection, the
 * outer controls, or the order the controls had before the command.
 */
using System;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WinFormDesigner.Tests
{
    /// <summary>
    /// 设计界面右键菜单的布局命令
    /// </summary>
    public class LayoutCommandTests
    {
        private static Control[] ThreeButtons(Driver d)
        {
            // The three buttons get three distinct sizes (the default, 100x40 and 60x30) on a
            // 400x400 root, so any align or same-size command visibly changes at least one of
            // them.
            d.Menu("New Form");
            Control root = d.Surface.RootComponent;
            root.Size = new Size(400, 400);
            Control[] buttons = new Control[]
            {
                d.Place("Button", root, 16, 16),
                d.Place("Button", root, 120, 64),
                d.Place("Button", root, 40, 160)
            };
            // Sizes are set through the property descriptor, the same way the property grid edits
            // them.
            TypeDescriptor.GetProperties(buttons[1])["Size"].SetValue(buttons[1], new Size(100, 40));
            TypeDescriptor.GetProperties(buttons[2])["Size"].SetValue(buttons[2], new Size(60, 30));
            d.Surface.Selections.SetSelectedComponents(buttons);
            return buttons;
        }

        /// <summary>
        /// 在设计界面上右键单击, 菜单弹出后关闭它并单击菜单项 (子菜单项以 "父菜单/菜单项" 表示)
        /// </summary>
        private static void MenuCommand(Driver d, string path)
        {
            // 弹出的菜单在Mono的菜单跟踪循环中处理此调用
            d.Form.BeginInvoke((MethodInvoker)delegate
            {
                // This queued delegate runs inside the menu's tracking loop once the menu has
                // opened; it deactivates the tracker so the menu closes and the filter call below
                // returns.
                object tracker = typeof(Menu).GetField("tracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d.Field<ContextMenu>("m_theMainContextMenu"));
                tracker.GetType().GetMethod("Deactivate", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(tracker, null);
            });
            // The message is sent to the primary selection's handle, so a test needs at least one
            // selected control before calling this.
            Control target = (Control)d.Surface.Selections.PrimarySelection;
            Message m = Message.Create(target.Handle, 0x0205, IntPtr.Zero, IntPtr.Zero);
            ((IMessageFilter)d.Surface).PreFilterMessage(ref m);

            Menu menu = d.Field<ContextMenu>("m_theMainContextMenu");
            // A path such as "对齐(&A)/左对齐(&L)" walks one menu level per segment; First throws if a
            // segment's text does not match exactly, including the ampersand.
            foreach (string text in path.Split('/'))
            {
                menu = menu.MenuItems.Cast<MenuItem>().First(i => i.Text == text);
            }
            ((MenuItem)menu).PerformClick();
        }

        [Fact]
        public void AlignLinesUpOnPrimarySelection()
        {
            using (Driver d = new Driver())
            {
                Control[] b = ThreeButtons(d);
                Control primary = (Control)d.Surface.Selections.PrimarySelection;
                Point rootLocation = d.Surface.RootComponent.Location;

                MenuCommand(d, "对齐(&A)/左对齐(&L)");
                Assert.All(b, c => Assert.Equal(primary.Left, c.Left));
                MenuCommand(d, "对齐(&A)/右对齐(&R)");
                Assert.All(b, c => Assert.Equal(primary.Right, c.Right));
                MenuCommand(d, "对齐(&A)/居中对齐(&C)");
                // Centers are compared with integer division, so odd widths may differ by one
                // pixel; 100/2 and 75/2 round differently.
                Assert.All(b, c => Assert.InRange(c.Left + c.Width / 2 - (primary.Left + primary.Width / 2), -1, 1));
                MenuCommand(d, "对齐(&A)/顶端对齐(&S)");
                Assert.All(b, c => Assert.Equal(primary.Top, c.Top));
                MenuCommand(d, "对齐(&A)/底端对齐(&B)");
                Assert.All(b, c => Assert.Equal(primary.Bottom, c.Bottom));
                MenuCommand(d, "对齐(&A)/中间对齐(&M)");
                Assert.All(b, c => Assert.InRange(c.Top + c.Height / 2 - (primary.Top + primary.Height / 2), -1, 1));
                // The root stays where it was even though every command ran on the selection.
                Assert.Equal(rootLocation, d.Surface.RootComponent.Location);

                // 少于两个控件时不对齐
                d.Surface.Selections.SetSelectedComponents(new object[] { b[1], d.Surface.RootComponent }, SelectionTypes.Replace);
                Point before = b[1].Location;
                MenuCommand(d, "对齐(&A)/左对齐(&L)");
                Assert.Equal(before, b[1].Location);
            }
        }

        [Fact]
        public void MakeSameSizeCopiesPrimarySize()
        {
            using (Driver d = new Driver())
            {
                Control[] b = ThreeButtons(d);
                Control primary = (Control)d.Surface.Selections.PrimarySelection;
                int height = b[1].Height;

                MenuCommand(d, "使大小相同(&M)/宽度(&W)");
                Assert.All(b, c => Assert.Equal(primary.Width, c.Width));
                // Making widths the same leaves heights alone.
                Assert.Equal(height, b[1].Height);
                MenuCommand(d, "使大小相同(&M)/高度(&H)");
                Assert.All(b, c => Assert.Equal(primary.Height, c.Height));

                // After the height command all heights already match, so b[2] is reset to 60x30 to
                // check that the Both command changes width and height together.
                TypeDescriptor.GetProperties(b[2])["Size"].SetValue(b[2], new Size(60, 30));
                MenuCommand(d, "使大小相同(&M)/两者(&B)");
                Assert.Equal(primary.Size, b[2].Size);
            }
        }

        [Fact]
        public void SpacingCommandsKeepOrderAndOuterControls()
        {
            using (Driver d = new Driver())
            {
                Control[] b = ThreeButtons(d);
                // The left-to-right order is taken once, before any command runs, so the later
                // asserts also check that spacing commands keep this order.
                Control[] byLeft = b.OrderBy(c => c.Left).ToArray();
                int first = byLeft[0].Left;
                int last = byLeft[2].Left;

                MenuCommand(d, "水平间距(&H)/相同间隔(&E)");
                Assert.Equal(new[] { first, last }, new[] { byLeft[0].Left, byLeft[2].Left });
                int gap = byLeft[1].Left - byLeft[0].Right;
                // The two gaps must match within one pixel, since the free space may not split
                // evenly.
                Assert.InRange(byLeft[2].Left - byLeft[1].Right - gap, -1, 1);

                MenuCommand(d, "水平间距(&H)/递增(&I)");
                Assert.Equal(first, byLeft[0].Left);
                // Increase widens each gap by 8 pixels while the leftmost control stays put;
                // Decrease then narrows it back by the same amount.
                Assert.Equal(gap + 8, byLeft[1].Left - byLeft[0].Right);
                MenuCommand(d, "水平间距(&H)/递减(&D)");
                Assert.Equal(gap, byLeft[1].Left - byLeft[0].Right);
                MenuCommand(d, "水平间距(&H)/移除(&R)");
                // Remove puts each control's left edge at the right edge of the control before it.
                Assert.Equal(new[] { byLeft[0].Right, byLeft[1].Right }, new[] { byLeft[1].Left, byLeft[2].Left });

                // The top-to-bottom order is taken after the horizontal commands, which only moved
                // the controls sideways.
                Control[] byTop = b.OrderBy(c => c.Top).ToArray();
                MenuCommand(d, "垂直间距(&V)/移除(&R)");
                Assert.Equal(new[] { byTop[0].Bottom, byTop[1].Bottom }, new[] { byTop[1].Top, byTop[2].Top });
            }
        }

        [Fact]
        public void CenterOrderLockAndTabOrder()
        {
            using (Driver d = new Driver())
            {
                Control[] b = ThreeButtons(d);
                Control root = d.Surface.RootComponent;

                MenuCommand(d, "在窗体中居中(&C)/水平对齐(&H)");
                int left = b.Min(c => c.Left);
                // Centering is checked as equal left and right margins within one pixel: client
                // width minus the rightmost edge minus the leftmost edge is near zero.
                Assert.InRange(root.ClientSize.Width - b.Max(c => c.Right) - left, -1, 1);
                MenuCommand(d, "在窗体中居中(&C)/垂直对齐(&V)");
                Assert.InRange(root.ClientSize.Height - b.Max(c => c.Bottom) - b.Min(c => c.Top), -1, 1);
                // Vertical centering leaves the horizontal positions unchanged.
                Assert.Equal(left, b.Min(c => c.Left));

                d.Surface.Selections.SetSelectedComponents(new object[] { b[0] }, SelectionTypes.Replace);
                MenuCommand(d, "顺序(&O)/置于底层(&S)");
                // In the Controls collection the last index is the bottom of the z-order and index
                // 0 is the top.
                Assert.Equal(root.Controls.Count - 1, root.Controls.GetChildIndex(b[0]));
                MenuCommand(d, "顺序(&O)/置于顶层(&B)");
                Assert.Equal(0, root.Controls.GetChildIndex(b[0]));

                PropertyDescriptor locked = TypeDescriptor.GetProperties(b[1])["Locked"];
                // The lock command toggles Locked, so a second run clears it.
                MenuCommand(d, "锁定控件(&L)");
                Assert.True((bool)locked.GetValue(b[1]));
                MenuCommand(d, "锁定控件(&L)");
                Assert.False((bool)locked.GetValue(b[1]));

                // Tab Order numbers controls in selection order: b[2] gets 0, b[0] gets 1 and b[1]
                // gets 2.
                d.Surface.Selections.SetSelectedComponents(new object[] { b[2], b[0], b[1] }, SelectionTypes.Replace);
                MenuCommand(d, "Tab Order(&T)");
                Assert.Equal(new[] { 1, 2, 0 }, b.Select(c => c.TabIndex));
            }
        }
    }
}
