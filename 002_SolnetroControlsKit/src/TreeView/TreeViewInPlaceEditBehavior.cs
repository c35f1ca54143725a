/*
 * Argument types for the edit-cancelled and edit-completed routed events. Each constructor binds
 * its instance to the matching event of TreeViewInPlaceEditBoxBehavior, so callers never pass the
 * routed event themselves.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solnetro.ControlsKit.TreeView;

/// <summary>Event arguments of the <see cref="TreeViewInPlaceEditBoxBehavior.EditCancelledEvent"/> routed event.</summary>
public class EditCancelledEventArgs : RoutedEventArgs
{
	/// <summary>The old value of the edited element.</summary>
	public string? OldValue { get; private set; }

	/// <summary>Constructor.</summary>
	/// <param name="oldValue">The old value of the edited element.</param>
	public EditCancelledEventArgs(string? oldValue)
		: base(TreeViewInPlaceEditBoxBehavior.EditCancelledEvent)
	{
		// The values are fixed at construction, so handlers can read them but not change them.
		OldValue = oldValue;
	}
}

/// <summary>Event arguments of the <see cref="TreeViewInPlaceEditBoxBehavior.EditCompletedEvent"/> routed event.</summary>
public class EditCompletedEventArgs : RoutedEventArgs
{
	/// <summary>Whether to reset the changes.</summary>
	public bool DiscardChanges { get; set; }

	/// <summary>The new value of the edited element.</summary>
	public string? NewValue { get; private set; }

	/// <summary>The old value of the edited element.</summary>
	public string? OldValue { get; private set; }

	/// <summary>Constructor.</summary>
	/// <param name="oldValue">The old value of the edited element.</param>
	/// <param name="newValue">The new value of the edited element.</param>
	public EditCompletedEventArgs(string? oldValue, string? newValue) : base(TreeViewInPlaceEditBoxBehavior.EditCompletedEvent)
	{
		// Unlike the two values, DiscardChanges has a public setter and starts false. A handler
		// can set it to ask that the changes be reset.
		NewValue = newValue;
		OldValue = oldValue;
	}
}
