/*
 * Defines a contract for a motion action exposing read-only reactive margin and visibility, plus
 * setter methods with default interface bodies that do nothing.
 */
using Reactive.Bindings;
using System.Drawing;
using System.Windows;

namespace ServiceToolUart.Models
{
    public interface IMotionActionModel
    {
        ReadOnlyReactiveProperty<Thickness> Margin { get; }
        ReadOnlyReactiveProperty<Visibility> Visibility { get; }

        /// <summary>
        /// Each default body is empty, so calls on an implementer that doesn't override them have
        /// no effect.
        /// </summary>
        void SetFigure(Rectangle bounds, string foreColor)
        {
        }

        void SetMoveObject(string[] value)
        {
        }

        void SetVisible(bool visible)
        {
        }

        void SetForeColor(string value)
        {
        }

        void SetBackColor(string value)
        {
        }

        void LineColor(string value)
        {
        }

        void SetLayout(string value, Rectangle rectangle)
        {
        }
    }
}
