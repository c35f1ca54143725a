/*
 * Assembly attributes: the default styles of the controls are in Themes/Generic.xaml of this
 * assembly, and there are no theme-specific dictionaries.
 */
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
