// Stand-in for Microsoft.SmallBasic.Library, which no registry serves: a small replacement of our own,
// written from how the program calls it.
using System;

namespace Microsoft.SmallBasic.Library {
    public static class Math {
        private static readonly Random random = new Random();

        // A whole number from 1 to maxNumber.
        public static Primitive GetRandomNumber(Primitive maxNumber) => random.Next(1, (int)maxNumber.ToNumber() + 1);
    }
}
