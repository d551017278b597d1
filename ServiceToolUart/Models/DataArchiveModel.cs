/*
 * Backs a dialog where the user moves files from a directory listing into an ordered target list,
 * in one of two modes fixed by the constructor flag. Selecting a tree node fills
 * CurrentDirectoryFileList with files whose extension Parameter allows and that are not already
 * targeted. AppendFile and RemoveFile move items between the two lists. In combine mode each
 * file's start and final dates are read through a data stream and cached, and files without a
 * readable range are left out. The up/down flags follow the selected target index so the order can
 * be changed before GetTargetFiles returns the paths.
 */
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Extensions;
using ServiceToolUart.File;
using ServiceToolUart.Properties;

namespace ServiceToolUart.Models
{
    public class DataArchiveModel : NotificationObject, IDisposable
    {
        #region Properties

        public ObservableSynchronizedCollection<FileInformation> CurrentDirectoryFileList { get; set; } = new();

        public ObservableSynchronizedCollection<FileInformation> TargetFileList { get; set; } = new();

        public IParameter Parameter
        {
            get => parameter;
            set
            {
                parameter = value;
                // Rebuilds the allowed extension list on each assignment: the extensions the
                // parameter reports plus the DDW resource extension, which is also the only entry
                // before any parameter is set.
                useExtensions = value.GetReferableExtensions().Concat(new[] { Resources.Text_ExtensionDDW }).ToArray();
            }
        }

        /// <summary>
        /// -1 means no target item is selected; UPDownChanged leaves both flags unchanged in that
        /// case.
        /// </summary>
        public ReactiveProperty<int> TargetSelectedIndex { get; set; } = new(-1);

        public ReactiveProperty<bool> CanUpList { get; set; } = new(false);

        public ReactiveProperty<bool> CanDownList { get; set; } = new(false);

        /// <summary>
        /// Fixed at construction; decides how file details are gathered and whether the move flags
        /// are maintained.
        /// </summary>
        public bool IsCombineDialog { get; }

        #endregion

        #region Fields

        private IParameter parameter;

        /// <summary>
        /// Keyed by path plus last write time, so a file changed on disk misses the cache and is
        /// read again; each value holds the start date at [0] and the final date at [1].
        /// </summary>
        private Dictionary<string, List<DateTime>> rangeCache = new();

        private string[] useExtensions { get; set; } = [Resources.Text_ExtensionDDW];

        private string SelectedDirectory { get; set; }

        /// <summary>
        /// GetRange opens every file with this fixed type and version 0.
        /// </summary>
        private FileType CombineFileType => FileType.DD5;

        private int CombineFileVersion => 0;

        #endregion

        public DataArchiveModel(bool isCombine)
        {
            IsCombineDialog = isCombine;
        }

        /// <summary>
        /// Remembers the directory so RemoveFile can tell whether a removed item belongs back in
        /// the visible list; the list is cleared and refilled, skipping files already in
        /// TargetFileList.
        /// </summary>
        public void SetFileList(TreeNode selectedNode)
        {
            SelectedDirectory = selectedNode.FilePath;
            CurrentDirectoryFileList.Clear();
            GetFiles(selectedNode.FilePath).Iterate(x => CurrentDirectoryFileList.Add(x));
        }

        public void AppendFile(IList selectedItems)
        {
            if (selectedItems.Count == 0)
            {
                return;
            }

            // The selection is copied first, so removing items from the source list, which can
            // change a bound selection collection, does not disturb the enumeration.
            selectedItems.OfType<FileInformation>().ToArray().Iterate(x =>
            {
                CurrentDirectoryFileList.Remove(x);
                TargetFileList.Add(x);
            });

            // Only the combine dialog keeps the up/down flags in step with the target list's size.
            if (IsCombineDialog)
            {
                UPDownChanged();
            }
        }

        public void RemoveFile(IList selectedItems)
        {
            if (selectedItems.Count == 0)
            {
                return;
            }

            selectedItems.OfType<FileInformation>().ToArray().Iterate(x =>
            {
                TargetFileList.Remove(x);
                // A removed file returns to the visible list only when it came from the directory
                // currently shown, compared case-insensitively; files picked from another
                // directory just leave the target list.
                if (string.Equals(SelectedDirectory, Path.GetDirectoryName(x.FilePath), StringComparison.InvariantCultureIgnoreCase))
                {
                    CurrentDirectoryFileList.Add(x);
                }
            });

            // Removal can shift indexes, so the selection is cleared and both move buttons are
            // disabled.
            if (IsCombineDialog)
            {
                TargetSelectedIndex.Value = -1;
                CanUpList.Value = false;
                CanDownList.Value = false;
            }
        }

        /// <summary>
        /// Callers are expected to gate these on CanUpList and CanDownList, which keep the
        /// destination index inside the list.
        /// </summary>
        public void UpListItem(int selectedIndex)
        {
            TargetFileList.Move(selectedIndex, selectedIndex - 1);
        }

