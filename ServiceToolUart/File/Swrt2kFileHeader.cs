/*
 * Builds the 512-byte header of the older SWRT2K file: a 256-byte block with a fixed signature,
 * space padding, a zero tail and four record fields, written twice in a row. The array is built on
 * first access and cached, so every read of Data returns the same instance, and changes made to it
 * persist.
 */
namespace ServiceToolUart.File
{
    /// <summary>
    /// SWRT2K旧型式のヘッダー情報
    /// </summary>
    public class Swrt2kFileHeader : AbstractFileHeader
    {
        private byte[]? _data;

        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public byte[] Data
        {
            get
            {
                if (_data != null)
                {
                    return _data;
                }

                byte[] data = [];
                // Resizing from empty gives 512 zero bytes; the second half is filled only by the
                // copy at the end.
                Array.Resize(ref data, 512);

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

                // Written after the padding loop, so these four values replace the space fill at
                // 128–131 in both copies.
                data[128] = 0; //RECTYPE
                data[129] = 0; //RECLEN
                data[130] = 0; //RECLEN
                data[131] = 1;// アドレス指定続行モード，変化点MD，8bit TH，8bit D

                // Must stay last because it mirrors bytes 0–255 into 256–511.
                for (int i = 0; i <= 255; i++)
                {
                    data[0x100 + i] = data[i];
                }

                _data = data;

                return _data;
            }
        }
    }
}
