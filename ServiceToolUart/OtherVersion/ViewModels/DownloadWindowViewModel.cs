/*
 * Shows the update download confirmation: VersionInformation describes the pending file, and
 * ShowDownloadDialog runs a DownloadController behind a progress window, stores in Response
 * whether it ended in Success, then closes this window.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using Livet;
using Unity;

using ServiceToolUart.Controller;
using Livet.Messaging;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using ServiceToolUart.Controllers;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;

namespace ServiceToolUart.ViewModels
{
	public class DownloadWindowViewModel: ViewModel
	{
		[Dependency]
		public IParameter Parameter { get; set; }

		public bool Response { get; set; }

		public string VersionInformation
		{
			get { return string.Format(L10n.Localize("DownloadWindow_SetupInfo"), WebLicenseActivator.FileItem.version, WebLicenseActivator.FileItem.size); }
		}

		public ReactiveCommand EnterCommand { get; } = new ReactiveCommand();

		public ReactiveProperty<bool> IsBusy { get; set; } = new ReactiveProperty<bool>();

		public DownloadWindowViewModel()
		{
			EnterCommand.Subscribe(()=> 
			{
				Messenger.Raise(new TransitionMessage("WindowClose"));
			}).AddTo(CompositeDisposable);
		}

		public void ShowDownloadDialog()
		{
			DownloadController downloadController = null;
			// A placeholder is created first because the handler lambdas below capture this
			// variable, not its value; after the reassignment inside the try they forward events
			// to the view model that owns the controller.
			DownloadProgressWindowViewModel progressViewModel = new DownloadProgressWindowViewModel();
			AbstractController.ProcessStateChangedEventHandler processStateChangedHandler = (s, e) => progressViewModel.ProcessStateChanged(s, e);
			AbstractController.ProgressChangedEventHandler progressChangedHandler = (s, e) => progressViewModel.ProgressChanged(s, e);

			try
			{
				// ダウンロードリンク取得TaskをAbstractControllerに登録
				downloadController = new()
				{
					MessageTask = WebLicenseActivator.GetUpdateFileResponse(),
				};

				// ダウンロードリンク取得TaskをViewModelに登録
				progressViewModel = new DownloadProgressWindowViewModel(downloadController)
				{
				};

				downloadController.ProcessStateChanged += processStateChangedHandler;
				downloadController.ProgressChanged += progressChangedHandler;

				// ダウンロード進捗ウィンドウ表示
				Messenger.Raise(new TransitionMessage(progressViewModel, "ShowProgress"));

				// Read right after the transition message, so this relies on the progress window
				// having closed with its final state by the time Raise returns; Abort, Error or a
				// state still at None all give false.
				Response = progressViewModel.ProcessState == ProcessState.Success;
			}
			catch (Exception e)
			{
				this.RaiseExceptionMessage(e, "InformationMessage", true);
				Response = false;
			}
			finally
			{
				// Null only if building the controller threw, for example when
				// GetUpdateFileResponse fails; the window-close message below is sent in every
				// case.
				if (downloadController != null)
				{
					downloadController.ProcessStateChanged -= processStateChangedHandler;
					downloadController.ProgressChanged -= progressChangedHandler;
				}

				Messenger.Raise(new TransitionMessage("WindowClose"));
			}
		}

	}
}
