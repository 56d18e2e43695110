/*
 * Drives the main window through whole user jobs (placing, moving and deleting parts, drawing,
 * selecting and splitting wires, saving and opening, resizing) without real input. Each test gets
 * a fresh mainForm, since xUnit builds the class once per test. Helpers use reflection to reach
 * the form's private controls and to call Control's protected event methods directly. Parts, wires
 * and painted pixels are then checked. The part library lives in the static Program.cLib, which
 * every test resets in the constructor, so parallel test runs are switched off for the assembly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SLoS;
using SLoS.ComponentContainer;
using SLoS.EComponents;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SLoS.Tests
{
    /// <summary>
    /// One test a job of ../shared/JOBS.md, run through mainForm as Program.Main builds it.
    /// </summary>
    public class JobTests
    {
        readonly mainForm form;
        readonly workspace ws;

        public JobTests()
        {
            // The static library must hold the Basic factory before mainForm is built; the Open
            // test's "not a recognized part" error comes from this library's lookup.
            Program.cLib = new componentLibrary();
            Program.cLib.addComponent(new basicComponentFactory());
            form = new mainForm();
            // The workspace is a private field of the form, so it is read by name through Get.
            ws = Get<workspace>("workspace1");
        }

        /// <summary>
        /// Reads a private instance field of mainForm by its designer name; a wrong name gives a
        /// null field and a NullReferenceException.
        /// </summary>
        T Get<T>(string field) =>
            (T)typeof(mainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// PerformClick runs the item's Click handlers just as a menu or toolbar click would.
        /// </summary>
        void Click(string item) => Get<ToolStripItem>(item).PerformClick();

        /// <summary>
        /// Invokes a protected Control handler such as OnMouseDown or OnPaint by name, so handlers
        /// run on a form that has never been shown.
        /// </summary>
        static void Raise(Control c, string on, EventArgs e) =>
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });

        /// <summary>
        /// Always a single left-button click with no wheel movement, at client coordinates of c.
        /// </summary>
        static void Mouse(Control c, string on, int x, int y) =>
            Raise(c, on, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

        // A key-up as the focused control receives it, handed through its parents' previews.
        static void KeyUp(Control c, Keys k) =>
            typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { Message.Create(IntPtr.Zero, 0x101, (IntPtr)(int)k, IntPtr.Zero) });

        /// <summary>
        /// The shortest down, move, up sequence that makes a wire while the wire tool is active.
        /// </summary>
        void Drag(int x1, int y1, int x2, int y2)
        {
            Mouse(ws, "OnMouseDown", x1, y1);
            Mouse(ws, "OnMouseMove", x2, y2);
            Mouse(ws, "OnMouseUp", x2, y2);
        }

        ComCollection Coll => ws.getComCollection();

        /// <summary>
        /// Selecting the menu item arms placement, the move positions the outline and the
        /// mouse-down drops the part there.
        /// </summary>
        basicComponent PlacePart(int x, int y)
        {
            Click("basicToolStripMenuItem");
            Mouse(ws, "OnMouseMove", x, y);
            Mouse(ws, "OnMouseDown", x, y);
            // Relies on getParts listing the newest part last.
            return (basicComponent)Coll.getParts().Cast<object>().Last();
        }

        /// <summary>
        /// Renders the control into an offscreen bitmap of its own size, so pixels can be checked
        /// without a visible window.
        /// </summary>
        static Bitmap Paint(Control c)
        {
            var bmp = new Bitmap(c.Width, c.Height);
            using (var g = Graphics.FromImage(bmp)) { Raise(c, "OnPaint", new PaintEventArgs(g, c.ClientRectangle)); }
            return bmp;
        }

        [Fact]
        public void Start_BuildsWindowWithMenusToolbarAndWorkspace()
        {
            Assert.Equal("Simple Logic Simulator", form.Text);
            Assert.Equal(new[] { "File", "Place Part", "InvokeSplit" }, Get<MenuStrip>("menuStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal(new[] { "Open", "Save" }, Get<ToolStripMenuItem>("fileToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal("Basic", Get<ToolStripMenuItem>("placePartToolStripMenuItem").DropDownItems[0].Text);
            Assert.Equal(new[] { "Place wire", "Select" }, Get<ToolStrip>("toolStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.NotNull(Get<ToolStripButton>("wire").Image);
            Assert.Contains(ws, form.Controls.Cast<Control>());
        }

        [Fact]
        public void PlacePart_OutlineFollowsMouseAndClickPlacesSnappedPartShowingItsShape()
        {
            Click("basicToolStripMenuItem");
            Mouse(ws, "OnMouseMove", 100, 100);
            // Before the click only an outline is drawn; with integer division 81 / 2 is 40, so
            // the blue pixel is checked at x 60.
            Assert.Equal(Color.Blue.ToArgb(), Paint(ws).GetPixel(100 - 81 / 2, 100).ToArgb());

            basicComponent part = PlacePart(100, 100);
            Assert.Contains(part, ws.Controls.Cast<Control>());
            // A click at (100, 100) is expected to place the part at (63, 81).
            Assert.Equal(new Point(63, 81), part.Location);
            // Its drawable: the line from (2, 2) to (20, 40).
            Assert.Equal(Color.Black.ToArgb(), Paint(part).GetPixel(11, 21).ToArgb());
        }

        [Fact]
        public void MovePart_FollowsDragAndSnapsOnRelease()
        {
            basicComponent part = PlacePart(100, 100);
            // Grab point (40, 20) inside the part; moving to (60, 33) is a shift of (20, 13).
            Mouse(part, "OnMouseDown", 40, 20);
            Mouse(part, "OnMouseMove", 60, 33);
            // While dragging there is no snapping: (63 + 20, 81 + 13).
            Assert.Equal(new Point(83, 94), part.Location);
            Mouse(part, "OnMouseUp", 60, 33);
            // On release each coordinate goes to the nearest multiple of nine: 83 to 81 and 94 to
            // 90.
            Assert.Equal(new Point(81, 90), part.Location);
        }

        [Fact]
        public void DeletePart_LeavesWorkspaceAndCollection()
        {
            basicComponent part = PlacePart(100, 100);
            KeyUp(part, Keys.Delete);
            Assert.Empty(Coll.chips);
            Assert.DoesNotContain(part, ws.Controls.Cast<Control>());
        }

        [Fact]
        public void DrawWire_StraightensOnReleaseAndClickAddsNothing()
        {
            Click("wire");
            Mouse(ws, "OnMouseDown", 9, 9);
            Mouse(ws, "OnMouseMove", 90, 20);
            // During the drag the provisional wire is pink.
            Assert.Equal(Color.Pink.ToArgb(), Paint(ws).GetPixel(45, 9).ToArgb());
            Mouse(ws, "OnMouseUp", 90, 20);
            Mouse(ws, "OnMouseDown", 45, 45);
            Mouse(ws, "OnMouseUp", 45, 45);

            wire w = Assert.Single(Coll.wires);
            // The move to (90, 20) is longer in x than in y, so the finished wire stays horizontal
            // at y 9.
            Assert.Equal(new primitivePoint(90, 9), w.Point2);
            Assert.Equal(logicStates.HIGH, w.logicState);
            // After release the same pixel is black, and the later click at (45, 45) has added no
            // second wire.
            Assert.Equal(Color.Black.ToArgb(), Paint(ws).GetPixel(45, 9).ToArgb());
        }

        [Fact]
        public void DrawWire_RepaintsOnRelease()
        {
            // The form is shown and its messages pumped so the workspace has a window handle and
            // can be repainted.
            form.Show();
            Application.DoEvents();
            int painted = 0;
            ws.Paint += (s, e) => painted++;
            Click("wire");
            Mouse(ws, "OnMouseDown", 9, 9);
            Mouse(ws, "OnMouseMove", 90, 9);
            // The count is reset after the move, so only paints from the release onward are
            // counted.
            painted = 0;
            Mouse(ws, "OnMouseUp", 90, 9);
            form.Close();
            Assert.True(painted > 0);
        }

        [Fact]
        public void SelectAndDeleteWire_RemovesWireNotThePartThatHasFocus()
        {
            basicComponent part = PlacePart(300, 200);
            Click("wire");
            Drag(9, 9, 90, 9);
            Click("Selector");
            // The mouse-up at (45, 9) lies inside the wire (9, 9)-(90, 9) and selects it.
            Mouse(ws, "OnMouseUp", 45, 9);
            // The key-up goes to the part, but the form still deletes the selected wire and keeps
            // the part.
            KeyUp(part, Keys.Delete);

            Assert.Empty(Coll.wires);
            Assert.Single(Coll.chips);

            // A click elsewhere moves the selection; a click on empty space clears it.
            Click("wire");
            Drag(9, 9, 90, 9);
            Drag(9, 27, 90, 27);
            Click("Selector");
            Mouse(ws, "OnMouseUp", 45, 9);
            // The second mouse-up moves the selection to the wire at y 27, so that is the one
            // deleted.
            Mouse(ws, "OnMouseUp", 45, 27);
            KeyUp(part, Keys.Delete);
            Assert.Equal(new primitivePoint(90, 9), Assert.Single(Coll.wires).Point2);
            Mouse(ws, "OnMouseUp", 45, 9);
            // A click on empty space clears the selection, so this Delete removes nothing.
            Mouse(ws, "OnMouseUp", 45, 45);
            KeyUp(part, Keys.Delete);
            Assert.Single(Coll.wires);
        }

        [Fact]
        public void InvokeSplit_SplitsEveryWireInOneCall()
        {
            Click("wire");
            // The second wire runs from (27, 45) to (27, 9), ending inside the first.
            Drag(0, 9, 90, 9);
            Drag(27, 45, 27, 9);
            // The newest wire's end lies on the first.
            Click("invokeSplitToolStripMenuItem");
            // One split cuts (0, 9)-(90, 9) at x 27, giving three wires.
            Assert.Equal(3, Coll.wires.Length);

            // The second split falls on the piece that the first one makes.
            Drag(54, 45, 54, 9);
            // Both new ends fall on the (27, 9)-(90, 9) piece made by the first split. Splitting
            // at 54 and then 72 gives 5 + 2 = 7 wires.
            Drag(72, 45, 72, 9);
            Click("invokeSplitToolStripMenuItem");
            Assert.Equal(7, Coll.wires.Length);
            // After splitting, no wire's endpoint lies inside any wire.
            Assert.DoesNotContain(Coll.wires, w => Coll.wires.Any(o => o.isOnWire(w.Point1) || o.isOnWire(w.Point2)));
        }

        [Fact]
        public void SaveAndOpen_RoundTripThroughDatadumXml()
        {
            // datadum.xml is opened by a relative path, so a fresh temporary directory is made the
            // current directory.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string old = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            try
            {
                // With no datadum.xml yet, Open leaves the workspace as it is.
                Click("openToolStripMenuItem");
                PlacePart(100, 100);
                Click("wire");
                Drag(9, 9, 90, 9);
                Click("saveToolStripMenuItem");
                string xml = File.ReadAllText("datadum.xml");
                foreach (string tag in new[] { "<point1>", "<point2>", "<logicState>HIGH", "<x>63</x>", "<y>81</y>", "<partname>Basic Component" })
                    Assert.Contains(tag, xml);

                // This extra wire is not saved, so after Open it must be gone.
                Drag(9, 27, 90, 27);
                Click("openToolStripMenuItem");
                Assert.Equal(new primitivePoint(90, 9), Assert.Single(Coll.wires).Point2);
                Control part = Assert.Single(ws.Controls.Cast<Control>());
                Assert.Equal(new Point(63, 81), part.Location);

                File.WriteAllText("datadum.xml", xml.Replace("Basic Component", "Nope"));
                // The innermost exception carries the library's message, whatever wraps it on the
                // way out of the click.
                var e = Assert.ThrowsAny<Exception>(() => Click("openToolStripMenuItem"));
                while (e.InnerException != null) e = e.InnerException;
                Assert.Equal("Nope is not a recognized part", e.Message);
            }
            finally
            {
                // Restoring the directory before deleting it keeps later tests from running in a
                // removed folder.
                Directory.SetCurrentDirectory(old);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Resize_WorkspaceKeepsMargins()
        {
            form.Size = new Size(800, 500);
            // A form of 800 by 500 is expected to leave the workspace 30 narrower and 100 shorter.
            Assert.Equal(new Size(770, 400), ws.Size);
        }
    }
}
