/*
 * Builds the header block of an SWRT data file, with a size and layout that follow Format. Serial
 * gives 268 bytes: a 134-byte block, filled with spaces plus a signature and 255 at 133, written
 * twice. Parallel gives 768 bytes: a 256-byte block with the signature, space padding and a zero
 * tail, written twice and followed by 256 zero bytes. Data is rebuilt on every access, and NewData
 * starts from such a fresh array and, in serial, adds record fields to both blocks. The
 * parameterless constructor selects Parallel.
 */
namespace ServiceToolUart.File
{
    /// <summary>
    /// SWRT形式のヘッダー情報
    /// </summary>
    public class SwrtFileHeader : AbstractFileHeader
    {
        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public byte[] Data
        {
            get
            {
                byte[] data = [];
                if (Format == CommunicationFormat.Serial)
                {
                    // 0x10C is 268 bytes, matching the serial data start used by
                    // SwrtFileStream.Seek.
                    Array.Resize(ref data, 0x10C);

                    for (int i = 0; i <= data.Length - 1; i++)
                    {
                        data[i] = Convert.ToByte(ascii_Space);
                    }

                    data[0] = Convert.ToByte(ascii_N); //asc N
                    data[1] = Convert.ToByte(ascii_U); //asc U
                    data[2] = Convert.ToByte(ascii_L); //asc L
                    data[3] = Convert.ToByte(ascii_L); //asc L
                    data[4] = 32;
                    data[5] = Convert.ToByte(ascii_UnderBar);
                    data[6] = 32;
                    data[7] = Convert.ToByte(ascii_UnderBar);
                    data[8] = 32;
                    data[9] = Convert.ToByte(ascii_UnderBar);
                    data[10] = 32;
                    data[11] = Convert.ToByte(ascii_UnderBar);
                    data[12] = 32;
                    data[13] = Convert.ToByte(ascii_UnderBar);
                    data[14] = 32;
                    data[15] = Convert.ToByte(ascii_UnderBar);
                    // Set before the copy, so 255 appears at both 133 and 267.
                    data[133] = 255;


                    // Copies bytes 0–133 to 134–267, so the copy must stay after every write to
                    // the first block.
                    for (int i = 0; i <= 0x85; i++)
                    {
                        data[0x86 + i] = data[i];
                    }
                }
                else
                {
                    // 768 bytes, the parallel data start used by SwrtFileStream.Seek; bytes
                    // 512–767 stay zero.
                    Array.Resize(ref data, 768);

                    data[0] = Convert.ToByte(ascii_N); //asc N
                    data[1] = Convert.ToByte(ascii_U); //asc U
                    data[2] = Convert.ToByte(ascii_L); //asc L
                    data[3] = Convert.ToByte(ascii_L); //asc L
                    data[4] = 32;
                    data[5] = Convert.ToByte(ascii_UnderBar);
                    data[6] = 32;
                    data[7] = Convert.ToByte(ascii_UnderBar);
                    data[8] = 32;
                    data[9] = Convert.ToByte(ascii_UnderBar);
                    data[10] = 32;
                    data[11] = Convert.ToByte(ascii_UnderBar);
                    data[12] = 32;
                    data[13] = Convert.ToByte(ascii_UnderBar);
                    data[14] = 32;
                    data[15] = Convert.ToByte(ascii_UnderBar);

                    for (int i = 16; i <= 247; i++)
                    {
                        data[i] = Convert.ToByte(ascii_Space);
                    }
                    for (int i = 248; i <= 255; i++)
                    {
                        data[i] = 0;
                    }

                    for (int i = 0; i <= 255; i++)
                    {
                        data[0x100 + i] = data[i];
                    }
                }

                return data;
            }
        }

        /// <summary>
        /// アクセスポイントとアドレス変更時刻を追加したヘッダー情報
        /// </summary>
        public byte[] NewData
        {
            get
            {
                // Data builds a new array each time, so these changes do not reach later reads of
                // Data; for Parallel, NewData equals Data.
                byte[] data = Data;
                if (Format == CommunicationFormat.Serial)
                {
                    data[128] = 0; //RECTYPE
                    data[129] = 0; //RECLEN
                    // 0x86 is 134, the size of each serial block.
                    data[130] = 0x86; //RECLEN
                    data[131] = 0;// アドレス指定続行モード，変化点MD，8bit TH，8bit D

                    // 262–265 are positions 128–131 of the second block (134 + 128 = 262).
                    data[262] = 0; //RECTYPE
                    data[263] = 0; //RECLEN
                    data[264] = 0x86; //RECLEN
                    data[265] = 0;// アドレス指定続行モード，変化点MD，8bit TH，8bit D
                }

                return data;
            }
        }

        /// <summary>
        /// データ変換モード
        /// </summary>
        public CommunicationFormat Format { get; set; }

        /// <summary>
        /// コンストラクタ
        /// ヘッダー情報を初期化する
        /// </summary>
        public SwrtFileHeader() : this(CommunicationFormat.Parallel)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// ヘッダー情報を初期化する
        /// </summary>
        /// <param name="format">データ伝送のモード</param>
        public SwrtFileHeader(CommunicationFormat format)
        {
            // Format is read on every access to Data, so changing it later changes the header
            // produced.
            Format = format;
        }
    }
}
