/*
 * Tracks a collection round over product frames. It waits for a center frame first, then accepts
 * one frame per address not yet seen, taking outdoor or indoor units until each side reaches the
 * count carried in the frame. Once the collected total equals the frame's MaxFrameCount, it waits
 * for a center frame again. Callers check IsCollectable before MarkAddress, and the round counts
 * as complete after two center frames are marked.
 */
namespace ServiceToolUart.Entity;

public sealed class CollectStatus
{
    private readonly GenericMultiMap<ProductType, int> _collectDataAddresses = new();
    private int _centerReceiveCount;
    private int NeededCenterReceiveCount => 2;

    public bool IsInitial => _collectDataAddresses.Count == 0;

    public int MaxFrameCount { get; private set; }

    public bool IsCollectable(ProductFrameBuffer frame)
    {
        if (IsInitial)
        {
            return frame.IsCenterFrame;
        }

        if (frame.MaxFrameCount == GetCollectedCount())
        {
            return frame.IsCenterFrame;
        }

        // Otherwise a frame qualifies only if it is connected, is of the type currently being
        // gathered and has an address not yet recorded for that type.
        return frame.IsConnect && frame.ProductType == NextTarget(frame) && AddressCollected(frame.ProductType, frame.Address) is false;
    }

    private bool AddressCollected(ProductType type, int address)
    {
        return _collectDataAddresses.ContainsKey(type) is false ? false : _collectDataAddresses[type].Contains(address);
    }

    /// <summary>
    /// Switches to Indoor once the collected outdoor addresses equal the frame's OutdoorCount, and
    /// back to Outdoor once indoor ones equal IndoorCount; otherwise it keeps the frame's own type.
    /// </summary>
    private ProductType NextTarget(ProductFrameBuffer frame)
    {
        switch (frame.ProductType)
        {
            case ProductType.Outdoor when GetCollectedCount(ProductType.Outdoor) == frame.OutdoorCount:
                return ProductType.Indoor;
            case ProductType.Indoor when GetCollectedCount(ProductType.Indoor) == frame.IndoorCount:
                return ProductType.Outdoor;
        }

        return frame.ProductType;
    }

    /// <summary>
    /// Only center frames advance the completion counter and update MaxFrameCount.
    /// </summary>
    public void MarkAddress(ProductFrameBuffer frame)
    {
        _collectDataAddresses.Add(frame.ProductType, frame.Address);

        if (frame.IsCenterFrame)
        {
            _centerReceiveCount++;
            MaxFrameCount = frame.MaxFrameCount;
        }
    }

    public bool IsCompleted => _centerReceiveCount >= NeededCenterReceiveCount;

    public int GetCollectedCount()
    {
        return _collectDataAddresses.Values.Sum(x => x.Count);
    }

    private int GetCollectedCount(ProductType type)
    {
        return _collectDataAddresses.ContainsKey(type) is false ? 0 : _collectDataAddresses[type].Count;
    }

    /// <summary>
    /// Divides by MaxFrameCount + 1, so the divisor is never zero; for example, 3 collected with
    /// MaxFrameCount 5 gives 3 / 6 * 100 = 50.
    /// </summary>
    public int GetProgressValue()
    {
        return Convert.ToInt32((double)GetCollectedCount() / (MaxFrameCount + 1) * 100.0);
    }
}
