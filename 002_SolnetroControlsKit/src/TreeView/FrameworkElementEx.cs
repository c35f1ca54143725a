/*
 * Extension helpers that force one binding on an element to refresh, in either direction, through
 * the binding expression of the given property.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solnetro.ControlsKit.TreeView;

/// <summary>Collection of extensions for the <see cref="FrameworkElement"/> class.</summary>
public static class FrameworkElementEx
{
	/// <summary>
	/// Updates the element's target binding.
	/// </summary>
	/// <param name="element">The element.</param>
	/// <param name="property">The property.</param>
	/// <remarks>Does nothing if <paramref name="element"/> doesn't have a set binding.</remarks>
	public static void UpdateBindingTarget(this FrameworkElement element, DependencyProperty property)
	{
		// UpdateTarget re-reads the bound source and writes its value into the property.
		if (element.GetBindingExpression(property) is { } expr)
			expr.UpdateTarget();
	}

	/// <summary>
	/// Updates the element's source binding.
	/// </summary>
	/// <param name="element">The element.</param>
	/// <param name="property">The property.</param>
	/// <remarks>Does nothing if <paramref name="element"/> doesn't have a set binding.</remarks>
	public static void UpdateBindingSource(this FrameworkElement element, DependencyProperty property)
	{
		// UpdateSource pushes the property's current value to the bound source immediately.
		if (element.GetBindingExpression(property) is { } expr)
			expr.UpdateSource();
	}
}
