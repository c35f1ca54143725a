/*
 * Supplies three WPF resource keys tied to this type. Each resolves only to a resource declared
 * with the same type and identifier.
 */
using System.Windows;

namespace ZusiMeterGaugesLib.Common {
    public class Pantograph {

		public static ComponentResourceKey DataPath_DownKey => new ComponentResourceKey (typeof (Pantograph), "DataPath_Down");
		public static ComponentResourceKey SA_SymbolKey => new ComponentResourceKey (typeof (Pantograph), "SA_Symbol");
		public static ComponentResourceKey DataPath_UpKey => new ComponentResourceKey (typeof (Pantograph), "DataPath_Up");
    }

}
