/*
 * Declares an empty public class with no members or resource keys.
 */
using System.Windows;

namespace ZusiMeterGaugesLib.Common {
    public class LibraryResource {
    }

}
