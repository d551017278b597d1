/*
 * Forwards mouse-wheel input from the element it is attached to so that an outer element can react
 * to it. It listens to the tunnelling PreviewMouseWheel event and may mark it handled, so the
 * original MouseWheel then arrives already handled. It then raises a fresh bubbling MouseWheel
 * event on the element's visual parent when the sender is a ScrollViewer, or on the sender
 * otherwise. The four boolean properties only feed that Handled decision.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace ServiceToolUart.Behaviors
{
	/// <summary>
	/// ScrollViewerのマウスホイールイベントを親Viewerに通知する
	/// </summary>
	public class BubbleupMouseWheelEventBehavior : Behavior<UIElement>
	{
		/// <summary>
		/// 自身のマウスホイールイベントをキャンセルするかどうかを示す依存関係プロパティ
		/// </summary>
		private static readonly DependencyProperty CancelSelfEventProperty
			= DependencyProperty.Register(nameof(CancelSelfEvent), typeof(bool), typeof(BubbleupMouseWheelEventBehavior), new FrameworkPropertyMetadata());

		/// <summary>
		/// 自身のマウスホイールイベントをキャンセルするかどうかを設定・取得する
		/// </summary>
		public bool CancelSelfEvent
		{
			get => (bool)this.GetValue(CancelSelfEventProperty);
			set => this.SetValue(CancelSelfEventProperty, value);
		}

		/// <summary>
		/// 自身のマウスホイールイベントをコントロールキー押下時にキャンセルするかどうかを示す依存関係プロパティ
		/// </summary>
		private static readonly DependencyProperty CancelSelfEventWithControlKeyProperty
			= DependencyProperty.Register(nameof(CancelSelfEventWithControlKey), typeof(bool), typeof(BubbleupMouseWheelEventBehavior), new FrameworkPropertyMetadata());

		/// <summary>
		/// 自身のマウスホイールイベントをコントロールキー押下時にキャンセルするかどうかを設定・取得する
		/// </summary>
		public bool CancelSelfEventWithControlKey
		{
			get => (bool)this.GetValue(CancelSelfEventWithControlKeyProperty);
			set => this.SetValue(CancelSelfEventWithControlKeyProperty, value);
		}

		/// <summary>
		/// 自身のマウスホイールイベントをAltキー押下時にキャンセルするかどうかを示す依存関係プロパティ
		/// </summary>
		private static readonly DependencyProperty CancelSelfEventWithAltKeyProperty
			= DependencyProperty.Register(nameof(CancelSelfEventWithAltKey), typeof(bool), typeof(BubbleupMouseWheelEventBehavior), new FrameworkPropertyMetadata());

		/// <summary>
		/// 自身のマウスホイールイベントをAltキー押下時にキャンセルするかどうかを設定する
		/// </summary>
		public bool CancelSelfEventWithAltKey
		{
			get => (bool)this.GetValue(CancelSelfEventWithAltKeyProperty);
			set => this.SetValue(CancelSelfEventWithAltKeyProperty, value);
		}

		/// <summary>
		/// 自身のマウスホイールイベントをシフトキー押下時にキャンセルするかどうかを示す依存関係プロパティ
		/// </summary>
		private static readonly DependencyProperty CancelSelfEventWithShiftKeyProperty
			= DependencyProperty.Register(nameof(CancelSelfEventWithShiftKey), typeof(bool), typeof(BubbleupMouseWheelEventBehavior), new FrameworkPropertyMetadata());

		/// <summary>
		/// 自身のマウスホイールイベントをシフトキー押下時にキャンセルするかどうかを設定・取得する
		/// </summary>
		public bool CancelSelfEventWithShiftKey
		{
			get => (bool)this.GetValue(CancelSelfEventWithShiftKeyProperty);
			set => this.SetValue(CancelSelfEventWithShiftKeyProperty, value);
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			// Subscribing to the preview event lets the behavior act before the element's own
			// MouseWheel handling. The event it raises itself is a MouseWheel, not a preview, so
			// this handler is not re-entered by it.
			this.AssociatedObject.PreviewMouseWheel += this.BubbleupMouseWheelEvent;
		}

		protected override void OnDetaching()
		{
			// Unsubscribes before base detaching, while AssociatedObject is still set.
			this.AssociatedObject.PreviewMouseWheel -= this.BubbleupMouseWheelEvent;
			base.OnDetaching();
		}

		private void BubbleupMouseWheelEvent(object sender, MouseWheelEventArgs e)
		{
			// For a ScrollViewer the forwarded event starts at its parent, so the ScrollViewer
			// does not receive it again; for any other element it starts at the sender and bubbles
			// up from there.
			var targetControl = sender is ScrollViewer ? VisualTreeHelper.GetParent(this.AssociatedObject) as UIElement : sender as UIElement;
			// The first enabled key option decides alone, in the order Control, Alt, Shift. For
			// example, with CancelSelfEventWithControlKey and CancelSelfEvent both true and no key
			// held, Handled is false. CancelSelfEvent applies only when all three key options are
			// off.
			e.Handled = CancelSelfEventWithControlKey ? Keyboard.Modifiers.HasFlag(ModifierKeys.Control) :
						CancelSelfEventWithAltKey ? Keyboard.Modifiers.HasFlag(ModifierKeys.Alt) :
						CancelSelfEventWithShiftKey ? Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) :
						CancelSelfEvent;
			// A new args object is raised because the original is already routing as
			// PreviewMouseWheel; copying device, timestamp and delta gives receivers the same
			// wheel step.
			var eventArgs = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) { RoutedEvent = UIElement.MouseWheelEvent };
			targetControl.RaiseEvent(eventArgs);
		}
	}
}
