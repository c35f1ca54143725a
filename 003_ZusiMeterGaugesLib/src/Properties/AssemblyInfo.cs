/*
 * Assembly attributes: the default styles of the gauges and the resources behind the library's
 * ComponentResourceKeys are in Themes/Generic.xaml of this assembly; there are no theme-specific
 * dictionaries.
 */
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
