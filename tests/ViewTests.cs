/*
 * Tests the main window and its page view together by acting as a user would. Each test writes a
 * small PDF to a temporary file and opens it through the main window. It then raises mouse events,
 * menu clicks and tool strip edits, reaching private members through reflection. Open pumps the
 * message loop until an empty item queued after the file's own work has run, so later steps see
 * the queued page actions done. Tests run one at a time for the whole assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pdfebookcutter.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Writes a PDF with one page a height, 400 wide, each with two text columns and an image.
        /// </summary>
        static string MakePdf(params float[] Heights)
        {
            // GetTempFileName creates an empty file, and FileMode.Create below writes over it.
            var path = Path.GetTempFileName();
            // Heights[0] is the size the opened document starts with; the loop then sets each
            // page's own height with SetPageSize before NewPage.
            var document = new Document(new Rectangle(400, Heights[0]));
            var writer = PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            foreach (var h in Heights)
            {
                document.SetPageSize(new Rectangle(400, h));
                document.NewPage();
                var content = writer.DirectContent;
                content.BeginText();
                content.SetFontAndSize(BaseFont.CreateFont(), 12);
                // Baselines sit 50 units below each page's top, at x 20 and 220, so on a 600 high
                // page the words lie near y 550.
                content.ShowTextAligned(Element.ALIGN_LEFT, "left column", 20, h - 50, 0);
                content.ShowTextAligned(Element.ALIGN_LEFT, "right column", 220, h - 50, 0);
                content.EndText();
                // A 2 by 2 image of three 8-bit components needs 2 × 2 × 3 = 12 bytes; the matrix
                // draws it 100 wide and 50 high with its lower left corner at (20, 20).
                content.AddImage(Image.GetInstance(2, 2, 3, 8, new byte[12]), 100, 0, 0, 50, 20, 20);
            }
            document.Close();
            return path;
        }

        /// <summary>
        /// Opens the file in the main window and runs the window's queue to the end.
        /// </summary>
        static PdfShowPage Open(MDIParent Parent, string FileName)
        {
            // OpenFile's done actions go through TaskScheduler.FromCurrentSynchronizationContext,
            // which throws without a context on this thread; the Windows Forms one delivers them
            // through the message loop that DoEvents pumps below.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var view = Parent.OpenFile(FileName);
            var done = false;
            // The queue runs work in order, so this empty item finishes only after the work of
            // every item OpenFile queued.
            Parent.ScheduleAction(() => { }, () => done = true);
            var start = DateTime.Now;
            // After 30 seconds the loop gives up, so a stuck queue fails the assertion instead of
            // hanging the run.
            while (!done && DateTime.Now - start < TimeSpan.FromSeconds(30))
                Application.DoEvents();
            Assert.True(done);
            return view;
        }

        /// <summary>
        /// A private field of a form or control, such as a menu item.
        /// </summary>
        static T Field<T>(object Owner, string Name)
        {
            // GetField looks at the owner's runtime type only; a wrong name gives null, and the
            // GetValue call then throws.
            return (T)Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }

        /// <summary>
        /// Raises a mouse event (OnMouseDown, OnMouseMove, OnMouseUp, OnMouseClick) at a point of
        /// the control, as a user's mouse does.
        /// </summary>
        static void Mouse(Control View, string Event, int X, int Y, MouseButtons Button = MouseButtons.Left)
        {
            // The On... methods are protected members of Control, so they are reached through
            // reflection; the event carries one click and no wheel turn.
            typeof(Control).GetMethod(Event, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(View, new object[] { new MouseEventArgs(Button, 1, X, Y, 0) });
        }

        /// <summary>
        /// A click as Windows Forms raises it: the click comes before the release.
        /// </summary>
        static void Click(Control View, int X, int Y, MouseButtons Button)
        {
            Mouse(View, "OnMouseDown", X, Y, Button);
            Mouse(View, "OnMouseClick", X, Y, Button);
            Mouse(View, "OnMouseUp", X, Y, Button);
        }

        /// <summary>
        /// A drag here is a press, one move straight to the end point and a release there, with no
        /// moves in between.
        /// </summary>
        static void Drag(Control View, int X1, int Y1, int X2, int Y2)
        {
            Mouse(View, "OnMouseDown", X1, Y1);
            Mouse(View, "OnMouseMove", X2, Y2);
            Mouse(View, "OnMouseUp", X2, Y2);
        }

        [Fact]
        public void OpenShowsEveryPageAndAutoMakesAreasOverItsText()
        {
            var view = Open(new MDIParent(), MakePdf(600));

            // A 400 by 600 page gives a 400 by 600 box, and the view takes that size in pixels.
            Assert.Equal(new System.Drawing.RectangleF(0, 0, 400, 600), view.AnyBox);
            Assert.Equal(new System.Drawing.Size(400, 600), view.Size);
            // The points (25, 553) and (225, 553) lie just right of and above each column's
            // baseline start, (20, 550) and (220, 550).
            Field<ToolStripItem>(view, "autoToolStripMenuItem").PerformClick();
            foreach (var word in new[] { new System.Drawing.PointF(25, 553), new System.Drawing.PointF(225, 553) })
                Assert.Contains(view.CropAreas, a => a.Area.Contains(word));
        }

        [Fact]
        public void PageBoxIsTheUnionOfPagesOfMixedSizes()
        {
            var view = Open(new MDIParent(), MakePdf(600, 800));

            // The box takes the common width, 400, and the taller page's height, 800.
            Assert.Equal(new System.Drawing.RectangleF(0, 0, 400, 800), view.AnyBox);
        }

        [Fact]
        public void SaveAsWritesEachPageOncePerAreaInTheAreasOrder()
        {
            var parent = new MDIParent();
            // SaveFile finds the view through ActiveMdiChild, so the main window is shown before
            // the file opens.
            parent.Show();
            var view = Open(parent, MakePdf(600, 600));
            // These rectangles are in page units with Y as the lower edge, as the crop boxes read
            // back below show.
            view.CropAreas.Add(new PdfShowPage.CropArea(new System.Drawing.RectangleF(10, 20, 180, 500)));
            view.CropAreas.Add(new PdfShowPage.CropArea(new System.Drawing.RectangleF(210, 20, 180, 500)));
            var path = Path.GetTempFileName();

            parent.SaveFile(path);

            var reader = new PdfReader(path);
            // Two pages times two areas give four pages, page by page with the areas' order inside
            // each: lefts 10, 210, 10, 210.
            Assert.Equal(4, reader.NumberOfPages);
            var lefts = Enumerable.Range(1, 4).Select(p => reader.GetCropBox(p)).ToArray();
            Assert.Equal(new float[] { 10, 210, 10, 210 }, lefts.Select(r => r.Left));
            Assert.All(lefts, r => Assert.Equal(new[] { 20f, 180f, 500f }, new[] { r.Bottom, r.Width, r.Height }));
        }

        [Fact]
        public void SaveAsWritesNothingWithoutDocumentOrArea()
        {
            var parent = new MDIParent();
            parent.Show();
            // A new name that doesn't exist yet, unlike GetTempFileName, so File.Exists shows
            // whether anything was written.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");

            // The first call has no child window; the second has one with no areas.
            parent.SaveFile(path);
            Open(parent, MakePdf(600));
            parent.SaveFile(path);

            Assert.False(File.Exists(path));
        }

        [Fact]
        public void MainWindowOptionsKeepRatioAndSpringReleasedAreas()
        {
            var parent = new MDIParent();
            var view = Open(parent, MakePdf(600));
            var keepRatio = Field<ToolStripTextBox>(parent, "keepRatioToolStripTextBox");

            // Setting Text raises TextChanged, which stores the ratio 2 in the options shared with
            // the view.
            keepRatio.Text = "2";
            Drag(view, 100, 300, 140, 320);
            Assert.Equal(2 * view.CropAreas[0].Width, view.CropAreas[0].Height);

            keepRatio.Text = "";
            // The button checks on click, and CheckedChanged turns AutoSpring on.
            Field<ToolStripItem>(parent, "autoSpringToolStripButton").PerformClick();
            Drag(view, 10, 40, 60, 60);
            var area = view.CropAreas[1].Area;
            // Control y 40 to 60 is page y 560 to 540, over the left column's text at baseline
            // 550. Area.Bottom is Y plus Height, the upper edge in page units, so it lands near
            // the text's top.
            Assert.InRange(area.Left, 19, 21);
            Assert.InRange(area.Bottom, 555, 565);
        }

        [Fact]
        public void WhileThePagesAreParsedSpringAndAutoKeepTheAreasAndRemoveAllClearsThem()
        {
            // The message loop is never pumped here, so none of the queue's done actions has run
            // when the drag and Auto below happen.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var parent = new MDIParent();
            Field<ToolStripItem>(parent, "autoSpringToolStripButton").PerformClick();
            var view = parent.OpenFile(MakePdf(600));

            Drag(view, 100, 300, 140, 320);
            Field<ToolStripItem>(view, "autoToolStripMenuItem").PerformClick();
            Assert.Single(view.CropAreas);
            typeof(PdfShowPage).GetMethod("RemoveAllAreas", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, null);
            Assert.Empty(view.CropAreas);
        }

        [Fact]
        public void MouseDrawsResizesAndMovesAreas()
        {
            var view = Open(new MDIParent(), MakePdf(600));

            Drag(view, 100, 300, 140, 320);
            // Control y 300 to 320 maps to page y 300 to 280 on a 600 high page, so Y is 280; the
            // 40 by 20 drag comes out 40.5 by 20.5.
            Assert.Equal(new System.Drawing.RectangleF(100, 280, 40.5f, 20.5f), view.CropAreas.Single().Area);
            Click(view, 300, 500, MouseButtons.Left);
            Assert.Single(view.CropAreas);
            // Pressing 2 pixels inside the right edge at 140.5 and dragging 20 right widens the
            // area to 60.5, while its left stays at 100.
            Drag(view, 138, 310, 158, 310);
            Assert.Equal(new System.Drawing.RectangleF(100, 280, 60.5f, 20.5f), view.CropAreas[0].Area);
            // Pressing inside the area and dragging 10 right and 10 up moves it whole: X goes from
            // 100 to 110, and Y from 280 to 290.
            Drag(view, 120, 310, 130, 300);
            Assert.Equal(new System.Drawing.RectangleF(110, 290, 60.5f, 20.5f), view.CropAreas[0].Area);
        }

        [Fact]
        public void ContextMenuReordersAndRemovesTheAreaUnderTheCursor()
        {
            var view = Open(new MDIParent(), MakePdf(600));
            var menu = Field<ContextMenuStrip>(view, "contextMenuStrip1");
            var areas = new[] { 100, 200, 300 }.Select(x => new PdfShowPage.CropArea(
                new System.Drawing.RectangleF(x, 100, 50, 50))).ToArray();
            view.CropAreas.AddRange(areas);
            Action<PdfShowPage.CropArea, string> use = (area, item) =>
            {
                // Each area spans page y 100 to 150, so page y 125 is control y 600 − 125 = 475,
                // and X + 25 is its middle.
                Click(view, (int)area.X + 25, 600 - 125, MouseButtons.Right);
                Assert.True(menu.Visible);
                menu.Close();
                Field<ToolStripItem>(view, item).PerformClick();
            };

            use(areas[2], "moveFirstToolStripMenuItem");
            Assert.Equal(new[] { areas[2], areas[0], areas[1] }, view.CropAreas);
            // From [2, 0, 1], moving area 0 down gives [2, 1, 0], and moving area 2 last then
            // gives [1, 0, 2].
            use(areas[0], "moveDownToolStripMenuItem");
            use(areas[2], "moveLastToolStripMenuItem");
            Assert.Equal(new[] { areas[1], areas[0], areas[2] }, view.CropAreas);
            // Moving area 0 up gives [0, 1, 2], and removing area 1 leaves [0, 2].
            use(areas[0], "moveUpToolStripMenuItem");
            use(areas[1], "removeToolStripMenuItem");
            Assert.Equal(new[] { areas[0], areas[2] }, view.CropAreas);
            // (500, 500) lies on no area, so the menu stays shut.
            Click(view, 500, 500, MouseButtons.Right);
            Assert.False(menu.Visible);
            use(areas[0], "removeAllToolStripMenuItem");
            Assert.Empty(view.CropAreas);
        }

        [Fact]
        public void SpringSnapsAnAreaToTheTextItTouchesOnly()
        {
            var view = Open(new MDIParent(), MakePdf(600));
            // Page x 10 to 40 and y 540 to 555 overlap the left column's text at (20, 550); the
            // other area is far from both columns.
            var touching = new PdfShowPage.CropArea(new System.Drawing.RectangleF(10, 540, 30, 15));
            var apart = new PdfShowPage.CropArea(new System.Drawing.RectangleF(300, 300, 20, 20));
            view.CropAreas.AddRange(new[] { touching, apart });

            // Control y 55 is page y 600 − 55 = 545, inside the touching area.
            Click(view, 15, 600 - 545, MouseButtons.Right);
            Field<ToolStripItem>(view, "springToolStripMenuItem").PerformClick();
            Click(view, 310, 600 - 310, MouseButtons.Right);
            Field<ToolStripItem>(view, "springToolStripMenuItem").PerformClick();

            // The left edge moves to the text's start at 20, and the height shrinks to about the
            // text's own; the apart area keeps its rectangle.
            Assert.InRange(touching.Left, 19, 21);
            Assert.InRange(touching.Height, 5, 15);
            Assert.Equal(new System.Drawing.RectangleF(300, 300, 20, 20), apart.Area);
        }
    }
}