        public void DownListItem(int selectedIndex)
        {
            TargetFileList.Move(selectedIndex, selectedIndex + 1);
        }

        public void UPDownChanged()
        {
            if (TargetSelectedIndex.Value == -1)
            {
                return;
            }

            // Up is allowed unless the item is first or past the end; down only when it is not
            // last. With three items and index 2, CanUpList is true and CanDownList is false.
            CanUpList.Value = !(TargetSelectedIndex.Value == 0 || TargetSelectedIndex.Value > TargetFileList.Count - 1);
            CanDownList.Value = TargetSelectedIndex.Value < TargetFileList.Count - 1;
        }

        public void UPDownChanged(IList selectedItems)
        {
            // A selection of two or more items disables both moves; a single or empty selection
            // leaves the flags as they are.
            if (selectedItems == null || selectedItems.Count < 2)
            {
                return;
            }

            CanUpList.Value = false;
            CanDownList.Value = false;
        }

        /// <summary>
        /// Paths come back in the list's current order, so any reordering done with the move
        /// buttons is kept.
        /// </summary>
        public IEnumerable<string> GetTargetFiles()
        {
            var list = new List<string>();
            foreach (var item in TargetFileList)
            {
                var filePath = System.Convert.ToString(item.FilePath);
                list.Add(filePath);
            }

            return list;
        }

        public void Dispose()
        {
            TargetSelectedIndex.Dispose();
        }

        private FileInformation[] GetFiles(string rootPath)
        {
            try
            {
                // Files are filtered by extension and by not already being targeted, then mapped
                // per mode; combine-mode entries come back null when no date range can be read and
                // are dropped.
                return Directory.GetFiles(rootPath)
                    .Where(x => IsTargetExtension(x) && !IsSelectedFile(x))
                    .Select(x => IsCombineDialog ? GetConbineFileInfo(x) : GetConpressFileInfo(x))
                    .Where(x => x != null)
                    .ToArray()!;
            }
            catch (UnauthorizedAccessException e)
            {
                // A directory that cannot be listed yields an empty result after the error is
                // traced, instead of throwing to the caller.
                Trace.TraceError(e.ToString());
                return Array.Empty<FileInformation>();
            }
        }

        private FileInformation? GetConbineFileInfo(string path)
        {
            // The bounds start at the extremes and are overwritten by GetRange when a range is
            // found.
            var startDate = DateTime.MinValue;
            var finalDate = DateTime.MaxValue;
            if (GetRange(path, ref startDate, ref finalDate))
            {
                var file = new System.IO.FileInfo(path);
                return new FileInformation()
                {
                    FilePath = path,
                    FileName = file.Name,
                    Size = file.Length.ToString(),
                    UpdateDate = file.LastWriteTime.ToString(),
                    StartDate = startDate.ToString(),
                    FinalDate = finalDate.ToString()
                };
            }

            return null;
        }

        /// <summary>
        /// Outside combine mode only size and write time are filled in, and the file is not opened.
        /// </summary>
        private FileInformation GetConpressFileInfo(string path)
        {
            var file = new System.IO.FileInfo(path);
            return new FileInformation()
            {
                FilePath = path,
                FileName = file.Name,
                Size = file.Length.ToString(),
                UpdateDate = file.LastWriteTime.ToString()
            };
        }

        /// <summary>
        /// Serves the range from the cache when path and write time match; otherwise it opens the
        /// file through FileStreamFactory with the serial communication format from Parameter, so
        /// Parameter must be set before any combine listing.
        /// </summary>
        public bool GetRange(string path, ref DateTime startDate, ref DateTime finalDate)
        {
            var file = new System.IO.FileInfo(path);
            var key = $"{path}_{file.LastWriteTime}";
            if (rangeCache != null && rangeCache.ContainsKey(key))
            {
                startDate = rangeCache[key][0];
                finalDate = rangeCache[key][1];
                return true;
            }
            var factory = new FileStreamFactory();
            using (var stream = factory.GetFileStream(CombineFileType, CombineFileVersion, Parameter.SerialSetting.Value.CommunicationFormat, path, FileMode.Open))
            {
                using (var reader = (DataFileStream)stream)
                {
                    // An unreadable range returns false and is not cached, so the file is read
                    // again on the next listing.
                    if (!reader.GetRange(ref startDate, ref finalDate))
                    {
                        return false;
                    }

                    rangeCache.Add(key, [startDate, finalDate]);
                }
            }

            return true;
        }

        private bool IsTargetExtension(string filePath)
        {
            // Path.GetExtension includes the leading dot and is compared case-insensitively
            // against each allowed entry as stored.
            return useExtensions.Any(x => string.Equals(Path.GetExtension(filePath), x, StringComparison.InvariantCultureIgnoreCase));
        }

        private bool IsSelectedFile(string filePath)
        {
            // A case-insensitive path match keeps a file that is already in the target list out of
            // the directory listing.
            return TargetFileList.Any(x => string.Equals(filePath, x.FilePath, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
