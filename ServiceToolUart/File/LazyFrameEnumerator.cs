/*
 * Enumerates a data file's records one at a time, reading each one from the stream only when
 * Current is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ServiceToolUart.Entity;

namespace ServiceToolUart.File
{
    public class LazyFrameEnumerator : IEnumerator<FrameBuffer>
    {
        int _currentIndex = -1;
        DataFileStream _baseStream;
        /// <summary>
        /// Loaded from the stream on the first MoveNext and kept until Reset.
        /// </summary>
        int? _recordCount = null;

        public FrameBuffer Current
        {
            get
            {
                // Throws before the first MoveNext. Nothing is cached, so every read of Current
                // goes to the stream again.
                if (_currentIndex < 0)
                    throw new InvalidOperationException();

                return _baseStream.GetRecord(_currentIndex);
            }
        }

        public bool MoveNext()
        {
            _currentIndex++;
            if (_recordCount == null)
                _recordCount = _baseStream.GetRecordCount();

            return _currentIndex < _recordCount;
        }

        public void Reset()
        {
            _currentIndex = -1;
            _recordCount = null;
        }

        public LazyFrameEnumerator(DataFileStream baseStream)
        {
            this._baseStream = baseStream;
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Releases nothing; the stream belongs to whoever passed it in.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
            }
            this.disposedValue = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region プロパティ
        object IEnumerator.Current => Current;
        #endregion
    }
}
