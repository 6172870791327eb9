// Stand-in for Microsoft.SmallBasic.Library, which no registry serves: a small replacement of our own,
// written from how the program calls it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.SmallBasic.Library {
    // A value: a number or a text, or an array of values by index. Numbers are kept as their text.
    public struct Primitive {
        private readonly string text;
        private readonly Dictionary<string, Primitive> items;

        private Primitive(string text, Dictionary<string, Primitive> items) {
            this.text = text;
            this.items = items;
        }

        public static implicit operator Primitive(string value) => new Primitive(value, null);

        public static implicit operator Primitive(int value) => (double)value;

        public static implicit operator Primitive(double value) => value.ToString(CultureInfo.InvariantCulture);

        public override string ToString() => text ?? "";

        private bool IsNumber(out double number) =>
            double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);

        // A value that is not a number counts as 0.
        internal double ToNumber() {
            IsNumber(out double number);
            return number;
        }

        public static Primitive operator +(Primitive left, Primitive right) =>
            left.IsNumber(out double l) && right.IsNumber(out double r) ? l + r : (Primitive)(left.ToString() + right);

        public static Primitive operator -(Primitive left, Primitive right) => left.ToNumber() - right.ToNumber();

        public static Primitive operator *(Primitive left, Primitive right) => left.ToNumber() * right.ToNumber();

        public static Primitive operator /(Primitive left, Primitive right) => left.ToNumber() / right.ToNumber();

        // Numbers compare as numbers, anything else as text.
        private static Primitive Compare(Primitive left, Primitive right, Func<int, bool> holds) =>
            holds(left.IsNumber(out double l) && right.IsNumber(out double r)
                ? l.CompareTo(r) : string.CompareOrdinal(left.ToString(), right.ToString())) ? "True" : "False";

        public static Primitive operator ==(Primitive left, Primitive right) => Compare(left, right, order => order == 0);

        public static Primitive operator !=(Primitive left, Primitive right) => Compare(left, right, order => order != 0);

        public static Primitive operator <(Primitive left, Primitive right) => Compare(left, right, order => order < 0);

        public static Primitive operator >(Primitive left, Primitive right) => Compare(left, right, order => order > 0);

        public static Primitive operator <=(Primitive left, Primitive right) => Compare(left, right, order => order <= 0);

        public static Primitive operator >=(Primitive left, Primitive right) => Compare(left, right, order => order >= 0);

        public static bool ConvertToBoolean(Primitive value) =>
            string.Equals(value.text, "true", StringComparison.OrdinalIgnoreCase);

        // A value that is not an array reads as an empty array, and an index with no value as empty text.
        public static Primitive GetArrayValue(Primitive array, Primitive index) =>
            array.items != null && array.items.TryGetValue(index.ToString(), out Primitive value) ? value : "";

        // Gives a new array: the one given, with the index set.
        public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index) {
            var items = array.items == null
                ? new Dictionary<string, Primitive>() : new Dictionary<string, Primitive>(array.items);
            items[index.ToString()] = value;
            return new Primitive(null, items);
        }
    }
}
