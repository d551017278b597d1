/*
 * Backs a graph data search window. It keeps the graph setting and parameter passed in, places the
 * window inside the top-right corner of its owner, and opens a value search dialog. A non-null
 * dialog response becomes SearchEntity and triggers a search message for the owner view model.
 */
namespace ServiceToolUart.ViewModels;

public class GraphDataSearchWindowViewModel : global::ServiceToolUart.ViewModels.HistoryWindowViewModel
{
    private readonly global::ServiceToolUart.Entity.GraphSettingEntity Setting;

    public global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Models.ValueSearchEntity> SearchEntity
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Models.ValueSearchEntity>(null, global::Reactive.Bindings.ReactivePropertyMode.Default, null);


    /// <summary>
    /// Parameter is set before the two change notifications are raised, so bindings that read it
    /// see the new value.
    /// </summary>
    public GraphDataSearchWindowViewModel(global::ServiceToolUart.Entity.GraphSettingEntity setting, global::ServiceToolUart.Models.IParameter parameter)
    {
        Setting = setting;
        base.Parameter = parameter;
        RaisePropertyChanged("Value");
        RaisePropertyChanged("IsOutRange");
    }

    public void Initialize(object view)
    {
        try
        {
            global::System.Windows.Window window = (global::System.Windows.Window)view;
            global::System.Windows.Window owner = window.Owner;
            if (owner != null)
            {
                // Places the window 48 below the owner's top, with its right edge 8 inside the
                // owner's right edge; it becomes visible only when an owner exists.
                window.Top = owner.Top + 48.0;
                window.Left = owner.Left + owner.ActualWidth - window.ActualWidth - 8.0;
                ViewOpacity.Value = 1.0;
            }
        }
        catch (global::System.Exception ex)
        {
            global::ServiceToolUart.Extensions.LivetViewModelExtensions.RaiseExceptionMessage(this, ex, "InformationMessage", true);
        }
    }

    public void ShowGraphValueSearchDialog()
    {
        GraphValueSearchDialogViewModel graphValueSearchDialogViewModel = new GraphValueSearchDialogViewModel(Setting, base.Parameter.Indications);
        base.Messenger.Raise(new global::Livet.Messaging.TransitionMessage(graphValueSearchDialogViewModel, "ShowGraphValueSearchDialog"));
        // A null Response leaves SearchEntity unchanged and sends no search message.
        if (graphValueSearchDialogViewModel.Response != null)
        {
            SearchEntity.Value = graphValueSearchDialogViewModel.Response;
            base.Messenger.Raise(new global::Livet.Messaging.TransitionMessage("OwnerViewModelSearchMethod"));
        }
    }
}
