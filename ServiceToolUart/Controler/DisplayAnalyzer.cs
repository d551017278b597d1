/*
 * Turns the raw values held in DrawingBuffer.Data into display strings, selected by a numeric type
 * code passed as a string. Most reads treat each Data element as one hex digit. A byte is rebuilt
 * from two neighbouring elements, with the lower address as the low digit, and a 16-bit value is
 * rebuilt from four, ordered by the Endian setting. Fixed codes select hex, binary, integer,
 * number-text and clock formats. Codes 200–219 go through the calculation settings loaded by
 * SetConverts and keyed with DisplayNo, and other codes index the character tables in TableSource,
 * decoded with Encoding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Controler
{
	/// <summary>
	/// ディスプレイ表示分析クラス
	/// </summary>
	public class DisplayAnalyzer
	{
		/// <summary>
		/// MSB is updated only in this setter, so it stays false until Endian is set to Big.
		/// </summary>
		public Endian Endian
		{
			get => this.endian;
			set
			{
				this.endian = value;
				this.MSB = this.endian == Endian.Big;
			}
		}
		public bool MSB { get; private set; }

		public Encoding Encoding { get; set; } = Encoding.GetEncoding("Shift-JIS");

		//基板状態バッファ
		public DrawingBuffer DrawingBuffer { get; set; }

		public CommunicationFormat Format { get; set; } = CommunicationFormat._1K;

		//数値の変換テーブル
		public Dictionary<string, TableEntity> TableSource { get; set; } = new Dictionary<string, TableEntity>();

		public string DisplayNo { get; set; } = string.Empty;    // 16-3での表示No設定用。本来は不要

		/// <summary>
		/// ディスプレイ表示分析クラスを新規生成する
		/// </summary>
		/// <param name="fileType">バリエーションファイルタイプ</param>
		/// <param name="format">通信フォーマット</param>
		public DisplayAnalyzer(FileType fileType,CommunicationFormat format)
		{
            this.Format = format;

            this.DrawingBuffer = new DrawingBuffer(fileType, format);
		}

		/// <summary>
		/// Type codes are compared as exact strings, so a code written differently, for example
		/// with leading zeros, skips these formats and reaches the final branch of Analyze.
		/// </summary>
		readonly string UnknownValue = "???";   // 不明時の表示文字列
		readonly string Hexadecimal = "64";  // スタイル Hexadecimal表示
		readonly string Hexadecimal8bit = "65";   // スタイル 8bit16進表示
		readonly string Hexadecimal12bit = "66";  // スタイル 12bit16進表示
		readonly string Hexadecimal16bit = "67";   // スタイル 16bit16進表示
		readonly string Horizontal = "128";  // スタイル 横LCD
		readonly string Vertical = "192";    // スタイル 縦LCD
		readonly string Int8 = "220";       // 8ビット符号付き
		readonly string Int16 = "221";    // 16ビット(1234)
		readonly string UInt8 = "230";     //8ビット符号なし
		readonly string UInt16 = "231";    // 16ビット(1234)
		readonly string Float32 = "240";   // 32ビット浮動小数(1234)
		readonly string InnerTime = "-1";   // 時間(12:34:56.78形式にする)

		/// <summary>
		/// Codes from DspMathStart up to, but not including, MathStart (200–219) are routed to
		/// GetConvertData.
		/// </summary>
		readonly int MathStart = 220;
		readonly int DspMathStart = 200;
		readonly string Math00 = "200";    // 計算1
		readonly string Math01 = "201";    // 計算2


		readonly DateTime _lastAccumulateTime = DateTime.MinValue;
		private Endian endian;
		private readonly Dictionary<string, DisplayConvert> converts = new Dictionary<string, DisplayConvert>();

		public string Analyze(DisplayStyle style, ref bool isBit8)
		{
			return this.Analyze(style.Address, style.Type, string.Empty, ref isBit8);
		}

		/// <summary>
		/// 表示が変化するもの(基板の値、数値、表示状態など)を解釈する
		/// </summary>
		public string Analyze(int address, string type, string format, ref bool isBit8)
		{
			var dataCell = string.Empty;

			if (type == this.Hexadecimal)
			{
				// 種別：16進数(1桁)指定
				var premapText = this.DrawingBuffer.Data[address] & 0x0F;
				// Only the low four bits of the single element are shown, as one hex digit.
				dataCell = premapText.ToString("X");
			}
			else if (type == this.Hexadecimal8bit)
			{
				// 種別：16進数(2桁) 指定
				var premapText = this.Get8bitData(address);
				dataCell = premapText.ToString("X2");
			}
			else if (type == this.Hexadecimal12bit)
			{
				// 種別：16進数(3桁) 指定
				var premapText = this.Get16bitData(address) & 0x0FFF;
				// Masking to twelve bits drops the top digit of the 16-bit value; for example,
				// 0x1234 shows as 234.
				dataCell = premapText.ToString("X3");
			}
			else if (type == this.Hexadecimal16bit)
			{
				// 種別：16進数(4桁) 指定
				var value = this.Get16bitData(address);
				dataCell = value.ToString("X4");
			}
			else if (type == this.Horizontal)
			{
				// 種別：横LCD指定
				dataCell = Convert.ToString(this.DrawingBuffer.Data[address] & 0x0F, 2).PadLeft(4, '0');
			}
			else if (type == this.Vertical)
			{
				// 種別：縦LCD指定
				dataCell = Convert.ToString(this.DrawingBuffer.Data[address] & 0x0F, 2).PadLeft(4, '0');
			}
			else if (type == this.Int8)
			{
				// 種別：符号型整数(int8)
				var premapValue = (this.DrawingBuffer.Data[address + 1] * 16) + (this.DrawingBuffer.Data[address] * 1);
				// Two digits form a byte. For example, Data[address]=0xF and Data[address+1]=0xF
				// give 255, which becomes -1 because bit 7 is set.
				var premapInt = premapValue & 0x80;
				if (premapInt > 0)
				{
					premapInt = premapValue - 256;
				}
				else
				{
					premapInt = premapValue;
				}
				dataCell = premapInt.ToString().PadLeft(4, ' ');
			}
			else if (type == this.Int16)
			{
				// 種別：符号型整数(int16)
				int premapValue;
				// With digits 4,3,2,1 from address onward, MSB gives 0x3412 and the other order
				// gives 0x1234. Values with bit 15 set are then lowered by 65536.
				if (this.MSB)
				{
					premapValue = (this.DrawingBuffer.Data[address + 1] * 16 * 16 * 16) + (this.DrawingBuffer.Data[address + 0] * 16 * 16) + (this.DrawingBuffer.Data[address + 3] * 16) + (this.DrawingBuffer.Data[address + 2] * 1);
				}
				else
				{
					premapValue = (this.DrawingBuffer.Data[address + 3] * 16 * 16 * 16) + (this.DrawingBuffer.Data[address + 2] * 16 * 16) + (this.DrawingBuffer.Data[address + 1] * 16) + (this.DrawingBuffer.Data[address + 0] * 1);
				}
				var premapInt = premapValue & 0x8000;
                if (premapInt != 0)
                {
                    premapInt = premapValue - (1 << 16); // 符号付き16ビットなので、65536(2^16)を引く
                }
                else
                {
                    premapInt = premapValue;
                }
                dataCell = premapInt.ToString().PadLeft(6, ' ');
			}
			else if (type == this.UInt8)
			{
				// 種別：符号なし整数(uint8)
				var premapValue = (this.DrawingBuffer.Data[address + 1] * 16) + (this.DrawingBuffer.Data[address] * 1);
				dataCell = premapValue.ToString().PadLeft(4, ' ');
			}
			else if (type == this.UInt16)
			{
				// 種別：符号なし整数(uint16)
				int premapValue;
				if (this.MSB)
				{
					premapValue = (this.DrawingBuffer.Data[address + 1] * 16 * 16 * 16) + (this.DrawingBuffer.Data[address + 0] * 16 * 16) + (this.DrawingBuffer.Data[address + 3] * 16) + (this.DrawingBuffer.Data[address + 2] * 1);
				}
				else
				{
					premapValue = (this.DrawingBuffer.Data[address + 3] * 16 * 16 * 16) + (this.DrawingBuffer.Data[address + 2] * 16 * 16) + (this.DrawingBuffer.Data[address + 1] * 16) + (this.DrawingBuffer.Data[address + 0] * 1);
				}
				dataCell = premapValue.ToString().PadLeft(6, ' ');
			}
			else if (type == this.Float32)
			{
				// 種別：浮動小数点数(4バイト)
				var premapValue = new String(new[]
					{
						Convert.ToChar(this.DrawingBuffer.Data[address + 1] * 16 + this.DrawingBuffer.Data[address]),
						Convert.ToChar(this.DrawingBuffer.Data[address + 3] * 16 + this.DrawingBuffer.Data[address + 2]),
						Convert.ToChar(this.DrawingBuffer.Data[address + 5] * 16 + this.DrawingBuffer.Data[address + 4]),
						Convert.ToChar(this.DrawingBuffer.Data[address + 7] * 16 + this.DrawingBuffer.Data[address + 6])
					});

				dataCell = Convert.ToDouble(premapValue).ToString().AsFormat(1).PadLeft(11, ' ');
			}
			else if (type == this.InnerTime)
			{
				// 種別：内部時間
				var hour = this.DrawingBuffer.Data[(int)DrawDataIndex.Hour];
				var minute = this.DrawingBuffer.Data[(int)DrawDataIndex.Minute];
				var second = this.DrawingBuffer.Data[(int)DrawDataIndex.Second];
				var hundredths = this.DrawingBuffer.Data[(int)DrawDataIndex.MilliSecond];
				// The clock reads four fixed slots named by DrawDataIndex and does not use
				// address.
				dataCell = $"{hour:D2}:{minute:D2}:{second:D2}.{hundredths:D2}";
			}
			else
			{
				// 表示がデータ依存のもの
				int.TryParse(type, out int workTypeValue);
				// A code that is not a number parses as 0 and falls through to the table check.
				// Codes of 220 and above that reach a TableSource entry leave dataCell empty, so
				// an empty string is returned.
				if (this.DspMathStart <= workTypeValue && workTypeValue < this.MathStart)
				{
					return this.GetConvertData(address, type);
				}
				else if (!this.TableSource.ContainsKey(type))
				{
					// A code outside 200–219 with no table entry shows ???.
					return this.UnknownValue;
				}
				else if (MathStart <= workTypeValue)
				{
					// 計算項目は上記1,2を残して廃止
				}
				else
				{
					// Tables with Bit 8 are indexed by a full byte from two digits, and other
					// tables by the single element at address. For example, Length 4 with digits 2
					// and 1 selects entry 0x12 at start 72, which needs at least 76 table bytes.
					if (this.TableSource[type].Bit == 8)
					{
						// バイトサイズ取得
						var signleLength = this.TableSource[type].Length;

						// 表示対象とする配列の開始地点
						var workPoint = ((this.DrawingBuffer.Data[address + 1] * 16) + this.DrawingBuffer.Data[address]) * signleLength;

						// 指定長が配列オーバーしないことを確認
						if (workPoint + signleLength <= this.TableSource[type].Data.Count)
						{
							var workBytes = new byte[signleLength];
							for (var workCount = 1; workCount <= signleLength; workCount += 1)
							{
								workBytes[workCount - 1] = this.TableSource[type].Data[workPoint];
								workPoint += 1;
							}
							// 文字列に変換。
							dataCell = Encoding.GetString(workBytes);
						}
						else
						{
							// 文字列に変換。
							dataCell = string.Empty.PadLeft(signleLength, '?');
						}
						// isBit8 is only ever set to true, so every other path keeps the caller's
						// value.
						isBit8 = true;
					}
					else
					{
						var signleLength = this.TableSource[type].Length;
						var workPoint = this.DrawingBuffer.Data[address] * signleLength;

						// An entry that would run past the table end shows Length question marks
						// instead of reading outside Data.
						if (workPoint + signleLength <= this.TableSource[type].Data.Count)
						{
							var workBytes = new byte[signleLength];
							for (var workCount = 1; workCount <= signleLength; workCount += 1)
							{
								workBytes[workCount - 1] = this.TableSource[type].Data[workPoint];
								workPoint += 1;
							}
							// 文字列に変換。
							dataCell = Encoding.GetString(workBytes);
						}
						else
						{
							// 文字列に変換。
							dataCell = string.Empty.PadLeft(signleLength, '?');
						}
					}
				}
			}
			return dataCell;
		}

		public void SetConverts(IEnumerable<DisplaySetting> settings)
		{
			// Clearing first means an empty sequence leaves no conversions. Among duplicate keys
			// across all settings, TryAdd keeps the first one.
			this.converts.Clear();
			if (!settings.Any())
			{
				return;
			}

			settings.SelectMany(s => s.Converts).ToArray().Iterate(c =>
			{
				this.converts.TryAdd(c.Key, c);
			});
		}

		/// <summary>
		/// The lower-address digit is the low nibble. The signed form subtracts 256 when bit 7 is
		/// set; for example, 0xFE gives -2.
		/// </summary>
		private int Get8bitData(int address, bool signed = false)
		{
			var value = this.DrawingBuffer.Data[address + 1] * 16 + this.DrawingBuffer.Data[address];
			if (signed)
			{
				value = (value & 0x80) > 0 ? value - 256 : value;
			}
			return value;
		}

		/// <summary>
		/// Digit order follows MSB as in Analyze. The signed form subtracts 65536 when bit 15 is
		/// set.
		/// </summary>
		private int Get16bitData(int address, bool signed = false)
		{
			int value;
			if (this.MSB)
			{
				value = (this.DrawingBuffer.Data[address + 1] * 16 * 16 * 16) + (this.DrawingBuffer.Data[address + 0] * 16 * 16) + (this.DrawingBuffer.Data[address + 3] * 16) + (this.DrawingBuffer.Data[address + 2] * 1);
			}
			else
			{
				value = (this.DrawingBuffer.Data[address + 3] * 16 * 16 * 16) + (this.DrawingBuffer.Data[address + 2] * 16 * 16) + (this.DrawingBuffer.Data[address + 1] * 16) + (this.DrawingBuffer.Data[address + 0] * 1);
			}

			if (signed)
			{
				value = (value & 0x8000) > 0 ? value - (1 << 16) : value;
			}
			return value;
		}

		private string GetConvertData(int address, string type)
		{
			// 計算式取得
			var key = $"{DisplayNo}_{type}";
			// The key joins DisplayNo and the code; for example, DisplayNo 3 and code 205 give
			// 3_205. With no match, the fallback for Math00 and Math01 is used.
			if (!this.converts.ContainsKey(key))
			{
				return GetDefaultConvertData(address, type);
			}
			var convert = this.converts[key];

			// 計算式による値の算出
			int target;
			if (convert.IsNewFormat)
			{
				// AddressRange counts digits: 2 reads a byte and 4 reads a 16-bit value. Any other
				// range shows DisplayLength '#' characters.
				switch (convert.AddressRange)
				{
					case 2:
						target = this.Get8bitData(address);
						break;
					case 4:
						target = this.Get16bitData(address);
						break;
					default:
						return string.Empty.PadLeft(convert.DisplayLength, '#');
				}

				return convert.Calculate(target);
			}

			// The older format starts from the single element at address and takes two extra
			// operands derived from Address2 and Address3.
			target = this.DrawingBuffer.Data[address];
			var getAdditionalValue = new Func<int, int, int>((baseAddress, targetAddress) =>
			{
				int value;
				// Values 512–767 read relative to address at offset targetAddress-640, so 641
				// reads address+1 and 600 reads address-40. Values 256–511 give the constant
				// targetAddress-256, so 300 gives 44. Anything else is an absolute index.
				if (512 <= targetAddress && targetAddress <= 767)
				{
					value = this.DrawingBuffer.Data[baseAddress + (targetAddress - 640)];
				}
				else if (256 <= targetAddress && targetAddress <= 511)
				{
					value = targetAddress - 256;
				}
				else
				{
					value = this.DrawingBuffer.Data[targetAddress];
				}
				return value;
			});
			var additional1 = getAdditionalValue(address, convert.Address2);
			var additional2 = getAdditionalValue(address, convert.Address3);

			return convert.Calculate(target, additional1, additional2);
		}

		private string GetDefaultConvertData(int address, string type)
		{
			string value;
			if (type.IsKeyword(Math00))
			{
				// When IsKeyword matches Math00, the 16-bit value is shown in hundredths; for
				// example, 1234 gives 12.34, padded to six characters.
				var premapInt = this.Get16bitData(address);
				value = $"{(premapInt / 100.0):0.00}".PadLeft(6);
			}
			else if (type.IsKeyword(Math01))
			{
				// When IsKeyword matches Math01, two bytes are joined low byte first. For example,
				// 0x34 at address and 0x12 at address+2 give 52 + 18*256 = 4660.
				var valueItem1 = this.Get8bitData(address) + this.Get8bitData(address + 2) * 256;
				value = $"{valueItem1}".PadLeft(4);
			}
			else
			{
				value = this.UnknownValue;
			}
			return value;
		}
	}
}
