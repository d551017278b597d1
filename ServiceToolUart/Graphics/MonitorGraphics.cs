/*
 * Renders a text screen into an in-memory bitmap: callers address text by column and row, a
 * numeric colour code picks the pen, and each string is painted over a box filled with BackColor.
 * The Graphics object wraps Image for the life of the instance, so every draw call lands on the
 * same bitmap until Dispose releases both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ServiceToolUart.Graphics;

/***************** 描画用 ******************/
public class MonitorGraphics : IDisposable
{
  /// <summary>
  /// Cloned so that turning on MeasureTrailingSpaces does not alter the process-wide
  /// GenericTypographic; the clone is static, so all instances share it.
  /// </summary>
  private static readonly StringFormat stringFormat = (StringFormat) StringFormat.GenericTypographic.Clone();

  private readonly System.Drawing.Graphics _graphics;

  public Bitmap Image { get; }

  public Color BackColor { get; set; } = Color.Black;

  public Color ForeColor { get; set; } = Color.White;

  public Font DrawFont { get; set; } = Control.DefaultFont;

  public SizeF FontSizeSingleChar
  {
      get
      {
          return _graphics.MeasureString("X", DrawFont, new PointF(), TextFormat);
      }
  }

  private StringFormat TextFormat
  {
      get
      {
          var format = stringFormat;
          // Makes trailing spaces count toward the measured width, so the background box in
          // DrawString also covers them.
          format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
          return format;
      }
  }

  public MonitorGraphics(Size size)
      : this(size, Control.DefaultFont)
  {
  }

  public MonitorGraphics(Size size, Font font)
  {
      Image = new Bitmap(size.Width, size.Height);
      _graphics = System.Drawing.Graphics.FromImage(Image);
      DrawFont = font;
      // Property initializers have run but object initializers have not, so this first fill always
      // uses Color.Black.
      DrawBackGround();
  }

  public void DrawBackGround()
  {
      DrawBackGround(BackColor);
  }

  public void DrawBackGround(Color color)
  {
      _graphics.FillRectangle(new SolidBrush(color), new Rectangle(0, 0, Image.Width, Image.Height));
  }

  public void DrawString(int col, int row, int color, string value)
  {
      var format = TextFormat;

      var fontSize = FontSizeSingleChar;
      // Cell size comes from measuring "X": with a 7 by 13 cell, col 3 and row 2 draw at (21, 26).
      var x = col * fontSize.Width;
      var y = row * fontSize.Height;

      var c = ForeColor;
      // Codes with no case here, such as 7, negative codes or codes above 15, keep ForeColor.
      switch (color)
      {
          case 0:
              c = Color.Black;
              break;

          case 1:
              c = Color.RoyalBlue;
              break;

          case 2:
              c = Color.Red;
              break;

          case 3:
              c = Color.Magenta;
              break;

          case 4:
              c = Color.Lime;
              break;

          case 5:
              c = Color.Aqua;
              break;

          case 6:
              c = Color.Yellow;
              break;

          case 8:
              c = Color.DarkOrange;
              break;

          case 9:
              c = Color.LawnGreen;
              break;

          case 10:
              c = Color.Gray;
              break;

          case 11:
              c = Color.MediumPurple;
              break;

          case 12:
              c = Color.PaleVioletRed;
              break;

          case 13:
              c = Color.Violet;
              break;

          case 14:
              c = Color.LightGreen;
              break;

          case 15:
              c = Color.SkyBlue;
              break;
      }
      var sz = _graphics.MeasureString(value, DrawFont, new PointF(), format);
      // Filling the measured text box with BackColor first erases whatever was drawn there before.
      _graphics.FillRectangle(new SolidBrush(BackColor), x, y, sz.Width, sz.Height);
      _graphics.DrawString(value, DrawFont, new SolidBrush(c), x, y, format);
  }

  public void Dispose()
  {
      _graphics?.Dispose();
      Image?.Dispose();
  }
}
