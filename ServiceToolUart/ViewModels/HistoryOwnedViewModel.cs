/*
 * Shows and re-parents history windows, which it finds among the application's open windows by
 * matching their titles against the resource history-window title with IsKeyword. OwnedHistory
 * makes each matching window whose owner is not the given view visible, and raises an
 * OwnedHistoryWindow transition for it. PassHistoryOwner moves visible history windows whose owner
 * title matches the given view over to the MasterWindow.
 */
using System;
using System.Linq;
using ServiceToolUart.Extensions;
using ServiceToolUart.Properties;
using ServiceToolUart.Views;
using ServiceToolUart.Common.Utils;
using System.Windows;

namespace ServiceToolUart.ViewModels;

public abstract class HistoryOwnedViewModel : Livet.ViewModel
{
    public void OwnedHistory(object viewWindow)
    {
        var title = Resources.HistoryWindowTitle;
        var window = (Window)viewWindow;
        foreach (var wnd in Application.Current.Windows)
        {
            if (((Window)wnd).Title.IsKeyword(title) && !window.Equals(((Window)wnd).Owner))
            {
                ((Window)wnd).Visibility = Visibility.Visible;
                // One message is raised per matching window, so two history windows not owned by
                // this view raise it twice.
                Messenger.Raise(new Livet.Messaging.TransitionMessage("OwnedHistoryWindow"));
            }
        }
    }

    public void PassHistoryOwner(object viewWindow)
    {
        try
        {
            var title = Resources.HistoryWindowTitle;
            var window = (Window)viewWindow;
            var productName = AppUtils.GetProductName();
            var owner = Application.Current.Windows.OfType<MasterWindow>().FirstOrDefault();
            // With no MasterWindow open, no window changes owner.
            if (owner == null) return;

            foreach (var wnd in Application.Current.Windows)
            {
                // The null-conditional skips windows that have no owner, because comparing its
                // null result with true gives false.
                if (((Window)wnd).Title.IsKeyword(title) && ((Window)wnd).IsVisible && ((Window)wnd).Owner?.Title.IsKeyword(window.Title) == true)
                {
                    ((Window)wnd).Owner = owner;
                }
            }
        }
        catch (Exception e)
        {
            this.RaiseExceptionMessage(e);
        }
    }
}
