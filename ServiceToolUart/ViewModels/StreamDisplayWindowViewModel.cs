/*
 * Bindable view model for a stream display window. It copies system images, designs and indication
 * arrays from a StreamDisplayModel built on the injected parameter into reactive properties, and
 * passes scroll-bar and radio-button input back to that model. Model stays null until the second
 * Initialize call, because the first call only clears the reload flag. DrawValue refreshes
 * everything, and it runs again on each RecordNo change while the stream tab is current. A
 * four-second timer steps the selected indoor number while auto-scroll is on, and DisposeUnLoad
 * stops it.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;
using Livet;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using Unity;

namespace ServiceToolUart.ViewModels;

public sealed class StreamDisplayWindowViewModel : ViewModel
{
	[Dependency]
	public IParameter Parameter { get; set; }

	public StreamDisplayModel Model { get; set; }
	public StreamDisplayRadiobuttonModel RadioButtonModel { get; set; } = new();

	/// <summary>
	/// Each read builds a new read-only property over Parameter.RecordNo and adds it to
	/// CompositeDisposable. Mode None means a subscriber is not called with the current value when
	/// it subscribes.
	/// </summary>
	public ReadOnlyReactivePropertySlim<int> RecordNo => Parameter.RecordNo.ToReadOnlyReactivePropertySlim(0, ReactivePropertyMode.None).AddTo(CompositeDisposable);
	public ReactivePropertySlim<LayoutImageModel[]> SystemImages { get; set; } = new(Array.Empty<LayoutImageModel>(), ReactivePropertyMode.Default);
	public ReactivePropertySlim<LayoutDesignModel[]> SystemDesigns { get; set; } = new(Array.Empty<LayoutDesignModel>(), ReactivePropertyMode.Default);

	/// <summary>
	/// These defaults give a 1 to 48 range, but SetControlStatus replaces the maximum with the
	/// equipment's indoor unit limit.
	/// </summary>
	public ReactivePropertySlim<double> IndoorHScrollBarMinimum { get; set; } = new(1, ReactivePropertyMode.Default);
	public ReactivePropertySlim<double> IndoorHScrollBarMaximum { get; set; } = new(48, ReactivePropertyMode.Default);
	public ReactivePropertySlim<double> IndoorHScrollBarValue { get; set; } = new(1, ReactivePropertyMode.Default);

	public ReactivePropertySlim<DiagramSystemIndication[]> OutdoorIndication { get; set; } = new(Array.Empty<DiagramSystemIndication>(), ReactivePropertyMode.Default);
	public ReactivePropertySlim<DiagramSystemIndication[]> IndoorIndication { get; set; } = new(Array.Empty<DiagramSystemIndication>(), ReactivePropertyMode.Default);
	public ReactivePropertySlim<DiagramSystemIndication[]> ManualIndication { get; set; } = new(Array.Empty<DiagramSystemIndication>(), ReactivePropertyMode.Default);
	public ReactivePropertySlim<DiagramSystemIndication[]> OtherIndication { get; set; } = new(Array.Empty<DiagramSystemIndication>(), ReactivePropertyMode.Default);

	public ReactivePropertySlim<bool> IsAutoScroll { get; set; } = new(false, ReactivePropertyMode.Default);
	/// <summary>
	/// Runs AutoScrollTick every four seconds while IsAutoScroll is true.
	/// </summary>
	private readonly DispatcherTimer AutoScrollTimer = new(DispatcherPriority.Normal) { Interval = new TimeSpan(0, 0, 4) };
	/// <summary>
	/// Last seen scroll value, used to tell whether the user moved up or down.
	/// </summary>
	private double PreviousIndoorScrollBarValue;
	/// <summary>
	/// True until the first Initialize call, which returns at once and clears it.
	/// </summary>
	private bool IsContentReload = true;

	public ReactivePropertySlim<Visibility> IsDebug { get; set; } = new(Visibility.Collapsed);
	public ReadOnlyReactivePropertySlim<Permissions> HiddenMode => Parameter.Permission.ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.None);

	public StreamDisplayWindowViewModel()
	{
		AutoScrollTimer.Tick += AutoScrollTick;
		// A Default-mode property raises its current false value on subscribe, so this callback
		// first stops the timer.
		IsAutoScroll.Subscribe(x =>
		{
			if (x)
				AutoScrollTimer.Start();
			else
				AutoScrollTimer.Stop();
		});
		AutoScrollTimer.Stop();
		PreviousIndoorScrollBarValue = IndoorHScrollBarValue.Value;
	}

	public void Initialize()
	{
		if (IsContentReload)
		{
			IsContentReload = false;
			return;
		}

		// The model and the RecordNo redraw subscription are created only once.
		if (Model == null)
		{
			RecordNo.Subscribe(_ =>
			{
				if (Parameter.CurrentTabPage == TabPageIndex.Stream)
					DrawValue();
			}).AddTo(CompositeDisposable);
			Model = new StreamDisplayModel(Parameter);
		}

		SystemImages.Value = Model.SystemImages.Value;
		SystemDesigns.Value = Model.SystemDesigns.Value;

		// Selected orders are 1-based and a value of 0 or less means nothing is stored. An
		// unconnected selection falls back to the first connected indoor's No, or it is kept when
		// none is connected.
		if (0 < Parameter.SelectedIndoorOrder.Value)
		{
			var connectIndex = Parameter.SelectedIndoorOrder.Value;
			if (!Parameter.UnitStatus.Indoors[connectIndex - 1].Connect.Value)
			{
				if (Parameter.UnitStatus.Indoors.Any(x => x.Connect.Value))
				{
					connectIndex = Parameter.UnitStatus.Indoors.First(x => x.Connect.Value).No;
				}
			}
			IndoorHScrollBarValue.Value = connectIndex;
			IndoorHScrollBarValueChanged();
			IsAutoScroll.Value = false;
		}

		if (0 < Parameter.SelectedOutdoorOrder.Value)
		{
			Model.OutdoorOrder = Parameter.SelectedOutdoorOrder.Value;
			Model.ChangeOutdoorOrder(Parameter.SelectedOutdoorOrder.Value);
			RadioButtonModel.SelectChange(Parameter.SelectedOutdoorOrder.Value);
		}

		DrawValue();

		// Restores the timer state that DisposeUnLoad switched off.
		AutoScrollTimer.IsEnabled = IsAutoScroll.Value;

		// Administrator permission switches the model into hidden mode.
		HiddenMode.Subscribe(x => Model.SetHiddenMode(x.HasFlag(Permissions.Administrator))).AddTo(CompositeDisposable);
	}
	
	public void DrawValue()
	{
		try
		{
			SetControlStatus();
			Parameter.SetAnalyze();
			// The indications are copied only for a non-negative record. The scroll-bar values are
			// copied from the model in every case.
			if (0 <= Parameter.RecordNo.Value)
			{
				Model.SetSystemIndication();
				OutdoorIndication.Value = Model.OutdoorIndication.Value;
				IndoorIndication.Value = Model.IndoorIndication.Value;
				ManualIndication.Value = Model.ManualIndication.Value;
				OtherIndication.Value = Model.OtherIndication.Value;
			}

			IndoorHScrollBarMaximum.Value = Model.IndoorHScrollBarMaximum;
			IndoorHScrollBarMinimum.Value = Model.IndoorHScrollBarMinimum;
			IndoorHScrollBarValue.Value = Model.IndoorHScrollBarValue;
			Model.DrawAnimation();
		}
		catch (FormatException e)
		{
			if (Parameter.HasStatusValue)
				this.RaiseExceptionMessage(e, "InformationMessage", true);
		}
		catch (Exception e)
		{
			this.RaiseExceptionMessage(e, "InformationMessage", true);
		}
	}

	/// <summary>
	/// Snaps the scroll value to a connected indoor No. For example, with connected Nos 2, 5 and 7
	/// and an order of 3 after the WithIn steps, moving up picks 5 and moving down picks 2.
	/// </summary>
	public void IndoorHScrollBarValueChanged()
	{
		double indicationOrder = Math.Truncate(IndoorHScrollBarValue.Value);
		var arrowClick = IndoorHScrollBarValue.Value > PreviousIndoorScrollBarValue;
		PreviousIndoorScrollBarValue = IndoorHScrollBarValue.Value;

		var connectedList = Parameter.UnitStatus.Indoors.Where(item=>item.Connect.Value);
		// With no connected indoor, both bounds are 0.
		int maxValue = connectedList.Any() ? connectedList.Max(item => item.No) : 0;
		int minValue = connectedList.Any() ? connectedList.Min(item => item.No) : 0;
		indicationOrder = indicationOrder.WithIn(maxValue, minValue);
		indicationOrder = indicationOrder.WithIn(IndoorHScrollBarMaximum.Value, IndoorHScrollBarMinimum.Value);

		if (connectedList.Any() && connectedList.Any(item => item.No== indicationOrder) == false)
		{
			if (arrowClick)
			{
				indicationOrder = connectedList.Where(item => indicationOrder < item.No).Min(item => item.No);
			}
			else
			{
				indicationOrder = connectedList.Where(item => item.No <indicationOrder).Max(item => item.No);
			}
		}
		
		Model.IndoorHScrollBarValue = indicationOrder;
		IndoorHScrollBarValue.Value = indicationOrder;
		
		// With nothing connected, only the scroll bar is updated, and the selection and the
		// model's indoor order are left as they were.
		if (maxValue == 0) return;

		Parameter.SelectedIndoorOrder.Value = (int)indicationOrder;

		Model.ChangeIndoorOrder((int)indicationOrder);
		IndoorIndication.Value = Model.IndoorIndication.Value;
		try
		{
			Model.DrawAnimation();
		}
		catch (Exception e)
		{
			this.RaiseExceptionMessage(e, "InformationMessage", true);
		}
	}

	public void SetControlStatus()
	{
		// An outdoor selection of -1 resets the model to outdoor 1.
		var equipment = Parameter.GetConnectedEquipment();
		IndoorHScrollBarMaximum.Value = equipment.MaxIndoorUnits;
		if (Parameter.SelectedOutdoorOrder.Value == -1) Model.OutdoorOrder = 1;

		// The connect flags of outdoor positions 0 to 4 set which radio buttons are enabled.
		bool[] e = [Parameter.UnitStatus.GetOutdoorConnect(0), Parameter.UnitStatus.GetOutdoorConnect(1), Parameter.UnitStatus.GetOutdoorConnect(2), Parameter.UnitStatus.GetOutdoorConnect(3), Parameter.UnitStatus.GetOutdoorConnect(4)];
		RadioButtonModel.SetControlStatus(equipment.MaxOutdoorUnits, Parameter.UnitStatus.OutdoorCount, Parameter.UnitStatus.IsFollower, e);
	}

	public void OutdoorRadioButtonChecked(string outdoorNo)
	{
		// outdoorNo is the button's parameter text, and int.Parse throws if it is not a number.
		// The selection is stored only after drawing.
		var number = int.Parse(outdoorNo);
		Model.OutdoorOrder = number;
		Model.ChangeOutdoorOrder(number);
		OutdoorIndication.Value = Model.OutdoorIndication.Value;
		try
		{
			Model.DrawAnimation();
		}
		catch (Exception e)
		{
			this.RaiseExceptionMessage(e, "InformationMessage", true);
		}
		Parameter.SelectedOutdoorOrder.Value = number;
	}

	public void DebugButtonClick()
	{
		Model.DebugView();
	}

	public void DisposeUnLoad()
	{
		Model?.DisposeRotate();
		AutoScrollTimer.IsEnabled = false;
		// Clearing the selection to -1 stops the next Initialize from restoring the indoor
		// position that auto-scroll last reached.
		if (IsAutoScroll.Value)
			Parameter.SelectedIndoorOrder.Value = -1;
	}

	private void AutoScrollTick(object sender, EventArgs e)
	{
		// Ticks do nothing while another tab is shown.
		if (Parameter.CurrentTabPage != TabPageIndex.Stream) return;

		// The upper limit is the smaller of the indoor count and the scroll maximum. For example,
		// with 3 indoors and a value of 3, 4 exceeds 3, so the value wraps to the minimum.
		var maxValue = Parameter.UnitStatus.IndoorCount < IndoorHScrollBarMaximum.Value ? Parameter.UnitStatus.IndoorCount : IndoorHScrollBarMaximum.Value;
		if (IndoorHScrollBarValue.Value + 1 > maxValue)
		{
			Model.IndoorHScrollBarValue = IndoorHScrollBarMinimum.Value;
		}
		else
		{
			Model.IndoorHScrollBarValue += 1;
		}
		Parameter.SelectedIndoorOrder.Value = (int)Model.IndoorHScrollBarValue;
		IndoorHScrollBarValue.Value = Model.IndoorHScrollBarValue;

		Model.ChangeIndoorOrder((int)IndoorHScrollBarValue.Value);
	}
}
