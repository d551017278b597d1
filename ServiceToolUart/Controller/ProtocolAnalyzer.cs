/*
 * Turns byte ranges of the shared DrawingBuffer into display values by running the pattern chains
 * that the command manager returns for each type name. The public Analyze splits
 * semicolon-separated addresses and types and hands each pair to the private recursive Analyze.
 * That method reads the addressed bits or bytes and passes a running value through each pattern
 * item, recursing into conditional, unit and linked sub-chains. Results gathered so far in the
 * call are passed down as previousValue, so later items can compare, format or combine earlier
 * outputs, and a caller's subParameter list is consumed in order by several item kinds. Unit
 * properties steer conversions and unit branches, Endian steers how whole bytes are joined, and a
 * history keyed by address plus type keeps saved values across calls until Clear.
 */
using ServiceToolUart.Attribute;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using static ServiceToolUart.Common.Utils.ConvertUtils;

namespace ServiceToolUart.Controller
{
    /// <summary>
    /// 通信解析クラス
    /// </summary>
    public class ProtocolAnalyzer : IProtocolAnalyzer
    {
        #region "CompositeFormat"

        /// <summary>
        /// 経過時間のフォーマット
        /// </summary>
        private CompositeFormat CompositeFormatMinuteTime { get; } = CompositeFormat.Parse("{0}:{1:D2}");

        #endregion

        #region "Member variable"

        /// <summary>
        /// 命令管理クラス
        /// </summary>
        private readonly ICommandManager _commandManager;

        /// <summary>
        /// 拡張メソッド辞書
        /// </summary>
        private Dictionary<string, Func<object[], object>> _invoke;

        /// <summary>
        /// エンディアン
        /// </summary>
        private Endian _endian;

        /// <summary>
        /// 圧力単位
        /// </summary>
        private PressureUnits _pressureUnit;

        /// <summary>
        /// 温度単位
        /// </summary>
        private TemperatureUnits _temperatureUnit;

        /// <summary>
        /// 能力単位
        /// </summary>
        private PowerUnits _capacityUnit;

        /// <summary>
        /// 重量単位
        /// </summary>
        private GravityUnits _weightUnit;

        /// <summary>
        /// データヒストリー
        /// </summary>
        private Dictionary<string, object> _history;

        #endregion

        #region "Properties"

        /// <summary>
        /// LCD描画データ
        /// </summary>
        public DrawingBuffer DrawingBuffer { get; set; }

        /// <summary>
        /// 名前付き辞書
        /// </summary>
        public KeyValueManager KeyValueManager { get; set; }

        /// <summary>
        /// エンディアン
        /// </summary>
        public virtual Endian Endian
        {
            get => _endian;
            set
            {
                // Compared first so EndianChanged fires only on a real change; assigning the
                // current value again raises nothing. The copy constructor writes _endian
                // directly, so copying never raises it.
                if (_endian != value)
                {
                    _endian = value;
                    EndianChanged?.Invoke(this, _endian);
                }
            }
        }

        /// <summary>
        /// 圧力単位
        /// </summary>
        public PressureUnits PressureUnit
        {
            get => _pressureUnit;
            set
            {
                // Stores the unit that GetConvertPressureValue and IsMatchUnit read; only At, Psi
                // and MPa update PressureUnitString, and any other value leaves the earlier text
                // in place.
                _pressureUnit = value;

                // 圧力（単位）
                switch (_pressureUnit)
                {
                    case PressureUnits.At:
                        PressureUnitString = "kg/cm2G";
                        break;
                    case PressureUnits.Psi:
                        PressureUnitString = "Psi";
                        break;
                    case PressureUnits.MPa:
                        PressureUnitString = "MPa";
                        break;
                }
            }
        }

        /// <summary>
        /// 圧力（単位）
        /// </summary>
        public string PressureUnitString { get; private set; }

        /// <summary>
        /// 能力単位
        /// </summary>
        public PowerUnits CapacityUnit
        {
            get => _capacityUnit;
            set
            {
                _capacityUnit = value;
                // Values outside Horsepower, Ton and KBtu give an empty label rather than keeping
                // the old one; the unit itself drives GetConvertCapacityValue and IsMatchUnit.
                CapacityUnitString
                    = _capacityUnit switch
                    {
                        PowerUnits.Horsepower => "HP",
                        PowerUnits.Ton => "Ton",
                        PowerUnits.KBtu => "kBtu",
                        _ => ""
                    };
            }
        }

        /// <summary>
        /// 能力（単位）
        /// </summary>
        public string CapacityUnitString { get; private set; }

        /// <summary>
        /// 重量単位
        /// </summary>
        public GravityUnits WeightUnit
        {
            get => _weightUnit;

            set
            {
                _weightUnit = value;

                // In this class WeightUnit feeds only this label; no pattern here converts
                // weights. Kg and Lbs get labels, anything else an empty string.
                WeightUnitString
                    = _weightUnit switch
                    {
                        GravityUnits.Kg => "kg",
                        GravityUnits.Lbs => "lbs",
                        _ => ""
                    };
            }
        }

        /// <summary>
        /// 重量（単位）
        /// </summary>
        public string WeightUnitString { get; private set; }

        /// <summary>
        /// 温度単位
        /// </summary>
        public TemperatureUnits TemperatureUnit
        {
            get => _temperatureUnit;
            set
            {
                _temperatureUnit = value;

                // Celsius and Fahrenheit get a one-letter label and any other value an empty one;
                // the unit also decides whether GetConvertTemperatureValue converts and which
                // branch IsMatchUnit accepts.
                TemperatureUnitString
                    = _temperatureUnit switch
                    {
                        TemperatureUnits.Celsius => "C",
                        TemperatureUnits.Fahrenheit => "F",
                        _ => string.Empty
                    };
            }
        }

        /// <summary>
        /// 温度（単位）
        /// </summary>
        public string TemperatureUnitString { get; private set; }

        /// <summary>
        /// EEPROM復旧中
        /// </summary>
        public bool EepromRecovering { get; set; }

        #endregion

        /// <summary>
        /// エンディアン変更時イベント
        /// </summary>
        public event EventHandler<Endian> EndianChanged;

