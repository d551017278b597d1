/*
 * Gives indexed, lazily loaded access to a data file's records. Each decoded frame is cached by
 * index, and the record count is cached until ResetCount. Force replaces the cache by reading
 * every frame at once, optionally compacting them, and sorting them by time. Enumeration reads
 * straight from the stream through LazyFrameEnumerator, not from the cache. The list owns the
 * stream and disposes it.
 */
using ServiceToolUart.Entity;
using System;
using System.Collections.Generic;

namespace ServiceToolUart.File
{

    public class LazyFrameList : IEnumerable<FrameBuffer>, IDisposable
    {
        int? _count = null;
        /// <summary>
        /// Index-to-frame cache, filled one entry at a time by the indexer or all at once by Force;
        /// ResetCount does not clear it.
        /// </summary>
        readonly Dictionary<int, FrameBuffer> _cache;
        readonly DataFileStream _baseStream;
        object _syncObject;

        public LazyFrameList(DataFileStream baseStream)
        {
            this._baseStream = baseStream;
            this._cache = new Dictionary<int, FrameBuffer>();
            this._syncObject = new object();
        }

        public FrameBuffer this[int index]
        {
            get
            {
                // Reading Count here loads the record count on first use; a valid index runs from
                // 0 to Count - 1.
                if (index < 0 || Count - 1 < index)
                    throw new IndexOutOfRangeException(); ;

                FrameBuffer result;
                if (!_cache.TryGetValue(index, out result))
                {
                    result = _baseStream.GetRecord(index);
                    _cache.Add(index, result);
                }
                return result;

            }
        }

        public int Count
        {
            get
            {
                lock (_syncObject)
                {
                    if (_count == null)
                        _count = _baseStream.GetRecordCount();

                    return _count.GetValueOrDefault();
                }
            }
        }

        public IEnumerator<FrameBuffer> GetEnumerator()
        {
            return new LazyFrameEnumerator(_baseStream);
        }

        /// <summary>
        /// 件数をリセットする。データを書き換えたら呼び出す
        /// </summary>
        public void ResetCount()
        {
            lock (_syncObject)
                _count = null;
        }

        /// <summary>
        /// After Force, index i holds the i-th frame in time order, for every frame that the
        /// stream's Read returns from the data start.
        /// </summary>
        public void Force(bool compact /*compaction*/)
        {
            var bufferPool = new BufferPool();
            _baseStream.Seek(0, SeekMode.DataStart);
            _baseStream.Read(bufferPool);

            if (compact)
                bufferPool.Compaction();

            bufferPool.Frame.Sort((x, y) => x.Time.CompareTo(y.Time));
            _cache.Clear();

            for (int i = 0; i <= bufferPool.Frame.Count - 1; i++)
            {
                _cache.Add(i, bufferPool.Frame[i]);
            }
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _baseStream.Dispose();
                }
            }
            this.disposedValue = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetNonGenericEnumerator(); }
        public System.Collections.IEnumerator GetNonGenericEnumerator() { return GetEnumerator(); }
    }
}
