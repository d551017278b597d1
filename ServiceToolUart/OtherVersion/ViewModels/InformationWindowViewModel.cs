/*
 * Shows the update list text and closes its window when EnterCommand runs.
 */
using System;
using System.Linq;
using Livet;
using Unity;

using ServiceToolUart.Activation;

using ServiceToolUart.Controller;
using Livet.Messaging;
using Reactive.Bindings;
using ServiceToolUart.Models;
using ServiceToolUart.Manager;
using Reactive.Bindings.Extensions;

namespace ServiceToolUart.ViewModels
{
	public class InformationWindowViewModel: ViewModel
	{
		[Dependency]
		public IParameter Parameter { get; set; }

		/// <summary>
		/// Built once, when the type is first used, one entry per line from
		/// UpdateListItemManager.Read, taking helpcontents when Preference.IsJapan; later changes
		/// to either are not seen, and an empty list gives an empty string.
		/// </summary>
		private static readonly string contents = string.Join("\n", UpdateListItemManager.Read().Select(x => Preference.IsJapan ? x.helpcontents : x.contents));
		public string VersionInformation
		{
			get { return contents; }
		}

		public ReactiveCommand EnterCommand { get; } = new ReactiveCommand();

		public InformationWindowViewModel()
		{
			EnterCommand.Subscribe(() =>
			{
				Messenger.Raise(new TransitionMessage("WindowClose"));
			}).AddTo(CompositeDisposable);
		}
	}
}
