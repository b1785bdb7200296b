/*
 * Walks MainForm through whole user tasks with Driver: creating forms and user controls from the
 * tree menu, placing toolbox items, keeping surface, tree and property grid selection in step,
 * editing properties, moving and deleting with keys, saving, and switching tabs. Each test starts
 * from a fresh main form, and most open a new form first, because Surface and FormNode refer to
 * the selected tab.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesignPanel;
using Xunit;

namespace WinFormDesigner.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartListsToolboxAndComponentRoot()
        {
            using (Driver d = new Driver())
            {
                // The toolbox lists 31 entries, UILine among them, and the tree starts with a
                // single "Component" root and no forms.
                Assert.Equal(31, d.ToolList.Items.Count);
                Assert.Contains(d.ToolList.Items.Cast<ListViewItem>(), i => i.Text == "UILine");
                Assert.Equal("Component", d.Tree.Nodes.Cast<TreeNode>().Single().Text);
            }
        }

        [Fact]
        public void NewFormAddsTabAndNode()
        {
            using (Driver d = new Driver())
            {
                d.Menu("New Form");
                Assert.Equal("Form", d.Tabs.SelectedTab.Text);
                Assert.Equal("Form [Form]", d.FormNode.Text);
                // The property grid shows the FormDesigner itself, not its root form, right after
                // the tab opens.
                Assert.IsType<FormDesigner>(d.Grid.SelectedObject);
                Assert.IsType<Form>(d.Surface.RootComponent);
            }
        }
        [Fact]
        public void NewUserControlAddsTabAndNodeAndCancelAddsNothing()
        {
            using (Driver d = new Driver())
            {
                // Cancelling the name dialog creates no tab and no tree node.
                d.Menu("New UserControl", false);
                Assert.Equal(0, d.Tabs.TabCount);
                Assert.Empty(d.Tree.Nodes[0].Nodes);

                d.Menu("New UserControl");
                Assert.Equal("Control", d.Tabs.SelectedTab.Text);
                Assert.Equal("Control [UserControl]", d.FormNode.Text);
                Assert.IsType<UserControl>(d.Surface.RootComponent);
            }
        }

        [Fact]
        public void PlacedControlGetsNodeUnderItsContainer()
        {
            using (Driver d = new Driver())
            {
                d.Menu("New Form");
                Control root = d.Surface.RootComponent;
                Control button = d.Place("Button", root, 20, 20);

                Assert.IsType<Button>(button);
                Assert.Same(root, button.Parent);
                // A newly placed control takes its type name as its text, and the toolbox
                // selection is cleared once the control has been placed.
                Assert.Equal("Button", button.Text);
                Assert.Null(d.Surface.Selections.PrimarySelection as Panel);
                Assert.Empty(d.ToolList.SelectedItems);
                TreeNode node = d.FormNode.Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Button", node.Text);
                // The new control's node becomes the tree's selected node.
                Assert.Same(node, d.Tree.SelectedNode);
                Assert.True(node.ImageIndex > 2);

                Control panel = d.Place("Panel", root, 20, 80);
                // Clicking inside the panel places the check box in the panel, and its node goes
                // under the panel's node, the form node's second child.
                Control checkBox = d.Place("CheckBox", panel, 10, 10);
                Assert.Same(panel, checkBox.Parent);
                Assert.Equal("CheckBox", d.FormNode.Nodes[1].Nodes.Cast<TreeNode>().Single().Text);

                Control line = d.Place("UILine", root, 20, 200);
                using (Bitmap bitmap = new Bitmap(line.Width, line.Height))
                {
                    line.DrawToBitmap(bitmap, new Rectangle(Point.Empty, line.Size));
                    // The UILine control draws its line in ForeColor through its middle pixel.
                    Assert.Equal(line.ForeColor.ToArgb(), bitmap.GetPixel(line.Width / 2, line.Height / 2).ToArgb());
                }
            }
        }

        [Fact]
        public void SurfaceAndTreeSelectionStayInStep()
        {
            using (Driver d = new Driver())
            {
                d.Menu("New Form");
                Control button = d.Place("Button", d.Surface.RootComponent, 20, 20);
                Control label = d.Place("Label", d.Surface.RootComponent, 20, 80);

                d.Surface.Selections.SetSelectedComponents(new object[] { button });
                // Selecting on the surface updates both the property grid and the tree.
                Assert.Equal(new object[] { button }, d.Grid.SelectedObjects);
                Assert.Equal("Button", d.Tree.SelectedNode.Text);

                // Selecting a tree node selects the matching control on the surface.
                d.Tree.SelectedNode = d.FormNode.Nodes[1];
                Assert.Same(label, d.Surface.Selections.PrimarySelection);

                d.Tree.SelectedNode = d.FormNode;
                // Selecting the form node takes the label out of the surface selection.
                Assert.DoesNotContain(label, d.Surface.Selections.GetSelectedComponents().Cast<object>());

                // A component created straight through the host has no tree node, so the tree
                // keeps the form node selected while the grid still shows the new component.
                Control created = (Control)d.Surface.Host.CreateComponent(typeof(Button));
                d.Surface.Selections.SetSelectedComponents(new object[] { created }, SelectionTypes.Replace);
                Assert.Equal(new object[] { created }, d.Grid.SelectedObjects);
                Assert.Same(d.FormNode, d.Tree.SelectedNode);
            }
        }

        [Fact]
        public void PropertyEditReachesComponentAndEmptyTextBecomesTypeName()
        {
            using (Driver d = new Driver())
            {
                d.Menu("New Form");
                Control button = d.Place("Button", d.Surface.RootComponent, 20, 20);

                TypeDescriptor.GetProperties(button)["Text"].SetValue(button, "OK");
                Assert.Equal("OK", button.Text);
                // Setting Text to an empty string brings back the type name.
                TypeDescriptor.GetProperties(button)["Text"].SetValue(button, "");
                Assert.Equal("Button", button.Text);
            }
        }

        [Fact]
        public void ArrowKeysMoveSelectedControlsButNotTheRoot()
        {
            using (Driver d = new Driver())
            {
                d.Menu("New Form");
                Control root = d.Surface.RootComponent;
                Control button = d.Place("Button", root, 20, 20);
                Point start = button.Location;

                d.Key(Keys.Right);
                d.Key(Keys.Down);
                d.Key(Keys.Down);
                d.Key(Keys.Left);
                d.Key(Keys.Left);
                d.Key(Keys.Up);
                // Each arrow key moves the selection one pixel: one right and two left give x - 1,
                // and two down and one up give y + 1.
                Assert.Equal(new Point(start.X - 1, start.Y + 1), button.Location);

                d.Surface.Selections.SetSelectedComponents(new object[] { root });
                Point rootStart = root.Location;
                // With only the root selected, arrow keys leave it in place.
                d.Key(Keys.Right);
                Assert.Equal(rootStart, root.Location);
            }
        }

        [Fact]
        public void DeleteRemovesControlsNodesAndTabs()
        {
            using (Driver d = new Driver())
            {
                d.Menu("New Form");
                Control root = d.Surface.RootComponent;
                Control button = d.Place("Button", root, 20, 20);
                Control label = d.Place("Label", root, 20, 80);

                // Delete removes the current selection, which is the label placed last, and also
                // its tree node.
                d.Key(Keys.Delete);
                Assert.True(label.IsDisposed);
                Assert.Equal(new[] { "Button" }, d.FormNode.Nodes.Cast<TreeNode>().Select(n => n.Text));

                d.Tree.SelectedNode = d.FormNode.Nodes[0];
                // The tree's Delete item removes the control whose node is selected.
                d.Menu("Delete");
                Assert.True(button.IsDisposed);
                Assert.Empty(d.FormNode.Nodes);

                d.Tree.SelectedNode = d.FormNode;
                // Deleting the form node closes its tab and removes the node.
                d.Menu("Delete");
                Assert.Equal(0, d.Tabs.TabCount);
                Assert.Empty(d.Tree.Nodes[0].Nodes);
            }
        }

        [Fact]
        public void CtrlSAsksForPathOnceThenSavesThere()
        {
            using (Driver d = new Driver())
            {
                d.Menu("New Form");
                TabPageEx page = (TabPageEx)d.Tabs.SelectedTab;
                MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                object[] ctrlS = new object[] { new KeyEventArgs(Keys.Control | Keys.S) };

                // With no path set, Ctrl+S opens a modal prompt; the timer closes the last opened
                // form so the key call returns, and the path stays empty.
                Timer timer = new Timer();
                timer.Tick += (sender, e) => { timer.Stop(); Application.OpenForms[Application.OpenForms.Count - 1].Close(); };
                timer.Start();
                onKeyDown.Invoke(d.Surface.DesignContainer, ctrlS);
                Assert.Equal("", page.TheFilePath);

                string path = Path.GetTempFileName();
                page.TheFilePath = path;
                // Once a path is set, Ctrl+S writes there without asking, and the file holds only
                // the root's element with its size.
                onKeyDown.Invoke(d.Surface.DesignContainer, ctrlS);
                Control root = d.Surface.RootComponent;
                Assert.Equal(string.Format("<Form Width=\"{0}\" Height=\"{1}\" />", root.Width, root.Height), File.ReadAllText(path));
                File.Delete(path);
            }
        }

        [Fact]
        public void SwitchingTabsShowsActiveSelection()
        {
            using (Driver d = new Driver())
            {
                d.Menu("New Form");
                Control button = d.Place("Button", d.Surface.RootComponent, 20, 20);
                d.Menu("New UserControl");
                // After a second tab opens, the grid no longer shows the first tab's button; going
                // back to the first tab shows that tab's selection again.
                Assert.DoesNotContain(button, d.Grid.SelectedObjects);

                d.Tabs.SelectedIndex = 0;
                Assert.Equal(new object[] { button }, d.Grid.SelectedObjects);
            }
        }
    }
}
