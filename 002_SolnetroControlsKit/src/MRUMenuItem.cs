/*
 * Keeps a short list of recent file paths as child menu items under one menu item. Each child
 * holds its full path as its CommandParameter and runs one shared routed command. The command
 * binding on the parent catches that command and raises OpenMRU with the path. Paths are matched
 * case-insensitively, and long ones are shortened for display, with the full path shown as a
 * tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Text.RegularExpressions;

namespace Solnetro.ControlsKit
{
    /// <summary>
    /// Carries the path of the chosen entry, taken from the child item's CommandParameter.
    /// </summary>
    public class OpenMRUEventArgs : EventArgs
    {
        public string Path { get; private set; }

        public OpenMRUEventArgs(string path)
        {
            Path = path;
        }
    }

    public delegate void OpenMRUEventHandler(object sender, OpenMRUEventArgs e);

    public class MRUMenuItem : MenuItem
    {
        /// <summary>
        /// One command shared by all child items. The command text is empty, because each child
        /// sets its own Header.
        /// </summary>
        private static readonly RoutedUICommand _cmdOpenMRU =
            new RoutedUICommand("", "OpenMRU", typeof(MRUMenuItem));

        /// <summary>
        /// The default is 4. The coerce callback raises any value below 1 to 1.
        /// </summary>
        public static readonly DependencyProperty MaxEntriesProperty =
            DependencyProperty.Register("MaxEntries", typeof(int), typeof(MRUMenuItem),
                                        new PropertyMetadata(4, null, OnCoerceMaxEntries));

        public event OpenMRUEventHandler OpenMRU;

        /// <summary>
        /// Gets or sets the max entries.
        /// </summary>
        /// <remarks>≥ 1.</remarks>
        public int MaxEntries
        {
            get { return (int)GetValue(MaxEntriesProperty); }
            set { SetValue(MaxEntriesProperty, value); }
        }

        /// <summary>
        /// Gets the MRU entries.
        /// </summary>
        /// <value>The MRU entries.</value>
        public List<string> MRUEntries
        {
            // Returns a new list on every call, in menu order, so changing the returned list does
            // not change the menu.
            get
            {
                return GetMRUEntries().ToList();
            }
        }

        static MRUMenuItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MRUMenuItem),
                new FrameworkPropertyMetadata(typeof(MRUMenuItem)));
        }

        /// <summary>
        /// The binding always reports that the command can run. Executing it calls OnOpenMRU with
        /// the child's CommandParameter as the parameter.
        /// </summary>
        public MRUMenuItem()
        {
            CommandBinding cmdBinding =
                new CommandBinding(_cmdOpenMRU,
                                   OnOpenMRU,
                                   delegate(object o, CanExecuteRoutedEventArgs a) { a.CanExecute = true; });
            CommandBindings.Add(cmdBinding);
        }


        public void Add(string value)
        {
            MenuItem mi = FindItem(value);
            if (mi != null)
            {
                // A path that is already in the list, compared without regard to case, is moved to
                // the top. It keeps its original header text.
                int idx = Items.IndexOf(mi);
                if (idx != 0)
                {
                    Items.Remove(mi);
                    Items.Insert(0, mi);
                }
            }
            else
            {
                // A new path on a full menu goes to the top, and the last entries make room for it.
                bool full = Items.Count >= MaxEntries;
                while (Items.Count >= MaxEntries)
                {
                    Items.RemoveAt(Items.Count - 1);
                }

                string shorten;
                // Paths are shortened for display at a limit of 64 characters. The tooltip with
                // the full path is set only when shortening took place.
                bool hasShorten = ShortenPath(value, 64, out shorten);

                mi = new MenuItem() { Command = _cmdOpenMRU, CommandParameter = value };
                // The number comes from the item count at the time the item is added, so the third
                // item added reads "3 ...". Headers are not renumbered when items are moved or
                // removed.
                mi.Header = string.Format("{0} {1}", Items.Count + 1, shorten);
                if (hasShorten)
                {
                    mi.ToolTip = value;
                }
                if (full)
                {
                    Items.Insert(0, mi);
                }
                else
                {
                    Items.Add(mi);
                }
            }
        }

        /// <summary>
        /// Adds the paths in the order given, each through Add, so the limit and duplicate rules
        /// apply to each one.
        /// </summary>
        public void AddRange(IEnumerable<string> values)
        {
            foreach (string value in values)
            {
                Add(value);
            }
        }

        public void Clear()
        {
            Items.Clear();
        }

        public void Remove(string value)
        {
            // Removes only the first item whose path matches without regard to case. The loop
            // stops right after the removal.
            foreach (MenuItem mi in Items)
            {
                if (string.Compare(mi.CommandParameter as string, value, true) == 0)
                {
                    Items.Remove(mi);
                    break;
                }
            }
        }

        private static object OnCoerceMaxEntries(DependencyObject d, object baseValue)
        {
            // Turns 0 or -3 into 1. Lowering the value does not remove items that are already in
            // the menu.
            return Math.Max(1, (int)baseValue);
        }

        /// <summary>
        /// Compares against each child's CommandParameter without regard to case. Returns null when
        /// nothing matches.
        /// </summary>
        private MenuItem FindItem(string path)
        {
            foreach (MenuItem mi in Items)
            {
                if (string.Compare(mi.CommandParameter as string, path, true) == 0)
                {
                    return mi;
                }
            }
            return null;
        }

        private IEnumerable<string> GetMRUEntries()
        {
            foreach (MenuItem mi in Items)
            {
                yield return mi.CommandParameter as string;
            }
        }

        /// <summary>
        /// Raises OpenMRU only when a handler is attached, and passes the executed command's
        /// parameter as the path.
        /// </summary>
        private void OnOpenMRU(object sender, ExecutedRoutedEventArgs e)
        {
            if (OpenMRU != null)
            {
                OpenMRU(sender, new OpenMRUEventArgs((string)e.Parameter));
            }
        }

        /// <summary>
        /// Each pass replaces the first folder segment, together with any "...\" right before it,
        /// by a single "...\". For example, "C:\Users\Docs\file.txt" becomes "C:\...\Docs\file.txt"
        /// and then "C:\...\file.txt". The drive part "C:" never matches, because ':' is not a word
        /// character.
        /// </summary>
        private static bool ShortenPath(string path, int maxLength, out string shortenedPath)
        {
            bool hasShorten = false;
            shortenedPath = path;
            Regex regex = new Regex(@"(\.\.\.\\)?\w+\\");

            while (shortenedPath.Length > maxLength)
            {
                // When no folder segment is left to collapse, the loop stops, even if the result
                // is still longer than maxLength.
                if (regex.IsMatch(shortenedPath))
                {
                    shortenedPath = regex.Replace(shortenedPath, @"...\", 1);
                    hasShorten = true;
                }
                else
                {
                    break;
                }
            }

            return hasShorten;
        }
    } // class MRUMenuItem
} // namespace Solnetro.ControlsKit
