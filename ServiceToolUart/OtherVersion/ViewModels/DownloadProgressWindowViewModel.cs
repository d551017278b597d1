/*
 * Drives a progress window for a controller-run job: the controller's state and progress events
 * are forwarded to ProcessStateChanged and ProgressChanged, which push the message and percentage
 * into the bound reactive properties and close the window once the job ends. Initialize starts the
 * controller, CancelButtonClick stops it, and the final ProcessState stays readable after the
 * window closes.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

using Livet;

using ServiceToolUart.Controller;
using ServiceToolUart.Controllers;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.ViewModels
{
	public class DownloadProgressWindowViewModel : ViewModel
	{
		/// <summary>
		/// Stays null when the parameterless constructor is used, in which case Initialize starts
		/// nothing.
		/// </summary>
		private readonly AbstractController controller = null;

		public Action Execute { get; }

		public ProcessState ProcessState { get; private set; }

		public Reactive.Bindings.ReactivePropertySlim<double> ProgressValue { get; set; } = new Reactive.Bindings.ReactivePropertySlim<double>(0);

		public Reactive.Bindings.ReactivePropertySlim<string> ProgressText { get; set; } = new Reactive.Bindings.ReactivePropertySlim<string>();

		public DownloadProgressWindowViewModel()
		{
		}

		public DownloadProgressWindowViewModel(AbstractController controller)
		{
			this.controller = controller;
		}

		public void Initialize()
		{
			controller?.Start();
		}

		public virtual void ProcessStateChanged(object sender, ProcessStateChangedEventArgs e)
		{
			// Stored before the switch so callers see the last reported state, even for None or
			// values the switch ignores.
			ProcessState = e.State;

			switch (e.State)
			{
				case ProcessState.None:
					break;
				case ProcessState.Running:
					ProgressText.Value = e.Message;
					break;
				case ProcessState.Abort:
					// Abort, Error and Success each block the raising thread for one second, then
					// marshal the close request onto the UI dispatcher, because the event is not
					// assumed to arrive on the UI thread.
					Task.Delay(1000).Wait();
					Application.Current.Dispatcher.Invoke(()=> 
					{
						Messenger.Raise(new Livet.Messaging.Windows.WindowActionMessage(Livet.Messaging.Windows.WindowAction.Close, "WindowMessageAction"));
					});
					break;
				case ProcessState.Error:
					Task.Delay(1000).Wait();
					Application.Current.Dispatcher.Invoke(()=> 
					{
						Messenger.Raise(new Livet.Messaging.Windows.WindowActionMessage(Livet.Messaging.Windows.WindowAction.Close, "WindowMessageAction"));
					});
					break;
				case ProcessState.Success:
					Task.Delay(1000).Wait();
					Application.Current.Dispatcher.Invoke(()=> 
					{
						Messenger.Raise(new Livet.Messaging.Windows.WindowActionMessage(Livet.Messaging.Windows.WindowAction.Close, "WindowMessageAction"));
					});
					break;
				default:
					break;
			}
		}

		public virtual void ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (ProgressValue.Value != e.Percentage)
			{
				ProgressValue.Value = e.Percentage;
			}
		}

		public void CancelButtonClick()
		{
			controller.Stop();
		}
	}
}
