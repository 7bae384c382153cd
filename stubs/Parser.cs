// Stand-in for iTextSharp 5's iTextSharp.text.pdf.parser, which no registry here serves: only the
// members that pdfebookcutter calls. The parsing is handed on to PdfPig (see README.md).
using System;
using System.IO;
using System.Linq;
using iTextSharp.text.exceptions;
using System.util;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using SD = System.Drawing;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace iTextSharp.text.pdf.parser
{
    public interface IRenderListener
    {
        void BeginTextBlock();
        void EndTextBlock();
        void RenderImage(ImageRenderInfo renderInfo);
        void RenderText(TextRenderInfo renderInfo);
    }

    /// <summary>
    /// Parses the pages of the file that a PdfReader has open, and hands each word and image of a
    /// page to a listener.
    /// </summary>
    public class PdfReaderContentParser
    {
        readonly PigDocument Document;

        public PdfReaderContentParser(PdfReader Reader)
        {
            var file = Reader.SafeFile;
            file.ReOpen();
            var bytes = new byte[file.Length];
            file.ReadFully(bytes);
            file.Close();
            Document = PigDocument.Open(bytes);
        }

        public E ProcessContent<E>(int PageNumber, E Listener) where E : IRenderListener
        {
            var page = Document.GetPage(PageNumber);
            Listener.BeginTextBlock();
            foreach (var word in page.GetWords())
                Listener.RenderText(new TextRenderInfo(word));
            Listener.EndTextBlock();
            foreach (var image in page.GetImages())
                Listener.RenderImage(new ImageRenderInfo(image));
            return Listener;
        }
    }

    /// <summary>
    /// One word: its baseline runs from the first letter's start to the last letter's end, its
    /// ascent and descent lines along the top and bottom of the word's box.
    /// </summary>
    public class TextRenderInfo
    {
        readonly Word Word;

        internal TextRenderInfo(Word Word)
        {
            this.Word = Word;
        }

        public LineSegment GetBaseline()
        {
            return new LineSegment(ToVector(Word.Letters.First().StartBaseLine),
                ToVector(Word.Letters.Last().EndBaseLine));
        }

        public LineSegment GetAscentLine()
        {
            return new LineSegment(ToVector(Word.BoundingBox.TopLeft), ToVector(Word.BoundingBox.TopRight));
        }

        public LineSegment GetDescentLine()
        {
            return new LineSegment(ToVector(Word.BoundingBox.BottomLeft), ToVector(Word.BoundingBox.BottomRight));
        }

        static Vector ToVector(PdfPoint p)
        {
            return new Vector((float)p.X, (float)p.Y, 1);
        }
    }

    public class ImageRenderInfo
    {
        readonly IPdfImage Image;

        internal ImageRenderInfo(IPdfImage Image)
        {
            this.Image = Image;
        }

        /// <summary>
        /// Maps the unit square onto the image's bounds on the page.
        /// </summary>
        public Matrix GetImageCTM()
        {
            var b = Image.BoundingBox;
            return new Matrix((float)b.Width, 0, 0, (float)b.Height, (float)b.Left, (float)b.Bottom);
        }

        public PdfImageObject GetImage()
        {
            return new PdfImageObject(Image);
        }
    }

    public class PdfImageObject
    {
        readonly IPdfImage Image;

        internal PdfImageObject(IPdfImage Image)
        {
            this.Image = Image;
        }

        /// <summary>
        /// Decodes the image as PNG where PdfPig can, else takes its bytes as they are (JPEG).
        /// </summary>
        public SD.Image GetDrawingImage()
        {
            byte[] bytes;
            if (!Image.TryGetPng(out bytes))
                bytes = Image.RawMemory.ToArray();
            try
            {
                return SD.Image.FromStream(new MemoryStream(bytes));
            }
            catch (ArgumentException e)
            {
                throw new UnsupportedPdfException("The image cannot be decoded.", e);
            }
        }
    }

    public class LineSegment
    {
        readonly Vector Start;
        readonly Vector End;

        public LineSegment(Vector Start, Vector End)
        {
            this.Start = Start;
            this.End = End;
        }

        public RectangleJ GetBoundingRectange()
        {
            float x = Math.Min(Start[0], End[0]);
            float y = Math.Min(Start[1], End[1]);
            return new RectangleJ(x, y, Math.Max(Start[0], End[0]) - x, Math.Max(Start[1], End[1]) - y);
        }
    }

    /// <summary>
    /// An affine matrix [I11 I12 0; I21 I22 0; I31 I32 1].
    /// </summary>
    public class Matrix
    {
        public const int I11 = 0;
        public const int I12 = 1;
        public const int I21 = 2;
        public const int I22 = 3;
        public const int I31 = 4;
        public const int I32 = 5;

        readonly float[] Values;

        public Matrix(float A, float B, float C, float D, float E, float F)
        {
            Values = new[] { A, B, C, D, E, F };
        }

        public float this[int Index]
        {
            get { return Values[Index]; }
        }
    }

    public class Vector
    {
        readonly float[] Values;

        public Vector(float X, float Y, float Z)
        {
            Values = new[] { X, Y, Z };
        }

        public float this[int Index]
        {
            get { return Values[Index]; }
        }

        /// <summary>
        /// The row vector times the matrix.
        /// </summary>
        public Vector Cross(Matrix M)
        {
            float x = Values[0], y = Values[1], z = Values[2];
            return new Vector(x * M[Matrix.I11] + y * M[Matrix.I21] + z * M[Matrix.I31],
                x * M[Matrix.I12] + y * M[Matrix.I22] + z * M[Matrix.I32], z);
        }
    }
}
