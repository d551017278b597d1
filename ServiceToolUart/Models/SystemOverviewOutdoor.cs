/*
 * Wraps the indications of one outdoor unit as bindable data for an overview display. The
 * constructor takes a group of IndicationAdapter items keyed by unit number. For each known
 * keyword it subscribes to the matching item's ValueText and copies the text, or a parsed bool or
 * int, into a reactive property. The same handler then raises PropertyChanged for the plain
 * properties that read that value, such as HasUnit, IsEnable, Priority and ToolTipText, because
 * those properties raise no events of their own. Dispose ends every subscription collected in
 * _disposables.
 */
using Livet;
using Livet.Messaging;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Extensions;
using ServiceToolUart.Properties;
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;

namespace ServiceToolUart.Models
{
    /// <summary>
    /// All bindable values are filled by the constructor's subscriptions. Each plain get-only
    /// property stays current only because a subscription raises its name after writing the value
    /// it reads.
    /// </summary>
    public class SystemOverviewOutdoor : NotificationObject, IDisposable
    {
        /// <summary>
        /// ToolTip書式文字列
        /// </summary>
        private CompositeFormat _compositeFormatToolTip;

        /// <summary>
        /// 室外機データ
        /// </summary>
        private readonly IndicationAdapter[] _indications;

        #region Property Definition

        /// <summary>
        /// Collects every subscription and derived property made in the constructor, so one Dispose
        /// call ends them together.
        /// </summary>
        private readonly CompositeDisposable _disposables = [];


        /// <summary>
        /// True while CheckCode holds anything other than the "---" placeholder it starts with, as
        /// compared by IsKeyword.
        /// </summary>
        public ReadOnlyReactivePropertySlim<bool> HasCheckCode { get; private set; }

        /// <summary>
        /// True while NoticeCode holds anything other than its "---" placeholder.
        /// </summary>
        public ReadOnlyReactivePropertySlim<bool> HasNoticeCode { get; private set; }

        /// <summary>
        /// Tells whether this slot stands for a unit. A connected unit always counts. Otherwise a
        /// follower in slot 1 counts, or a start priority that parses to a non-zero value below
        /// OutdoorCount.
        /// </summary>
        public bool HasUnit
        {
            get
            {
                // A live connection is enough on its own, whatever the priority or count.
                if (IsConnect.Value)
                {
                    return true;
                }
                // A follower in slot 1 counts as present even when it is not connected and has no
                // priority.
                if (IsFollower.Value && UnitNo.Value == 1)
                {
                    return true;
                }
                // With OutdoorCount 3, priority "2" gives true. "3" gives false because the test
                // is strictly less than. "0" gives false, and so does the default "-", which fails
                // to parse.
                return int.TryParse(StartPriority.Value, out int v) && v != 0 && v < OutdoorCount.Value;
            }
        }

        /// <summary>
        /// Like HasUnit but without the connection test, and it uses &lt;= here. With OutdoorCount
        /// 3 and priority "3", IsEnable is true while HasUnit is false unless the unit is
        /// connected.
        /// </summary>
        public bool IsEnable
        {
            get
            {
                if (IsFollower.Value && UnitNo.Value == 1)
                {
                    return true;
                }
                return int.TryParse(StartPriority.Value, out int v) && v != 0 && v <= OutdoorCount.Value;
            }
        }

        /// <summary>
        /// These pass-through properties are raised by name in the matching subscriptions, so
        /// bindings to them refresh when the underlying reactive value changes.
        /// </summary>
        public string Priority => StartPriority.Value;

        public string Group => DefrostGroup.Value;

        public string Capacity => HorsePower.Value;

        public string Comp1 => Compressor1.Value;

        public string Comp2 => Compressor2.Value;

        /// <summary>
        /// Fills the parsed tooltip format with, in order, the zero-origin UnitNo, the model name,
        /// the serial number, the check code and the notice code. Each subscription that changes
        /// one of the last four raises this property again.
        /// </summary>
        public string ToolTipText =>
#pragma warning disable CA1863 // 文字列複合形式を解析用にキャッシュする
            string.Format(null, _compositeFormatToolTip, UnitNo.Value, ModelName.Value, SerialNo.Value, CheckCode?.Value, NoticeCode?.Value);
#pragma warning restore CA1863 // 文字列複合形式を解析用にキャッシュする

