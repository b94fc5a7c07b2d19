/*
 * Exercises a 320×240 WinForms window and the vector and shape types. The first two tests set an
 * image, texts and shapes on an amy_dx.dx object, call redraw and check enumState. The first of
 * them also copies the picture box's area from the screen and tests chosen pixels, using isNear
 * where a thin stroke may land a pixel off. The geometry tests compare results with values worked
 * out by hand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using coor;
using Xunit;

namespace tests
{
    public class RenderTests
    {
        /// <summary>
        /// Places the form at the screen origin, shows it and pumps pending messages with
        /// Application.DoEvents so the window is on screen before anything is initialized on it or
        /// the screen is copied; the caller disposes the form.
        /// </summary>
        static Form newForm(out PictureBox pbox)
        {
            Form frm = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(320, 240) };
            pbox = new PictureBox { Dock = DockStyle.Fill };
            frm.Controls.Add(pbox);
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        // Whether a pixel within 1 px of (x, y) matches.
        static bool isNear(Bitmap bmp, int x, int y, Func<Color, bool> isMatch)
        {
            // GetPixel throws outside the bitmap, so callers keep x and y at least one pixel
            // inside each edge, as (315, 70) and (110, 235) do in the 320×240 capture.
            for (int j = y - 1; j <= y + 1; j++)
                for (int i = x - 1; i <= x + 1; i++)
                    if (isMatch(bmp.GetPixel(i, j))) return true;
            return false;
        }
        /// <summary>
        /// Compares ARGB values because a colour read back by GetPixel is not equal under == to a
        /// named colour such as Color.Orange.
        /// </summary>
        static bool isNear(Bitmap bmp, int x, int y, Color col) => isNear(bmp, x, y, c => c.ToArgb() == col.ToArgb());

        [Fact]
        public void GdiRendererDrawsImageAndOverlaysOnTheControl()
        {
            PictureBox pbox;
            using (Form frm = newForm(out pbox))
            {
                amy_dx.dx dx = new dmy_dx.dx();
                Assert.False(dx.initialize(frm, pbox));
                dx.isRedrawManual = true;
                Bitmap bmp = new Bitmap(2, 2);
                bmp.SetPixel(0, 0, Color.Red); bmp.SetPixel(1, 0, Color.Lime);
                bmp.SetPixel(0, 1, Color.Lime); bmp.SetPixel(1, 1, Color.Red);
                dx.bmpImg = bmp;
                // Nearest-neighbour scaling keeps the 2×2 checkerboard as four solid 80×80 blocks,
                // so x = 158 and x = 162 fall on either side of the block edge at 160.
                dx.ipMode = InterpolationMode.NearestNeighbor;
                dx.rectImg = new Rectangle(80, 40, 160, 160);
                dx.strTextTopLeft = "TopLeft";
                dx.strTextTopRight = "TopRight";
                dx.strTextBottomLeft = "BottomLeft";
                dx.strTextBottomRight = "BottomRight";
                dx.lstShape = new List<Shape2d> {
                    new Line2d(new Pt2d(10, 60), new Pt2d(70, 60), null),
                    new Circle2d(new Pt2d(280, 80), new Pt2d(300, 80), null) };
                dx.isDashCrossPlane = false;
                dx.apt2dPlaneCross = new[] { new Pt2d(250, 200), new Pt2d(300, 200), new Pt2d(300, 220) };
                // At 2 px per mm the 25 mm offset is 50 px: 160 − 50 = 110 from the bottom centre
                // and 120 − 50 = 70 from the right centre.
                dx.fPpmX = 2;
                dx.fPpmY = 2;
                dx.redraw();
                Assert.Equal(amy_dx.dx.state.idle, dx.enumState);

                Rectangle rect = pbox.RectangleToScreen(pbox.ClientRectangle);
                Bitmap scr = new Bitmap(rect.Width, rect.Height);
                using (Graphics g = Graphics.FromImage(scr)) g.CopyFromScreen(rect.Location, Point.Empty, rect.Size);

                // Each image pixel fills 80x80 screen pixels from (80, 40).
                Assert.Equal(Color.Red.ToArgb(), scr.GetPixel(158, 80).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), scr.GetPixel(162, 80).ToArgb());
                // (200, 160) lies in the lower right block, x 160–239 and y 120–199, which is red
                // again; (60, 150) is left of the image.
                Assert.Equal(Color.Red.ToArgb(), scr.GetPixel(200, 160).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), scr.GetPixel(60, 150).ToArgb());
                // These points are the line's midpoint, the circle's rightmost point (centre (280,
                // 80), radius 20) and the midpoint of the first plane-cross segment.
                Assert.True(isNear(scr, 40, 60, Color.Orange));
                Assert.True(isNear(scr, 300, 80, Color.Orange));
                Assert.True(isNear(scr, 275, 200, Color.Yellow));
                // Ruler ticks 25 mm left of the bottom centre and 25 mm above the right centre.
                Assert.True(isNear(scr, 110, 235, Color.Violet));
                Assert.True(isNear(scr, 315, 70, Color.Violet));
                Func<Color, bool> isLit = c => c.R + c.G + c.B > 200;
                bool isTL = false, isBR = false;
                // Any pixel with R + G + B > 200 counts as text: a 60×14 strip at the top left and
                // the mirrored strip ending at (313, 233) are scanned, and the other two corner
                // texts are not checked.
                for (int x = 0; x < 60; x++)
                    for (int y = 0; y < 14; y++)
                    {
                        isTL |= isLit(scr.GetPixel(x, y));
                        isBR |= isLit(scr.GetPixel(313 - x, 233 - y));
                    }
                Assert.True(isTL && isBR);
                dx.Dispose();
            }
        }

        [Fact]
        public void DirectXRendererRunsOverlayRendererWithTheStandIn()
        {
            PictureBox pbox;
            using (Form frm = newForm(out pbox))
            {
                amy_dx.dx dx = new my_dx.dx();
                Assert.False(dx.initialize(frm, pbox));
                Assert.True(dx.isOkDwmFlush);
                dx.bmpImg = new Bitmap(4, 4);
                dx.lstShape = new List<Shape2d> { new Circle2d(new Pt2d(50, 50), new Pt2d(60, 50), null) };
                dx.redraw();
                Assert.Equal(amy_dx.dx.state.idle, dx.enumState);
                dx.Dispose();
                Assert.Equal(amy_dx.dx.state.unloaded, dx.enumState);
            }
        }

        [Fact]
        public void VectorOperatorsAndDirectionCosine()
        {
            // (4, 6, 3) − (1, 2, 3) is (3, 4, 0): & gives 9 + 16 = 25, and against (2, 0, 0) the
            // cosine is 6 / (5 × 2) = 0.6.
            Ve3d ve3d = new Pt3d(4, 6, 3) - new Pt3d(1, 2, 3);
            Assert.Equal(25, ve3d & ve3d);
            Assert.Equal(new double[] { 4, 6, 3 }, (new Pt3d(1, 2, 3) + ve3d).ad3d);
            Assert.Equal(0.6, Ve3d.calcDCos(ve3d, new Ve3d(2, 0, 0)), 12);
            Pt2d pt2d = new Pt2d(1, 2) + new Ve2d(0.5, -1);
            Assert.Equal(new PointF(1.5f, 1f), pt2d.ptf);
            // A default Pt2d is empty but an explicit (0, 0) is not, so emptiness is kept apart
            // from the origin.
            Assert.True(new Pt2d().isEmpty);
            Assert.False(new Pt2d(0, 0).isEmpty);
        }

        [Fact]
        public void ShapesTestContainmentAndOutlineAndKeepTheirKindWhenConverted()
        {
            // The radius is 5 from the 3-4-5 triangle: (10, 14.9) is 4.9 from the centre and (14,
            // 14) about 5.66; with tolerance 2, (16, 10) is 1 from the rim and the centre is 5
            // from it; the box is 5 to 15 both ways.
            Circle2d ci = new Circle2d(new Pt2d(10, 10), new Pt2d(13, 14), null);
            Assert.True(ci.isContained(new Pt2d(10, 14.9)));
            Assert.False(ci.isContained(new Pt2d(14, 14)));
            Assert.True(ci.isOver(new Pt2d(16, 10), 2));
            Assert.False(ci.isOver(new Pt2d(10, 10), 2));
            int iL, iR, iT, iB;
            ci.getCircumRect(out iL, out iR, out iT, out iB);
            Assert.Equal(new[] { 5, 15, 5, 15 }, new[] { iL, iR, iT, iB });

            // An L shape: the notch at the top right is outside.
            Polygon2d pg = new Polygon2d(new Pt2d(0, 0), null);
            foreach (Pt2d pt2d in new[] { new Pt2d(4, 0), new Pt2d(4, 6), new Pt2d(10, 6), new Pt2d(10, 10), new Pt2d(0, 10) })
                pg.addPt2d(pt2d);
            Assert.True(pg.isContained(new Pt2d(2, 2)));
            Assert.True(pg.isContained(new Pt2d(8, 8)));
            Assert.False(pg.isContained(new Pt2d(8, 2)));

            Line2d ln = new Line2d(new Pt2d(0, 0), new Pt2d(10, 0), null);
            // (5, 1.5) is 1.5 off the segment, and (13, 0), which is 3 past its end, must count as
            // a miss.
            Assert.True(ln.isOver(new Pt2d(5, 1.5), 2));
            Assert.False(ln.isOver(new Pt2d(13, 0), 2));

            // The result must be a new Polygon2d: its fifth vertex (10, 10) becomes (20, 20) while
            // pg keeps 10.
            Shape2d sh = pg.convShWithConvPt2d(pt2d => new Pt2d(pt2d.dX * 2, pt2d.dY * 2));
            Assert.IsType<Polygon2d>(sh);
            Assert.Equal(20, sh.lstPt2d[4].X);
            Assert.Equal(10, pg.lstPt2d[4].X);
        }
    }
}
