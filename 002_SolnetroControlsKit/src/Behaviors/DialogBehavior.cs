/*
 * Attached property that makes a Window look like a dialog. Setting it to true hides the window
 * from the taskbar and hooks SourceInitialized, where the native window gets a modal-dialog frame,
 * no resizing and no large icon. The Obsolete attribute has its error flag set, so any code that
 * references the type fails to compile.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Solnetro.ControlsKit.Behaviors
{
	[Obsolete("Please use Solnetro.WPF.Behaviors.DialogBehavior", true)]
	public static class DialogBehavior
	{
		public static readonly DependencyProperty IsDialogProperty =
			DependencyProperty.RegisterAttached("IsDialog", typeof(bool), typeof(DialogBehavior), new PropertyMetadata(false, OnIsDialogChanged));

		public static bool IsDialog(DependencyObject d) {
			return (bool)d.GetValue(IsDialogProperty);
		}

		public static void SetIsDialog(DependencyObject d, bool value) {
			// Only a Window target is accepted; any other type, or null, throws. Setting the
			// property to false does not restore ShowInTaskbar.
			if(d is Window window) {
				window.SetValue(IsDialogProperty, value);

				if(value) {
					window.ShowInTaskbar = false;
				}
			} else {
				throw new InvalidOperationException($"{d?.GetType()} is not a valid type of target element of attached property 'IsDialog'. Target element have to be of type 'Window'");
			}
		}

		private static void OnIsDialogChanged(object sender, DependencyPropertyChangedEventArgs e) {
			if(sender == null) {
				throw new ArgumentNullException("sender");
			}

			Window? window = sender as Window;

			if(window is not null) {
				if((bool)e.NewValue) {
					// SourceInitialized is raised once the native handle exists, and the Win32
					// calls below need that handle. Removing a new delegate works because
					// delegates to the same static method compare equal.
					window.SourceInitialized += new EventHandler(SourceInitialized);
				} else {
					window.SourceInitialized -= new EventHandler(SourceInitialized);
				}
			}
		}

		private static void SourceInitialized(object sender, EventArgs e) {
			Window? window = sender as Window;
			if(window is not null) {
				window.ResizeMode = ResizeMode.NoResize;

				var interopHelper = new WindowInteropHelper(window);
				IntPtr hwnd = interopHelper.Handle;
				int exstyle = GetWindowLong(hwnd, GWL_EXSTYLE);
				// The OR keeps the existing extended style bits and adds the modal-frame bit.
				SetWindowLong(hwnd, GWL_EXSTYLE, exstyle | WS_EX_DLGMODALFRAME);
				// SWP_FRAMECHANGED makes Windows apply the new frame style, while the other flags
				// keep the window's size, position and z-order.
				SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);
				// A wParam of 1 selects the large icon, and the null lParam removes it.
				SendMessage(hwnd, WM_SETICON, new IntPtr(1), IntPtr.Zero);
			}
		}

		private const int GWL_EXSTYLE = -20;
		private const int WS_EX_DLGMODALFRAME = 0x0001;
		private const int SWP_NOSIZE = 0x0001;
		private const int SWP_NOMOVE = 0x0002;
		private const int SWP_NOZORDER = 0x0004;
		private const int SWP_FRAMECHANGED = 0x0020;
		private const uint WM_SETICON = 0x0080;

		[DllImport("user32.dll")]
		private static extern int GetWindowLong(IntPtr hwnd, int index);

		[DllImport("user32.dll")]
		private static extern void SetWindowLong(IntPtr hwnd, int index, int value);

		[DllImport("user32.dll")]
		private static extern void SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
	}
}
