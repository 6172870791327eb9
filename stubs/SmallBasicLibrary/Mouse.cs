// Stand-in for Microsoft.SmallBasic.Library, which no registry serves: a small replacement of our own,
// written from how the program calls it.
namespace Microsoft.SmallBasic.Library {
    public static class Mouse {
        // Set by the graphics window while its left button is held down.
        internal static volatile bool LeftDown;

        public static Primitive IsLeftButtonDown => LeftDown ? "True" : "False";
    }
}
