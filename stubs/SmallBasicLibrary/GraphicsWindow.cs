// Stand-in for Microsoft.SmallBasic.Library, which no registry serves: a small replacement of our own,
// written from how the program calls it.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library {
    // What is drawn goes onto a picture, which the window shows while the program's loop runs.
    public static class GraphicsWindow {
        internal static readonly object Sync = new object();
        internal static Bitmap Picture = new Bitmap(1, 1);
        internal static Pen Pen = new Pen(Color.Black, 2);
        private static SolidBrush brush = new SolidBrush(Color.Black);
        private static Form window;
        private static Thread thread;

        /// <summary>
        /// Width and Height can only be set in this stub, while in Small Basic they can also be
        /// read.
        /// </summary>
        public static Primitive Width { set { Resize((int)value.ToNumber(), Picture.Height); } }

        public static Primitive Height { set { Resize(Picture.Width, (int)value.ToNumber()); } }

        /// <summary>
        /// BrushColor and PenColor take colour names only, through Color.FromName, while Small
        /// Basic also takes hex text such as #FF0000.
        /// </summary>
        public static Primitive BrushColor { set { brush = new SolidBrush(Color.FromName(value.ToString())); } }

        public static Primitive PenColor { set { Pen = new Pen(Color.FromName(value.ToString()), 2); } }

        public static void FillRectangle(Primitive x, Primitive y, Primitive width, Primitive height) {
            Draw(graphics => graphics.FillRectangle(brush, Area(x, y, width, height)));
        }

        public static void DrawRectangle(Primitive x, Primitive y, Primitive width, Primitive height) {
            Draw(graphics => graphics.DrawRectangle(Pen, Area(x, y, width, height)));
        }

        private static Rectangle Area(Primitive x, Primitive y, Primitive width, Primitive height) =>
            new Rectangle((int)x.ToNumber(), (int)y.ToNumber(), (int)width.ToNumber(), (int)height.ToNumber());

        internal static void Draw(Action<Graphics> draw) {
            Open();
            lock (Sync) {
                using (Graphics graphics = Graphics.FromImage(Picture)) {
                    draw(graphics);
                }
            }
        }

        // The drawing area gets the new size and keeps what was drawn.
        private static void Resize(int width, int height) {
            Open();
            lock (Sync) {
                Bitmap old = Picture;
                Picture = new Bitmap(width, height);
                using (Graphics graphics = Graphics.FromImage(Picture)) {
                    graphics.Clear(Color.White);
                    graphics.DrawImageUnscaled(old, 0, 0);
                }
            }
            window.Invoke(new Action(() => window.ClientSize = new Size(width, height)));
        }

        // Opens the window on first use, on a thread of its own; closing it ends the program.
        internal static void Open() {
            if (window != null) {
                return;
            }
            var opened = new ManualResetEvent(false);
            thread = new Thread(() => {
                window = new Canvas();
                window.Load += (sender, e) => opened.Set();
                Application.Run(window);
                Environment.Exit(0);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            opened.WaitOne();
        }

        internal static void WaitClosed() {
            thread?.Join();
        }

        private sealed class Canvas : Form {
            public Canvas() {
                BackColor = Color.White;
                DoubleBuffered = true;
                new System.Windows.Forms.Timer { Interval = 40, Enabled = true }.Tick += (sender, e) => Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e) {
                lock (Sync) {
                    e.Graphics.DrawImageUnscaled(Picture, 0, 0);
                }
                Turtle.Paint(e.Graphics);
            }

            protected override void OnMouseDown(MouseEventArgs e) {
                Mouse.LeftDown |= e.Button == MouseButtons.Left;
            }

            protected override void OnMouseUp(MouseEventArgs e) {
                Mouse.LeftDown &= e.Button != MouseButtons.Left;
            }
        }
    }
}
