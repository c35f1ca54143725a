/*
 * Code behind of the example window: the version it edits, the tree it shows, and the handlers
 * that join the FileSelector with the MRU menu and start and check in-place edits of the tree.
 */
using Solnetro.ControlsKit;
using Solnetro.ControlsKit.TreeView;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ControlsKitExample
{
    /// <summary>
    /// A named tree node with its child nodes.
    /// </summary>
    public class Node
    {
        public string Name { get; set; } = "";

        public List<Node> Children { get; } = new List<Node>();
    }

    public partial class MainWindow : Window
    {
        private TreeViewItem? _selectedItem;

        public Version AppVersion { get; set; } = new Version(1, 2, 3, 4);

        public MainWindow()
        {
            InitializeComponent();
            DataContext = this;

            Node root = new Node() { Name = "Strecke" };
            root.Children.Add(new Node() { Name = "Bahnhof A" });
            root.Children.Add(new Node() { Name = "Bahnhof B" });
            _tree.ItemsSource = new List<Node>() { root };
            _tree.AddHandler(TreeViewInPlaceEditBoxBehavior.EditCompletedEvent,
                             new EventHandler<EditCompletedEventArgs>(OnEditCompleted));
        }

        private void OnSelectedFileChanged(object? sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(_fileSelector.SelectedFullPath))
            {
                _mru.Add(_fileSelector.SelectedFullPath);
            }
        }

        private void OnOpenMRU(object sender, OpenMRUEventArgs e)
        {
            _fileSelector.SelectedFullPath = e.Path;
        }

        private void OnTreeItemSelected(object sender, RoutedEventArgs e)
        {
            _selectedItem = (TreeViewItem)e.OriginalSource;
        }

        private void OnTreeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                _selectedItem?.BeginEdit();
            }
        }

        private void OnRenameClick(object sender, RoutedEventArgs e)
        {
            _selectedItem?.BeginEdit();
        }

        /// <summary>
        /// An empty name is not taken; the box shows the old name again.
        /// </summary>
        private void OnEditCompleted(object? sender, EditCompletedEventArgs e)
        {
            e.DiscardChanges = String.IsNullOrWhiteSpace(e.NewValue);
        }
    }
}
