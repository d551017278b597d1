/*
 * Kinds of drawing-object motions; the implicit members run from 0 to 12.
 */
namespace ServiceToolUart
{
    public enum Motion
    {
        None,
        Change,
        Rotate,
        Visible,
        Move,
        ForeColor,
        BackColor,
        FillColor,
        LineColor,
        Slide,
        CheckVisible,
        Show,
        Visibility,
        /// <summary>
        /// Explicit values start at 100, leaving 13 to 99 unused; BackgroundColor and Rotation
        /// alias earlier members.
        /// </summary>
        Other = 100,
        BackgroundColor = BackColor,
        Layout = 101,
        Rotation = Rotate,
        Flash = 102,
        線状態の変更 = 103,
        オブジェクトの表示変更 = 104,
    }
}
