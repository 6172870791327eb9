// Stand-in for Microsoft.SmallBasic.Library, which no registry serves: a small replacement of our own,
// written from how the program calls it.
namespace Microsoft.SmallBasic.Library.Internal {
    public static class SmallBasicApplication {
        // Nothing needs starting first: the graphics window opens when it is first used.
        public static void BeginProgram() {
        }

        // Waits while the graphics window is open; closing it ends the program.
        public static void EndProgram() {
            GraphicsWindow.WaitClosed();
        }
    }
}
