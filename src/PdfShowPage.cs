/*
 * Shows the text and image boxes found on a set of PDF pages and lets the user draw, move, resize,
 * order and remove crop rectangles over them. Coordinates follow the PDF convention with Y growing
 * upward: MoveOrigin flips drawing and ToAbsLocation flips mouse points the same way, so CropArea
 * values, page boxes and parsed rectangles share one space. RenderInformation collects text and
 * image render events from an iTextSharp parser, possibly through MDIParent.ScheduleAction, and
 * ScheduleActions hands the result to the control; until then RenderData is null. Mouse-down, move
 * and up edit CropAreas through shared drag state, and the context menu reorders or removes the
 * area stored in its Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SD = System.Drawing;
using System.Drawing.Drawing2D;
using iTextSharp.text.pdf;
using pdfebookcutter.Properties;
using iTextSharp.text.pdf.parser;
using iTextSharp.text;
using pdfebookcutter;
using PdfRect = iTextSharp.text.Rectangle;

namespace pdfebookcutter
{
    public partial class PdfShowPage : UserControl
    {
        /// <summary>
        /// Order matters: mouse-down picks the first area hit, Paint joins area centres in this
        /// order with an arrow at the end, and the menu items reorder the list.
        /// </summary>
        public List<CropArea> CropAreas = new List<CropArea>();
        /// <summary>
        /// Null until the completion delegate in ScheduleActions runs; Paint, ShrinkArea and the
        /// Auto item each check it.
        /// </summary>
        RenderInformation RenderData { get; set; }
        /// <summary>
        /// Holds the rendered page bitmap weakly, so the collector may reclaim it; Paint rebuilds
        /// it whenever Target is null, and Resize disposes and clears it to force a rebuild at the
        /// new size.
        /// </summary>
        WeakReference PdfImage = new WeakReference(null);

        /// <summary>
        /// Width of each edge band used for hit testing, in page units, and also the pen width of
        /// the order arrow.
        /// </summary>
        public const float GripperSize = 10;

        public PdfShowPage()
        {
            InitializeComponent();
            CropAreas = new List<CropArea>();
            // AnyBox is still its default empty rectangle here, so the control starts at 0 by 0
            // until AdjustPageSize runs after GetPageSize.
            Width = (int)AnyBox.Width;
            Height = (int)AnyBox.Height;
        }

        private void PdfShowPage_Load(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// PDF rectangles have Top above Bottom, so this yields a negative height that callers pass
        /// to Normalize. Example: a 612 by 792 page gives X 0, Y 792, height -792, and Normalize
        /// turns it into Y 0, height 792.
        /// </summary>
        public static SD.RectangleF ToRectangle(PdfRect r)
        {
            return SD.RectangleF.FromLTRB(r.Left, r.Top, r.Right, r.Bottom);
        }

        /// <summary>
        /// Gives the page list in compact form; pages 1,2,3,5,7,8 become "1:3,5,7:8".
        /// </summary>
        string BuildPageText()
        {
            return string.Join(",",
                ToSequences(PageNums));
        }

        /// <summary>
        /// Collapses consecutive numbers into "from:to" runs in enumeration order; -2 marks that no
        /// run is open yet. Trace for 1,2,3,5: the run 1..3 grows, 5 breaks it and yields "1:3",
        /// and the final flush yields "5".
        /// </summary>
        IEnumerable<string> ToSequences(IEnumerable<int> PageNums)
        {
            int from = -2;
            int last = -2;
            foreach (var i in PageNums)
            {
                if (from == -2)
                {
                    from = i;
                    last = i;
                    continue;
                }
                // A gap closes the current run; a single page is written alone rather than as
                // "n:n".
                if (last + 1 != i)
                {
                    if (from == last)
                        yield return string.Format("{0}",last);
                    else
                        yield return string.Format("{0}:{1}", from , last);
                    from = i;
                    last = i;
                }
                else
                    last = i;
            }
            // On empty input no run was opened, so nothing is yielded and the page text is empty.
            if (from == -2)
                yield break;
            // Flushes the last run, which the loop itself never yields.
            if (from == last)
                yield return last.ToString();
            else
                yield return string.Format("{0}:{1}", from, last);
        }

        /// <summary>
        /// Reads a four-number PDF array as left, top, right, bottom in that order; non-number
        /// entries are skipped by OfType, and any count other than four numbers gives null.
        /// </summary>
        private SD.RectangleF? MakeRectangle(PdfArray pdfArray)
        {
            if (pdfArray == null)
                return null;

            var values = pdfArray.ArrayList.OfType<PdfNumber>().ToArray();
            if (values.Length != 4)
                return null;

            return SD.RectangleF.FromLTRB(values[0].FloatValue, values[1].FloatValue,
                values[2].FloatValue, values[3].FloatValue);
        }
        /// <summary>
        /// Draws two layers: the page layer is cached as a bitmap and rebuilt only when the weak
        /// cache is empty, while crop areas are drawn fresh on every paint, so dragging does not
        /// re-render page content.
        /// </summary>
        private void PdfShowPage_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                var g = e.Graphics;


                // if document changed, then update display data.


                SD.Bitmap renderedbitmap = PdfImage.Target as SD.Bitmap;

                // Before parsing finishes a placeholder image is shown; it is never stored in the
                // cache, so the real page renders once RenderData arrives.
                if (RenderData == null)
                {
                    renderedbitmap = Resources.history;
                }
                else if (renderedbitmap == null)
                {
                    // The bitmap matches the current control size, which is why Resize must drop
                    // it.
                    renderedbitmap = new SD.Bitmap(Width, Height, g);

                    using (var bg = SD.Graphics.FromImage(renderedbitmap))
                    {
                        // Flipping the bitmap's graphics lets page coordinates be drawn directly,
                        // with y 0 at the bottom edge.
                        MoveOrigin(bg);

                        foreach(var i in RenderData.Images)
                        {
                            // This rect is not normalized: for an upright image its height is
                            // negative, and GDI+ draws a negative-size destination mirrored, which
                            // counters the flip from MoveOrigin.
                            var r = RetrieveImageRect(i);
                            SD.Image img;
                            try
                            {
                                // Images the library cannot decode or convert are skipped instead
                                // of ending the paint; their yellow box is still drawn below.
                                img =i.GetImage().GetDrawingImage();
                            }
                            catch(iTextSharp.text.exceptions.UnsupportedPdfException)
                            {
                                img = null;
                            }
                            catch(ArgumentException)
                            {
                                img = null;
                            }
                            // A using block accepts a null image, so disposal covers both
                            // outcomes.
                            using (img)
                            if (img != null)
                            bg.DrawImage(img, r);
                        }
                        // Image boxes are tinted yellow and text boxes red at alpha 64, so
                        // overlaps show as darker shades.
                        if (RenderData.imageRects.Any())
                        using (var brush = new SD.SolidBrush(SD.Color.FromArgb(64, SD.Color.Yellow)))
                        bg.FillRectangles(brush,
                            RenderData.imageRects);
                        if (RenderData.alltextrects.Any())
                        using (var brush = new SD.SolidBrush(SD.Color.FromArgb(64, SD.Color.Red)))
                        bg.FillRectangles(brush,
                            RenderData.alltextrects);
                    }
                    // Cached weakly; the next paint reuses it unless it was collected or disposed.
                    this.PdfImage.Target = renderedbitmap;
                }
                // display the bitmap.
                // the same document supposed to be displayed.
                if (renderedbitmap != null)
                {
                    g.DrawImageUnscaled(renderedbitmap, 0,0);
                }

                

                // draw crop areas
                MoveOrigin(g);

                // Each area is filled as five overlapping translucent rectangles, its body and
                // four bands, so the bands look darker; the path joins area middle points in list
                // order and the arrow cap marks the last one.
                if (CropAreas.Any())
                {
                    using (var brush = new SD.SolidBrush(SD.Color.FromArgb(64, SD.Color.Blue)))
                    using (var pen = new SD.Pen(brush, GripperSize))
                    using (var path = new GraphicsPath(CropAreas.Select(a => a.MiddlePoint)
                        .ToArray(), Enumerable.Repeat((byte)(
                        PathPointType.Line | PathPointType.DashMode), CropAreas.Count).ToArray(),
                        FillMode.Alternate))
                    {
                        g.FillRectangles(brush,
                            CropPaintAreas.ToArray());
                        pen.StartCap = LineCap.RoundAnchor;
                        pen.EndCap = LineCap.ArrowAnchor;
                        g.DrawPath(pen, path);
                    }
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        private void PdfShowPage_Resize(object sender, EventArgs e)
        {
            // Disposing before clearing frees the bitmap now rather than at collection; the next
            // paint re-renders at the new size.
            if (PdfImage.Target != null)
            {
                ((IDisposable)PdfImage.Target).Dispose();
                PdfImage.Target = null;
            }
            Invalidate();
        }

        /// <summary>
        /// Five rectangles per area, taken from CropArea.AllRects.
        /// </summary>
        private IEnumerable<SD.RectangleF> CropPaintAreas
        {
            get
            {
                return CropAreas.SelectMany(c => c.AllRects);
            }
        }

        /// <summary>
        /// Union of the normalized page boxes of every page in PageNums, set by GetPageSize; it
        /// sizes the control and bounds the random centres of the Auto item.
        /// </summary>
        public SD.RectangleF AnyBox;

        public EditionOptions EditOptions { get; set; }
        public HashSet<int> PageNums { get; set; }
        public PdfReaderContentParser Parser { get; set; }

        public iTextSharp.text.pdf.PdfReader Reader { get; set; }

        /// <summary>
        /// Reorders corners so width and height are not negative; X 10, Y 50, width 20, height -30
        /// gives X 10, Y 20, width 20, height 30.
        /// </summary>
        public static SD.RectangleF Normalize(SD.RectangleF r)
        {
            return SD.RectangleF.FromLTRB(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom),
                Math.Max(r.Left,r.Right), Math.Max(r.Top,r.Bottom));
        }

        /// <summary>
        /// Collects every text chunk and image the parser reports for the given pages, then turns
        /// them into normalized bounding rectangles; Images and Texts span all pages together.
        /// </summary>
        public class RenderInformation : IRenderListener
        {
            public List<ImageRenderInfo> Images { get; protected set; }
            public List<TextRenderInfo> Texts { get; protected set; }

            public SD.RectangleF[] imageRects { get; protected set; }
            public SD.RectangleF[] alltextrects { get; protected set; }

            /// <summary>
            /// Image rectangles come first, then text rectangles.
            /// </summary>
            public IEnumerable<SD.RectangleF> AllRects
            {
                get
                {
                    return imageRects.Concat(alltextrects);
                }
            }

            public bool Valid { get; protected set; }

            public RenderInformation()
            {
                Images = new List<ImageRenderInfo>();
                Texts = new List<TextRenderInfo>();

                imageRects = new SD.RectangleF[]{};
                alltextrects = new SD.RectangleF[] { };

                Valid = false;
            }

            /// <summary>
            /// Parses each page synchronously, so the rect arrays and Valid are ready when the
            /// constructor returns.
            /// </summary>
            public RenderInformation(PdfReaderContentParser Parser, IEnumerable<int> PageNums)
                : this()
            {
               

                foreach (var j in PageNums)
                {
                    Parser.ProcessContent(j, this);
                }
                //
                // The resulting bitmap must be cashed as components.
                // The components of the page:
                // 1. The bitmap to display on the screen.
                //    If the bitmap were updated, then the array of cashed rects would not change.
                // 2. The rectangle array of the bitmap.
                // 
                imageRects = Images.Select(t => RetrieveImageRect(t))
                    .Select(r => Normalize(r))
                    .ToArray();

                alltextrects = Texts.Select(t => RetrieveRect(t))
                    .Select(r=> Normalize(r))
                    .ToArray();

                Valid = true;
            }

            /// <summary>
            /// Queues each page's parse and then the rect computation through
            /// Parent.ScheduleAction, so the lists and arrays may still be empty when the
            /// constructor returns; Valid is set only in the second delegate of the last call.
            /// Unlike the synchronous constructor it drops rects of width or height 2 or less.
            /// </summary>
            public RenderInformation(MDIParent Parent, PdfReaderContentParser Parser, IEnumerable<int> PageNums)
                : this()
            {
                foreach (var j in PageNums)
                {
                    Parent.ScheduleAction(() =>
                        {
                            Parser.ProcessContent(j, this);
                        }, () => { });

                }
                //
                // The resulting bitmap must be cashed as components.
                // The components of the page:
                // 1. The bitmap to display on the screen.
                //    If the bitmap were updated, then the array of cashed rects would not change.
                // 2. The rectangle array of the bitmap.
                // 
                Parent.ScheduleAction(() =>
                {
                    imageRects = Images.Select(t => RetrieveImageRect(t))
                    .Select(r => Normalize(r)).Where(f=>f.Width>2 && f.Height>2)
                    .ToArray();

                    alltextrects = Texts.Select(t => RetrieveRect(t))
                        .Select(r => Normalize(r)).Where(f=>f.Width>2 && f.Height>2)
                        .ToArray();
                },
                ()=> { Valid = true; });
            }

            public void BeginTextBlock()
            {
            }

            public void EndTextBlock()
            {
            }

            /// <summary>
            /// Called by the parser for each image; the info is kept whole so both its box and its
            /// drawing image can be derived later.
            /// </summary>
            public void RenderImage(ImageRenderInfo renderInfo)
            {
                Images.Add(renderInfo);
            }

            /// <summary>
            /// Called by the parser for each text chunk; its box is derived later by RetrieveRect.
            /// </summary>
            public void RenderText(TextRenderInfo renderInfo)
            {
                Texts.Add(renderInfo);
            }
        }

        /// <summary>
        /// One crop rectangle in the control's upward-Y page coordinates; its size may go negative
        /// during a drag and is normalized on release.
        /// </summary>
        public class CropArea : ICloneable
        {
            /// <summary>
            /// Names the edges being dragged; All moves the whole area, because Drag with all four
            /// flags only translates.
            /// </summary>
            [Flags]
            public enum HitTestFlag
            {
                Zero=0,
                Top = 1<<0,
                Bottom = 1<<1,
                Right = 1<<2,
                Left = 1<<3,
                All = Top|Bottom|Left|Right
            }

            SD.RectangleF c;

            public CropArea(SD.RectangleF croppingrect)
            {
                c = croppingrect;
            }

            public SD.RectangleF Area { get { return c; } set { c=value; } }

            /// <summary>
            /// Emits the RectangleF's own edges of c as X, Y plus height, X plus width, Y.
            /// </summary>
            public PdfArray PdfValueArray
            {
                get
                {
                    var array = new PdfArray();
                    array.Add(new PdfNumber(c.Left));
                    array.Add(new PdfNumber(c.Bottom));
                    array.Add(new PdfNumber(c.Right));
                    array.Add(new PdfNumber(c.Top));
                    return array;

                }
            }

            /// <summary>
            /// Same result as Normalize, reached by moving the origin; X 100 with width -40 gives X
            /// 60, width 40.
            /// </summary>
            public SD.RectangleF NormalizedRect
            {
                get
                {
                    var n = c;

                    if (n.Width < 0)
                    {
                        n.X += n.Width;
                        n.Width = -n.Width;
                    }
                    if (n.Height < 0)
                    {
                        n.Y += n.Height;
                        n.Height = -n.Height;
                    }
                    return n;
                }
            }

            /// <summary>
            /// Band along the right edge, min(width/2 - 1, GripperSize) wide. Width 100 at X 0
            /// gives the band 90..100; width 12 gives a 5-wide band at 7..12. At width 2 or less
            /// the band has no positive width and Contains never matches, so bands never cover the
            /// middle.
            /// </summary>
            public SD.RectangleF RightGripper
            {
                get
                {
                    var n = NormalizedRect;
                    float w = n.Width;
                    n.Width = Math.Min(n.Width / 2 - 1, GripperSize);
                    n.X += w - n.Width;
                    return n;
                }
            }

            /// <summary>
            /// Band along the edge at Y, the lower edge in these upward coordinates, sized like the
            /// right band.
            /// </summary>
            public SD.RectangleF TopGripper
            {
                get
                {
                    var n = NormalizedRect;
                    n.Height = Math.Min(n.Height / 2 - 1, GripperSize);
                    return n;
                }
            }

            /// <summary>
            /// Band along the edge at Y plus height.
            /// </summary>
            public SD.RectangleF BottomGripper
            {
                get
                {
                    var n = NormalizedRect;
                    var y = n.Height;
                    n.Height = Math.Min(n.Height / 2 - 1, GripperSize);
                    n.Y += y - n.Height;
                    return n;
                }
            }

            /// <summary>
            /// Band along the edge at X.
            /// </summary>
            public SD.RectangleF LeftGripper
            {
                get
                {
                    var n = NormalizedRect;
                    n.Width = Math.Min(n.Width / 2 - 1, GripperSize);
                    return n;
                }
            }

            /// <summary>
            /// Body first, then the four bands; Paint fills all five.
            /// </summary>
            public IEnumerable<SD.RectangleF> AllRects
            {
                get
                {
                    yield return NormalizedRect;
                    yield return RightGripper;
                    yield return TopGripper;
                    yield return BottomGripper;
                    yield return LeftGripper;
                }
            }

            /// <summary>
            /// A corner point gets two flags, such as Right and Top, so a corner drag moves two
            /// edges; only a point inside the body but in no band gets All.
            /// </summary>
            public HitTestFlag HitTest(SD.PointF p)
            {
                // right
                HitTestFlag flags = HitTestFlag.Zero;

                if (RightGripper.Contains(p))
                    flags |= HitTestFlag.Right;

                if (LeftGripper.Contains(p))
                    flags |= HitTestFlag.Left;

                if (TopGripper.Contains(p))
                    flags |= HitTestFlag.Top;

                if (BottomGripper.Contains(p))
                    flags |= HitTestFlag.Bottom;

                // Uses raw c, so while c has a negative size only the normalized bands can match.
                if (c.Contains(p) && flags == 0)
                    flags = HitTestFlag.All;

                return flags;
            }

            /// <summary>
            /// Applies an incremental pointer delta to the flagged edges. With All, Right adds dx
            /// to width and Left adds dx to X and subtracts it again, so X moves by dx with width
            /// unchanged; a delta of (5,-10) moves the area 5 right and 10 down.
            /// </summary>
            public void Drag(SD.SizeF Difference, HitTestFlag hitTestFlag)
            {
                // adjust the area rectangle.
                if (hitTestFlag.HasFlag(HitTestFlag.Right))
                {
                    // take how much is dragged
                    c.Width += Difference.Width;
                }
                if (hitTestFlag.HasFlag(HitTestFlag.Bottom))
                {
                    c.Height += Difference.Height;
                }
                if (hitTestFlag.HasFlag(HitTestFlag.Left))
                {
                    c.X += Difference.Width;
                    c.Width -= Difference.Width;
                }
                if (hitTestFlag.HasFlag(HitTestFlag.Top))
                {
                    c.Y += Difference.Height;
                    c.Height -= Difference.Height;
                }

            }

            /// <summary>
            /// Also true for negative sizes, so an unnormalized area counts as empty.
            /// </summary>
            public bool IsEmpty
            {
                get { return Width < 1 || Height < 1; }
            }

            public float Width { get { return c.Width; } set { c.Width = value; } }
            public float Height { get { return c.Height; } set { c.Height = value; } }
            public float X { get { return c.X; } set { c.X = value; } }
            public float Y { get { return c.Y; } set { c.Y = value; } }

            /// <summary>
            /// Uses raw X and Width, so a negative size still gives the geometric centre.
            /// </summary>
            public SD.PointF MiddlePoint
            {
                get
                {
                    return new SD.PointF(
                        X + Width / 2,
                        Y + Height / 2);
                }
            }

            internal void DoNormalizeRect()
            {
                c = NormalizedRect;
            }

            /// <summary>
            /// Setting Bottom or Right changes only the size, keeping Y or X fixed.
            /// </summary>
            public float Top { get { return c.Y; } set { c.Y = value; } }
            public float Bottom { get { return c.Y + c.Height; } set { c.Height = value - c.Y; } }
            public float Left { get { return c.X; } set { c.X = value; } }
            public float Right { get { return c.X + c.Width; } set { c.Width = value - c.X; } }

            /// <summary>
            /// The rectangle is a struct field, so the copy's area changes independently of the
            /// original.
            /// </summary>
            public object Clone()
            {
                return MemberwiseClone();
            }

            /// <summary>
            /// Ratio is height over width. Dragging a side sets height from width, dragging the
            /// bands at Y sets width from height; ratio 1.5 and width 100 give height 150. With All
            /// both run and the second gives back the same width.
            /// </summary>
            public void KeepRatio(float Ratio, HitTestFlag hitTestFlag)
            {
                if (hitTestFlag.HasFlag(HitTestFlag.Left) || hitTestFlag.HasFlag(HitTestFlag.Right))
                {
                    Height = Width * Ratio;
                }
                if (hitTestFlag.HasFlag(HitTestFlag.Top) || hitTestFlag.HasFlag(HitTestFlag.Bottom))
                {
                    Width = Height / Ratio;
                }
            }
        }

        public static SD.RectangleF ToRectangle(System.util.RectangleJ rectangleJ)
        {
            return new SD.RectangleF(rectangleJ.X, rectangleJ.Y, rectangleJ.Width, rectangleJ.Height);
        }

        public static PdfRect ToPdfRectangle(SD.RectangleF r)
        {
            return new PdfRect(r.Left, r.Top, r.Right, r.Bottom);
        }

        /// <summary>
        /// Joining the baseline, ascent and descent line boxes covers the chunk from descent to
        /// ascent over its length.
        /// </summary>
        protected static SD.RectangleF RetrieveRect(TextRenderInfo t)
        {
            // union of areas of baseline, ascentLine, descendLine
            return SD.RectangleF.Union(
                SD.RectangleF.Union(
                    ToRectangle(t.GetBaseline().GetBoundingRectange()),
                    ToRectangle(t.GetAscentLine().GetBoundingRectange())),
                    ToRectangle(t.GetDescentLine().GetBoundingRectange()));
        }

        /// <summary>
        /// Maps the unit square's corners through the image matrix, as a row vector times the
        /// matrix, into page space; a matrix scaling 200 by 100 at offset 50,60 gives (50,60) and
        /// (250,160). Top takes the upper Y, so an upright image gets height -100 here until
        /// normalized.
        /// </summary>
        protected static SD.RectangleF RetrieveImageRect(ImageRenderInfo i)
        {
            var imageMatrix = i.GetImageCTM();

            var pdfLowerLeft = ToPoint(new Vector(0, 0, 1).Cross(imageMatrix));
            var pdfUpperRight = ToPoint(new Vector(1, 1, 1).Cross(imageMatrix));

            return SD.RectangleF.FromLTRB(pdfLowerLeft.X,
                pdfUpperRight.Y,
                pdfUpperRight.X,
               pdfLowerLeft.Y
               );
        }

        /// <summary>
        /// Copies the six affine entries of a PDF matrix into a GDI+ matrix in the same row order.
        /// </summary>
        private SD.Drawing2D.Matrix ToGDIMatrix(iTextSharp.text.pdf.parser.Matrix pdfMatrix)
        {
            return new SD.Drawing2D.Matrix(
                pdfMatrix[iTextSharp.text.pdf.parser.Matrix.I11], pdfMatrix[iTextSharp.text.pdf.parser.Matrix.I12],
                pdfMatrix[iTextSharp.text.pdf.parser.Matrix.I21], pdfMatrix[iTextSharp.text.pdf.parser.Matrix.I22],
                pdfMatrix[iTextSharp.text.pdf.parser.Matrix.I31], pdfMatrix[iTextSharp.text.pdf.parser.Matrix.I32]);
        }

        /// <summary>
        /// With the default prepend order a point is scaled first and then moved, so y becomes
        /// Height - y; for Height 792, y 0 lands on row 792 at the bottom.
        /// </summary>
        private void MoveOrigin(SD.Graphics g)
        {
            g.TranslateTransform(0, Height);
            g.ScaleTransform(1, -1);
        }

        /// <summary>
        /// Drops the third, homogeneous component.
        /// </summary>
        protected static SD.PointF ToPoint(Vector vector)
        {
            return new SD.PointF(vector[0], vector[1]);
        }

        private void toolStripButtonDoKMeanGrouping_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// A press either grabs the first area in list order whose hit test matches, or starts a
        /// new tiny area at the point.
        /// </summary>
        private void PdfShowPage_MouseDown(object sender, MouseEventArgs e)
        {
            DraggingStartPoint = ToAbsLocation(e.Location);
            SelectedArea = CropAreas.Where(
                a => a.HitTest(DraggingStartPoint.Value) != CropArea.HitTestFlag.Zero
            ).FirstOrDefault();
            if (SelectedArea == null)
            {
                SelectedArea = new CropArea(
                    new SD.RectangleF(DraggingStartPoint.Value, new SD.SizeF(0.5f, 0.5f)));
                CropAreas.Add(SelectedArea);
                // With these flags the right edge and the edge at Y follow the pointer while the
                // opposite corner stays, so a drag in any direction works; passing the fixed
                // corner leaves a negative size that MouseUp normalizes.
                HitTestInfo = CropArea.HitTestFlag.Top | CropArea.HitTestFlag.Right;
            }
            else
            {
                HitTestInfo = SelectedArea.HitTest(DraggingStartPoint.Value);
                // Ctrl on an area's body duplicates it and drags the copy, leaving the original in
                // place.
                if (HitTestInfo == CropArea.HitTestFlag.All && ModifierKeys.HasFlag(Keys.Control))
                {
                    SelectedArea = SelectedArea.Clone() as CropArea;
                    CropAreas.Add(SelectedArea);
                }
            }
        }

        /// <summary>
        /// Shared drag state: set on press, cleared on release, and MouseMove does nothing while
        /// any of it is null.
        /// </summary>
        CropArea.HitTestFlag? HitTestInfo { get; set; }

        CropArea SelectedArea { get; set; }

        /// <summary>
        /// Same flip as MoveOrigin, mapping a client point into page coordinates.
        /// </summary>
        SD.PointF ToAbsLocation(SD.Point point)
        {
            return new SD.PointF(point.X, Height - point.Y);
        }

        SD.PointF? DraggingStartPoint { get; set; }
        private void PdfShowPage_MouseUp(object sender, MouseEventArgs e)
        {
            if (SelectedArea != null)
            {
                // normalize the area's rectangle.
                SelectedArea.DoNormalizeRect();
                // Normalizing first lets an area drawn right-to-left or top-to-bottom pass the
                // emptiness check on its true size. A copy that a Ctrl+click left on its original
                // goes too, so the click only moves the area last.
                if (SelectedArea.IsEmpty || CropAreas.Any(a => a != SelectedArea && a.Area == SelectedArea.Area))
                    CropAreas.Remove(SelectedArea);
              
                // Spring runs on release when Shift is held or AutoSpring is on; the ratio is
                // applied again because the spring can change the proportions.
                if ((ModifierKeys & Keys.Shift) == Keys.Shift || EditOptions.AutoSpring)
                {
                    ShrinkArea(SelectedArea);
                    if (EditOptions.KeepRatio != null)
                    {
                        SelectedArea.KeepRatio(EditOptions.KeepRatio.Value,HitTestInfo.Value);
                    }
                }
            }
            // Clearing this ends the drag, so later moves are ignored.
            SelectedArea = null;
            DraggingStartPoint = null;
            HitTestInfo = null;
            Invalidate();
        }

        private void PdfShowPage_MouseMove(object sender, MouseEventArgs e)
        {
            if (DraggingStartPoint == null || SelectedArea == null
                || HitTestInfo == null)
                return;
            // if we have the area, move to another position
            var p = ToAbsLocation(e.Location);
            // Delta from the last processed point, not from the press; the point is updated below,
            // so each move applies only its own step. Moving from (100,200) to (105,190) gives
            // (5,-10).
            var Difference = SD.SizeF.Subtract(new SD.SizeF(p), new SD.SizeF(DraggingStartPoint.Value));
            SelectedArea.Drag(Difference, HitTestInfo.Value);
            if (EditOptions.KeepRatio != null)
            {
                SelectedArea.KeepRatio(EditOptions.KeepRatio.Value, HitTestInfo.Value);
            }
            Invalidate();
            DraggingStartPoint = p;
        }

        private void PdfShowPage_MouseClick(object sender, MouseEventArgs e)
        {
            var location = ToAbsLocation(e.Location);
            // The click comes before the release, so the empty area that a press on empty space
            // starts is still listed; it is passed over as mouse-up drops it.
            var SelectedArea = CropAreas.Where(
                a => !a.IsEmpty && a.HitTest(location) != CropArea.HitTestFlag.Zero).FirstOrDefault();
            // Ctrl+click sends the clicked area to the end of the list; with no area the Tag is
            // null and MenuAction does nothing.
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                contextMenuStrip1.Tag = SelectedArea;
                moveLastToolStripMenuItem_Click(this, EventArgs.Empty);
            }
            if (e.Button == MouseButtons.Right && SelectedArea != null)
            {
                contextMenuStrip1.Tag = SelectedArea;
                contextMenuStrip1.Show(this.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Runs a menu command on the area that MouseClick saved in the menu's Tag, then repaints;
        /// a null Tag does nothing.
        /// </summary>
        private void MenuAction(Action<CropArea> Action)
        {
            var SelectedArea = contextMenuStrip1.Tag as CropArea;
            if (SelectedArea == null)
                return;
            Action(SelectedArea);
            Invalidate();
        }
        private void moveFirstToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction(Area =>
                {
                    CropAreas.Remove(Area);
                    CropAreas.Insert(0, Area);
                });
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction(Area =>
                {
                    var index = CropAreas.IndexOf(Area);
                    // An area already first stops here, as does an index of -1 for an area no
                    // longer listed.
                    if (index <= 0)
                        return;
                    CropAreas.Remove(Area);
                    CropAreas.Insert(index - 1, Area);
                });
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction(Area =>
            {
                var index = CropAreas.IndexOf(Area);
                // The last area cannot move further down.
                if (index >= CropAreas.Count - 1)
                    return;
                CropAreas.Remove(Area);
                CropAreas.Insert(index + 1, Area);
            });
        }

        private void moveLastToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction(Area =>
            {
                CropAreas.Remove(Area);
                // After Remove, Count is the end index, so this appends.
                CropAreas.Insert(CropAreas.Count, Area);
            });
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction(Area =>
            {
                CropAreas.Remove(Area);
            });
        }

        /// <summary>
        /// Lets other code clear all areas through the same handler as the menu item.
        /// </summary>
        internal void RemoveAllAreas()
        {
            removeAllToolStripMenuItem_Click(this, EventArgs.Empty);
        }

        private void springToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction(Area =>
            {
                ShrinkArea(Area);
            });
        }

        /// <summary>
        /// Shrinks or grows the area to span all text and image rectangles that touch it; with none
        /// touching, or before the pages are parsed, it is left unchanged.
        /// </summary>
        private void ShrinkArea(CropArea Area)
        {
            if (RenderData == null)
                return;
            var MatchingRects = RenderData.AllRects;
            var AreaRect = Area.NormalizedRect;

            // Any box the area touches counts, so the area may grow past its drawn size to take in
            // boxes it only partly covered.
            var rects = MatchingRects.Where(a => 
                AreaRect.Contains(a) || a.IntersectsWith(AreaRect)).ToArray();
            if (rects.Length == 0)
                return;

            Area.Area = GetSpanningArea(rects);
            Area.DoNormalizeRect();
        }

        /// <summary>
        /// Bounding box of the given rects; Min and Max throw on an empty sequence, so callers must
        /// pass at least one, which ShrinkArea checks and non-empty groups ensure.
        /// </summary>
        private static SD.RectangleF GetSpanningArea(IEnumerable<SD.RectangleF> MatchingRects)
        {
            var left = MatchingRects.Min(r => r.Left);
            var right = MatchingRects.Max(r => r.Right);
            var top = MatchingRects.Min(r => r.Top);
            var bottom = MatchingRects.Max(r => r.Bottom);
            return SD.RectangleF.FromLTRB(left, top, right, bottom);
        }


        private void removeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CropAreas.Clear();
            Invalidate();
        }

        /// <summary>
        /// A small k-means: three random centres, four rounds of assigning text rectangles to the
        /// nearest centre and moving each centre to its group mean, then one area per group. Before
        /// the pages are parsed the areas are left as they are.
        /// </summary>
        private void autoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RenderData == null)
                return;
            CropAreas.Clear();
            var r = new Random();
            // Random starting centres inside the page size.
            var Centers = Enumerable.Range(0, 3).Select(i => 
                new SD.PointF(AnyBox.Width * (float)r.NextDouble(),
                    AnyBox.Height * (float)r.NextDouble())).ToArray();

            for (int i = 0; i < 4; i++)
            {
                // Groups exist only for centres that win at least one rect, so centres that win
                // nothing are dropped and fewer than three areas can result; with no text rects
                // Centers becomes empty and no areas are added.
                var Matches =
                RenderData.alltextrects.GroupBy(rect =>
                    NearestCenter(rect, Centers));
                // now reposition the center
                Centers = Matches.Select(
                    group => MeanPoint(group.AsEnumerable())
                    ).ToArray();
            }

            // Now collect the rects.
            var Matchescp = RenderData.alltextrects.GroupBy(rect =>
                    NearestCenter(rect, Centers));

            foreach (var a in Matchescp)
            {
                CropAreas.Add(new CropArea(GetSpanningArea(a)));
            }
            Invalidate();
        }

        /// <summary>
        /// Averages the rects' X and Y, their lower-left corners in this space, not their centres.
        /// </summary>
        SD.PointF MeanPoint(IEnumerable<SD.RectangleF> Rects)
        {
            // calc mean values
            return new SD.PointF(Rects.Average(r => r.X),
                Rects.Average(r => r.Y));
        }

        /// <summary>
        /// Distance is the largest gap between the centre and any of the rect's four edges; the
        /// rect 10..50 by 20..40 with centre (30,30) gives max(20,10,20,10) = 20. Ties go to the
        /// earlier centre, as OrderBy is stable.
        /// </summary>
        SD.PointF NearestCenter(SD.RectangleF r, SD.PointF[] Centers)
        {
            // calc distances
            return Centers.OrderBy(center => Math.Max(Math.Max(
                Math.Abs(r.Left - center.X), Math.Abs(r.Top - center.Y)),
                Math.Max(Math.Abs(r.Right - center.X), Math.Abs(r.Bottom - center.Y))
                )).First();
        }

        /// <summary>
        /// Queues GetPageSize with an empty second delegate; AdjustPageSize then applies the
        /// result.
        /// </summary>
        public void SchedulePageSizeActions(MDIParent Parent)
        {
            Parent.ScheduleAction(() =>
                {
                    this.GetPageSize();
                },()=>
                    {

                    });
        }

        /// <summary>
        /// Truncates AnyBox to whole pixels.
        /// </summary>
        public void AdjustPageSize()
        {
            this.Width = (int)AnyBox.Width;
            this.Height = (int)AnyBox.Height;
        }

        /// <summary>
        /// Parsing is queued on the parent's scheduler; the completion delegate of the empty action
        /// below publishes the data and repaints, replacing the placeholder.
        /// </summary>
        public void ScheduleActions(MDIParent Parent)
        {
            var data = new RenderInformation(Parent, this.Parser, this.PageNums);

            Parent.ScheduleAction(()=>{}
                ,()=> {

                      this.RenderData = data;
                      this.Invalidate();});
        }

        public void GetPageSize()
        {
            IEnumerable<SD.RectangleF> sizes = PageNums.Select(p => Reader.GetPageSize(p))
                .Select(r => Normalize(ToRectangle(r)));
            // The Empty seed is replaced by the first page rather than joined, so the point 0,0 is
            // not forced into the union; with no pages AnyBox stays Empty.
            AnyBox = sizes.Aggregate(SD.RectangleF.Empty,
                (SD.RectangleF old, SD.RectangleF current)
                    =>
                     old == SD.RectangleF.Empty ? current : SD.RectangleF.Union(old, current)
            );
            AnyBox = Normalize(AnyBox);
        }
    }
}
