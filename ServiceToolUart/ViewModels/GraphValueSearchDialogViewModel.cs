/*
 * Backs the value search dialog. The constructor lists every graph series that has a matching
 * indication and no custom axis. DataSearch turns the chosen series and the maximum-or-minimum
 * choice into a ValueSearchEntity in Response.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Reactive.Bindings;
using Reactive.Bindings.Extensions;

using ServiceToolUart;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;

using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.Messaging.Windows;


namespace ServiceToolUart.ViewModels {
    /// <summary>
    /// 表示画面のビューモデルです。
    /// </summary>
    public class GraphValueSearchDialogViewModel : ViewModel {
        /// <summary>
        /// Indication definitions used to build the list and to find the section that owns the
        /// chosen indication.
        /// </summary>
        private IndicationCollection IndicationCollection;
        /// <summary>
        /// Set only by DataSearch when a series is selected; stays null otherwise.
        /// </summary>
        public ValueSearchEntity Response { get; set; }
        public ReactivePropertySlim<Int32> SeriesNameIndex { get; set; } = new ReactivePropertySlim<Int32>(-1);
        /// <summary>
        /// Index into MaxMinSource, cast directly to SearchValueType, so 0 and 1 become that enum's
        /// values 0 and 1.
        /// </summary>
        public ReactivePropertySlim<Int32> MaxMinNoIndex { get; set; } = new ReactivePropertySlim<Int32>(0);
        public ReactivePropertySlim<KeyValuePair<String, IndicationItem>[]> SeriesNameSource { get; set; } = new ReactivePropertySlim<KeyValuePair<string, IndicationItem>[]>(new KeyValuePair<string, IndicationItem>[] { });
        public KeyValuePair<Int32, String>[] MaxMinSource { get; } = new KeyValuePair<Int32, String>[]
        {
            new KeyValuePair<Int32, String>(0, Resources.GraphValueSearchDialog_Maximum),
            new KeyValuePair<Int32, String>(1, Resources.GraphValueSearchDialog_Minimum)
        };

        public GraphValueSearchDialogViewModel(GraphSettingEntity setting, IndicationCollection Indications) {
            MaxMinNoIndex.Value = 0;
            IndicationCollection = Indications;
            List<KeyValuePair<String, IndicationItem>> collecion = new List<KeyValuePair<String, IndicationItem>>();
            setting.Items.Iterate(item => {
                item.Series.Iterate(series => {
                    var indication = IndicationCollection.GetIndicationCollection(IndicationGroup.Graph, series.Section)
                                                         .FirstOrDefault(collection =>
                                                                                        collection.Name.IsKeyword(series.Name)
                                                                                        && collection.Order == series.Order);
                    // Only series with a matching indication and without a custom axis are
                    // offered.
                    if(indication != null && !indication.SeriesAppearance.UseCustomAxis) {
                        // Label such as <Temp>(Inlet Temp) for title Temp and name Inlet\nTemp;
                        // newlines become spaces so the label stays on one line.
                        var itemName = $"<{indication.Title}>({indication.Name.Replace("\n", " ")})";
                        var pair = new KeyValuePair<String, IndicationItem>(itemName, indication);
                        collecion.Add(pair);
                    }
                });
            });
            SeriesNameSource.Value = collecion.ToArray();
        }

        public void DataSearch() {
            // -1 means nothing is selected, and then Response is left unchanged.
            if(SeriesNameIndex.Value >= 0) {
                var indication = SeriesNameSource.Value.GetIndexItem(SeriesNameIndex.Value, new KeyValuePair<string, IndicationItem>()).Value;
                // The section is found by searching all entities for the one whose items contain
                // the chosen indication.
                var section = IndicationCollection.FirstOrDefault(entity => entity.Items.Contains(indication));
                Response = new ValueSearchEntity(section.Section, indication.Name, indication.Order, (SearchValueType)MaxMinNoIndex.Value);
            }
        }
    }
}
