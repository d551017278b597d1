using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace ServiceToolUart.Models
{
    /// <summary>
    /// One folder of the archive dialogs' folder tree; the tree starts at the drive roots, whose
    /// name is their path.
    /// </summary>
    public class TreeNode
    {
        private TreeNode[]? children;

        public TreeNode(string name) : this(name, name)
        {
        }

        private TreeNode(string name, string filePath)
        {
            Name = name;
            FilePath = filePath;
        }

        public string Name { get; }

        public string FilePath { get; }

        /// <summary>
        /// The subfolders, read once when first asked for; a folder that may not be read has none.
        /// </summary>
        public IEnumerable<TreeNode> Children => children ??= GetChildren();

        private TreeNode[] GetChildren()
        {
            try
            {
                return Directory.GetDirectories(FilePath)
                    .Select(x => new TreeNode(Path.GetFileName(x), x))
                    .ToArray();
            }
            catch (UnauthorizedAccessException e)
            {
                Trace.TraceError(e.ToString());
                return Array.Empty<TreeNode>();
            }
        }
    }
}
