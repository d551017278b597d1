/*
 * Turns the "DetailInformation" indication list from the parameter into outdoor, indoor, common
 * and animation groups, then refreshes each group's values from the parameter's analyzer.
 * UpdateValues sorts the items into the five arrays only while the outdoor and indoor arrays are
 * both empty; after that it just re-analyzes. Subscriptions turn each new outdoor or indoor array
 * into a row collection with localized captions. Animation groups run last, because their decoded
 * values switch the Visible flag of outdoor or indoor adapters. Dispose releases the properties
 * and subscriptions first, then disposes and empties the rows and resets every array to empty.
 */
namespace ServiceToolUart.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Threading;
    using Livet;
    using Reactive.Bindings;
    using Reactive.Bindings.Extensions;
    using ServiceToolUart.Entity;
    using ServiceToolUart.Extensions;

    public class DetailInformationModel : NotificationObject, IDisposable
    {
        /// <summary>
        /// システム情報
        /// </summary>
        private readonly IParameter Parameter;

        /// <summary>
        /// 屋外機情報行
        /// </summary>
        public ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>> OutdoorRows { get; private set; }

        /// <summary>
        /// 屋内機情報行
        /// </summary>
        public ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>> IndoorRows { get; private set; }

        /// <summary>
        /// 表示対象
        /// </summary>
        public ReactivePropertySlim<IndicationOrderAdapter[]> CommonIndications { get; set; }

        /// <summary>
        /// 表示するインジケーション要素
        /// </summary>
        private IReadOnlyList<IndicationItem> Indications => this.Parameter.Indications.GetEntityByName("DetailInformation").Items;

        /// <summary>
        /// 表示対象
        /// </summary>
        private ReactivePropertySlim<IndicationOrderAdapter[]> OutdoorIndications { get; set; }

        /// <summary>
        /// 表示対象
        /// </summary>
        private ReactivePropertySlim<IndicationOrderAdapter[]> IndoorIndications { get; set; }

        /// <summary>
        /// 屋外アニメ指示の有無
        /// </summary>
        public ReactivePropertySlim<IndicationOrderAdapter[]> OutdoorAnimationIndications { get; set; }

        /// <summary>
        /// 屋内アニメ指示の有無
        /// </summary>
        public ReactivePropertySlim<IndicationOrderAdapter[]> IndoorAnimationIndications { get; set; }

        /// <summary>
        /// 表示目的の項目の有無
        /// </summary>
        private bool HasIndication => this.OutdoorIndications.Value.Any() || this.IndoorIndications.Value.Any();

        /// <summary>
        /// Disposableパターン
        /// </summary>
        private readonly System.Reactive.Disposables.CompositeDisposable _disposables = new System.Reactive.Disposables.CompositeDisposable();

        public DetailInformationModel(IParameter parameter)
        {
            this.Parameter = parameter;
            this.OutdoorRows = new ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>>().AddTo(_disposables);
            this.IndoorRows = new ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>>().AddTo(_disposables);
            this.OutdoorIndications = new ReactivePropertySlim<IndicationOrderAdapter[]>(Array.Empty<IndicationOrderAdapter>()).AddTo(_disposables);
            this.IndoorIndications = new ReactivePropertySlim<IndicationOrderAdapter[]>(Array.Empty<IndicationOrderAdapter>()).AddTo(_disposables);
            this.CommonIndications = new ReactivePropertySlim<IndicationOrderAdapter[]>(Array.Empty<IndicationOrderAdapter>()).AddTo(_disposables);
            this.OutdoorAnimationIndications = new ReactivePropertySlim<IndicationOrderAdapter[]>(Array.Empty<IndicationOrderAdapter>()).AddTo(_disposables);
            this.IndoorAnimationIndications = new ReactivePropertySlim<IndicationOrderAdapter[]>(Array.Empty<IndicationOrderAdapter>()).AddTo(_disposables);
            // Runs before the subscriptions below. ReactivePropertySlim replays its current value
            // to a new subscriber by default, so the rows are still built from whatever arrays
            // this call set. With no analyzer yet, the arrays stay empty and the row collections
            // start empty.
            this.UpdateValues(0, 0);
            this.OutdoorIndications.Subscribe(x =>
            {
                // Each change of the outdoor array replaces the whole row collection rather than
                // editing the existing one.
                this.OutdoorRows.Value = new ObservableCollection<DetailInformationRowModel>(x.Select(g =>
                {
                    // The caption resource key is this prefix plus the group name; for example, a
                    // group named "Temp" looks up "DetailInformationOutdoor_Temp".
                    var text = L10n.Localize("DetailInformationOutdoor_" + g.Name);
                    return new DetailInformationRowModel(g, text);
                }).ToArray());
            }).AddTo(_disposables);
            this.IndoorIndications.Subscribe(x =>
            {
                this.IndoorRows.Value = new ObservableCollection<DetailInformationRowModel>(x.Select(g =>
                {
                    // Uses the indoor prefix, so the same group name can carry a different caption
                    // on the indoor side.
                    var text = L10n.Localize("DetailInformationIndoor_" + g.Name);
                    return new DetailInformationRowModel(g, text);
                }).ToArray());
            }).AddTo(_disposables);
        }

        /// <summary>
        /// 解析
        /// </summary>
        public void UpdateValues(int outdoorOrderNo, int indoorOrderNo)
        {
            // Without an analyzer nothing is grouped or analyzed, and all arrays keep their
            // current contents.
            if (this.Parameter.Analyzer is null)
            {
                return;
            }

            // Called before any adapter below reads values from the analyzer.
            this.Parameter.SetAnalyze();

            // Grouping happens only while both the outdoor and indoor arrays are empty. If the
            // configuration yields only common or animation groups, the grouping repeats on every
            // call.
            if (!this.HasIndication)
            {
                /* ユニットステータスに指示が存在しない場合は指示を取得する */
                var outdoors = new List<IndicationOrderAdapter>();
                var indoors = new List<IndicationOrderAdapter>();
                var commons = new List<IndicationOrderAdapter>();
                var outdoorAnimations = new List<IndicationOrderAdapter>();
                var indoorAnimations = new List<IndicationOrderAdapter>();
                // Items are grouped by Key, with one adapter per group, and only the group's first
                // item decides its category. Animation is checked before side, so a first item
                // with an animation and IsOutdoor lands in outdoorAnimations, not outdoors. An
                // item that is neither outdoor nor indoor is common even if it has an animation.
                this.Indications.GroupBy(x => x.Key).Iterate(g =>
                {
                    var item = new IndicationOrderAdapter(g);
                    if (g.FirstOrDefault().Animation.IsNotEmpty(false) && g.FirstOrDefault().IsOutdoor)
                    {
                        outdoorAnimations.Add(item);
                    }
                    else if (g.FirstOrDefault().Animation.IsNotEmpty(false) && g.FirstOrDefault().IsIndoor)
                    {
                        indoorAnimations.Add(item);
                    }
                    else if (g.FirstOrDefault().IsOutdoor)
                    {
                        outdoors.Add(item);
                    }
                    else if (g.FirstOrDefault().IsIndoor)
                    {
                        indoors.Add(item);
                    }
                    else
                    {
                        commons.Add(item);
                    }
                });

                // All five arrays are replaced together. Setting the outdoor and indoor ones fires
                // the subscriptions that rebuild the rows.
                this.OutdoorIndications.Value = outdoors.ToArray();
                this.IndoorIndications.Value = indoors.ToArray();
                this.CommonIndications.Value = commons.ToArray();
                this.OutdoorAnimationIndications.Value = outdoorAnimations.ToArray();
                this.IndoorAnimationIndications.Value = indoorAnimations.ToArray();
            }

            this.OutdoorIndications.Value.Iterate(x => this.UpdateValue(x, outdoorOrderNo));
            this.IndoorIndications.Value.Iterate(x =>
            {
                // Looks for the indoor unit whose No equals indoorOrderNo. When none is found or
                // it is not connected, the adapter goes through UpdateDisconnectIndoor instead of
                // the full value update.
                var indoor = this.Parameter.UnitStatus.Indoors.FirstOrDefault((b, key) => b.No == key, indoorOrderNo);
                if (indoor?.Connect.Value == true)
                {
                    this.UpdateValue(x, indoorOrderNo);
                }
                else
                {
                    this.UpdateDisconnectIndoor(x, indoorOrderNo);
                }
            });
            // Common groups ignore both order numbers and always use order 0.
            this.CommonIndications.Value.Iterate(x => this.UpdateValue(x, 0));
            // Animations run after the outdoor and indoor updates, since they set Visible on those
            // arrays' adapters. Outdoor animations only touch outdoor adapters, and indoor
            // animations only touch indoor adapters.
            this.OutdoorAnimationIndications.Value.Iterate(x => this.UpdateAnimation(x, this.OutdoorIndications.Value));
            this.IndoorAnimationIndications.Value.Iterate(x => this.UpdateAnimation(x, this.IndoorIndications.Value));
        }

        /// <summary>
        /// リソースを解放する
        /// </summary>
        public void Dispose()
        {
            // The subscriptions are disposed first, so resetting the arrays below no longer
            // rebuilds any rows.
            this._disposables.Dispose();
            this.OutdoorRows.Value.Iterate(x => x.Dispose());
            this.OutdoorRows.Value.Clear();
            this.IndoorRows.Value.Iterate(x => x.Dispose());
            this.IndoorRows.Value.Clear();
            this.OutdoorIndications.Value = Array.Empty<IndicationOrderAdapter>();
            this.IndoorIndications.Value = Array.Empty<IndicationOrderAdapter>();
            this.CommonIndications.Value = Array.Empty<IndicationOrderAdapter>();
            this.OutdoorAnimationIndications.Value = Array.Empty<IndicationOrderAdapter>();
            this.IndoorAnimationIndications.Value = Array.Empty<IndicationOrderAdapter>();
        }

        /// <summary>
        /// 解析して値をViewModelへ報告。
        /// </summary>
        /// <param name="item"></param>
        /// <param name="orderNo"></param>
        private void UpdateValue(IndicationOrderAdapter item, int orderNo)
        {
            // Every call from this class passes an empty string as the last argument.
            item.UpdateValueText(this.Parameter.Analyzer, orderNo, "");
        }

        private void UpdateDisconnectIndoor(IndicationOrderAdapter item, int orderNo)
        {
            // Hands the adapter the single target name "IndoorAddress" for indoor units that are
            // missing or disconnected.
            item.UpdateTargetValue(this.Parameter.Analyzer, orderNo, new[] { "IndoorAddress" }, "");
        }

        /// <summary>
        /// 解析して値をViewModelへ報告。
        /// </summary>
        /// <param name="item"></param>
        /// <param name="target"></param>
        private void UpdateAnimation(IndicationOrderAdapter item, IndicationOrderAdapter[] target)
        {
            // The animation's own value is analyzed with order 0 first, because its ValueText
            // selects the motions.
            this.UpdateValue(item, 0);
            // Motions come from the first indication's Animation name and the current text, and
            // only Visible motions are acted on. Every target adapter whose Name matches the
            // motion key through IsKeyword is switched. x.Value must read "True" or "False" in any
            // case, or bool.Parse throws.
            this.Parameter.Animation.GetMotionCollection(item.Indications[0].Animation, item.ValueText.Value).Iterate(x =>
            {
                if (x.Motion == Motion.Visible)
                {
                    target.Where(y => y.Name.IsKeyword(x.Key)).Iterate(z =>
                    {
                        z.Visible.Value = bool.Parse(x.Value);
                    });
                }
            });
        }
    }
}