        /// <summary>
        /// 室外機ユニット番号（0 Origin）
        /// </summary>
        public ReactivePropertySlim<int> UnitNo { get; } = new(0);

        /// <summary>
        /// 室外機名称
        /// </summary>
        public ReactivePropertySlim<string> ModelName { get; set; } = new(string.Empty);

        /// <summary>
        /// 室外機製造番号
        /// </summary>
        public ReactivePropertySlim<string> SerialNo { get; set; } = new(string.Empty);

        /// <summary>
        /// 室外機スタートアップ優先度
        /// </summary>
        public ReactivePropertySlim<string> StartPriority { get; private set; } = new("-");

        /// <summary>
        /// 室外機デフロストグループ
        /// </summary>
        public ReactivePropertySlim<string> DefrostGroup { get; private set; } = new("-");

        /// <summary>
        /// 室外機機器能力（HP）
        /// </summary>
        public ReactivePropertySlim<string> HorsePower { get; private set; } = new(string.Empty);

        /// <summary>
        /// 室外機圧縮機1能力（HP）
        /// </summary>
        public ReactivePropertySlim<string> Compressor1 { get; private set; } = new("-");

        /// <summary>
        /// 室外機圧縮機2能力（HP）
        /// </summary>
        public ReactivePropertySlim<string> Compressor2 { get; private set; } = new("-");

        /// <summary>
        /// 室外機点検コード
        /// </summary>
        public ReactivePropertySlim<string> CheckCode { get; private set; } = new("---");

        /// <summary>
        /// 室外機お知らせコード
        /// </summary>
        public ReactivePropertySlim<string> NoticeCode { get; private set; } = new("---");

        /// <summary>
        /// 室外機圧縮機2を搭載しているか
        /// </summary>
        public ReactivePropertySlim<bool> HasCompressor2 { get; private set; } = new(false);

        /// <summary>
        /// 室内機との通信状態
        /// </summary>
        public ReactivePropertySlim<bool> IsConnect { get; private set; } = new(false);

        /// <summary>
        /// この室内機に接続されている室外機の台数
        /// </summary>
        public ReactivePropertySlim<int> OutdoorCount { get; } = new(0);

