/*
 * Asks for a target file through a save-file message and, on OK, writes the DD5 type, that path
 * and the chosen sampling interval into Parameter.RecordSetting. Nothing is read from or written
 * to disk here. There is no background task, so this class never changes RunningText.
 */
using System.Reactive.Linq;
using System.Text;
using Livet.Messaging.IO;
using Reactive.Bindings;
using ServiceToolUart.Extensions;
using ServiceToolUart.File;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;

namespace ServiceToolUart.ViewModels;

/// <summary>
/// Dialog model for choosing where to save a new recording. The type is always DD5, and the
/// comment and sampling interval can be edited.
/// </summary>
public sealed class SaveRecordDialogViewModel : Livet.ViewModel, IRecordDataDialogViewModel
{
    public IParameter Parameter { get; set; }

    public string Title => Resources.SaveRecordDialogTitle;
    public string ActionButtonText => Resources.TextReference;
    public string StatusText => Resources.SaveRecordDialog_StatusBar;

    /// <summary>
    /// Comment and RecordCount have no initializer and stay null unless assigned from outside.
    /// </summary>
    public ReactiveProperty<string> Comment { get; set; }
    public ReactiveProperty<string> RecordCount { get; set; }
    public ReadOnlyReactiveProperty<bool> CanRead { get; private set; }
    public ReadOnlyReactiveProperty<bool> CanEditComment { get; private set; }
    public ReadOnlyReactiveProperty<bool> CanEditSampling { get; private set; }
    public bool CanExecute { get; set; }

    private CompositeFormat _compositeFormatFilter;
    
    private CompositeFormat CompositeFormatFilter =>
        _compositeFormatFilter ??= CompositeFormat.Parse(Resources.DataFilesFilter_ddw);

    public ReactivePropertySlim<string> RunningText { get; set; } = new();
    public ReactiveProperty<string> FilePath { get; set; } = new();
    public ReactiveProperty<Interval> SamplingTime { get; set; } = new(Interval.Ms1);
    public ReactiveProperty<DateTime> CreatedDate { get; set; } = new(DateTime.Today);

    public SaveRecordDialogViewModel()
    {
        // Unlike the open and edit dialogs, CanRead only needs a non-blank path, since the target
        // file need not exist yet.
        CanRead = FilePath.Select(x => !string.IsNullOrWhiteSpace(x)).ToReadOnlyReactiveProperty(false);
        // Both sources emit true once, so the comment and sampling interval stay editable.
        CanEditComment = Observable.Return(true).ToReadOnlyReactiveProperty(false);
        CanEditSampling = Observable.Return(true).ToReadOnlyReactiveProperty(false);

        CompositeDisposable.Add(CanRead);
        CompositeDisposable.Add(CanEditComment);
        CompositeDisposable.Add(CanEditSampling);
    }

    public void ShowActionDialog()
    {
        try
        {
            var message = new SavingFileSelectionMessage("SaveFileDialog")
            {
                Filter = string.Format(null, CompositeFormatFilter, Parameter.GetReferableFilterExtensions())
            };
            Messenger.Raise(message);
            // Without a response FilePath keeps its previous value.
            if (message?.Response == null)
                return;
            FilePath.Value = message.Response.FirstOrDefault();
        }
        catch (Exception e)
        {
            this.RaiseExceptionMessage(e, "InformationMessage");
        }
    }

    public void OKActionDialog()
    {
        try
        {
            // The file type is fixed to DD5 no matter which filter or extension was chosen.
            Parameter.RecordSetting.Value.FileType = FileType.DD5;
            Parameter.RecordSetting.Value.FileName = FilePath.Value;
            Parameter.RecordSetting.Value.Interval = SamplingTime.Value;
            // CanExecute becomes true only after all three settings are stored; an exception
            // before that leaves it unchanged and is shown as a message.
            CanExecute = true;
        }
        catch (Exception e)
        {
            this.RaiseExceptionMessage(e, "InformationMessage");
        }
    }
}
