// Stand-in for Microsoft.SmallBasic.Library, which no registry serves: a small replacement of our own,
// written from how the program calls it.
using System;

namespace Microsoft.SmallBasic.Library {
    // The text window is the console.
    public static class TextWindow {
        private static bool written;

        public static void Write(Primitive data) {
            written = true;
            Console.Write(data);
        }

        public static void WriteLine(Primitive data) {
            written = true;
            Console.WriteLine(data);
        }

        // Once anything was written, waits for a key so that it can be read.
        public static void PauseIfVisible() {
            if (written) {
                Console.Write("Press any key to continue...");
                Console.ReadKey(true);
            }
        }
    }
}
