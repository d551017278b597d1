/*
 * Drives an equipment system diagram: it loads the layout for the connected equipment, holds the
 * diagram's images and design shapes plus four lists of indications, and applies motion entities
 * to them. DrawAnimation sends each indication's motions in parallel to handlers that change
 * layout, visibility, position, colours or rotation by key. It then merges any newly found design
 * models and raises change notifications on every image and design. SetSystemImages must run
 * before any motion or timer tick, since the image dictionary starts unset. Rotation uses one
 * DispatcherTimer per key, which DisposeRotate stops and forgets.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;

using Reactive.Bindings;

using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;

namespace ServiceToolUart.Models;

public sealed class SystemDiagramModel : Livet.NotificationObject
{
    public LayoutEntity Layouts { get; }
    /// <summary>
    /// Set only by SetSystemImages; until then it is null, so any handler that looks up images
    /// throws if called earlier.
    /// </summary>
    private Dictionary<string, LayoutImageModel> SystemImageDictionary = default!;
    public int MaximumIndoorCount { get; private set; } = 128;
    public int MaximumOutdoorCount { get; private set; } = 5;
    public ReactivePropertySlim<LayoutImageModel[]> SystemImages { get; } = new(Array.Empty<LayoutImageModel>());
    public ReactivePropertySlim<LayoutDesignModel[]> SystemDesigns { get; } = new(Array.Empty<LayoutDesignModel>());

    public ReactivePropertySlim<DiagramSystemIndication[]> OutdoorIndication { get; } = new(Array.Empty<DiagramSystemIndication>());
    public ReactivePropertySlim<DiagramSystemIndication[]> IndoorIndication { get; } = new(Array.Empty<DiagramSystemIndication>());
    public ReactivePropertySlim<DiagramSystemIndication[]> ManualIndication { get; } = new(Array.Empty<DiagramSystemIndication>());
    public ReactivePropertySlim<DiagramSystemIndication[]> OtherIndication { get; } = new(Array.Empty<DiagramSystemIndication>());
    /// <summary>
    /// True as soon as any of the four indication lists has an entry.
    /// </summary>
    public bool HasIndication => OutdoorIndication.Value.Length > 0 || IndoorIndication.Value.Length > 0 || ManualIndication.Value.Length > 0 || OtherIndication.Value.Length > 0;
    /// <summary>
    /// One rotation timer per key, guarded by a lock in SetAnimation because motions are handled on
    /// parallel threads.
    /// </summary>
    private Dictionary<string, DispatcherTimer> dispatcherTimerList = new();
    /// <summary>
    /// Design models already found by key, so later lookups skip the linear search of
    /// SystemDesigns; filled only by AddNewDesignModels.
    /// </summary>
    private Dictionary<string, LayoutDesignModel> _cacheDesigns = new();
    /// <summary>
    /// Designs found or created during a DrawAnimation pass, concurrent because Parallel.ForEach
    /// adds to it; merged into SystemDesigns and the cache at the end of the pass.
    /// </summary>
    private ConcurrentDictionary<string, LayoutDesignModel> _newDesignModels = new();

    /// <summary>
    /// The layout path is localized before loading, and the equipment's MaxIndoorUnits and
    /// MaxOutdoorUnits overwrite the 128 and 5 defaults.
    /// </summary>
    public SystemDiagramModel(IParameter parameter)
    {
        ConnectableEquipmentEntity equipment = parameter.GetConnectedEquipment();
        string layoutPath = LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppSettingPath("Layout"));
        Layouts = new LayoutManager().GetLayout(equipment.Layout, layoutPath, true);
        MaximumIndoorCount = equipment.MaxIndoorUnits;
        MaximumOutdoorCount = equipment.MaxOutdoorUnits;
    }

    /// <summary>
    /// ToDictionary throws when two items share a Key. SystemImages is rebuilt from the dictionary,
    /// so after this call both hold the same models.
    /// </summary>
    public void SetSystemImages(IEnumerable<LayoutImageModel> items)
    {
        SystemImageDictionary = items.ToDictionary(x => x.Key, x => x);
        SystemImages.Value = SystemImageDictionary.Select(x => x.Value).ToArray();
    }

    public void SetSystemDesigns(IEnumerable<LayoutDesignModel> items)
    {
        SystemDesigns.Value = items.ToArray();
    }

    /// <summary>
    /// Motions of one indication run concurrently, but indications are processed one after another.
    /// Handlers may queue new design models, which AddNewDesignModels merges before notifications
    /// go out so the new ones are notified too. The final Wait blocks the caller until every image
    /// and design has raised its update.
    /// </summary>
    public void DrawAnimation(IEnumerable<DiagramSystemIndication> motionIndication)
    {
        foreach (DiagramSystemIndication indication in motionIndication.Where(x => x.MotionEntities is not null))
        {
            Parallel.ForEach(indication.MotionEntities!, (entity) =>
            {
                switch (entity.Motion)
                {
                    case Motion.Layout:
                        ChangeLayout(entity);
                        break;
                    case Motion.Rotation:
                    case Motion.Flash:
                        SetAnimation(indication.Indication, entity);
                        break;
                    case Motion.Visible:
                        ChangeVisible(indication.Indication, entity);
                        break;
                    case Motion.Move:
                        MoveObject(indication.Indication, entity);
                        break;
                    case Motion.ForeColor:
                        ChangeForeColor(indication.Indication, entity);
                        break;
                    case Motion.BackColor:
                        ChangeBackColor(indication.Indication, entity);
                        break;
                    case Motion.FillColor:
                        ChangeFillColor(indication.Indication, entity);
                        break;
                    case Motion.LineColor:
                        ChangeLineColor(indication.Indication, entity);
                        break;
                    default:
                        break;
                }
            });
        }
        AddNewDesignModels();

        Task.WhenAll([
            Task.Run(() => Parallel.ForEach(SystemImageDictionary.Values,
                                          x => x.RaiseUpdatePropetiesChanged())),
            Task.Run(() => Parallel.ForEach(SystemDesigns.Value,
                                          x => x.RaiseUpdatePropetiesChanged())),
        ]).Wait();
    }
    /// <summary>
    /// An image changes only when its file exists on disk and its key is already in the image
    /// dictionary; other images are skipped silently. A design with a known key is updated in
    /// place: a Label gets text and bounds, and any other type gets bounds and fore colour. An
    /// unknown key becomes a new LayoutDesignModel queued for the merge, and TryAdd keeps the first
    /// when two designs share a key.
    /// </summary>
    private void ChangeLayout(MotionEntity entity)
    {
        Parallel.ForEach(entity.Images, (image) =>
        {
            string fileName = AppUtils.GetAppFilePath(image.Path);
            if (System.IO.File.Exists(fileName) && SystemImageDictionary.TryGetValue(image.Key, out LayoutImageModel? model))
            {
                model.SetLayout(fileName, image.Rectangle);
            }
        });
        Parallel.ForEach(entity.Designs, (design) =>
        {
            DesignEntity entity = new()
            {
                Key = design.Key,
                Bounds = new() { Rectangle = design.Rectangle },
                Text = design.Text,
                TextAlign = design.TextAlign
            };
            LayoutDesignModel? model = GetLayoutDesign(entity.Key);
            if(model is not null)
            {
                if (design.TypeValue == ObjectTypes.Label)
                {
                    model.SetLayout(entity.Text, entity.Rectangle);
                }
                else
                {
                    model.SetFigure(entity.Rectangle, entity.ForeColor);
                }
            }
            else
            {
                _newDesignModels.TryAdd(entity.Key, new(entity));
            }
        });
    }

    /// <summary>
    /// The rotation key falls back to the indication's Name, while the other handlers fall back to
    /// its Key. Value holds speed, enable flag and interval in milliseconds, separated by commas,
    /// so "1.5,true,100" gives a running 100 ms timer. Fewer than three fields throw
    /// IndexOutOfRangeException, and malformed numbers throw FormatException.
    /// </summary>
    private void SetAnimation(IndicationItem item, MotionEntity entity)
    {
        string key = String.IsNullOrEmpty(entity.Key) ? item.Name : entity.Key;
        if (entity.Motion is Motion.Rotation)
        {
            string[] strs = entity.Value.Split(",");
            float speed = float.Parse(strs[0]);
            int timer = int.Parse(strs[2]);
            bool IsEnable = bool.Parse(strs[1]);
            DispatcherTimer? dispatcher;
            // The lock keeps two parallel motions for the same key from both creating a timer; the
            // timer is bound to the application dispatcher, so its ticks run on that thread.
            lock (dispatcherTimerList)
            {
            if (!dispatcherTimerList.TryGetValue(key, out dispatcher))
            {
                DispatcherTimer newDispatcher = new(DispatcherPriority.Normal, Application.Current.Dispatcher)
                {
                    Interval = new TimeSpan(0, 0, 0, 0, timer),
                    Tag = key,
                };
                newDispatcher.Tick += new(DispatcherEvent);
                newDispatcher.Start();
                dispatcherTimerList.Add(key, newDispatcher);
                dispatcher = newDispatcher;
            }
            }
            // A new timer is already started, so this call decides its state. false stops an
            // existing timer without removing it, so a later true resumes it.
            if (IsEnable)
            {
                dispatcher.Start();
            }
            else
            {
                dispatcher.Stop();
            }
        }
        else if (entity.Motion is Motion.Flash)
        {
            string[] strs = entity.Value.Split(",");
            var indicationValue = entity.Images.GetImageEntity(0);
            int time = int.Parse(strs[1]);
            bool IsEnable = bool.Parse(strs[0]);
        }
        else
        {
            // DrawAnimation routes only Rotation and Flash here, so this branch is reached only by
            // other motions passed in directly.
            throw new ArgumentException($"指定されたモーションは対象外です。[{entity.Motion}]", "name");
        }
    }
    /// <summary>
    /// Value must parse as a boolean, so "false" hides every object that matches the key.
    /// </summary>
    private void ChangeVisible(IndicationItem item, MotionEntity entity)
    {
        string key = String.IsNullOrEmpty(entity.Key) ? item.Key : entity.Key;
        MotionChangeProperty(x => x.SetVisible(bool.Parse(entity.Value)), key);
    }

    private void MoveObject(IndicationItem item, MotionEntity entity)
    {
        string key = String.IsNullOrEmpty(entity.Key) ? item.Key : entity.Key;
        // Value is split on commas and handed whole to SetMoveObject as a string array.
        MotionChangeProperty(x => x.SetMoveObject(entity.Value.Split(",")), key);
    }

    private void ChangeForeColor(IndicationItem item, MotionEntity entity)
    {
        string key = String.IsNullOrEmpty(entity.Key) ? item.Key : entity.Key;
        MotionChangeProperty(x => x.SetForeColor(entity.Value), key);
    }

    private void ChangeBackColor(IndicationItem item, MotionEntity entity)
    {
        string key = String.IsNullOrEmpty(entity.Key) ? item.Key : entity.Key;
        MotionChangeProperty(x => x.SetBackColor(entity.Value), key);
    }

    private void ChangeFillColor(IndicationItem item, MotionEntity entity)
    {
        string key = String.IsNullOrEmpty(entity.Key) ? item.Key : entity.Key;
    }
    private void ChangeLineColor(IndicationItem item, MotionEntity entity)
    {
        string key = String.IsNullOrEmpty(entity.Key) ? item.Key : entity.Key;
        MotionChangeProperty(x => x.LineColor(entity.Value), key);
    }

    /// <summary>
    /// Applies the same action to every target that matches the key: the design model, the image,
    /// and the first matching indication in each of the four indication lists. One key can
    /// therefore change up to six objects.
    /// </summary>
    private void MotionChangeProperty(Action<IMotionActionModel> motionFunc, string key)
    {
        //グラフィックオブジェクトに値を適用する為の汎用メソッド
        void motionAction(DiagramSystemIndication[] indications, Action<IMotionActionModel> action, string key)
        {
            //該当行があるかチェック
            indications.FirstOrDefault((z, status) => z.Indication.Key.IsKeyword(status), key).ExistAction(action);
        }
        ///デザインデータに該当するデータがあるかチェック
        GetLayoutDesign(key).ExistAction(motionFunc);
        //イメージに該当するデータがあるかチェック
        if (SystemImageDictionary.TryGetValue(key, out var image))
        {
            image.ExistAction(motionFunc);
        }
        //室内機サービス情報
        motionAction(IndoorIndication.Value, motionFunc, key);
        //室外機サービス情報
        motionAction(OutdoorIndication.Value, motionFunc, key);
        //室内機手動情報
        motionAction(ManualIndication.Value, motionFunc, key);
        //その他の情報
        motionAction(OtherIndication.Value, motionFunc, key);
    }
    /// <summary>
    /// Each tick finds the timer's image through its Tag, which SetAnimation set to the key, and
    /// passes 90 to SetAngle; a key with no image is ignored.
    /// </summary>
    private void DispatcherEvent(object? sender, EventArgs e)
    {
        if (sender is null)
        {
            return;
        }
        string tag = ((DispatcherTimer)sender).Tag.ToString()!;
        if (SystemImageDictionary.TryGetValue(tag, out var model))
        {
            //角度情報を更新する。
            model.SetAngle(90);
        }
    }
    /// <summary>
    /// Unhooking Tick and clearing the dictionary means a later Rotation motion for the same key
    /// builds a fresh timer.
    /// </summary>
    public void DisposeRotate()
    {
        foreach (DispatcherTimer? timer in dispatcherTimerList.Values)
        {//イベントを解除し、タイマを止める。
            if (timer is not null)
            {
                timer.Stop();
                timer.Tick -= new(DispatcherEvent);
            }
        }
        //タイマ情報を初期化
        dispatcherTimerList.Clear();
    }
    /// <summary>
    /// Makes visible every object named by any motion, whatever the motion's type and value;
    /// indications without motions are skipped.
    /// </summary>
    public void DebugView(DiagramSystemIndication[] diagramSystemIndications)
    {
        foreach (DiagramSystemIndication item in diagramSystemIndications.AsParallel())
        {
            if (item.MotionEntities is null || item.MotionEntities.Count == 0)
            {//条件、対象が無いなら次へ
                continue;
            }
            foreach (MotionEntity entity in item.MotionEntities.AsParallel())
            {
                //キーがない場合、Indicationからキーを取得
                string key = String.IsNullOrEmpty(entity.Key) ? item.Indication.Key : entity.Key;
                MotionChangeProperty(x => x.SetVisible(true), key);
            }
        }
    }

    /// <summary>
    /// A cache miss searches SystemDesigns and queues the hit into _newDesignModels, so the cache
    /// fills only when AddNewDesignModels runs; until then, repeated lookups in one pass search
    /// again.
    /// </summary>
    private LayoutDesignModel? GetLayoutDesign(string key)
    {
        if (_cacheDesigns.TryGetValue(key, out var model))
        {
            return model;
        }
        model = SystemDesigns.Value.FirstOrDefault((x, status) => x.Key.IsKeyword(status), key); ;
        if (model is not null)
        {
            _newDesignModels.TryAdd(model.Key, model);
        }
        return model;
    }
    private void AddNewDesignModels()
    {
        if (_newDesignModels.IsEmpty)
        {
            return;
        }
        // Union drops models already present, so cache hits queued by GetLayoutDesign are not
        // added twice, and only newly created models extend the array.
        SystemDesigns.Value = SystemDesigns.Value
                                           .Union(_newDesignModels.Values)
                                           .ToArray();
        // TryAdd leaves an entry untouched when its key is already cached.
        _newDesignModels.Iterate((x, cache) => cache.TryAdd(x.Key, x.Value), _cacheDesigns);
        _newDesignModels.Clear();
    }
}
