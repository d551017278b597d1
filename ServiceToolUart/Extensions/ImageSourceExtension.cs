/*
 * XAML markup extension that turns a file path written in markup into a BitmapSource, which
 * ImageFileIO.GetImageSource supplies whenever the value is provided.
 */
using System;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using ServiceToolUart.IOs;


namespace ServiceToolUart.Extensions;

[MarkupExtensionReturnType(typeof(BitmapSource))]
public class ImageSourceExtension : MarkupExtension
{
  private readonly string _filePath;

  public ImageSourceExtension(string filePath)
  {
      _filePath = filePath;
  }

  override public object ProvideValue(IServiceProvider serviceProvider)
      => ImageFileIO.GetImageSource(_filePath);
}