        /// <summary>
        /// 初期化
        /// </summary>
        public ProtocolAnalyzer()
        {
            // Load is called here, before any Analyze, so GetCommand has patterns to return.
            _commandManager = new CommandManager();
            _commandManager.Load();

            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public ProtocolAnalyzer(ICommandManager commandManager)
        {
            // The injected manager is used as given with no Load call, so the caller passes one
            // that is already loaded.
            _commandManager = commandManager;

            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public ProtocolAnalyzer(ProtocolAnalyzer baseAnalyzer)
        {
            // Shares the base instance's command manager, drawing buffer and key-value dictionary
            // by reference: changes made inside those objects are seen by both, while reassigning
            // a property on one instance does not affect the other.
            _commandManager = baseAnalyzer._commandManager;

            DrawingBuffer = baseAnalyzer.DrawingBuffer;
            KeyValueManager = baseAnalyzer.KeyValueManager;

            // Backing fields are copied directly instead of through the setters, so no
            // EndianChanged event fires and the unit strings stay exactly as the base had them.
            // EepromRecovering is not copied, so the new instance starts with false.
            _endian = baseAnalyzer._endian;

            _pressureUnit = baseAnalyzer._pressureUnit;
            PressureUnitString = baseAnalyzer.PressureUnitString;

            _temperatureUnit = baseAnalyzer._temperatureUnit;
            TemperatureUnitString = baseAnalyzer.TemperatureUnitString;

            _capacityUnit = baseAnalyzer._capacityUnit;
            CapacityUnitString = baseAnalyzer.CapacityUnitString;

            _weightUnit = baseAnalyzer._weightUnit;
            WeightUnitString = baseAnalyzer.WeightUnitString;

            // Initialize runs last and gives this instance its own empty history and its own
            // invoke table bound to this object, so values saved by the base are not visible here.
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // ヒストリー初期化
            _history = new Dictionary<string, object>();

            // 拡張メソッド辞書を作成
            _invoke = new Dictionary<string, Func<object[], object>>();

            // Scans non-public instance methods of the runtime type for InvokeAttribute; each
            // match becomes a delegate bound to this instance under the attribute's Identifier,
            // which Pattern.Other items look up by Key.
            foreach (var method in GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                var attributes = (InvokeAttribute[])method.GetCustomAttributes(typeof(InvokeAttribute), false);
                if (attributes.Length == 0)
                {
                    continue;
                }

                var attribute = attributes[0];

                // When two methods share an identifier, the first returned by reflection is kept.
                // CreateDelegate throws if a tagged method does not take object[] and return a
                // reference type, so construction fails for a wrong signature.
                if (!_invoke.ContainsKey(attribute.Identifier))
                {
                    _invoke.Add(attribute.Identifier, (Func<object[], object>)Delegate.CreateDelegate(typeof(Func<object[], object>), this, method));
                }
            }
        }

        /// <summary>
        /// 引数のアドレスとタイプを解析する
        /// </summary>
        public ReadOnlySpan<object> Analyze(string address, string type)
        {
            // Passes null for subParameter; patterns that test it for null then use their item
            // value or the running value instead.
            return Analyze(address, type, null);
        }

        /// <summary>
        /// 引数のアドレスとタイプを解析する
        /// </summary>
        public ReadOnlySpan<object> Analyze(string address, string type, List<string> subParameter)
        {
            // Each address is run through its type's chain and the outcome appended to result,
            // which is also passed down as previousValue so a later command can read what earlier
            // ones produced in this same call.
            var result = new List<object>();
            var commands = address.Split(';');
            var types = type.Split(';');
            // With equal counts, address i pairs with type i; otherwise every address uses the
            // first type. Addresses "a;b;c" with type "T" read three values with T's chain, and
            // "a;b" with "A;B;C" also uses only A.
            var convertable = commands.Length == types.Length;

            for (var commandIndex = 0; commandIndex < commands.Length; commandIndex++)
            {
                var typeIndex = 0;
                if (convertable)
                {
                    typeIndex = commandIndex;
                }

                // 解析パターンを取得
                var command = _commandManager.GetCommand(types[typeIndex]);
                // An unknown type still adds an empty string, keeping one entry for this address.
                if (command == null)
                {
                    var nullValue = string.Empty;
                    result.Add(nullValue);
                    continue;
                }

                // An empty address or type part, as from ";;" or a trailing semicolon, yields an
                // empty string instead of being parsed.
                if (string.IsNullOrEmpty(commands[commandIndex]) || string.IsNullOrEmpty(types[typeIndex]))
                {
                    result.Add(string.Empty);
                    continue;
                }

                // The index restarts at zero for each command, so every command reads sub
                // parameters from the start of the same list.
                var subParameterIndex = 0;
                var analyzeValue = Analyze(commands[commandIndex], types[typeIndex], subParameter, ref subParameterIndex, command.Items, string.Empty, result);
                // A null outcome, such as the Functions "null" key at the end of a chain, adds
                // nothing, so the span can be shorter than the address list and later positions
                // shift down by one.
                if (analyzeValue != null)
                {
                    result.Add(analyzeValue);
                }
            }

            // The span wraps the list's internal array without copying; its length is the number
            // of values added.
            return CollectionsMarshal.AsSpan(result);
        }

        /// <summary>
        /// 引数のアドレスとタイプを解析する
        /// </summary>
        private object Analyze(string address, string type, List<string> subParameter, ref int subParameterIndex, PatternCollection collection, object initialiValue, List<object> previousValue, Stack<object> stack = null)
        {
            try
            {
                var itemValue = initialiValue;
                // A range that Range.Parse reports empty, or whose start or end byte lies past the
                // buffer's last index, ends the chain with "***". With a 16-byte buffer, any range
                // ending at byte 16 or later gives "***".
                var dataLast = DrawingBuffer.Data.Length - 1;
                var dataRange = Range.Parse(address, dataLast);
                if ((dataRange.IsEmpty) ||
                    (dataLast < dataRange.StartByte) || (dataLast < dataRange.FinalByte))
                {
                    return "***";
                }

                // groupNo holds the group of the last Conditional or Unit item whose branch ran;
                // later items in that group are skipped, so items sharing a group act as an if /
                // else-if chain in which only the first taken branch runs.
                var groupNo = -1;
                var items = CollectionsMarshal.AsSpan(collection);
                for (var itemIndex = 0; itemIndex < items.Length; itemIndex++)
                {
                    var item = items[itemIndex];
                    switch (item.Pattern)
                    {
                        case Pattern.None:
                            itemValue = GetNoneValue(dataRange, itemValue);
                            break;

                        case Pattern.Bits:
                            itemValue = GetBitsValue(dataRange, itemValue);
                            break;

                        case Pattern.Binary:
                            itemValue = GetBinaryValue(dataRange, itemValue);
                            break;

                        case Pattern.Ascii:
                            // Ascii ignores the running value and decodes the range's bytes again.
                            itemValue = GetAsciiValue(dataRange);
                            break;

                        case Pattern.Translate:
                            itemValue = GetTranslateValue(item, itemValue, subParameter, ref subParameterIndex, previousValue);
                            break;

                        case Pattern.Conditional:
                            {
                                // An untaken branch with no ElseItems leaves groupNo unchanged, so
                                // the next item of the same group still gets its own test.
                                if (groupNo == item.Group)
                                {
                                    continue;
                                }

                                if (IsMatchConditions(dataRange, item, itemValue, subParameter, ref subParameterIndex, previousValue, groupNo))
                                {
                                    groupNo = item.Group;
                                    // The branch runs as a nested chain starting from the current
                                    // value; the sub parameter position, results and stack go down
                                    // with it, so nested items consume sub parameters from the
                                    // same position and see the same stack.
                                    itemValue = Analyze(address, type, subParameter, ref subParameterIndex, item.Items, itemValue, previousValue, stack);
                                }
                                else if (item.ElseItems.Any())
                                {
                                    groupNo = item.Group;
                                    itemValue = Analyze(address, type, subParameter, ref subParameterIndex, item.ElseItems, itemValue, previousValue, stack);
                                }
                            }
                            break;

                        case Pattern.Calculate:
                            itemValue = GetCalculateValue(item, itemValue, subParameter, ref subParameterIndex, previousValue);
                            break;

                        case Pattern.Constant:
                            itemValue = GetConstantValue(item, itemValue, subParameter, ref subParameterIndex, previousValue);
                            break;

                        case Pattern.Logical:
                            itemValue = GetLogicalValue(item, itemValue, subParameter, ref subParameterIndex, previousValue);
                            break;

                        case Pattern.Shift:
                            itemValue = GetShiftValue(item, itemValue, subParameter, ref subParameterIndex);
                            break;

                        case Pattern.Swap:
                            itemValue = GetSwapValue(dataRange, itemValue);
                            break;

                        case Pattern.Convert:
                            itemValue = GetConvertValue(item, itemValue);
                            break;

                        case Pattern.Redo:
                            // Redo discards the running value and reads the raw range again as a
                            // long.
                            itemValue = GetProtocolValue(DrawingBuffer.Data, dataRange);
                            break;

                        case Pattern.Functions:
                            itemValue = GetFunctionsValue(item, itemValue, previousValue);
                            break;

                        case Pattern.Load:
                            // The history key is address and type joined, so address "x" with type
                            // "T" uses "xT"; if nothing is saved under it the running value stays
                            // as it is.
                            if (_history.TryGetValue(address + type, out var loaded))
                            {
                                itemValue = loaded;
                            }
                            break;

                        case Pattern.Save:
                            // Save replaces any earlier entry under the same key and leaves the
                            // running value unchanged; the entry lasts until Clear.
                            _history.AddOrUpdate(address + type, itemValue);
                            break;

                        case Pattern.Unit:
                            {
                                if (groupNo == item.Group)
                                {
                                    continue;
                                }

                                // Unit items branch on the analyzer's current unit setting rather
                                // than on data, with the same group skipping as Conditional.
                                if (IsMatchUnit(item.Key, item.Value))
                                {
                                    groupNo = item.Group;
                                    itemValue = Analyze(address, type, subParameter, ref subParameterIndex, item.Items, itemValue, previousValue, stack);
                                }
                                else if (item.ElseItems.Any())
                                {
                                    groupNo = item.Group;
                                    itemValue = Analyze(address, type, subParameter, ref subParameterIndex, item.ElseItems, itemValue, previousValue, stack);
                                }
                            }
                            break;

                        case Pattern.Link:
                            {
                                // Link runs another type's whole chain from the current value
                                // without passing the stack, so it starts with none of the values
                                // pushed here. A key with no command leaves command null and the
                                // access throws, which the catch below traces and rethrows.
                                var command = _commandManager.GetCommand(item.Key);
                                itemValue = Analyze(address, type, subParameter, ref subParameterIndex, command.Items, itemValue, previousValue);
                            }
                            break;

                        case Pattern.String:
                            itemValue = GetStringValue(item, itemValue);
                            break;

                        case Pattern.DateTime:
                            itemValue = GetDateTimeValue(item, itemValue);
                            break;

                        case Pattern.Numeric:
                            // When IgnoreContains finds "Current" in Key the text is parsed with
                            // the current culture, otherwise with the invariant culture; text that
                            // does not parse throws.
                            itemValue = item.Key.IgnoreContains("Current") ? double.Parse(itemValue.ToString()) : double.Parse(itemValue.ToString(), CultureInfo.InvariantCulture);
                            break;

                        case Pattern.Push:
                            {
                                // The stack is created on the first Push. Once it exists, the same
                                // object is passed to nested Conditional and Unit branches, but a
                                // stack first created inside a branch stays local to that branch.
                                stack ??= new Stack<object>();
                                stack.Push(itemValue);
                            }
                            break;

                        case Pattern.Pop:
                            // Pop with no stack yet, or an empty one, throws; the catch below
                            // traces it and rethrows.
                            itemValue = stack.Pop();
                            break;

                        case Pattern.Other:
                            // The registered method gets address, type, the item and the running
                            // value, and its return becomes the new value; an unregistered key
                            // leaves the value unchanged.
                            if (_invoke.TryGetValue(item.Key, out var method))
                            {
                                itemValue = method.Invoke(new[] { address, type, item, itemValue });
                            }
                            break;
                    }
                }

                return itemValue;
            }
            catch (Exception)
            {
                // Each failure is traced with address, type, sub parameters joined by "|" and the
                // starting value, then rethrown, so every nested level adds its own trace line as
                // the exception passes up.
                Common.Tracer.Write(new Exception($"[Analyze Error] Add:{address} Type:{type} SubPara:{(subParameter.IsEmpty() ? string.Empty : string.Join('|', subParameter))} InitValue:{initialiValue}"));
                throw;
            }
        }

        /// <summary>
        /// ヒストリーをクリアする
        /// </summary>
        public void Clear()
        {
            // Clears only the values kept by Save; units, buffer and invoke table stay as they
            // are.
            _history.Clear();
        }

        // --------------------------------
        // 解析
        // --------------------------------

        /// <summary>
        /// プロトコルの値を取得する
        /// </summary>
        protected long GetProtocolValue(ReadOnlySpan<byte> buffer, Range dataRange)
        {
            // Collects the range as one digit string, binary for bit slices and hexadecimal for
            // whole bytes, then parses it once. Bit slices are put in front of earlier digits, and
            // AppendByte decides where whole bytes go.
            var numberOfBase = 2;
            // Normally a byte is padded to 4 binary digits and written as at least one hex digit;
            // while EepromRecovering is set the widths are 8 binary and two hex digits. A bit
            // value of -1 is treated as no bit given.
            var digit = EepromRecovering ? 8 : 4;
            var digitString = string.Empty;
            for (var address = dataRange.StartByte; address <= dataRange.FinalByte; address++)
            {
                if (address == dataRange.StartByte && dataRange.StartBit > -1)
                {
                    if (dataRange.FinalBit == -1)
                    {
                        // With only StartBit given, a single bit is taken from the padded text:
                        // width 4 and byte 0x5 give "0101", and StartBit 2 picks index 1, "1".
                        digitString = Convert.ToString(buffer[address], numberOfBase).PadLeft(digit, '0').Substring(digit - (dataRange.StartBit + 1), 1) + digitString;
                    }
                    else if (dataRange.StartByte == dataRange.FinalByte)
                    {
                        // A slice inside one byte always pads to 8 bits and takes StartBit down to
                        // FinalBit: 0xB4 is "10110100", and StartBit 5 with FinalBit 2 takes
                        // "1101", which parses to 13.
                        digitString = Convert.ToString(buffer[address], numberOfBase).PadLeft(8, '0').Substring(8 - (dataRange.StartBit + 1), dataRange.StartBit - dataRange.FinalBit + 1) + digitString;
                    }
                    else
                    {
                        var bitposition = Convert.ToString(buffer[address], numberOfBase).PadLeft(digit, '0');
                        // For a range starting at a bit and spanning several bytes, the low
                        // StartBit + 1 bits of the first byte are kept, counted from the right
                        // end.
                        digitString = bitposition.Substring(bitposition.Length - (dataRange.StartBit + 1), dataRange.StartBit + 1) + digitString;
                    }
                }
                else if (address == dataRange.FinalByte && dataRange.FinalBit > -1)
                {
                    // On the last byte, the digits from the left down to bit FinalBit are kept:
                    // width 4, "0110" and FinalBit 1 keep "011".
                    digitString = Convert.ToString(buffer[address], numberOfBase).PadLeft(digit, '0').Substring(0, digit - dataRange.FinalBit) + digitString;
                }
                else
                {
                    // Any whole byte switches the final parse to base 16, so base 2 remains only
                    // when every byte of the range is a bit slice.
                    numberOfBase = 16;
                    digitString = AppendByte(digitString, buffer[address], digit);
                }
            }

            // The text is parsed in the base chosen above; "321" in base 16 gives 801.
            return Convert.ToInt64(digitString, numberOfBase);
        }

        /// <summary>
        /// 指定したバイトを比較して文字列を追加する
        /// </summary>
        private string AppendByte(string currentData, byte appendData, int digit)
        {
            // Formats one whole byte and joins it to the digits so far, with placement chosen by
            // _endian.
            string append1byte = string.Empty;
            switch (digit)
            {
                // X1 is only a minimum width, so 0x05 gives "5" while 0x2A still gives "2A".
                case 4:
                    append1byte = $"{appendData:X1}";
                    break;

                case 8:
                    append1byte = $"{appendData:X2}";
                    break;
            }

            switch (_endian)
            {
                // Big puts each new byte in front, so later addresses become more significant:
                // bytes 1, 2, 3 at width 4 build "1", "21", "321".
                case Endian.Big:
                    return append1byte + currentData;

                case Endian.Little:
                    // Little appends when the text length is even and otherwise inserts before the
                    // last digit: at width 4, bytes 1, 2, 3, 4 build "1", "21", "213", "2143". At
                    // width 8 the length stays even, so 0x12 then 0x34 give "1234".
                    var fullDigit = currentData.Length % 2 == 0;
                    if (fullDigit)
                    {
                        return currentData + append1byte;
                    }
                    else
                    {
                        return currentData.Insert(currentData.Length - 1, append1byte);
                    }

                // Any other Endian value returns the text unchanged, so that byte adds nothing.
                default:
                    return currentData;
            }
        }

        /// <summary>
        /// パターン：未定義
        /// </summary>
        /// <param name="dataRange">プロトコルアドレス</param>
        /// <param name="route">取得済み値</param>
        private object GetNoneValue(Range dataRange, object route)
        {
            // 初回 or 取得済みなし
            if (route is null || string.IsNullOrEmpty(route.ToString()))
            {
                // The first item of a chain starts with the empty string from the public Analyze,
                // so it reads the buffer; later items reuse the value already produced.
                return GetProtocolValue(DrawingBuffer.Data, dataRange);
            }

            // A double is rounded to the nearest integer with ties to even, so 2.5 becomes 2 and
            // 3.5 becomes 4; text that is not an integer throws.
            return Convert.ToInt64(route);
        }

        /// <summary>
        /// パターン：ビット
        /// </summary>
        /// <param name="dataRange">プロトコルアドレス</param>
        /// <param name="route">取得済み値</param>
        private object GetBitsValue(Range dataRange, object route)
        {
            long numeric;
            if (route is null || string.IsNullOrEmpty(route.ToString()))
            {
                numeric = GetProtocolValue(DrawingBuffer.Data, dataRange);
            }
            else
            {
                numeric = Convert.ToInt64(route);
            }

            // Binary text without leading zeros: 5 gives "101", 0 gives "0".
            return Convert.ToString(numeric, 2);
        }

        /// <summary>
        /// パターン：バイナリ
        /// </summary>
        /// <param name="dataRange">プロトコルアドレス</param>
        /// <param name="route">取得済み値</param>
        private object GetBinaryValue(Range dataRange, object route)
        {
            long numeric;
            if (route is null || string.IsNullOrEmpty(route.ToString()))
            {
                numeric = GetProtocolValue(DrawingBuffer.Data, dataRange);
            }
            else
            {
                numeric = Convert.ToInt64(route);
            }

            // Uppercase hexadecimal text without padding: 255 gives "FF" and 10 gives "A".
            return numeric.ToString("X");
        }

        /// <summary>
        /// パターン：ASCII文字
        /// </summary>
        /// <param name="dataRange">プロトコルアドレス</param>
        private object GetAsciiValue(Range dataRange)
        {
            // Bytes StartByte through FinalByte inclusive are decoded, so range 3 to 6 gives 4
            // characters; bit positions are ignored, and ASCII decoding turns bytes above 0x7F
            // into "?".
            var subRange = DrawingBuffer.Data.Range(dataRange.StartByte, dataRange.FinalByte + 1 - dataRange.StartByte);
            return Encoding.ASCII.GetString(subRange);
        }

        /// <summary>
        /// パターン：変換
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        /// <param name="subParameter">拡張変換文字列リスト</param>
        /// <param name="subParameterIndex">変換文字列位置</param>
        /// <param name="previousValue">解析済みの結果</param>
        private object GetTranslateValue(PatternEntity item, object route, List<string> subParameter, ref int subParameterIndex, List<object> previousValue)
        {
            // 対象のデータをParameterから取得する
            if (item.Target.IsKeyword("SPL"))
            {
                // With target SPL, the lookup key is the sub parameter at the position equal to
                // the number of results already gathered, so the third address uses the third sub
                // parameter when both earlier ones added a result; subParameterIndex is not
                // advanced.
                var key = subParameter.GetIndexItem(previousValue?.Count ?? 0);
                return KeyValueManager.GetValue(key, route.ToString());
            }

            // Otherwise Key and the running value as text are passed to KeyValueManager.GetValue.
            return KeyValueManager.GetValue(item.Key, route.ToString());
        }

        /// <summary>
        /// 条件一致JUDGE
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        /// <param name="subParameter">拡張変換文字列リスト</param>
        /// <param name="subParameterIndex">変換文字列位置</param>
        /// <param name="previousValue">解析済みの結果</param>
        /// <param name="groupNo">処理済みグループ番号</param>
        private bool IsMatchConditions(Range dataRange, PatternEntity item, object route, List<string> subParameter, ref int subParameterIndex, List<object> previousValue, int groupNo)
        {
            // グループ番号が一致した時は同一グループ内で一致していなかったのでスルー
            if (groupNo == item.Group)
            {
                // Repeats the caller's group rule, so a group that already took a branch is
                // refused here too.
                return false;
            }

            // データアドレスからの値取得
            var lastDataIndex = DrawingBuffer.Data.Length - 1;  // 最終インデックス

            string parameter;
            // The compared value comes from a data range in Key when "D" is found, an earlier
            // result when "P" is found, or else the running value; "D" is tested first, so a key
            // containing both reads data.
            if (item.Key.IgnoreContains("D"))
            {
                var subAddressRange = Range.Parse(item.Key, lastDataIndex);
                if (subAddressRange.IsEmpty)
                {
                    return false;
                }

                parameter = GetProtocolValue(DrawingBuffer.Data, subAddressRange).ToString();
            }
            else if (item.Key.IgnoreContains("P", out var parameterIndex))
            {
                // Digits after P select an earlier result, so ">=P1" compares previousValue[1];
                // with no digits the newest result is used. An index past the results, or no
                // results, throws.
                var index = previousValue.Count - 1;
                if (item.Key.Length >= parameterIndex + 1 && int.TryParse(item.Key.AsSpan(parameterIndex + 1), out var previousParameterIndex))
                {
                    index = previousParameterIndex;
                }

                parameter = previousValue[index].ToString();
            }
            else
            {
                parameter = route.ToString();
            }

            // コマンド情報からの値取得
            var comparisonOperator = item.Key;
            if (!string.IsNullOrEmpty(item.Key))
            {
                if (item.Key.IgnoreContains("D", out var index))
                {
                    comparisonOperator = item.Key.Substring(0, index);
                }
                else if (item.Key.IgnoreContains("P", out var previousValueParameterKeyIndex))
                {
                    comparisonOperator = item.Key.Substring(0, previousValueParameterKeyIndex);
                }
            }

            string value;
            // An empty Value takes the next unused sub parameter and advances the shared index;
            // such a value is not split on | or ;.
            if (subParameter is not null && subParameter.Count > subParameterIndex && string.IsNullOrEmpty(item.Value))
            {
                value = subParameter[subParameterIndex];
                subParameterIndex++;
            }
            else
            {
                // Numeric text is normalized by ConvertPointValue so Matches can parse it under
                // the current culture.
                value = ConvertPointValue(item.Value);
                if (value.IgnoreContains("|"))
                {
                    // A Value with | passes when any alternative matches: "1|3" with the default
                    // operator is true for 3. The | test comes before the ; test.
                    return value.Split("|").Any(current => Matches(comparisonOperator, parameter, ConvertPointValue(current)));
                }
                else if (value.IgnoreContains(";"))
                {
                    // A Value with ; passes only when every part matches, so ">" with "0;10" needs
                    // a value above 10.
                    return value.Split(";").All(current => Matches(comparisonOperator, parameter, ConvertPointValue(current)));
                }
            }

            return Matches(comparisonOperator, parameter, value);
        }

        /// <summary>
        /// パターン：演算
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        /// <param name="subParameter">拡張変換文字列リスト</param>
        /// <param name="subParameterIndex">変換文字列位置</param>
        /// <param name="previousValue">解析済みの結果</param>
        private object GetCalculateValue(PatternEntity item, object route, List<string> subParameter, ref int subParameterIndex, List<object> previousValue)
        {
            // A running value that is not numeric counts as 0.
            double.TryParse(route.ToString(), out var value);

            string parameter;
            // The operand is an earlier result when Key contains "P", else the next sub parameter,
            // else Value. The newest result is read first even when digits follow P, so an empty
            // result list throws; "*P0" multiplies by previousValue[0].
            if (item.Key.IgnoreContains("P", out var parameterIndex))
            {
                parameter = previousValue[previousValue.Count - 1].ToString();
                if (item.Key.Length >= parameterIndex + 1 && int.TryParse(item.Key.AsSpan(parameterIndex + 1), out var index))
                {
                    parameter = previousValue[index].ToString();
                }
            }
            else if (subParameter is not null && subParameter.Count > subParameterIndex)
            {
                parameter = subParameter[subParameterIndex];
                subParameterIndex++;
            }
            else
            {
                parameter = ConvertPointValue(item.Value);
            }

            // Only Key's first character picks the operation, and an unknown one returns the value
            // unchanged as a double. Key "/" with Value "10" turns 253 into 25.3; a divisor of 0
            // gives infinity or NaN.
            switch (item.Key.Substring(0, 1))
            {
                case "+":
                    value += double.Parse(parameter);
                    break;

                case "-":
                    value -= double.Parse(parameter);
                    break;

                case "*":
                    value *= double.Parse(parameter);
                    break;

                case "/":
                    value /= double.Parse(parameter);
                    break;
                
                case "\\":
                    // Backslash is integer division after rounding the value to a long: 7.6 with
                    // operand "2" gives 8 / 2 = 4, and an operand of 0 throws.
                    value = Convert.ToInt64(value) / long.Parse(parameter);
                    break;

                case "m":
                    // m is the floating remainder: 17 and 5 give 2, 5.5 and 2 give 1.5.
                    value %= double.Parse(parameter);
                    break;
            }

            return value;
        }

        /// <summary>
        /// パターン：定数
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        /// <param name="subParameter">拡張変換文字列リスト</param>
        /// <param name="subParameterIndex">変換文字列位置</param>
        /// <param name="previousValue">解析済みの結果</param>
        private object GetConstantValue(PatternEntity item, object route, List<string> subParameter, ref int subParameterIndex, IReadOnlyList<object> previousValue)
        {
            // 対象のデータをParameterから取得する
            if (item.Target.IsKeyword("SPL"))
            {
                // SPL returns the sub parameter at the position equal to the count of results so
                // far, without touching subParameterIndex.
                return subParameter.GetIndexItem(previousValue?.Count ?? 0);
            }

            // 対象が文字列であれば値をそのまま返す
            if (!string.Equals(item.Target, "S"))
            {
                // Any target other than exactly "S", compared case-sensitively, returns Value as
                // the constant.
                return item.Value;
            }

            // 余白だったらルートの値を返す
            if (subParameter is not null && subParameter.Count > subParameterIndex)
            {
                // Target "S" takes the next sub parameter and advances the index; when none is
                // left the running value passes through.
                var value = subParameter[subParameterIndex];
                subParameterIndex++;

                return value;
            }

            return route;
        }

        /// <summary>
        /// パターン：論理演算
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        /// <param name="subParameter">拡張変換文字列リスト</param>
        /// <param name="subParameterIndex">変換文字列位置</param>
        /// <param name="previousValue">解析済みの結果</param>
        private object GetLogicalValue(PatternEntity item, object route, List<string> subParameter, ref int subParameterIndex, List<object> previousValue)
        {
            // The operand comes from a data range when Key contains "_D", from an earlier result
            // when Target starts with P, from the next sub parameter via HexStringToInteger, or
            // from Value as a decimal long, checked in that order.
            var key = item.Key;

            // キー置き換え
            long constant;
            if (item.Key.IgnoreIndexOf("_D") >= 0)
            {
                var lastDataIndex = DrawingBuffer.Data.Length - 1;  // 最終インデックス
                var subAddressRange = Range.Parse(item.Key, lastDataIndex);
                if (subAddressRange.IsEmpty)
                {
                    // An unusable data range returns the running value untouched and not turned
                    // into text.
                    return route;
                }

                var operateIndex = item.Key.IgnoreIndexOf("_D");
                // The operator is the part of Key before "_D", so a key starting "and_D" uses
                // "and".
                key = item.Key.Substring(0, operateIndex);

                constant = GetProtocolValue(DrawingBuffer.Data, subAddressRange);
            }
            // 対象が前回の値だったら前回の値を取り出す
            else if (item.Target.IsKeyStart("P"))
            {
                var previousString = item.Target;
                // Digits after P in Target index previousValue; a result that is not an integer
                // counts as 0, and a bare "P" throws.
                var index = int.Parse(previousString.Substring(1, previousString.Length - 1), CultureInfo.InvariantCulture);
                long.TryParse(previousValue[index].ToString(), out constant);
            }
            // 対象が16進数文字だったら10進数に変換する
            else if (subParameter is not null && subParameter.Count > subParameterIndex)
            {
                constant = subParameter[subParameterIndex].HexStringToInteger();
                subParameterIndex++;
            }
            // 通常の文字列
            else
            {
                constant = long.Parse(item.Value);
            }

            // 定数変換
            long.TryParse(route.ToString(), out var value);

            // A running value that is not an integer counts as 0, so "12.5" becomes 0. With 181
            // and operand 15, "and" gives 5 and "or" gives 191; an unknown operator leaves the
            // value, and the result is returned as text.
            switch (key.ToLower())
            {
                case "and":
                case "&":
                    value &= constant;
                    break;

                case "or":
                case "|":
                    value |= constant;
                    break;

                case "not":
                case "!":
                    // not ignores the operand, yet the operand was resolved above, so it still
                    // consumes a sub parameter and needs a parsable Value when none is left.
                    value = ~value;
                    break;

                case "xor":
                case "^":
                    value ^= constant;
                    break;
            }

            return value.ToString();
        }

        /// <summary>
        /// パターン：シフト
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        /// <param name="subParameter">拡張変換文字列リスト</param>
        /// <param name="subParameterIndex">変換文字列位置</param>
        private object GetShiftValue(PatternEntity item, object route, List<string> subParameter, ref int subParameterIndex)
        {
            // A running value that is not an integer counts as 0; when Key contains "_D" the data
            // range replaces it, and the operator is the text before "_D".
            long.TryParse(route.ToString(), out var value);

            // キー置き換え
            var key = item.Key;
            var operateIndex = item.Key.IgnoreIndexOf("_D");
            if (operateIndex >= 0)
            {
                var lastDataIndex = DrawingBuffer.Data.Length - 1;  // 最終インデックス
                var dataRange = Range.Parse(item.Key, lastDataIndex);
                if (dataRange.IsEmpty)
                {
                    return route;
                }

                key = item.Key.Substring(0, operateIndex);

                value = GetProtocolValue(DrawingBuffer.Data, dataRange);
            }

            int shift;
            if (subParameter is not null && subParameter.Count > subParameterIndex)
            {
                // The shift count comes from the next sub parameter, else Value; either must be
                // integer text or int.Parse throws.
                shift = int.Parse(subParameter[subParameterIndex]);
                subParameterIndex++;
            }
            else
            {
                shift = int.Parse(item.Value);
            }

            // 176 shifted right by 4 gives 11 and 3 shifted left by 4 gives 48; C# uses only the
            // low 6 bits of the count for a long, so a count of 64 leaves the value unchanged. An
            // unknown operator returns the value unshifted.
            switch (key.ToLower())
            {
                case ">>":
                case "right":
                    value >>= shift;
                    break;

                case "<<":
                case "left":
                    value <<= shift;
                    break;
            }

            return value.ToString();
        }

        /// <summary>
        /// パターン：2バイト入替
        /// </summary>
        /// <param name="dataRange">プロトコルアドレス</param>
        /// <param name="route">取得済み値</param>
        private object GetSwapValue(Range dataRange, object route)
        {
            // Reverses byte order: the hex text is left-padded to a multiple of 4 digits and read
            // back two digits at a time from the right.
            long rawData;

            if (route is null || string.IsNullOrEmpty(route.ToString()))
            {
                rawData = GetProtocolValue(DrawingBuffer.Data, dataRange);
            }
            else
            {
                rawData = Convert.ToInt64(route);
            }

            var hexString = rawData.ToString("X");
            // 0x123 gives "123", padded to "0123", swapped to "2301" = 8961; 0x12345 pads to
            // "00012345" and becomes "45230100".
            var digits = 4 * ((hexString.Length / 4) + (hexString.Length % 4 != 0 ? 1 : 0));

            var pad = hexString.PadLeft(digits, '0');
            // For a range of 8 or more bytes the text is formatted with one digit per byte of the
            // range as minimum width.
            if (dataRange.FinalByte - dataRange.StartByte >= 7)
            {
                pad = rawData.ToString($"X{(dataRange.FinalByte - dataRange.StartByte) + 1}");
            }

            var swappedHex = string.Empty;
            for (var index = digits - 2; index >= 0; index -= 2)
            {
                swappedHex = $"{swappedHex}{pad[index]}{pad[index + 1]}";
            }

            return Convert.ToInt64(swappedHex, 16);
        }

        /// <summary>
        /// パターン：変換
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        private object GetConvertValue(PatternEntity item, object route)
        {
            // A non-numeric value gives "----" before any unit is examined, as does an unknown
            // Key; Key matching ignores case.
            if (!double.TryParse(route.ToString(), out _))
            {
                return "----";
            }

            object result = item.Key.ToUpperInvariant() switch
            {
                "TEMPERATURE" => GetConvertTemperatureValue(route),
                "PRESSURE" => GetConvertPressureValue(route),
                "CAPACITY" => GetConvertCapacityValue(route),
                _ => "----",
            };
            return result;
        }

        /// <summary>
        /// 温度単位変換
        /// </summary>
        /// <param name="route">取得済み値</param>
        private double GetConvertTemperatureValue(object route)
        {
            // Any unit other than Fahrenheit leaves the number as is; either way RoundJis rounds
            // it to 1 decimal.
            var value = double.Parse(route.ToString());

            // 摂氏・華氏
            if (_temperatureUnit == TemperatureUnits.Fahrenheit)
            {
                value = ToFahrenheit(value);
            }

            return value.RoundJis(1);
        }

        /// <summary>
        /// 圧力単位変換
        /// </summary>
        /// <param name="route">取得済み値</param>
        private double GetConvertPressureValue(object route)
        {
            var value = double.Parse(route.ToString());

            // The source is treated as At, so At is shown unchanged at 1 decimal, Psi at 1 decimal
            // and MPa at 2 decimals.
            var decimals = 1;
            switch (_pressureUnit)
            {
                case PressureUnits.Psi:
                    value = ToPsi(value, PressureUnits.At);
                    break;

                case PressureUnits.MPa:
                    value = ToMPa(value, PressureUnits.At);
                    decimals = 2;
                    break;
            }

            return value.RoundJis(decimals);
        }

        /// <summary>
        /// 能力単位変換
        /// </summary>
        /// <param name="route">取得済み値</param>
        private object GetConvertCapacityValue(object route)
        {
            var value = double.Parse(route.ToString());

            // Only Ton converts, and a converted result of exactly 0 becomes "---"; other units
            // return the number unrounded.
            if (_capacityUnit == PowerUnits.Ton)
            {
                var convertValue = ToTon(value);
                return convertValue == default ? "---" : convertValue;
            }

            return value;
        }

        /// <summary>
        /// パターン：拡張メソッド
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        /// <param name="previousValue">解析済みの結果</param>
        private object GetFunctionsValue(PatternEntity item, object route, List<object> previousValue)
        {
            // Key may end with "_P" and digits; the part before "_P" picks the function, and
            // replase reads the digits as an index.
            string key = item.Key;
            if (item.Key.IgnoreContains("_P", out var previousValueParameterKeyIndex))
            {
                key = item.Key.Substring(0, previousValueParameterKeyIndex);
            }

            // 合計
            if (key.IsKeyword("sum"))
            {
                // sum adds the running value, or 0 if not numeric, to every earlier result; a
                // non-numeric result throws. Running value 5 with results 10 and 20 returns 35.
                double.TryParse(route.ToString(), out var total);
                foreach (var value in previousValue)
                {
                    total += double.Parse(value.ToString());
                }

                return total;
            }

             // 平均
            if (key.IsKeyword("avg"))
            {
                // avg counts the running value only when numeric: results 10 and 20 give 15 with
                // an empty running value and 20 with 30. No results and a non-numeric running
                // value give 0 / 0, NaN.
                var isRouteNumeric = double.TryParse(route.ToString(), out var average);
                foreach (var value in previousValue)
                {
                    average += double.Parse(value.ToString());
                }

                if (isRouteNumeric)
                {
                    average /= previousValue.Count + 1;
                }
                else
                {
                    average /= previousValue.Count;
                }

                return average;
            }

            // クリア
            if (key.IsKeyword("clear"))
            {
                // clear empties the shared result list, so the span the public Analyze returns
                // loses every value gathered before this point; the running value passes through.
                previousValue.Clear();
            }
            // 置換
            else if (key.IsKeyword("replase"))
            {
                // 初期値は前回の値
                var index = previousValue.Count - 1;

                // 指定されている場合は指定位置の前回の値
                if (item.Key.Length >= previousValueParameterKeyIndex + 2 && int.TryParse(item.Key.AsSpan(previousValueParameterKeyIndex + 2), out var subIndex))
                {
                    index = subIndex;
                }

                // Each occurrence of Value in the running text is replaced by an earlier result,
                // the newest unless digits follow "_P": "replase_P0", Value "#", running "#C" and
                // previousValue[0] "25" give "25C".
                return route.ToString().Replace(item.Value, previousValue[index].ToString());
            }
            // 書式
            else if (key.IsKeyword("format"))
            {
                // Fills the item's composite format with all earlier results as arguments, so
                // "{0}/{1}" with "3" and "4" gives "3/4"; a placeholder past the last result
                // throws FormatException.
                return string.Format(null, item.CompositeFormatFromValue, CollectionsMarshal.AsSpan(previousValue));
            }
            // 書式
            else if (key.IsKeyword("format_numeric_invariant"))
            {
                // Target picks the result, 0 when not an integer; it is parsed under the current
                // culture and formatted with Value under invariant rules, so "3.14159" with "0.00"
                // gives "3.14".
                int.TryParse(item.Target, out var index);
                return double.Parse(previousValue[index].ToString()).ToString(item.Value, CultureInfo.InvariantCulture);
            }
            // 切捨
            else if (key.IsKeyword("truncate"))
            {
                // Drops the fraction toward zero: -2.7 gives -2.
                return Math.Truncate(Convert.ToDouble(route));
            }
            // スキップ
            else if (key.IsKeyword("skip"))
            {
                // Removes the first Value results, none when Value is not an integer; asking for
                // more than exist throws. The running value passes through.
                int.TryParse(item.Value, out var skip);
                previousValue.RemoveRange(0, skip);
            }
            // 取得
            else if (key.IsKeyword("index"))
            {
                // Returns the earlier result at position Value as stored.
                return previousValue[int.Parse(item.Value)];
            }
            // おまけ：null
            else if (key.IsKeyword("null"))
            {
                // If a chain ends with this null, the public Analyze adds no entry for the
                // address.
                return null;
            }
            else if (key.IsKeyword("equal"))
            {
                // equal needs two or more results and holds only when every later one is non-empty
                // and matches the first per IsKeyword: ["A","A","A"] is true, ["A","","A"] false.
                if (previousValue.Count < 2)
                {
                    return false;
                }

                var current = previousValue[0]?.ToString();
                for (var index = 1; index < previousValue.Count; index++)
                {
                    var serach = previousValue[index]?.ToString();
                    if (string.IsNullOrEmpty(serach) || !serach.IsKeyword(current))
                    {
                        return false;
                    }
                }

                return true;
            }
            else if (key.IsKeyword("evenone"))
            {
                // evenone holds when some later result matches the first, but an empty one met
                // before any match ends with false: ["A","B","A"] gives true, ["A","","A"] false.
                if (previousValue.Count < 2)
                {
                    return false;
                }

                var current = previousValue[0]?.ToString();
                for (var index = 1; index < previousValue.Count; index++)
                {
                    var serach = previousValue[index]?.ToString();
                    if (string.IsNullOrEmpty(serach))
                    {
                        return false;
                    }
                    else if (serach.IsKeyword(current))
                    {
                        return true;
                    }
                }

                return false;
            }
            else if (key.IsKeyword("EqualIndex"))
            {
                // パラメータ - ex 0;2
                var index = item.Value.Split(";").Select(int.Parse).ToArray();
                // Value lists the indexes to compare, so "0;2" checks previousValue[0] against
                // previousValue[2]; an index past the results gives false rather than throwing.
                if (previousValue.Count < index.Length || previousValue.Count <= index.Max())
                {
                    return false;
                }

                var current = previousValue[index[0]]?.ToString();
                foreach (var serach in index.Skip(1))
                {
                    if (!current.IsKeyword(previousValue[serach]?.ToString()))
                    {
                        return false;
                    }
                }

                return true;
            }
            else if (key.IsKeyword("HasKeyword"))
            {
                // Tests the running text for Value with IgnoreContains.
                return route.ToString().IgnoreContains(item.Value);
            }

            // Unknown keys, and clear and skip after their side effects, return the running value
            // unchanged.
            return route;
        }

        /// <summary>
        /// パターン：宣言
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        private object GetStringValue(PatternEntity item, object route)
        {
            object result;

            // format wraps the running value in the item's composite format, so "{0} min" turns 5
            // into "5 min"; keys are matched ignoring case and unknown ones pass the value
            // through.
            switch (item.Key.ToLowerInvariant())
            {
                case "format":
                    result = string.Format(null, item.CompositeFormatFromValue, route);
                    break;

                case "trim":
                    // Whitespace is trimmed before NUL characters, so "AB\0\0 " becomes "AB" but
                    // "AB \0" keeps "AB ", since the NUL shields the space from the first trim.
                    result = route.ToString().Trim().Trim(Convert.ToChar(0));
                    break;

                default:
                    result = route;
                    break;
            }

            return result;
        }

        /// <summary>
        /// パターン：日付
        /// </summary>
        /// <param name="item">解析パターンアイテム</param>
        /// <param name="route">取得済み値</param>
        private object GetDateTimeValue(PatternEntity item, object route)
        {
            // now ignores the running value and formats the local current time with Value.
            if (item.Key.IsKeyword("now"))
            {
                return DateTime.Now.ToString(item.Value);
            }

            if (item.Key.IsKeyword("minute_to_time"))
            {
                // Splits minutes into hours and two-digit minutes: 125 gives "2:05", and to_hours
                // and to_minutes below return 2 and 5 as numbers. Integer division keeps the sign,
                // so -65 gives "-1:-05".
                var time = Convert.ToInt32(route, CultureInfo.InvariantCulture);
                var hour = time / 60;
                var minute = time % 60;

                return string.Format(
                    CultureInfo.InvariantCulture,
                    CompositeFormatMinuteTime,
                    hour,
                    minute);
            }

            if (item.Key.IsKeyword("to_hours"))
            {
                var time = Convert.ToInt32(route, CultureInfo.InvariantCulture);
                return time / 60;
            }

            if (item.Key.IsKeyword("to_minutes"))
            {
                var time = Convert.ToInt32(route, CultureInfo.InvariantCulture);
                return time % 60;
            }

            return route;
        }

        /// <summary>
        /// 単位一致ジャッジ
        /// </summary>
        /// <param name="source">比較対象</param>
        /// <param name="expected">期待値</param>
        private bool IsMatchUnit(string source, string expected)
        {
            // Key names the quantity and Value the expected unit; true only when Value names the
            // current setting, e.g. "PRESSURE" with "Psi" while PressureUnit is Psi. An unknown
            // quantity or unit gives false.
            switch (source.ToUpperInvariant())
            {
                case "TEMPERATURE":
                    switch (TemperatureUnit)
                    {
                        case TemperatureUnits.Celsius:
                            return expected.IsKeyword("Celsius");

                        case TemperatureUnits.Fahrenheit:
                            return expected.IsKeyword("Fahrenheit");
                    }

                    break;

                case "PRESSURE":
                    switch (PressureUnit)
                    {
                        case PressureUnits.At:
                            return expected.IsKeyword("At");

                        case PressureUnits.Psi:
                            return expected.IsKeyword("Psi");

                        case PressureUnits.MPa:
                            return expected.IsKeyword("MPa");
                    }

                    break;

                case "CAPACITY":
                    switch (CapacityUnit)
                    {
                        case PowerUnits.Horsepower:
                            return expected.IsKeyword("Horsepower");

                        case PowerUnits.Ton:
                            return expected.IsKeyword("Ton");

                        case PowerUnits.KBtu:
                            return expected.IsKeyword("KBtu");
                    }

                    break;
            }

            return false;
        }

        // --------------------------------
        // 拡張メソッド
        // --------------------------------
#pragma warning disable S1144

        /// <summary>
        /// 消費電力量を算出する
        /// </summary>
        /// <param name="args">引数</param>
        [Invoke("calculate_pmv")]
        private string CalculatePmv(object[] args)
        {
            // Reached only through the invoke table under calculate_pmv from an Other item; args
            // hold address, type, item and running value in that order, and the result depends
            // only on the address and the buffer.
            var address = Convert.ToString(args[0]);
            var type = Convert.ToInt32(args[1]);
            var item = (PatternEntity)args[2];

            var lastIndex = DrawingBuffer.Data.Length - 1;
            var value = Range.Parse(address, lastIndex);
            // The second comma-separated part of the address, with every P turned into D, names
            // the byte added on top of the main value.
            var flag = Range.Parse(address.Split(',')[1].Replace("P", "D"), lastIndex);

            var consumptionValue = GetProtocolValue(DrawingBuffer.Data, value);
            // With M in the address, the digits after it are a bit mask for that byte, and any set
            // masked bit adds exactly 256: value 200, byte 3 and mask 2 give 456.
            if (address.IgnoreContains("M", out var operateIndex))
            {
                _ = int.TryParse(address.AsSpan(operateIndex + 1), out var mask);
                var j = DrawingBuffer.Data[flag.StartByte] & mask;
                if (j != 0)
                {
                    j = 256;
                }

                consumptionValue += j;
            }
            else
            {
                // Without M the whole byte is the high part: value 200 and byte 3 give 200 + 768 =
                // 968, returned as text.
                consumptionValue += DrawingBuffer.Data[flag.StartByte] * 256;
            }

            return consumptionValue.ToString();
        }

#pragma warning restore S1144

        /// <summary>
        /// pointを含む値から正常な値に置き換える
        /// </summary>
        private string ConvertPointValue(string value)
        {
            // Parses invariant text and writes it back in the current culture, so "1.50" becomes
            // "1.5", or "1,5" under a comma culture, which Matches' current-culture parse reads
            // back; non-numeric text is returned untouched.
            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var temperature))
            {
                return value;
            }

            return temperature.ToString();
        }

        /// <summary>
        /// 値の一致ジャッジ
        /// </summary>
        internal static bool Matches(string comparisonOperator, string param, string value)
        {
            // Symbol operators and the default compare numbers parsed under the current culture
            // and throw on non-numeric text; eq and ne compare text exactly, while lt, gt, le and
            // ge use culture-sensitive ordering. "10" and "10.0" are equal by default but not
            // under eq.
            return comparisonOperator switch
            {
                ">" => double.Parse(param) > double.Parse(value),
                "<" => double.Parse(param) < double.Parse(value),
                ">=" => double.Parse(param) >= double.Parse(value),
                "<=" => double.Parse(param) <= double.Parse(value),
                "<>" or
                "!" => !(double.Parse(param) == double.Parse(value)),
                "eq" => string.Equals(param, value),
                "ne" => !string.Equals(param, value),
                "lt" => string.Compare(param, value) < 0,
                "gt" => string.Compare(param, value) > 0,
                "le" => string.Compare(param, value) <= 0,
                "ge" => string.Compare(param, value) >= 0,
                _ => double.Parse(param) == double.Parse(value),
            };
        }
    }
}