        /// <summary>
        /// 室外機は下位は室外機制御基板か
        /// </summary>
        public ReactivePropertySlim<bool> IsFollower { get; } = new(false);
        #endregion

        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="group">室外機データ</param>
        /// <param name="tooltipFormat">ToolTip書式文字列</param>
        public SystemOverviewOutdoor(IGrouping<int, IndicationAdapter> group, string tooltipFormat)
        {
            // The group key becomes the zero-origin unit number. It is set only here, so
            // ToolTipText never needs re-raising for it.
            UnitNo.Value = group.Key;
            // Copies the grouping into an array so each keyword lookup below scans the array and
            // does not enumerate the grouping again.
            _indications = [.. group];
            // Parses the format once, so each ToolTipText read only fills in the five arguments.
            _compositeFormatToolTip = CompositeFormat.Parse(tooltipFormat);


            #region Subscribe Settings
            // Each block below takes the first indication whose name matches the keyword and
            // dereferences it at once, so the group must contain one item for every keyword used
            // here.
            _indications.FirstOrDefault(x => x.IsNameKeyword("IsConnect")).ValueText.Subscribe(x =>
            {
                // Text that does not parse as a bool leaves b false, which shows the unit as not
                // connected.
                _ = bool.TryParse(x, out bool b);
                IsConnect.Value = b;
                RaisePropertyChanged(nameof(HasUnit));
            }).AddTo(_disposables);

            // Model name and serial number feed only the tooltip, so only ToolTipText is raised
            // here.
            _indications.FirstOrDefault(x => x.IsNameKeyword("ModelName")).ValueText.Subscribe(x =>
            {
                ModelName.Value = x;
                RaisePropertyChanged(nameof(ToolTipText));
            }).AddTo(_disposables);

            _indications.FirstOrDefault(x => x.IsNameKeyword("SerialNo")).ValueText.Subscribe(x =>
            {
                SerialNo.Value = x;
                RaisePropertyChanged(nameof(ToolTipText));
            }).AddTo(_disposables);

            // The priority feeds Priority, HasUnit and IsEnable, so all three are raised after the
            // value is stored.
            _indications.FirstOrDefault(x => x.IsNameKeyword("StartPriority")).ValueText.Subscribe(x =>
            {
                StartPriority.Value = x;
                RaisePropertyChanged(nameof(Priority));
                RaisePropertyChanged(nameof(HasUnit));
                RaisePropertyChanged(nameof(IsEnable));
            }).AddTo(_disposables);

            _indications.FirstOrDefault(x => x.IsNameKeyword("DefrostGroup")).ValueText.Subscribe(x =>
            {
                DefrostGroup.Value = x;
                RaisePropertyChanged(nameof(Group));
            }).AddTo(_disposables);

            _indications.FirstOrDefault(x => x.IsNameKeyword("HorsePower")).ValueText.Subscribe(x =>
            {
                HorsePower.Value = x;
                RaisePropertyChanged(nameof(Capacity));
            }).AddTo(_disposables);

            _indications.FirstOrDefault(x => x.IsNameKeyword("Compressor1")).ValueText.Subscribe(x =>
            {
                Compressor1.Value = x;
                RaisePropertyChanged(nameof(Comp1));
            }).AddTo(_disposables);

            _indications.FirstOrDefault(x => x.IsNameKeyword("Compressor2")).ValueText.Subscribe(x =>
            {
                Compressor2.Value = x;
                RaisePropertyChanged(nameof(Comp2));
            }).AddTo(_disposables);

            // The check and notice codes also drive HasCheckCode and HasNoticeCode through the
            // derived properties built at the end of the constructor.
            _indications.FirstOrDefault(x => x.IsNameKeyword("CheckCode")).ValueText.Subscribe(x =>
            {
                CheckCode.Value = x;
                RaisePropertyChanged(nameof(ToolTipText));
            }).AddTo(_disposables);

            _indications.FirstOrDefault(x => x.IsNameKeyword("NoticeCode")).ValueText.Subscribe(x =>
            {
                NoticeCode.Value = x;
                RaisePropertyChanged(nameof(ToolTipText));
            }).AddTo(_disposables);

            // Raises Comp2 even though Comp2 reads only Compressor2, so anything bound to Comp2 is
            // re-read when compressor presence changes.
            _indications.FirstOrDefault(x => x.IsNameKeyword("HasCompressor2")).ValueText.Subscribe(x =>
            {
                _ = bool.TryParse(x, out bool b);
                HasCompressor2.Value = b;
                RaisePropertyChanged(nameof(Comp2));
            }).AddTo(_disposables);

            _indications.FirstOrDefault(x => x.IsNameKeyword("OutdoorCount")).ValueText.Subscribe(x =>
            {
                // A count that does not parse becomes 0. Then no priority passes the comparisons
                // in HasUnit or IsEnable, and only a connection or follower slot 1 makes them
                // true.
                _ = int.TryParse(x, out int count);
                OutdoorCount.Value = count;
                RaisePropertyChanged(nameof(HasUnit));
                RaisePropertyChanged(nameof(IsEnable));
            }).AddTo(_disposables);

            _indications.FirstOrDefault(x => x.IsNameKeyword("IsFollower")).ValueText.Subscribe(x =>
            {
                // Text that does not parse leaves isfollower false, which turns off the slot-1
                // follower shortcut in HasUnit and IsEnable.
                _ = bool.TryParse(x, out bool isfollower);
                IsFollower.Value = isfollower;
                RaisePropertyChanged(nameof(HasUnit));
                RaisePropertyChanged(nameof(IsEnable));
            }).AddTo(_disposables);
            #endregion


            // Built after the subscriptions and added to _disposables, so each flag follows its
            // code for as long as the object lives.
            HasCheckCode = CheckCode
                .Select(x => !x.IsKeyword("---"))
                .ToReadOnlyReactivePropertySlim()
                .AddTo(_disposables);
            HasNoticeCode = NoticeCode
                .Select(x => !x.IsKeyword("---"))
                .ToReadOnlyReactivePropertySlim()
                .AddTo(_disposables);
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Ends every subscription and derived property in _disposables. After this, indication
        /// changes no longer reach this object.
        /// </summary>
        public void Dispose()
        {
            _disposables.Dispose();
        }
        #endregion
    }
}
