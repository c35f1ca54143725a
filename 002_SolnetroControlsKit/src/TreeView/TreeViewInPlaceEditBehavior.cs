/*
 * Argument types for the edit-cancelled and edit-completed routed events. Each constructor binds
 * its instance to the matching event of TreeViewInPlaceEditBoxBehavior, so callers never pass the
 * routed event themselves. TreeViewInPlaceEditBehavior holds the edit state of a tree item as
 * attached properties, which TreeViewEx writes and the edit box follows.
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

/// <summary>Attached properties that hold the in-place edit state of a tree item.</summary>
public static class TreeViewInPlaceEditBehavior
{
	/// <summary>True while the item is edited in place.</summary>
	public static readonly DependencyProperty IsEditingProperty =
		DependencyProperty.RegisterAttached("IsEditing", typeof(bool), typeof(TreeViewInPlaceEditBehavior), new PropertyMetadata(false));

	/// <summary>Set by EndEdit before IsEditing turns false when the edit was cancelled.</summary>
	public static readonly DependencyProperty IsEditCancelledProperty =
		DependencyProperty.RegisterAttached("IsEditCancelled", typeof(bool), typeof(TreeViewInPlaceEditBehavior), new PropertyMetadata(false));

	/// <summary>Set by EndEdit before IsEditing turns false when the edit was confirmed.</summary>
	public static readonly DependencyProperty IsEditConfirmedProperty =
		DependencyProperty.RegisterAttached("IsEditConfirmed", typeof(bool), typeof(TreeViewInPlaceEditBehavior), new PropertyMetadata(false));

	public static bool GetIsEditing(DependencyObject obj) => (bool)obj.GetValue(IsEditingProperty);

	public static void SetIsEditing(DependencyObject obj, bool value) => obj.SetValue(IsEditingProperty, value);

	public static void SetIsEditCancelled(DependencyObject obj, bool value) => obj.SetValue(IsEditCancelledProperty, value);

	public static bool GetIsEditConfirmed(DependencyObject obj) => (bool)obj.GetValue(IsEditConfirmedProperty);

	public static void SetIsEditConfirmed(DependencyObject obj, bool value) => obj.SetValue(IsEditConfirmedProperty, value);
}
