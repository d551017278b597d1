/*
 * Tracks the live status of one system: five outdoor and 128 indoor status slots created once, the
 * counts reported for them, and whether the system is a renewal. Values arrive by name through
 * SetValue and the per-slot setters. Outdoor connection follows OutdoorCount, and the connected
 * indoor list is rebuilt whenever any indoor Connect property changes. In Auto mode a new renewal
 * value must be reported three times in a row before it replaces the confirmed one, and events
 * announce when a value is awaited, first confirmed or changed.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

public sealed class UnitStatusEntity : IStatus
{
    /// <summary>
    /// Number of identical consecutive isrenewal reports needed to replace a confirmed renewal
    /// value.
    /// </summary>
    private const int JudgementCount = 3;

    /// <summary>
    /// Cache rebuilt by UpdateConnectedOutdoors. It is empty until an outdoor count or follower
    /// flag is set, and again after Clear.
    /// </summary>
    private ReadOnlyCollection<OutdoorStatusEntity> _connectedOutdoors = new(new System.Collections.Generic.List<OutdoorStatusEntity>());
    private int _indoorCount;
    public ReadOnlyCollection<OutdoorStatusEntity> Outdoors { get; }
    public int OutdoorCount { get; private set; }
    public ReadOnlyCollection<IndoorStatusEntity> Indoors { get; }
    /// <summary>
    /// IndoorCount counts the slots whose Connect is true, while TotalCount adds the reported count
    /// in _indoorCount, so the two can differ.
    /// </summary>
    public int IndoorCount => _connectedIndoors.Count;
    public int TotalCount => OutdoorCount + _indoorCount;
    public bool IsSingle => OutdoorCount == 1;
    public bool IsFollower { get; private set; }

    private ReadOnlyCollection<IndoorStatusEntity> _connectedIndoors = new(new System.Collections.Generic.List<IndoorStatusEntity>());
    private int _exchangeConfiguration;
    /// <summary>
    /// Null means no renewal value has been confirmed yet, and IsRenewal reads that as false.
    /// </summary>
    private bool? _isRenewal;

    public bool IsRenewal
    {
        get => _isRenewal ?? false;

        private set
        {
            // The first value set after null raises RenewalConfirmed even when it is false. Later
            // sets raise RenewalChanged only when the value flips.
            if (_isRenewal == null)
            {
                _isRenewal = value;
                OnRenewalConfirmed(EventArgs.Empty);
                return;
            }

            if (_isRenewal.Value != value)
            {
                _isRenewal = value;
                OnRenewalChanged(EventArgs.Empty);
            }
        }
    }

    public CheckMode RenewalCheckMode { get; private set; }

    /// <summary>
    /// Candidate value from the latest isrenewal report, which the judged count tracks.
    /// </summary>
    private bool _previousRenewalValue;
    private int _renewalJudgedCount;
    /// <summary>
    /// Guards the renewal state that is shared by SetValue and SetRenewalCheckMode. Events raised
    /// through the IsRenewal setter fire while the lock is held.
    /// </summary>
    private readonly object _syncObject;

    public string SystemComment { get; private set; } = string.Empty;
    public RefrigerantStatus Refrigerant { get; set; }
    public int ExchangeAirConfiguration => _exchangeConfiguration;
    public SystemControlStatus SystemControl { get; set; }

    public UnitStatusEntity()
    {
        var outdoorList = new System.Collections.Generic.List<OutdoorStatusEntity>();
        var indoorList = new System.Collections.Generic.List<IndoorStatusEntity>();

        // Creates five outdoor slots at indexes 0 to 4 and 128 indoor slots numbered 1 to 128. The
        // slots are never replaced, so the subscriptions made here last for the object's lifetime.
        for (var i = 0; i <= 4; i++)
        {
            outdoorList.Add(new OutdoorStatusEntity());
        }

        for (var i = 0; i <= 127; i++)
        {
            var v = new IndoorStatusEntity(i + 1);
            v.Connect.PropertyChanged += IndoorStatusChanged;
            indoorList.Add(v);
        }

        Outdoors = new ReadOnlyCollection<OutdoorStatusEntity>(outdoorList);
        Indoors = new ReadOnlyCollection<IndoorStatusEntity>(indoorList);
        Refrigerant = new RefrigerantStatus();
        SystemControl = new SystemControlStatus();
        _renewalJudgedCount = 0;
        RenewalCheckMode = CheckMode.Auto;
        _isRenewal = null;
        _previousRenewalValue = false;
        _syncObject = new object();
    }

    public event EventHandler? RenewalConfirming;
    public event EventHandler? RenewalConfirmed;
    public event EventHandler? RenewalChanged;

    private void OnRenewalConfirming(EventArgs e)
    {
        RenewalConfirming?.Invoke(this, e);
    }

    private void OnRenewalConfirmed(EventArgs e)
    {
        RenewalConfirmed?.Invoke(this, e);
    }

    private void OnRenewalChanged(EventArgs e)
    {
        RenewalChanged?.Invoke(this, e);
    }

    public void Clear()
    {
        OutdoorCount = 0;
        _indoorCount = 0;
        IsFollower = false;

        // In Manual mode the chosen renewal value survives Clear. In Auto mode it is dropped, and
        // RenewalConfirming tells listeners a new value is awaited.
        if (RenewalCheckMode == CheckMode.Auto)
        {
            _isRenewal = null;
            OnRenewalConfirming(EventArgs.Empty);
        }

        foreach (var v in Outdoors)
        {
            v.Clear();
        }

        foreach (var v in Indoors)
        {
            v.Clear();
        }

        Refrigerant.Clear();
        SystemControl.Clear();

        // The caches are reset after the slots are cleared, so they end up empty whatever the slot
        // Clear calls triggered, and the Get methods refill them on demand.
        _connectedOutdoors = new ReadOnlyCollection<OutdoorStatusEntity>(new System.Collections.Generic.List<OutdoorStatusEntity>());
        _connectedIndoors = new ReadOnlyCollection<IndoorStatusEntity>(new System.Collections.Generic.List<IndoorStatusEntity>());
        _exchangeConfiguration = 0;
        _renewalJudgedCount = 0;
    }

    public ReadOnlyCollection<OutdoorStatusEntity> GetConnectedOutdoors()
    {
        // An empty cache is rebuilt from OutdoorCount. With a count of 0 it stays empty and is
        // rebuilt on every call.
        if (_connectedOutdoors.IsEmpty())
        {
            UpdateConnectedOutdoors();
        }

        return _connectedOutdoors;
    }

    public ReadOnlyCollection<IndoorStatusEntity> GetConnectedIndoors()
    {
        if (_connectedIndoors.IsEmpty())
        {
            // Reuses the change handler with null arguments to rescan all 128 indoor slots.
            IndoorStatusChanged(null, null);
        }

        return _connectedIndoors;
    }

    public int GetIndoorDriveCount()
    {
        var result = 0;
        foreach (var v in Indoors)
        {
            if (v.Connect.Value && v.Drive == 1)
            {
                result++;
            }
        }
        return result;
    }

    public int GetIndoorModeCount(string mode)
    {
        var result = 0;
        foreach (var v in Indoors)
        {
            // The mode comparison ignores case under the invariant culture, and only connected
            // units with Drive 1 are counted.
            if (v.Connect.Value && v.Drive == 1 && string.Equals(v.OperationMode, mode, StringComparison.InvariantCultureIgnoreCase))
            {
                result++;
            }
        }
        return result;
    }

    public double GetOutdoorTotalHorsepower()
    {
        double result = 0;
        foreach (var v in GetConnectedOutdoors())
        {
            result += v.Horsepower;
        }
        return result;
    }

    public double GetIndoorTotalHorsepower()
    {
        double result = 0;
        foreach (var v in GetConnectedIndoors())
        {
            result += v.Horsepower;
        }
        return result;
    }

    public double GetOutdoorTotalCapacity()
    {
        double result = 0;
        foreach (var v in GetConnectedOutdoors())
        {
            result += v.Capacity;
        }
        return result;
    }

    public double GetIndoorTotalCapacity()
    {
        double result = 0;
        foreach (var v in GetConnectedIndoors())
        {
            result += v.Capacity;
        }
        return result;
    }

    public double GetTotalCapacityRate()
    {
        // Returns summed required capacity over summed capacity as a percentage. It reads the
        // cache directly, so unlike GetConnectedIndoors it does not refresh an empty cache.
        var list = _connectedIndoors.ToArray();
        return list.Sum(c => c.RequiredCapacity) / list.Sum(c => c.Capacity) * 100;
    }

    public object? GetValue(string name)
    {
        // Names match case-insensitively through ToLower, and unknown names return null.
        return name.ToLower() switch
        {
            "indoorcount" => IndoorCount,
            "outdoorcount" => OutdoorCount,
            "isfollower" => IsFollower,
            "isrenewal" => IsRenewal,
            "systemcomment" => SystemComment,
            "exchangeconfiguration" => ExchangeAirConfiguration,
            _ => null
        };
    }

    public void SetValue(string name, object? value)
    {
        switch (name.ToLower())
        {
            case "indoorcount":
                SetIndoorCount(Convert.ToInt32(value));
                break;
            case "outdoorcount":
                SetOutdoorCount(Convert.ToInt32(value));
                break;
            case "isfollower":
                // Sets the follower flag, where 1 means follower and any other number means not.
                SetOutdoorCount(Convert.ToInt32(value) == 1);
                break;
            case "isrenewal":
            {
                // The first report after null is taken at once. After that, a differing value must
                // arrive in three consecutive reports. With false confirmed and the baseline
                // false, reports true, true, true move the count to 1, 2 and then 3, which
                // switches IsRenewal to true and resets the count to 0.
                lock (_syncObject)
                {
                    if (RenewalCheckMode == CheckMode.Manual)
                    {
                        // Manual mode ignores device reports. This break leaves the switch from
                        // inside the lock.
                        break;
                    }

                    var v = Convert.ToInt32(value) == 1;

                    if (_isRenewal == null)
                    {
                        IsRenewal = v;
                        break;
                    }

                    if (_previousRenewalValue == v)
                    {
                        if (_isRenewal == v)
                        {
                            break;
                        }

                        _renewalJudgedCount++;

                        if (_renewalJudgedCount == JudgementCount)
                        {
                            IsRenewal = v;
                            _renewalJudgedCount = 0;
                        }
                    }
                    else
                    {
                        _renewalJudgedCount = 1;
                        _previousRenewalValue = v;
                    }
                }

                break;
            }
            case "systemcomment":
                SystemComment = Convert.ToString(value)!;
                break;
            case "exchangeconfiguration":
                // TryParse writes 0 when the text is not an integer, and a null value throws when
                // ToString is called.
                int.TryParse(value!.ToString(), out _exchangeConfiguration);
                break;
        }
    }

    private void SetOutdoorCount(int value)
    {
        // A count of 0 is never skipped, so reporting 0 again still refreshes the connected list.
        if (OutdoorCount != 0 && OutdoorCount == value)
        {
            return;
        }

        OutdoorCount = value;

        // A follower always counts as one outdoor unit, whatever count is reported.
        if (IsFollower)
        {
            OutdoorCount = 1;
        }

        UpdateConnectedOutdoors();
    }

    private void SetOutdoorCount(bool isFollower)
    {
        if (IsFollower == isFollower)
        {
            return;
        }

        IsFollower = isFollower;

        // Turning follower off keeps the current count until the next outdoorcount report changes
        // it.
        if (IsFollower)
        {
            OutdoorCount = 1;
        }

        UpdateConnectedOutdoors();
    }

    private void UpdateConnectedOutdoors()
    {
        var connect = new System.Collections.Generic.List<OutdoorStatusEntity>();
        for (var i = 0; i <= Outdoors.Count - 1; i++)
        {
            // Sets Connect on every slot, so slots at or past OutdoorCount are marked
            // disconnected. A count of 2 connects indexes 0 and 1, and any count above 5 connects
            // all five.
            Outdoors[i].Connect = i < OutdoorCount;
            if (Outdoors[i].Connect)
            {
                connect.Add(Outdoors[i]);
            }
        }

        _connectedOutdoors = new ReadOnlyCollection<OutdoorStatusEntity>(connect);
    }

    private void SetIndoorCount(int value)
    {
        if (_indoorCount == value)
        {
            return;
        }

        _indoorCount = value;
    }

    public void SetOutdoorValue(int no, string name, object? value)
    {
        // no is a zero-based slot index, and the collection indexer throws
        // ArgumentOutOfRangeException when it is out of range.
        Outdoors[no].SetValue(name, value);
    }

    public void SetIndoorValue(int no, string name, object? value)
    {
        Indoors[no].SetValue(name, value);
    }

    public void SetRefrigerantValues(string name, object? value)
    {
        Refrigerant.SetValue(name, value);
    }

    public void SetSystemControlValues(string name, object? value)
    {
        SystemControl.SetValue(name, value);
    }

    public object? GetOutdoorValue(int no, string name)
    {
        return Outdoors[no].GetValue(name);
    }

    public object? GetIndoorValue(int no, string name)
    {
        return Indoors[no].GetValue(name);
    }

    public bool GetOutdoorConnect(int no)
    {
        // Slot 0 is connected for a follower. Otherwise a slot is connected when its StartPriority
        // is non-zero and not above OutdoorCount: with a count of 3, priority 2 passes while 0 and
        // 4 fail.
        var isFollower = no == 0 && IsFollower;
        var priority = Convert.ToInt32(Outdoors[no].GetValue("StartPriority"));
        return isFollower || (priority != 0 && !(priority > OutdoorCount));
    }

    public void AllowAutoCheckRenewal()
    {
        // Keeps the current renewal value while switching to Auto. When no value is confirmed yet,
        // listeners are told one is awaited.
        SetRenewalCheckMode(CheckMode.Auto, _isRenewal);

        if (_isRenewal == null)
        {
            OnRenewalConfirming(EventArgs.Empty);
        }
    }

    public void AllowManualCheckRenewal(bool renewal)
    {
        SetRenewalCheckMode(CheckMode.Manual, renewal);
        // RenewalConfirmed is raised even when the manual value matches the current one.
        OnRenewalConfirmed(EventArgs.Empty);
    }

    private void IndoorStatusChanged(object? sender, EventArgs? e)
    {
        var list = new System.Collections.Generic.List<IndoorStatusEntity>();

        for (var i = 0; i <= Indoors.Count - 1; i++)
        {
            if (Indoors[i].Connect.Value)
            {
                list.Add(Indoors[i]);
            }
        }

        _connectedIndoors = new ReadOnlyCollection<IndoorStatusEntity>(list);
    }

    private void SetRenewalCheckMode(CheckMode mode, bool? isRenewal)
    {
        lock (_syncObject)
        {
            // Changing mode drops any partial count toward a renewal switch.
            if (RenewalCheckMode != mode)
            {
                RenewalCheckMode = mode;
                _renewalJudgedCount = 0;
            }

            // An unchanged value returns early. Otherwise the field is set directly, bypassing the
            // IsRenewal setter so no RenewalChanged is raised, and the judging baseline follows
            // it, using false when the value is null.
            if (_isRenewal != null && _isRenewal == isRenewal)
            {
                return;
            }

            _isRenewal = isRenewal;
            _previousRenewalValue = isRenewal ?? false;
        }
    }
}
