/*
 * Extension helpers for tree views. One searches up the visual tree for the closest ancestor of a
 * given type. The others read or write the in-place edit attached properties of
 * TreeViewInPlaceEditBehavior and hold no state of their own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Solnetro.ControlsKit.TreeView;

/// <summary>Collection of extension methods for the <see cref="System.Windows.Controls.TreeView"/> class.</summary>
public static class TreeViewEx
{
	/// <summary>Returns the nearest parent wich type is <typeparamref name="T"/>.</summary>
	/// <typeparam name="T">Needed parent type</typeparam>
	/// <param name="control">Element where search needed parent.</param>
	/// <returns>The nearest parent or null if no parent was found.</returns>
	public static T? ParentOfType<T>(this DependencyObject control) where T : DependencyObject
		=> ParentOfType<T>(control, null);

	/// <summary>Returns the nearest parent wich type is <typeparamref name="T"/> and satisfies the search rule.</summary>
	/// <typeparam name="T">Needed parent type</typeparam>
	/// <param name="control">Element where search needed parent.</param>
	/// <param name="filter">Search rule.</param>
	/// <returns>The nearest parent or null if no parent was found.</returns>
	public static T? ParentOfType<T>(this DependencyObject control, Predicate<T>? filter) where T : DependencyObject
	{
		// The search starts at the visual parent, so control itself is never returned even when it
		// is a T.
		var parent = VisualTreeHelper.GetParent(control);
		// Because && binds tighter than ||, a parent is skipped if it is not a T, or if it is a T
		// that the filter rejects. The walk then recurses upward and returns null once a parent is
		// null at the root.
		if (parent is not T foundParent || filter is not null && !filter(foundParent))
			return parent is not null ? ParentOfType<T>(parent, filter) : null;
		return foundParent;
	}

	/// <summary>Returns whether the active edit mode of the element.</summary>
	/// <param name="obj">The element.</param>
	/// <returns>True if the element in edit mode.</returns>
	public static bool IsEditing(this DependencyObject obj)
		=> TreeViewInPlaceEditBehavior.GetIsEditing(obj);

	/// <summary>Switches the control to edit mode.</summary>
	/// <param name="obj">The element.</param>
	public static void BeginEdit(this DependencyObject obj)
		=> TreeViewInPlaceEditBehavior.SetIsEditing(obj, true);

	/// <summary>Completes the element's active edit mode.</summary>
	/// <param name="obj">The element.</param>
	/// <param name="cancel">Whether to cancel editing.</param>
	public static void EndEdit(this DependencyObject obj, bool cancel = true)
	{
		// Both outcome flags are set before IsEditing is cleared, so they already hold the result
		// when IsEditing changes. With the default cancel of true, a bare EndEdit() cancels the
		// edit.
		TreeViewInPlaceEditBehavior.SetIsEditCancelled(obj, cancel);
		TreeViewInPlaceEditBehavior.SetIsEditConfirmed(obj, !cancel);
		TreeViewInPlaceEditBehavior.SetIsEditing(obj, false);
	}
}
