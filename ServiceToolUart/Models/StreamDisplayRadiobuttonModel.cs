/*
 * Holds the bindable state of five radio buttons, one header unit and four followers, that pick
 * which outdoor unit's stream is shown. SetControlStatus works out each button's visibility and
 * enabled state from the unit counts and the per-unit flags. SelectChange checks one button by its
 * one-based position.
 */
using System.Windows;

using Reactive.Bindings;

namespace ServiceToolUart.Models;

public class StreamDisplayRadiobuttonModel : Livet.NotificationObject
{
    public ReactivePropertySlim<Visibility> HeaderVisibility { get; set; } = new(Visibility.Visible);
    public ReactivePropertySlim<Visibility> Follower1Visibility { get; set; } = new(Visibility.Visible);
    public ReactivePropertySlim<Visibility> Follower2Visibility { get; set; } = new(Visibility.Visible);
    public ReactivePropertySlim<Visibility> Follower3Visibility { get; set; } = new(Visibility.Visible);
    public ReactivePropertySlim<Visibility> Follower4Visibility { get; set; } = new(Visibility.Visible);

    public ReactivePropertySlim<bool> IsEnableHeader { get; set; } = new(true);
    public ReactivePropertySlim<bool> IsEnableFollower1 { get; set; } = new(true);
    public ReactivePropertySlim<bool> IsEnableFollower2 { get; set; } = new(true);
    public ReactivePropertySlim<bool> IsEnableFollower3 { get; set; } = new(true);
    public ReactivePropertySlim<bool> IsEnableFollower4 { get; set; } = new(true);

    public ReactivePropertySlim<bool> IsCheckedHeader { get; set; } = new(false);
    public ReactivePropertySlim<bool> IsCheckedFollower1 { get; set; } = new(false);
    public ReactivePropertySlim<bool> IsCheckedFollower2 { get; set; } = new(false);
    public ReactivePropertySlim<bool> IsCheckedFollower3 { get; set; } = new(false);
    public ReactivePropertySlim<bool> IsCheckedFollower4 { get; set; } = new(false);

    /// <summary>
    /// Copied straight from the isFollower argument of SetControlStatus; nothing else in this class
    /// reads it.
    /// </summary>
    public ReactivePropertySlim<bool> IsFollowerConnect { get; set; } = new(false);
    /// <summary>
    /// A button shows only when both the model's maximum and the current outdoorCount reach its
    /// position. With maxOutdoorUnits 5 and outdoorCount 2, the header and Follower1 are Visible
    /// and the other three Hidden; Hidden, unlike Collapsed, keeps their space in the layout. The
    /// enabled state ignores outdoorCount.
    /// </summary>
    public void SetControlStatus(int maxOutdoorUnits, int outdoorCount, bool isFollower, bool[] isEnables)
    {
        HeaderVisibility.Value = (maxOutdoorUnits >= 1) && (outdoorCount >= 1) ? Visibility.Visible : Visibility.Hidden;
        Follower1Visibility.Value = (maxOutdoorUnits >= 2) && (outdoorCount >= 2) ? Visibility.Visible : Visibility.Hidden;
        Follower2Visibility.Value = (maxOutdoorUnits >= 3) && (outdoorCount >= 3) ? Visibility.Visible : Visibility.Hidden;
        Follower3Visibility.Value = (maxOutdoorUnits >= 4) && (outdoorCount >= 4) ? Visibility.Visible : Visibility.Hidden;
        Follower4Visibility.Value = (maxOutdoorUnits >= 5) && (outdoorCount >= 5) ? Visibility.Visible : Visibility.Hidden;

        // isEnables is read at indices 0 to 3, so it needs at least four elements even when fewer
        // units exist, or this throws. A five-unit model reads index 4 as well.
        IsEnableHeader.Value = (maxOutdoorUnits >= 1) && isEnables[0];
        IsEnableFollower1.Value = (maxOutdoorUnits >= 2) && isEnables[1];
        IsEnableFollower2.Value = (maxOutdoorUnits >= 3) && isEnables[2];
        IsEnableFollower3.Value = (maxOutdoorUnits >= 4) && isEnables[3];
        IsEnableFollower4.Value = (maxOutdoorUnits >= 5) && isEnables[4];

        IsFollowerConnect.Value = isFollower;
    }
    /// <summary>
    /// order is one-based: 1 checks the header and 2 to 5 check Follower1 to Follower4, so 3 sets
    /// IsCheckedFollower2. Any other value changes nothing. This method only ever sets a flag to
    /// true and never clears the others.
    /// </summary>
    public void SelectChange(int order)
    {
        switch (order)
        {
            case 1:
                IsCheckedHeader.Value = true;
                break;
            case 2:
                IsCheckedFollower1.Value = true;
                break;
            case 3:
                IsCheckedFollower2.Value = true;
                break;
            case 4:
                IsCheckedFollower3.Value = true;
                break;
            case 5:
                IsCheckedFollower4.Value = true;
                break;
        }
    }
}
