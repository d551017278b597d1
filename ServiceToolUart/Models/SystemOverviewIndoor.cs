/*
 * Turns a group of text indications that share one unit address into the typed, bindable state of
 * a single indoor unit. The constructor copies the group, finds each indication by the keyword
 * matching a property name, and subscribes to its ValueText. Each subscription parses or copies
 * the text into a ReactivePropertySlim, then raises PropertyChanged for the plain getters that
 * depend on it, because those getters cannot notify on their own. The check and notice flags are
 * derived last, and every subscription is held in one CompositeDisposable that Dispose releases.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using FastEnumUtility;
using Livet;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Models;

public class SystemOverviewIndoor : NotificationObject, IDisposable
{
    /// <summary>
    /// Parsed once in the constructor; the tooltip format receives, in order, address, model name,
    /// serial number, check code and notice code as arguments 0 to 4.
    /// </summary>
    private readonly System.Text.CompositeFormat _compositeFormatToolTip;
    /// <summary>
    /// Snapshot of the group's indications, searched by keyword each time the constructor wires a
    /// property.
    /// </summary>
    private readonly IndicationAdapter[] _indications;
    /// <summary>
    /// Holds every ValueText subscription and both derived flags, so one Dispose call detaches the
    /// unit from its indications.
    /// </summary>
    private readonly CompositeDisposable _disposables = [];

    #region Properties

    /// <summary>
    /// ユニットのアドレス
    /// </summary>
    public ReactivePropertySlim<int> UnitNo { get; } = new(0);

    /// <summary>
    /// 型番
    /// </summary>
    public ReactivePropertySlim<string> ModelName { get; set; } = new(string.Empty);

    /// <summary>
    /// シリアル番号
    /// </summary>
    public ReactivePropertySlim<string> SerialNo { get; set; } = new(string.Empty);

    /// <summary>
    /// 室内機種別値
    /// </summary>
    public ReactivePropertySlim<int> Type { get; private set; } = new(-1);

    /// <summary>
    /// 型番（画像）
    /// </summary>
    public ReactivePropertySlim<string> ModelImage { get; private set; } = new(string.Empty);

    /// <summary>
    /// 未登録機種型番
    /// </summary>
    public ReactivePropertySlim<string> UnknownModel { get; private set; } = new(string.Empty);

    /// <summary>
    /// 運転状態
    /// </summary>
    public ReactivePropertySlim<Operation> OperationMode { get; private set; } = new();

    /// <summary>
    /// 室内機の能力
    /// </summary>
    public ReactivePropertySlim<string> HorsePower { get; private set; } = new(string.Empty);

    /// <summary>
    /// 室内機点検CODE
    /// </summary>
    public ReactivePropertySlim<string> CheckCode { get; private set; } = new("---");

    /// <summary>
    /// 室内機警告CODE
    /// </summary>
    public ReactivePropertySlim<string> NoticeCode { get; private set; } = new("---");
    /// <summary>
    /// Set once in the constructor after all subscriptions exist; true only while the unit is
    /// connected and the check code is not the "---" placeholder.
    /// </summary>
    public ReadOnlyReactivePropertySlim<bool> HasCheckCode { get; private set; }
    /// <summary>
    /// HasUnit is read only when NoticeCode changes, so a later connection change alone does not
    /// re-evaluate this flag.
    /// </summary>
    public ReadOnlyReactivePropertySlim<bool> HasNoticeCode { get; private set; }
    /// <summary>
    /// 室内機リーク機能有無
    /// </summary>
    public ReactivePropertySlim<bool> LeakDetector { get; private set; } = new(false);

    /// <summary>
    /// ユニットが接続されているかどうか
    /// </summary>
    public ReactivePropertySlim<bool> IsConnect { get; private set; } = new();

    /// <summary>
    /// 新機種の有無
    /// </summary>
    public ReactivePropertySlim<bool> IsNewLeakDetectorModel { get; private set; } = new();

    /// <summary>
    /// These getters store nothing and raise no events themselves; the constructor's subscriptions
    /// raise PropertyChanged for them by name.
    /// </summary>
    public bool HasUnit => IsConnect.Value;
    public bool HasLeakDetector => LeakDetector.Value;
    /// <summary>
    /// The model is shown only for a connected unit that is not flagged as a new leak detector
    /// model.
    /// </summary>
    public bool IsVisibleModel => IsNewLeakDetectorModel.Value == false && HasUnit;

    public int Address => UnitNo.Value;
    /// <summary>
    /// A disconnected unit reports default(Operation), so a stale mode from its last connection is
    /// not shown.
    /// </summary>
    public Operation Operation => HasUnit == false ? default : OperationMode.Value;
    /// <summary>
    /// For example, Type 3 with an empty UnknownModel gives true, while Type 0 or any unknown-model
    /// text gives false.
    /// </summary>
    public bool IsSpecialUnit => Type.Value != 0 && string.IsNullOrEmpty(UnknownModel.Value);
    public string HorsePowerValue => HorsePower.Value;
    public string UnitImage => ModelImage.Value;
    public string UnknownModelValue => UnknownModel.Value;

    /// <summary>
    /// Rebuilt on each read. Changes to the model name, serial number or either code raise its
    /// PropertyChanged, but the address does not, because it is set only once.
    /// </summary>
    public string ToolTipText =>
        string.Format(null, _compositeFormatToolTip, new object[] { Address, ModelName.Value, SerialNo.Value, CheckCode?.Value, NoticeCode?.Value });

    #endregion

    #region Constructor
    public SystemOverviewIndoor(IGrouping<int, IndicationAdapter> group, string tooltipFormat)
    {
        // The grouping key becomes the unit address and is not changed afterwards.
        UnitNo.Value = group.Key;
        var indications = new List<IndicationAdapter>();
        indications.AddRange(group);
        _indications = indications.ToArray();
        _compositeFormatToolTip = CompositeFormat.Parse(tooltipFormat);

        // The ten indications before LeakDetector are required; if any is missing from the group,
        // the null-forgiving dereference throws during construction.
        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(IsConnect)))!
            .ValueText
            .Subscribe(x =>
            {
                // Text that does not parse leaves value false, so unreadable input counts as
                // disconnected.
                _ = bool.TryParse(x, out var value);
                IsConnect.Value = value;
                // Connection state affects three getters, so each is notified separately.
                RaisePropertyChanged(nameof(HasUnit));
                RaisePropertyChanged(nameof(IsVisibleModel));
                RaisePropertyChanged(nameof(Operation));
            }).AddTo(_disposables);

        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(ModelName)))!
            .ValueText
            .Subscribe(x =>
            {
                ModelName.Value = x;
                RaisePropertyChanged(nameof(ToolTipText));
            })
            .AddTo(_disposables);

        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(SerialNo)))!
            .ValueText
            .Subscribe(x =>
            {
                SerialNo.Value = x;
                RaisePropertyChanged(nameof(ToolTipText));
            })
            .AddTo(_disposables);

        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(Type)))!
            .ValueText
            .Subscribe(x =>
            {
                // Unparseable text gives 0, which makes IsSpecialUnit false.
                _ = int.TryParse(x, out var value);
                Type.Value = value;
                RaisePropertyChanged(nameof(IsSpecialUnit));
            }).AddTo(_disposables);

        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(ModelImage)))!
            .ValueText
            .Subscribe(x =>
            {
                ModelImage.Value = x;
                RaisePropertyChanged(nameof(UnitImage));
            })
            .AddTo(_disposables);

        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(UnknownModel)))!
            .ValueText
            .Subscribe(x =>
            {
                UnknownModel.Value = x;
                RaisePropertyChanged(nameof(UnknownModelValue));
                // UnknownModel feeds both its own getter and IsSpecialUnit, so both are notified.
                RaisePropertyChanged(nameof(IsSpecialUnit));
            })
            .AddTo(_disposables);

        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(OperationMode)))!
            .ValueText
            .Subscribe(x =>
            {
                // Matching ignores case; on failure the mode becomes default(Operation).
                _ = FastEnum.TryParse<Operation>(x, true, out var value);
                OperationMode.Value = value;
                RaisePropertyChanged(nameof(Operation));
            })
            .AddTo(_disposables);

        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(HorsePower)))!
            .ValueText
            .Subscribe(x =>
            {
                HorsePower.Value = x;
                RaisePropertyChanged(nameof(HorsePowerValue));
            })
            .AddTo(_disposables);

        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(CheckCode)))!
            .ValueText
            .Subscribe(x =>
            {
                CheckCode.Value = x;
                RaisePropertyChanged(nameof(ToolTipText));
            })
            .AddTo(_disposables);

        _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(NoticeCode)))!
            .ValueText
            .Subscribe(x =>
            {
                NoticeCode.Value = x;
                RaisePropertyChanged(nameof(ToolTipText));
            })
            .AddTo(_disposables);

        // The two leak-detector indications are optional; without them the properties keep their
        // initial false.
        var indicationLeakDetector = _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(LeakDetector)));
        if (indicationLeakDetector is not null)
        {
            indicationLeakDetector.ValueText
                .Subscribe(x =>
                {
                    _ = bool.TryParse(x, out var value);
                    LeakDetector.Value = value;
                    RaisePropertyChanged(nameof(HasLeakDetector));
                }).AddTo(_disposables);
        }

        var indicationIsNewLeakDetectorModel = _indications.FirstOrDefault(x => x.IsNameKeyword(nameof(IsNewLeakDetectorModel)));
        if (indicationIsNewLeakDetectorModel is not null)
        {
            indicationIsNewLeakDetectorModel.ValueText
                .Subscribe(x =>
                {
                    _ = bool.TryParse(x, out var value);
                    IsNewLeakDetectorModel.Value = value;
                    RaisePropertyChanged(nameof(IsVisibleModel));
                }).AddTo(_disposables);
        }

        // The flags are built after the subscriptions, so they start from the current code values.
        // A code counts as present when IsKeyword does not match it against "---".
        HasCheckCode = CheckCode.Select(x => HasUnit && x.IsKeyword("---") == false).ToReadOnlyReactivePropertySlim().AddTo(_disposables);
        HasNoticeCode = NoticeCode.Select(x => HasUnit && x.IsKeyword("---") == false).ToReadOnlyReactivePropertySlim().AddTo(_disposables);

    }
    #endregion

    #region Dispose Pattern

    public void Dispose()
    {
        // Ends all subscriptions, after which indication updates no longer reach this unit or
        // raise its events.
        _disposables.Dispose();
    }
    #endregion

}
