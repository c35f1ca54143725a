/*
 * Stands in for the Solnetro.WPF library: finds an element by name below a given element.
 */
using System.Windows;

namespace Solnetro.WPF
{
    public static class DependencyObjectEx
    {
        /// <summary>
        /// Searches the logical tree of <paramref name="parent"/> for the element named
        /// <paramref name="name"/>.
        /// </summary>
        /// <returns>The element, or <see langword="null"/> if there is none.</returns>
        public static DependencyObject FindNamedChild(this DependencyObject parent, string name)
        {
            return LogicalTreeHelper.FindLogicalNode(parent, name);
        }
    }
}
