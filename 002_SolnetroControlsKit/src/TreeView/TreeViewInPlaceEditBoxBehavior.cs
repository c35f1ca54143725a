/*
 * Attached behaviour for the TextBox in a tree item template that edits the item in place. Once
 * enabled, the box follows the IsEditing value of its TreeViewItem: when it turns true the box
 * keeps its old text, takes the focus and selects all; Enter confirms and Escape cancels through
 * EndEdit. When IsEditing turns false it raises EditCompleted and pushes its text to the bound
 * source, or raises EditCancelled (or sees the changes discarded) and restores the text from there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace Solnetro.ControlsKit.TreeView;

/// <summary>Attached behaviour of the <see cref="TextBox"/> that edits a tree item in place.</summary>
public static class TreeViewInPlaceEditBoxBehavior
{
	/// <summary>Bubbles from the edit box when an edit was cancelled.</summary>
	public static readonly RoutedEvent EditCancelledEvent =
		EventManager.RegisterRoutedEvent("EditCancelled", RoutingStrategy.Bubble, typeof(EventHandler<EditCancelledEventArgs>), typeof(TreeViewInPlaceEditBoxBehavior));

	/// <summary>Bubbles from the edit box when an edit was confirmed.</summary>
	public static readonly RoutedEvent EditCompletedEvent =
		EventManager.RegisterRoutedEvent("EditCompleted", RoutingStrategy.Bubble, typeof(EventHandler<EditCompletedEventArgs>), typeof(TreeViewInPlaceEditBoxBehavior));

	/// <summary>Makes the TextBox the in-place edit box of the TreeViewItem around it.</summary>
	public static readonly DependencyProperty IsEnabledProperty =
		DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(TreeViewInPlaceEditBoxBehavior), new PropertyMetadata(false, OnIsEnabledChanged));

	/// <summary>Bound to the IsEditing value of the box's TreeViewItem.</summary>
	private static readonly DependencyProperty IsEditingProperty =
		DependencyProperty.RegisterAttached("IsEditing", typeof(bool), typeof(TreeViewInPlaceEditBoxBehavior), new PropertyMetadata(false, OnIsEditingChanged));

	private static readonly DependencyProperty OldTextProperty =
		DependencyProperty.RegisterAttached("OldText", typeof(string), typeof(TreeViewInPlaceEditBoxBehavior));

	public static void SetIsEnabled(DependencyObject obj, bool value) => obj.SetValue(IsEnabledProperty, value);

	private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var box = (TextBox)d;
		if ((bool)e.NewValue)
		{
			BindingOperations.SetBinding(box, IsEditingProperty, new Binding
			{
				Path = new PropertyPath(TreeViewInPlaceEditBehavior.IsEditingProperty),
				RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TreeViewItem), 1)
			});
			box.KeyDown += OnKeyDown;
		}
		else
		{
			BindingOperations.ClearBinding(box, IsEditingProperty);
			box.KeyDown -= OnKeyDown;
		}
	}

	private static void OnKeyDown(object sender, KeyEventArgs e)
	{
		if (e.Key is Key.Enter or Key.Escape && ((TextBox)sender).ParentOfType<TreeViewItem>() is { } item)
		{
			item.EndEdit(e.Key == Key.Escape);
			e.Handled = true;
		}
	}

	private static void OnIsEditingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var box = (TextBox)d;
		if ((bool)e.NewValue)
		{
			box.SetValue(OldTextProperty, box.Text);
			// Deferred until the item template has shown the box, since a hidden box takes no focus.
			box.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, () =>
			{
				box.Focus();
				box.SelectAll();
			});
			return;
		}

		var oldText = (string?)box.GetValue(OldTextProperty);
		// IsEditing turned false without a confirmation counts as cancelled.
		if (box.ParentOfType<TreeViewItem>() is { } item && TreeViewInPlaceEditBehavior.GetIsEditConfirmed(item))
		{
			var args = new EditCompletedEventArgs(oldText, box.Text);
			box.RaiseEvent(args);
			if (!args.DiscardChanges)
			{
				box.UpdateBindingSource(TextBox.TextProperty);
				return;
			}
		}
		else
			box.RaiseEvent(new EditCancelledEventArgs(oldText));
		box.UpdateBindingTarget(TextBox.TextProperty);
	}
}
