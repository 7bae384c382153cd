// Stand-in for iTextSharp 5's System.util.RectangleJ, which no registry here serves: the box that
// the stand-in parser's line segments give back (see Parser.cs and README.md).
namespace System.util
{
    public class RectangleJ
    {
        public RectangleJ(float X, float Y, float Width, float Height)
        {
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;
        }

        public float X { get; private set; }
        public float Y { get; private set; }
        public float Width { get; private set; }
        public float Height { get; private set; }
    }
}
