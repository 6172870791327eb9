// Stand-in for Microsoft.SmallBasic.Library, which no registry serves: a small replacement of our own,
// written from how the program calls it.
using System.Drawing;
using System.Threading;

namespace Microsoft.SmallBasic.Library {
    // The turtle is drawn over the picture, so it leaves no mark; only its moves draw, in the pen colour.
    public static class Turtle {
        private static PointF at;
        private static double heading; // degrees clockwise from facing up
        private static int speed = 5;
        private static bool shown;

        public static Primitive X { set { at.X = (float)value.ToNumber(); } }

        public static Primitive Y { set { at.Y = (float)value.ToNumber(); } }

        // 1 to 10: each turn and move waits less the faster it is, and not at all at 10.
        public static Primitive Speed { set { speed = (int)value.ToNumber(); } }

        public static void Show() {
            GraphicsWindow.Open();
            shown = true;
        }

        public static void TurnRight() {
            heading += 90;
            Wait();
        }

        public static void TurnLeft() {
            heading -= 90;
            Wait();
        }

        // Turns to face the point, then moves there drawing a line.
        public static void MoveTo(Primitive x, Primitive y) {
            var to = new PointF((float)x.ToNumber(), (float)y.ToNumber());
            heading = System.Math.Atan2(to.X - at.X, at.Y - to.Y) * 180 / System.Math.PI;
            Wait();
            PointF from = at;
            GraphicsWindow.Draw(graphics => graphics.DrawLine(GraphicsWindow.Pen, from, to));
            at = to;
        }

        private static void Wait() {
            Thread.Sleep((10 - speed) * 40);
        }

        internal static void Paint(Graphics graphics) {
            if (shown) {
                graphics.TranslateTransform(at.X, at.Y);
                graphics.RotateTransform((float)heading);
                graphics.FillPolygon(Brushes.Black, new[] { new Point(0, -10), new Point(7, 8), new Point(-7, 8) });
            }
        }
    }
}
