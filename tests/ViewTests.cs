using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using pdfebookcutter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pdfebookcutter.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Writes a PDF with one page a height, 400 wide, each with two text columns and an image.
        /// </summary>
        public static string MakePdf(params float[] Heights)
        {
            var path = Path.GetTempFileName();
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
                content.ShowTextAligned(Element.ALIGN_LEFT, "left column", 20, h - 50, 0);
                content.ShowTextAligned(Element.ALIGN_LEFT, "right column", 220, h - 50, 0);
                content.EndText();
                content.AddImage(Image.GetInstance(2, 2, 3, 8, new byte[12]), 100, 0, 0, 50, 20, 20);
            }
            document.Close();
            return path;
        }

        /// <summary>
        /// Opens the file in a new main window and runs its queue to the end.
        /// </summary>
        public static PdfShowPage Open(MDIParent Parent, string FileName)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var view = Parent.OpenFile(FileName);
            var done = false;
            Parent.ScheduleAction(() => { }, () => done = true);
            var start = DateTime.Now;
            while (!done && DateTime.Now - start < TimeSpan.FromSeconds(30))
                Application.DoEvents();
            Assert.True(done);
            return view;
        }

        /// <summary>
        /// A private field of a form or control, such as a menu item.
        /// </summary>
        public static T Field<T>(object Owner, string Name)
        {
            return (T)Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }

        /// <summary>
        /// Raises a mouse event (OnMouseDown, OnMouseMove, OnMouseUp, OnMouseClick) at a point of
        /// the control, as a user's mouse does.
        /// </summary>
        public static void Mouse(Control View, string Event, int X, int Y, MouseButtons Button = MouseButtons.Left)
        {
            typeof(Control).GetMethod(Event, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(View, new object[] { new MouseEventArgs(Button, 1, X, Y, 0) });
        }

        public static void Drag(Control View, int X1, int Y1, int X2, int Y2)
        {
            Mouse(View, "OnMouseDown", X1, Y1);
            Mouse(View, "OnMouseMove", X2, Y2);
            Mouse(View, "OnMouseUp", X2, Y2);
        }

        [Fact]
        public void OpenShowsEveryPageAndItsText()
        {
            var view = Open(new MDIParent(), MakePdf(600));

            Assert.Equal(new System.Drawing.RectangleF(0, 0, 400, 600), view.AnyBox);
            Assert.Equal(new System.Drawing.Size(400, 600), view.Size);
            Field<ToolStripItem>(view, "autoToolStripMenuItem").PerformClick();
            foreach (var word in new[] { new System.Drawing.PointF(25, 553), new System.Drawing.PointF(225, 553) })
                Assert.Contains(view.CropAreas, a => a.Area.Contains(word));
        }

        [Fact]
        public void PageBoxIsTheUnionOfPagesOfMixedSizes()
        {
            var view = Open(new MDIParent(), MakePdf(600, 800));

            Assert.Equal(new System.Drawing.RectangleF(0, 0, 400, 800), view.AnyBox);
        }

        [Fact]
        public void SaveAsWritesEachPageOncePerAreaInTheAreasOrder()
        {
            var parent = new MDIParent();
            parent.Show();
            var view = Open(parent, MakePdf(600, 600));
            view.CropAreas.Add(new PdfShowPage.CropArea(new System.Drawing.RectangleF(10, 20, 180, 500)));
            view.CropAreas.Add(new PdfShowPage.CropArea(new System.Drawing.RectangleF(210, 20, 180, 500)));
            var path = Path.GetTempFileName();

            parent.SaveFile(path);

            var reader = new PdfReader(path);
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
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");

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

            keepRatio.Text = "2";
            Drag(view, 100, 300, 140, 320);
            Assert.Equal(2 * view.CropAreas[0].Width, view.CropAreas[0].Height);

            keepRatio.Text = "";
            Field<ToolStripItem>(parent, "autoSpringToolStripButton").PerformClick();
            Drag(view, 10, 40, 60, 60);
            var area = view.CropAreas[1].Area;
            Assert.InRange(area.Left, 19, 21);
            Assert.InRange(area.Bottom, 555, 565);
        }
    }
}
