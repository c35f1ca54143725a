/*
 * Stands in for Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter of the Windows API
 * Code Pack: a display name and its extensions. The constructor splits the list at ',' and ';'
 * and keeps of each entry only the part after its last '.', so "*.txt" is stored as "txt".
 * ToString gives the "name|*.ext;*.ext" pair that a WPF file dialog's Filter takes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class CommonFileDialogFilter
    {
        private readonly string _displayName;

        public Collection<string> Extensions { get; } = new Collection<string>();

        /// <summary>
        /// True appends the patterns to the display name, as in "Text (*.txt)".
        /// </summary>
        public bool ShowExtensions { get; set; } = true;

        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            _displayName = displayName;
            foreach (string extension in extensionList.Split(',', ';'))
            {
                string trimmed = extension.Trim();
                Extensions.Add(trimmed.Substring(trimmed.LastIndexOf('.') + 1));
            }
        }

        public override string ToString()
        {
            string patterns = String.Join(";", Extensions.Select(e => "*." + e));
            string name = ShowExtensions ? String.Format("{0} ({1})", _displayName, patterns.Replace(";", ", ")) : _displayName;
            return name + "|" + patterns;
        }
    }
}
