using System.Text;

namespace ServiceToolUart.File
{
    /// <summary>
    /// ファイルストリーム抽象クラス
    /// A path opens a FileStream; a stream passed in, such as a decrypted MemoryStream, is wrapped
    /// as it is. Disposing this disposes the wrapped stream.
    /// </summary>
    public abstract class AbstractFileStream : Stream
    {
        private readonly Stream _baseStream;

        /// <summary>
        /// バッファーサイズ
        /// </summary>
        public int BufferSize { get; }

        /// <summary>
        /// 文字列の読み書きに使う文字コード
        /// </summary>
        public Encoding Encoding { get; set; } = Encoding.Default;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="mode">モード</param>
        /// <param name="access">アクセス権</param>
        /// <param name="share">共有権</param>
        /// <param name="bufferSize">バッファーサイズ</param>
        /// <param name="options">その他のファイルオプション</param>
        protected AbstractFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
        {
            _baseStream = new FileStream(path, mode, access, share, bufferSize, options);
            BufferSize = bufferSize;
        }

        /// <summary>
        /// コンストラクタ
        /// The buffer size is the factory's default of 8.
        /// </summary>
        /// <param name="stream">基になるデータストリーム</param>
        protected AbstractFileStream(Stream stream)
        {
            _baseStream = stream;
            BufferSize = 8;
        }

        public override bool CanRead => _baseStream.CanRead;

        public override bool CanSeek => _baseStream.CanSeek;

        public override bool CanWrite => _baseStream.CanWrite;

        public override long Length => _baseStream.Length;

        public override long Position
        {
            get => _baseStream.Position;
            set => _baseStream.Position = value;
        }

        public override void Flush() => _baseStream.Flush();

        public override int Read(byte[] buffer, int offset, int count) => _baseStream.Read(buffer, offset, count);

        public override int Read(Span<byte> buffer) => _baseStream.Read(buffer);

        public override long Seek(long offset, SeekOrigin origin) => _baseStream.Seek(offset, origin);

        public override void SetLength(long value) => _baseStream.SetLength(value);

        public override void Write(byte[] buffer, int offset, int count) => _baseStream.Write(buffer, offset, count);

        public override void Write(ReadOnlySpan<byte> buffer) => _baseStream.Write(buffer);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _baseStream.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
