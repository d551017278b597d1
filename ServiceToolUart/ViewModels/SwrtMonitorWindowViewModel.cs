/*
 * Renders a text-grid monitor of the current record into a bitmap that the view binds to.
 * Initialize builds a DisplayAnalyzer from the shared parameters and loads the table and display
 * definitions picked by the outdoor model group or the connected equipment. It then creates an
 * offscreen MonitorGraphics, sizes the canvas and fills the display selector. After that, changes
 * of record number, selected display, font size and font name each trigger drawing. The ReDraw
 * flag decides whether the static layout is repainted before the data fields, and every draw ends
 * by copying the GDI bitmap into CanvasImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Livet.EventListeners;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controler;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Graphics;
using ServiceToolUart.Manager;
using ServiceToolUart.Models;
using ServiceToolUart.Views;
using Unity;
using Size = System.Drawing.Size;

namespace ServiceToolUart.ViewModels
{
    public class SwrtMonitorWindowViewModel : HistoryOwnedViewModel
    {
        /// <summary>
        /// Releases the HBITMAP handle that UpdateCanvasImage obtains from the GDI+ image.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(nint hObject);

        [Dependency]
        public IParameter Parameter { get; set; }

        private DisplayAnalyzer Analyzer { get; set; }
        private DisplaySetting[] DisplaySettings { get; set; }
        private Font DrawFont { get; set; }
        private MonitorGraphics Monitor { get; set; }
        /// <summary>
        /// Set when the display or font changes. DrawValue repaints the background and static
        /// format text only while this is true, then clears it.
        /// </summary>
        private bool ReDraw { get; set; }

        /// <summary>
        /// Each read builds a new read-only projection of Parameter.RecordNo and registers it for
        /// disposal. Initialize reads it once to subscribe.
        /// </summary>
        private ReadOnlyReactivePropertySlim<int> RecordNo => Parameter.RecordNo.ToReadOnlyReactivePropertySlim().AddTo(CompositeDisposable);

        public ReactivePropertySlim<double> WindowLeft { get; set; } = new ReactivePropertySlim<double>();
        public ReactivePropertySlim<double> WindowTop { get; set; } = new ReactivePropertySlim<double>();
        public ReactivePropertySlim<int> CanvasWidth { get; set; } = new ReactivePropertySlim<int>(500);
        public ReactivePropertySlim<int> CanvasHeight { get; set; } = new ReactivePropertySlim<int>(400);
        public ReactivePropertySlim<BitmapSource> CanvasImage { get; set; } = new ReactivePropertySlim<BitmapSource>();
        public ReactivePropertySlim<int> DisplayIndex { get; set; } = new ReactivePropertySlim<int>(-1);
        public ReactivePropertySlim<KeyValuePair<int, string>[]> DisplayPairs { get; set; } = new ReactivePropertySlim<KeyValuePair<int, string>[]>();
        public ReactivePropertySlim<bool> Initialized { get; set; } = new ReactivePropertySlim<bool>(false);
        public ReactivePropertySlim<int> FontSize { get; set; } = new ReactivePropertySlim<int>(9);
        public ReactivePropertySlim<string> FontName { get; set; } = new ReactivePropertySlim<string>("ＭＳ ゴシック");
        public string[] FontFamilies { get; set; }

        public SwrtMonitorWindowViewModel()
        {
            DrawFont = new Font("ＭＳ ゴシック", 9F);

            // Keeps only fonts in which every sample in each set measures the same width at 9 pt,
            // so both half-width and full-width glyphs line up on the character grid. Each name is
            // shown in the current UI language when the family has one, else its default name.
            var chars = new[] { "1", "5", "0", "F", "A", "G", "M", "Q", "ﾌ", "ｧ", "ﾝ", "@", "#", "[", "]" };
            var chars2B = new[] { "１", "５", "７", "あ", "除", "暖", "冷", "房", "フ", "ァ", "ン", "※", "＠" };
            FontFamilies = Fonts.SystemFontFamilies
                .Where(f =>
                    chars.Select(c => System.Windows.Forms.TextRenderer.MeasureText(c, new Font(f.ToString(), 9), new Size(0, 0)).Width).Distinct().Count() == 1 &&
                    chars2B.Select(c => System.Windows.Forms.TextRenderer.MeasureText(c, new Font(f.ToString(), 9), new Size(0, 0)).Width).Distinct().Count() == 1)
                .Select(f => f.FamilyNames.FirstOrDefault(n => n.Key == XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag)).Value ?? f.ToString())
                .ToArray();
        }

        public void Initialize()
        {
            try
            {
                Analyzer = new DisplayAnalyzer(Parameter.RecordSetting.Value.FileType, Parameter.SerialSetting.Value.CommunicationFormat)
                {
                    DrawingBuffer = Parameter.Analyzer.DrawingBuffer,
                    Endian = Parameter.Analyzer.Endian
                };
                // Keeps this analyzer's byte order in step with the shared analyzer; the listener
                // is disposed with the view model.
                new EventListener<EventHandler<Endian>>(h => Parameter.Analyzer.EndianChanged += h, h => Parameter.Analyzer.EndianChanged -= h, (_, _) => Analyzer.Endian = Parameter.Analyzer.Endian)
                         .AddTo(CompositeDisposable);
                LoadTableAndDisplay();

                // The bitmap takes the largest width and the largest height over all screens
                // (possibly from different screens), so canvas resizing never needs a new bitmap.
                Monitor = new MonitorGraphics(
                    new Size(System.Windows.Forms.Screen.AllScreens.Max(s => s.Bounds.Width), System.Windows.Forms.Screen.AllScreens.Max(s => s.Bounds.Height)),
                    DrawFont);
                UpdateCanvasImage();
                // Needs Monitor first, since column and row counts are scaled by its
                // single-character size.
                UpdateMonitorSize();
                UpdateDisplayComboBox();

                // The RecordNo, DisplayIndex and FontSize subscriptions below each run once with
                // the current value as soon as they are made, so the FontSize handler performs the
                // first full repaint.
                RecordNo.Subscribe(_ =>
                {
                    try
                    {
                        DrawValue();
                    }
                    catch (OutOfMemoryException ex)
                    {
                        // Out-of-memory is handed to the master window's view model on the UI
                        // thread, then rethrown from inside the dispatcher call instead of being
                        // shown as a message.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            var productName = AppUtils.GetProductName();
                            var masterWindow = Application.Current.Windows.OfType<MasterWindow>().FirstOrDefault();
                            if (masterWindow is not null)
                            {
                                if (masterWindow.DataContext is MasterWindowViewModel masterWindowViewModel)
                                {
                                    masterWindowViewModel.OutOfMemoryExceptionHandlMethod();
                                }
                            }
                            throw ex;
                        });
                    }
                    catch (Exception ex)
                    {
                        this.RaiseExceptionMessage(ex, "InformationMessage", true);
                    }
                }).AddTo(CompositeDisposable);
                DisplayIndex.Subscribe(_ =>
                {
                    try
                    {
                        // Switching displays needs the static layout redrawn. Outside
                        // operation-history mode the repaint waits for the next record-number
                        // change.
                        ReDraw = true;
                        if (Parameter.IsOperationHistory)
                        {
                            DrawValue();
                        }
                    }
                    catch (Exception ex)
                    {
                        this.RaiseExceptionMessage(ex, "InformationMessage", true);
                    }
                }).AddTo(CompositeDisposable);
                FontSize.Subscribe(s =>
                {
                    // Clamps to at least 6. For 4, writing 6 re-enters this handler, which redraws
                    // once; writing 6 again changes nothing, and the outer call then redraws a
                    // second time.
                    FontSize.Value = Math.Max(s, 6);
                    RefreshDraw();
                }).AddTo(CompositeDisposable);
                FontName.Subscribe(_ => RefreshDraw()).AddTo(CompositeDisposable);
                Initialized.Value = true;
            }
            catch (Exception ex)
            {
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
        }

        private void LoadTableAndDisplay()
        {
            // Yields null when no outdoor model matches the system type or no group matches the
            // group number.
            var group = new ModelManager()
                .Read()
                .OutdoorModels
                .FirstOrDefault(o => o.SystemType == Parameter.SystemUnit.No)
                ?.Groups
                ?.FirstOrDefault(g => g.No == Parameter.SystemUnit.Group);
            LoadTable(group);
            LoadDisplay(group);
        }

        private void LoadTable(OutdoorCapacityGroup group)
        {
            // An empty table name in the group falls back to the connected equipment's table. If
            // the file does not exist, TableSource is left as it was.
            var fileName = group.GetOrDefault(g => g.Table);
            fileName = fileName.IsNotEmpty(true) ? fileName : Parameter.GetConnectedEquipment()?.Table;
            var filePath = AppUtils.GetAppFilePath(fileName).ConvertToLocalizePath();
            if (System.IO.File.Exists(filePath))
            {
                Analyzer.TableSource = new TableSourceManager().Read(filePath);
            }
        }

        private void LoadDisplay(OutdoorCapacityGroup group)
        {
            var fileName = group.GetOrDefault(g => g.Display);
            // Same fallback as LoadTable. A missing file leaves DisplaySettings and the analyzer's
            // converters unchanged.
            fileName = fileName.IsNotEmpty(true) ? fileName : Parameter.GetConnectedEquipment()?.Display;
            var filePath = AppUtils.GetAppFilePath(fileName).ConvertToLocalizePath();
            if (System.IO.File.Exists(filePath))
            {
                DisplaySettings = new DisplayManager().Read(filePath);
                Analyzer.SetConverts(DisplaySettings);
            }
        }

        private void UpdateMonitorSize()
        {
            if (DisplaySettings.IsEmpty())
            {
                return;
            }

            // Columns are the furthest right edge (X + text length) over every format entry; rows
            // are the largest Y + 1. Null entries are skipped. Example: an entry at X=10 with 5
            // characters gives 15 columns, and width = 17 character widths.
            var columns = DisplaySettings.Max(s => s.Format.Max(f => f?.X + f.Value.Length)) ?? 0;
            var rows = DisplaySettings.Max(s => s.Format.Max(f => f?.Y + 1)) ?? 0;
            var charSize = Monitor.FontSizeSingleChar;

            var width = (int)((columns + 2) * charSize.Width);
            // Example: 20 rows of 12-pixel characters give 240 + 1.5, truncated to 241.
            var height = (int)(rows * charSize.Height + 1.5F);

            // Before initialization completes, the window is moved up and left by half of any
            // growth so it stays centred, never past 0. Example: growing from 500 to 621 gives a
            // difference of 121, and integer division moves the window 60.
            if (!Initialized.Value)
            {
                var diffWidth = Math.Max(width - CanvasWidth.Value, 0);
                var diffHeight = Math.Max(height - CanvasHeight.Value, 0);
                WindowLeft.Value = Math.Max(WindowLeft.Value -= diffWidth / 2, 0);
                WindowTop.Value = Math.Max(WindowTop.Value -= diffHeight / 2, 0);
            }

            CanvasWidth.Value = width;
            CanvasHeight.Value = height;
        }

        private void UpdateDisplayComboBox()
        {
            DisplayPairs.Value = DisplaySettings
                .Select((s, i) => new KeyValuePair<int, string>(i, s.Title))
                .ToArray();
            // Selects the first display when any exist, else -1.
            DisplayIndex.Value = DisplayPairs.Value.Any() ? 0 : -1;
        }

        private void DrawValue()
        {
            var display = DisplaySettings.GetIndexItem(DisplayIndex.Value);
            if (display is null)
            {
                return;
            }

            // Set before any Analyze call below, since the analyzer works per display.
            Analyzer.DisplayNo = display.No;

            if (ReDraw)
            {
                Monitor.DrawBackGround();
                display.Format.Iterate(s => Monitor.DrawString(s.X, s.Y, s.Color, s.Value));
                ReDraw = false;
            }

            // Analyze can set this flag. The next data entry is then skipped, one entry only, and
            // the flag resets.
            var checkNextData = false;
            foreach (var style in display.Data)
            {
                if (checkNextData)
                {
                    checkNextData = false;
                    continue;
                }

                style.Value = Analyzer.Analyze(style, ref checkNextData);

                if (style.IsVerticalType)
                {
                    // Vertical values are drawn one character per row downward from the entry's
                    // position. The view model and style are passed as state rather than captured.
                    style.Value.Iterate((c, i, st) => st.Item1.Monitor.DrawString(st.Item2.X, st.Item2.Y + i, st.Item2.Color, $"{c}"), (this, style));
                }
                else
                {
                    Monitor.DrawString(style.X, style.Y, style.Color, style.Value);
                }
            }

            if (display.HasTimeStamp)
            {
                // Analyzed after all data fields. It receives whatever skip flag the last field
                // left, and nothing here reads the result.
                display.TimeStamp.Value = Analyzer.Analyze(display.TimeStamp, ref checkNextData);
                Monitor.DrawString(display.TimeStamp.X, display.TimeStamp.Y, display.TimeStamp.Color, display.TimeStamp.Value);
            }

            UpdateCanvasImage();
        }

        private void RefreshDraw()
        {
            // Rebuilds the font from the bound name and size, resizes the canvas to the new
            // character size, then forces a full repaint.
            DrawFont = new Font(FontName.Value, FontSize.Value);
            Monitor.DrawFont = DrawFont;
            UpdateMonitorSize();
            ReDraw = true;
            DrawValue();
        }

        private void UpdateCanvasImage()
        {
            // GetHbitmap creates a separate GDI bitmap; CreateBitmapSourceFromHBitmap copies its
            // pixels, so the handle can be deleted right away.
            var hBitMap = Monitor.Image.GetHbitmap();
            CanvasImage.Value = Imaging.CreateBitmapSourceFromHBitmap(hBitMap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitMap);
        }
    }
}
