/*
 * Zooms an element with the mouse wheel by changing ScaleX and ScaleY of a ScaleTransform in its
 * LayoutTransform, creating one on first use. Each qualifying wheel event moves both factors one
 * ScaleInterval up or down. The result passes through WithIn with the maximum and minimum scale
 * properties, whose defaults are 2 and 0.1.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Behaviors
{
	/// <summary>
	/// マウスホイールによって表示倍率を増加・減少させる添付ビヘイビア
	/// </summary>
	public class ScaleMouseWheelBehavior : Behavior<FrameworkElement>
	{
		/// <summary>
		/// 表示倍率の最大値を示す依存関係プロパティ
		/// </summary>
		private static readonly DependencyProperty MaximumScaleProperty
			= DependencyProperty.Register(nameof(MaximumScale), typeof(double), typeof(ScaleMouseWheelBehavior), new FrameworkPropertyMetadata(2d));

		/// <summary>
		/// 表示倍率の最大値を設定・取得する
		/// </summary>
		public double MaximumScale
		{
			get => (double)this.GetValue(MaximumScaleProperty);
			set => this.SetValue(MaximumScaleProperty, value);
		}

		/// <summary>
		/// 表示倍率の最小値を示す依存関係プロパティ
		/// </summary>
		private static readonly DependencyProperty MinimumScaleProperty
			= DependencyProperty.Register(nameof(MinimumScale), typeof(double), typeof(ScaleMouseWheelBehavior), new FrameworkPropertyMetadata(0.1d));

		/// <summary>
		/// 表示倍率の最小値を設定・取得する
		/// </summary>
		public double MinimumScale
		{
			get => (double)this.GetValue(MinimumScaleProperty);
			set => this.SetValue(MinimumScaleProperty, value);
		}

		/// <summary>
		/// 増加・減少時の表示倍率間隔を示す依存関係プロパティ
		/// </summary>
		private static readonly DependencyProperty ScaleIntervalProperty
			= DependencyProperty.Register(nameof(ScaleInterval), typeof(double), typeof(ScaleMouseWheelBehavior), new FrameworkPropertyMetadata(0.1d));

		/// <summary>
		/// 増加・減少時の表示倍率間隔を設定・取得する
		/// </summary>
		public double ScaleInterval
		{
			get => (double)this.GetValue(ScaleIntervalProperty);
			set => this.SetValue(ScaleIntervalProperty, value);
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			this.AssociatedObject.MouseWheel += this.ChangeScaleMouseWheel;
		}

		protected override void OnDetaching()
		{
			this.AssociatedObject.MouseWheel -= this.ChangeScaleMouseWheel;
			base.OnDetaching();
		}

		private void ChangeScaleMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Returns early, leaving the event as it came, when HasNotFlag reports Control for the
			// current modifiers.
			if (Keyboard.Modifiers.HasNotFlag(ModifierKeys.Control))
			{
				return;
			}
			var target = sender as FrameworkElement;
			if (target == null)
			{
				return;
			}

			var scaleTransform = target.LayoutTransform as ScaleTransform;
			if (scaleTransform == null)
			{ // ScaleTransformが設定されていない場合、既定値で適用

				// When LayoutTransform is not a ScaleTransform, an existing TransformGroup is
				// reused and searched for its first ScaleTransform. Otherwise a new group replaces
				// LayoutTransform, and a 1:1 scale is added so the first step starts from unscaled
				// size.
				var transformGroup = target.LayoutTransform as TransformGroup ?? new TransformGroup();
				scaleTransform = transformGroup.Children.OfType<ScaleTransform>().FirstOrDefault() ?? new ScaleTransform(1d, 1d);

				if (target.LayoutTransform != transformGroup)
				{
					target.LayoutTransform = transformGroup;
				}

				if (!transformGroup.Children.Contains(scaleTransform))
				{
					transformGroup.Children.Add(scaleTransform);
				}
			}
			// Any Delta that is not positive counts as zooming out. For example, ScaleX 1.0 with
			// interval 0.1 becomes 1.1 for Delta 120 and 0.9 for Delta -120.
			var interval = this.ScaleInterval * (e.Delta > 0 ? 1 : -1);
			// e.Handled is not set here, so the event keeps bubbling to ancestors after the zoom.
			scaleTransform.ScaleX = (scaleTransform.ScaleX + interval).WithIn(this.MaximumScale, this.MinimumScale);
			scaleTransform.ScaleY = (scaleTransform.ScaleY + interval).WithIn(this.MaximumScale, this.MinimumScale);
		}
	}
}
