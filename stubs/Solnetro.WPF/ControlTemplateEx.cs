/*
 * Stands in for the Solnetro.WPF library: looks up a template part that the control cannot do
 * without.
 */
using System;
using System.Windows;

namespace Solnetro.WPF
{
    public static class ControlTemplateEx
    {
        /// <summary>
        /// Finds the part <paramref name="name"/> of <paramref name="template"/> as applied to
        /// <paramref name="templatedParent"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">The part is missing or not a <typeparamref name="T"/>.</exception>
        public static T FindMandatoryTemplatePart<T>(this FrameworkTemplate template, string name, FrameworkElement templatedParent)
            where T : class
        {
            return template.FindName(name, templatedParent) as T
                ?? throw new InvalidOperationException($"The template of {templatedParent.GetType().Name} lacks the part {name} of type {typeof(T).Name}.");
        }
    }
}
