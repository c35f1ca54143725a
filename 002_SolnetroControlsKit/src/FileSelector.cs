/*
 * Lets the user pick a file to open, a file to save or a folder through the Windows API Code Pack
 * dialogs, and holds the chosen path. Setting IsDialogOpen to true runs SelectFile. SelectFile
 * builds a dialog from Behavior, Filter, DefaultExt, InitialDirectory and Title, writes the chosen
 * path to SelectedFullPath, then sets IsDialogOpen back to false. A change of SelectedFullPath
 * derives SelectedFile and, optionally, InitialDirectory, updates the tooltip and raises
 * SelectedFileChanged. The tooltip shows the full path only while the path is wider than the
 * control, and it is checked again on every resize.
 */
using log4net;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Solnetro.ControlsKit
{
    /// <summary>
    /// Which dialog SelectFile opens: a file to open, a file to save or a folder.
    /// </summary>
    public enum FileSelectorBehavior
    {
        OpenFile,
        SaveFile,
        FolderPicker
    }

    /// <summary>
    /// Alle (Datei)Pfade ohne abschließenden Backslash verwenden!
    /// </summary>
    public class FileSelector : Control
    {
        /// <summary>
        /// Receives the text of any exception thrown while SelectFile builds or shows a dialog,
        /// because SelectFile logs such exceptions instead of passing them on.
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(typeof(FileSelector));

        /// <summary>
        /// True only while SelectFile runs. OnIsDialogOpen reads it so that a second request cannot
        /// open a dialog while one is already being handled.
        /// </summary>
        private bool _selectingFile;

        /// <summary>
        /// Defaults to OpenFile. Each change also writes IsFolderPicker through OnBehaviorChanged.
        /// </summary>
        public static readonly DependencyProperty BehaviorProperty =
            DependencyProperty.Register("Behavior", typeof(FileSelectorBehavior), typeof(FileSelector),
                                        new PropertyMetadata(FileSelectorBehavior.OpenFile,
                                                             OnBehaviorChanged));

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(FileSelector),
                                        new PropertyMetadata(default(CornerRadius)));

        public static readonly DependencyProperty DefaultExtProperty =
            DependencyProperty.Register("DefaultExt", typeof(string), typeof(FileSelector),
                                        new PropertyMetadata(null));

        public static readonly DependencyProperty DisableFilterBugFixProperty =
            DependencyProperty.Register("DisableFilterBugFix", typeof(bool), typeof(FileSelector),
                                        new PropertyMetadata(false));

        public static readonly DependencyProperty EnsureFileExistsProperty =
            DependencyProperty.Register("EnsureFileExists", typeof(bool), typeof(FileSelector),
                                        new PropertyMetadata(false));

        public static readonly DependencyProperty EnsurePathExistsProperty =
            DependencyProperty.Register("EnsurePathExists", typeof(bool), typeof(FileSelector),
                                        new PropertyMetadata(false));

        /// <summary>
        /// The filter string is a list of display-name and pattern pairs separated by '|'.
        /// SelectFile splits it and reads it two entries at a time.
        /// </summary>
        public static readonly DependencyProperty FilterProperty =
            DependencyProperty.Register("Filter", typeof(string), typeof(FileSelector),
                                        new PropertyMetadata("Alle Dateien|*.*"));

        public static readonly DependencyProperty InitialDirectoryProperty =
            DependencyProperty.Register("InitialDirectory", typeof(string), typeof(FileSelector),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Setting this to true is the trigger that opens the dialog. SelectFile resets it to false
        /// when it finishes, so setting it to true again opens a new dialog.
        /// </summary>
        public static readonly DependencyProperty IsDialogOpenProperty =
            DependencyProperty.Register("IsDialogOpen", typeof(bool), typeof(FileSelector),
                                        new PropertyMetadata(false, OnIsDialogOpen));

        /// <summary>
        /// Has no change callback, so writing IsFolderPicker never updates Behavior. The sync runs
        /// only from Behavior to IsFolderPicker.
        /// </summary>
        [Obsolete("Use BehaviorProperty instead.")]
        public static readonly DependencyProperty IsFolderPickerProperty =
            DependencyProperty.Register("IsFolderPicker", typeof(bool), typeof(FileSelector),
                                        new PropertyMetadata(false));

        /// <summary>
        /// Registered read-only, so only this class can write SelectedFile, through the private
        /// setter and this key. Outside code sees it through SelectedFileProperty.
        /// </summary>
        private static readonly DependencyPropertyKey _selectedFileKey =
            DependencyProperty.RegisterReadOnly("SelectedFile", typeof(string), typeof(FileSelector),
                                        new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedFileProperty = _selectedFileKey.DependencyProperty;

        /// <summary>
        /// The one value the dialog writes and outside code may also set. Its change callback
        /// derives SelectedFile, InitialDirectory and the tooltip from it.
        /// </summary>
        public static readonly DependencyProperty SelectedFullPathProperty =
            DependencyProperty.Register("SelectedFullPath", typeof(string), typeof(FileSelector),
                                        new PropertyMetadata(null, OnSelectedFullPathChanged));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(FileSelector),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Defaults to true, so each change of SelectedFullPath also moves InitialDirectory to the
        /// folder of the new path.
        /// </summary>
        public static readonly DependencyProperty UpdateInitialDirectoryProperty =
            DependencyProperty.Register("UpdateInitialDirectory", typeof(bool), typeof(FileSelector),
                                        new PropertyMetadata(true));

        //---------------------------------------------------------------------------------------
        // Events:
        //---------------------------------------------------------------------------------------

        /// <summary>
        /// Tritt auf, wenn sich der Wert der SelectedFile-Eigenschaft geändert hat.
        /// </summary>
        public event EventHandler SelectedFileChanged;

        //---------------------------------------------------------------------------------------
        // Properties:
        //---------------------------------------------------------------------------------------

        #region Properties

        #region Behavior

        /// <summary>
        /// Bestimmt wie die Datei ausgewählt wird.
        /// Standard ist <see cref="FileSelectorBehavior.OpenFile"/>.
        /// </summary>
        [Category("FileSelector")]
        public FileSelectorBehavior Behavior
        {
            get { return (FileSelectorBehavior)GetValue(BehaviorProperty); }
            set { SetValue(BehaviorProperty, value); }
        }

        /// <summary>
        /// Stores true in IsFolderPicker only for FolderPicker. OpenFile and any other value both
        /// give false.
        /// </summary>
        private static void OnBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FileSelector fs = d as FileSelector;
            if (fs != null)
            {
                // Synchronisieren mit der veralteten IsFolderPicker-Eigenschaft.
                fs.IsFolderPicker = (FileSelectorBehavior)e.NewValue == FileSelectorBehavior.FolderPicker;
            }
        }

        #endregion Behavior

        #region CornerRadius

        /// <summary>
        /// Erhält oder setzt den Grad der Rundung der Ecken
        /// des Elements.
        /// </summary>
        [Category("Darstellung")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        #endregion CornerRadius

        #region DefaultExt

        /// <summary>
        /// Erhält oder setzt eine Zeichenfolge, die die Standarderweiterung enthält.
        /// </summary>
        /// <remarks>
        /// Kann NULL oder eine leere Zeichenfolge sein.
        /// Wird nur verwendet wenn IsFolderPicker <code>false</code> ist.
        /// </remarks>
        [Category("FileSelector")]
        public string DefaultExt
        {
            get { return (string)GetValue(DefaultExtProperty); }
            set { SetValue(DefaultExtProperty, value); }
        }

        #endregion DefaultExt

        #region DisableFilterBugFix

        /// <summary>
        /// Erhält oder setzt ob der Filter-File-Bug behoben oder deaktiviert werden soll.
        /// </summary>
        /// <remarks>
        /// Ist <code>DisableFilterBugFix = false</code>, werden bei den Endungen im Filter ein führendes <code>*</code>
        /// und ein führender <code>.</code> entfernt, bevor sie an den Dialog übergeben werden.
        /// Ist <code>DisableFilterBugFix = true</code>, werden die Endungen unverändert übergeben.
        /// </remarks>
        [Category("FileSelector")]
        public bool DisableFilterBugFix
        {
            get { return (bool)GetValue(DisableFilterBugFixProperty); }
            set { SetValue(DisableFilterBugFixProperty, value); }
        }

        #endregion DisableFilterBugFix

        #region EnsureFileExists

        /// <summary>
        /// Erhält oder setz ob bei der Auswahl der Datei sichergestellt wird dass die Datei auch existiert.
        /// </summary>
        [Category("FileSelector")]
        public bool EnsureFileExists
        {
            get { return (bool)GetValue(EnsureFileExistsProperty); }
            set { SetValue(EnsureFileExistsProperty, value); }
        }

        #endregion EnsureFileExists

        #region EnsurePathExists

        /// <summary>
        /// Erhält oder setzt ob bei der Auswahl des Ordners sichergestellt wird dass der Zielordner auch existiert.
        /// </summary>
        [Category("FileSelector")]
        public bool EnsurePathExists
        {
            get { return (bool)GetValue(EnsurePathExistsProperty); }
            set { SetValue(EnsurePathExistsProperty, value); }
        }

        #endregion EnsurePathExists

        #region Filter

        /// <summary>
        /// Erhält oder setzt einen Dateifilter, mit dem die Optionen für den Dateityp für einen Datei-Speichern-unter-Dialog oder einen Datei-Öffnen-Dialog festgelegt werden.
        /// Der Standardwert ist <code>Alle Dateien|*.*</code>.
        /// </summary>
        /// <remarks>
        /// Erlaubt die Angabe mehrere Filter: <code>Word files|*.doc;*.docx|Text files|*.txt</code>.
        /// Wird ignoriert wenn IsFolderPicker <code>true</code> ist.
        /// </remarks>
        /// <value>Eine Zeichenfolge mit Leerzeichen, die Name/Typ-Paare für den Dateifilter enthält. Zum Beispiel könnte <code>Dokumentationsdateien|*.doc|Alle Dateien|*.*</code>  ein gültiger Filter sein.</value>
        [Category("FileSelector")]
        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        #endregion Filter

        #region InitialDirectory

        /// <summary>
        /// Erhält oder setzt den Ordner, der zuerst im Speichern-unter- oder Öffnen-Dialog angezeigt wird.
        /// </summary>
        [Category("FileSelector")]
        public string InitialDirectory
        {
            get { return (string)GetValue(InitialDirectoryProperty); }
            set { SetValue(InitialDirectoryProperty, value); }
        }

        #endregion InitialDirectory

        #region IsDialogOpen

        /// <summary>
        /// Erhält den Wert der <see cref="IsDialogOpenProperty"/>-Eigenschaft ab.
        /// </summary>
        [Category("FileSelector")]
        public bool IsDialogOpen
        {
            get { return (bool)GetValue(IsDialogOpenProperty); }
            set { SetValue(IsDialogOpenProperty, value); }
        }

        #endregion IsDialogOpen

        #region IsFolderPicker

        /// <summary>
        /// Erhält den Wert der <see cref="IsFolderPickerProperty"/>-Eigenschaft ab.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use Behavior instead.")]
        public bool IsFolderPicker
        {
            get { return (bool)GetValue(IsFolderPickerProperty); }
            set { SetValue(IsFolderPickerProperty, value); }
        }

        #endregion IsFolderPicker

        #region SelectedFile

        /// <summary>
        /// Erhält den Dateinamen des ausgewählten Artikels ab. (Nur-Lese-Eigenschaft)
        /// </summary>
        public string SelectedFile
        {
            get { return (string)GetValue(SelectedFileProperty); }
            private set { SetValue(_selectedFileKey, value); }
        }

        #endregion SelectedFile

        #region SelectedFullPath

        /// <summary>
        /// Erhält den den vollständigen Pfad des ausgewählten Artikels ab.
        /// </summary>
        [Category("FileSelector")]
        public string SelectedFullPath
        {
            get { return (string)GetValue(SelectedFullPathProperty); }
            set { SetValue(SelectedFullPathProperty, value); }
        }

        #endregion SelectedFullPath

        #region Title

        /// <summary>
        /// Erhält oder setzt den Title des Datei-Dialogs ab.
        /// </summary>
        /// <value>
        /// Der Title des Datei-Dialogs.
        /// </value>
        [Category("FileSelector")]
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        #endregion Title

        #region UpdateInitialDirectory

        /// <summary>
        /// Erhält oder setzt ob <see cref="InitialDirectory"/> nach der Auswahl der Datei aktualisiert werden soll.
        /// </summary>
        [Category("FileSelector")]
        public bool UpdateInitialDirectory
        {
            get { return (bool)GetValue(UpdateInitialDirectoryProperty); }
            set { SetValue(UpdateInitialDirectoryProperty, value); }
        }

        #endregion UpdateInitialDirectory

        #endregion Properties

        //---------------------------------------------------------------------------------------
        // Constructors:
        //---------------------------------------------------------------------------------------

        #region Constructors

        static FileSelector()
        {
            // Makes WPF look up the default style keyed by FileSelector instead of the style of
            // Control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FileSelector),
                new FrameworkPropertyMetadata(typeof(FileSelector)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSelector"/> class.
        /// </summary>
        public FileSelector()
        {
            // The tooltip depends on ActualWidth, so the width test runs again on every resize
            // with the current SelectedFullPath.
            SizeChanged += OnSizeChanged;
        }

        #endregion Constructors

        //---------------------------------------------------------------------------------------
        // Events:
        //---------------------------------------------------------------------------------------

        #region Events

        private static void OnIsDialogOpen(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as FileSelector).OnIsDialogOpen((bool)e.NewValue);
        }

        /// <summary>
        /// Called from the static callback for each real change of IsDialogOpen. SelectFile itself
        /// sets the value back to false, which lands here with false and does nothing.
        /// </summary>
        private void OnIsDialogOpen(bool newValue)
        {
            // The dialog opens only on a change to true while no selection is running. Setting the
            // value to true while it is already true raises no change, so no second dialog opens.
            if (newValue && !_selectingFile)
            {
                SelectFile();
            }
        }

        private static void OnSelectedFullPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as FileSelector).OnSelectedFullPathChanged(e.NewValue as string);
        }

        /// <summary>
        /// Keeps the derived values in step with the path. For example, "C:\Data\report.txt" gives
        /// SelectedFile "report.txt" and, when UpdateInitialDirectory is set, InitialDirectory
        /// "C:\Data".
        /// </summary>
        private void OnSelectedFullPathChanged(string fullPath)
        {
            // An empty string counts the same as null and clears all the derived values in the
            // else branch.
            if (!String.IsNullOrEmpty(fullPath))
            {
                if (UpdateInitialDirectory)
                {
                    // This overwrites any InitialDirectory set from outside, so the next dialog
                    // opens in the folder of the last chosen path.
                    InitialDirectory = Path.GetDirectoryName(fullPath);
                }
                SelectedFile = Path.GetFileName(fullPath);
                UpdateToolTip(fullPath);
            }
            else
            {
                if (UpdateInitialDirectory)
                {
                    InitialDirectory = null;
                }
                SelectedFile = null;
                // The tooltip is cleared here because UpdateToolTip leaves the tooltip unchanged
                // when it gets an empty path.
                ToolTip = null;
            }

            // Raised on both branches, so a clear also fires the event. It fires only after
            // SelectedFile, InitialDirectory and the tooltip already hold their new values.
            if (SelectedFileChanged != null)
            {
                SelectedFileChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Measures again with the current path. An empty path leaves the tooltip as it is.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateToolTip(SelectedFullPath);
        }

        #endregion Events

        //---------------------------------------------------------------------------------------
        // Methods:
        //---------------------------------------------------------------------------------------

        #region Methods

        private void SelectFile()
        {
            // Set before anything else so that any change of IsDialogOpen made while this method
            // runs cannot open another dialog. The finally block always resets it.
            _selectingFile = true;
            try
            {
                CommonFileDialog dialog;
                // FolderPicker copies only EnsurePathExists and OpenFile copies only
                // EnsureFileExists. Any other Behavior value falls through to the save dialog in
                // the last branch, which copies neither.
                if (Behavior == FileSelectorBehavior.FolderPicker)
                {
                    dialog = new CommonOpenFileDialog()
                    {
                        EnsurePathExists = EnsurePathExists,
                        IsFolderPicker = true,
                        Multiselect = false
                    };
                    // Because of the existing rule, "C:\Data\Projects" gives the parent "C:\Data"
                    // as the start folder. With a trailing backslash, "C:\Data\Projects\" would
                    // give "C:\Data\Projects" instead. This is why the class asks for paths
                    // without a closing backslash.
                    if (!String.IsNullOrEmpty(InitialDirectory))
                    {
                        // CommonOpenFileDialog erwartet ein beliebiges Element aus dem Ordner um den zu öffnenden Ordner zu ermitteln.
                        dialog.InitialDirectory = Path.GetDirectoryName(InitialDirectory);
                    }
                }
                else if (Behavior == FileSelectorBehavior.OpenFile)
                {
                    dialog = new CommonOpenFileDialog()
                    {
                        EnsureFileExists = EnsureFileExists,
                        IsFolderPicker = false,
                        Multiselect = false
                    };
                }
                else
                {
                    // The save dialog always asks before it overwrites an existing file.
                    dialog = new CommonSaveFileDialog()
                    {
                        OverwritePrompt = true
                    };
                }

                // Filter etc. gelten nur für Datei-Dialoge, nicht aber für den Ordner-Dialog.
                if (Behavior != FileSelectorBehavior.FolderPicker)
                {
                    // Only file dialogs get InitialDirectory unchanged, while the folder picker
                    // got its parent folder above. DefaultExt may be null or empty.
                    dialog.InitialDirectory = InitialDirectory;
                    dialog.DefaultExtension = DefaultExt;

                    // With an empty Filter no filter is added, and the dialog shows its own
                    // default.
                    if (!String.IsNullOrEmpty(Filter))
                    {
                        // Even indexes hold display names and odd indexes hold patterns. For
                        // example, "Word files|*.doc;*.docx|Text files|*.txt" gives four parts and
                        // two filters.
                        string[] filters = Filter.Split('|');



                        // When set, each pattern string goes to CommonFileDialogFilter exactly as
                        // written in Filter.
                        if (DisableFilterBugFix == true)
                        {
                            for (int i = 0; i < filters.Length; i += 2)
                            {
                                CommonFileDialogFilter filter = new CommonFileDialogFilter(filters[i], filters[i + 1]);
                                dialog.Filters.Add(filter);
                            }
                        }
                        else
                        {
                            // Each pass reads one name and its pattern. The pattern is rewritten
                            // before it goes to the filter, and the filter's stored extensions are
                            // then adjusted.
                            for (int i = 0; i < filters.Length; i += 2)
                            {
                                string extensions = filters[i + 1];

                                // Each ';'-separated pattern loses a leading '*' and then a
                                // leading '.', once each: "*.doc;*.docx" becomes "doc;docx". A
                                // pattern that starts with neither character is left as it is.
                                string[] patterns = extensions.Split(';');
                                for (int k = 0; k < patterns.Length; k++)
                                {
                                    extensions = patterns[k];
                                    if (extensions.StartsWith("*"))
                                    {
                                        extensions = extensions.Substring(1, extensions.Length - 1);
                                    }
                                    if (extensions.StartsWith("."))
                                    {
                                        extensions = extensions.Substring(1, extensions.Length - 1);
                                    }
                                    patterns[k] = extensions;
                                }
                                extensions = String.Join(";", patterns);

                                // Each remaining '.' is hidden as '|' before the string reaches
                                // the filter constructor. For example, "tar.gz" is passed as
                                // "tar|gz".
                                extensions = extensions.Replace('.', '|');

                                // ShowExtensions = false keeps the extensions out of the filter's
                                // display text, so the dialog shows the name from Filter as given.
                                CommonFileDialogFilter filter =
                                    new CommonFileDialogFilter(filters[i], extensions) { ShowExtensions = false };

                                // Turns each hidden '|' in the stored extensions back into '.', so
                                // "tar|gz" is stored as "tar.gz" again. The entry is removed and
                                // inserted at the same index, so the order of extensions stays the
                                // same.
                                for (int j = 0; j < filter.Extensions.Count; j++)
                                {
                                    extensions = filter.Extensions[j];

                                    if (extensions.IndexOf('|') > -1)
                                    {
                                        filter.Extensions.RemoveAt(j);
                                        filter.Extensions.Insert(j, extensions.Replace('|', '.'));
                                    }
                                }

                                dialog.Filters.Add(filter);
                            }
                        }
                    }
                }

                // An empty or null Title leaves the dialog's own title in place.
                if (!String.IsNullOrEmpty(Title))
                {
                    dialog.Title = Title;
                }

                // The dialog is disposed when this block ends, whether or not the user confirmed.
                using (dialog)
                {
                    // ShowDialog blocks until the dialog closes. Only Ok writes SelectedFullPath,
                    // so Cancel leaves the previous path and its derived values unchanged. For the
                    // folder picker, FileName holds the chosen folder.
                    if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                    {
                        SelectedFullPath = dialog.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failed dialog leaves
                // SelectedFullPath as it was and the finally block still runs.
                _log.Error(ex.ToString());
            }
            finally
            {
                // Cleared before IsDialogOpen is reset. The resulting change callback gets false
                // and opens nothing, so the order carries no risk of reopening.
                _selectingFile = false;
                // Resetting this lets a binding or caller open the dialog again by setting it to
                // true.
                IsDialogOpen = false;
            }
        }

        /// <summary>
        /// Sets the full path as the tooltip only when the path does not fit in the control's
        /// width, and clears it when it fits. An empty or null path leaves the tooltip unchanged.
        /// </summary>
        private void UpdateToolTip(string path)
        {
            if (!String.IsNullOrEmpty(path))
            {
                // The text is measured with the control's own font family, style, weight, stretch
                // and size, at the current DPI.
                Typeface typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
                FormattedText formattedText =
                    new FormattedText(
                        path,
                        System.Globalization.CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        typeface,
                        FontSize,
                        Foreground,
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                        VisualTreeHelper.GetDpi(this).PixelsPerDip
#pragma warning restore CS0618 // Typ oder Element ist veraltet
                    );
                // The whole unwrapped path width is compared against the full ActualWidth of the
                // control. A path exactly as wide as the control gets no tooltip.
                if (formattedText.Width > ActualWidth)
                {
                    ToolTip = path;
                }
                else
                {
                    ToolTip = null;
                }
            }
        }

        #endregion Methods
    } // class FileSelector
} // namespace Solnetro.ControlsKit
