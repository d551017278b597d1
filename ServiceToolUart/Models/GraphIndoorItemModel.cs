/*
 * Builds the indoor-unit and graph-contents row arrays from the parameter's indication entities
 * and keeps their check and enable states consistent as the user interacts. The constructor groups
 * indication items by RowIndex so that each row index yields one row object. Later methods toggle
 * checks, cap the number of checked indoor rows and enable content rows by mode, changing only the
 * existing row objects inside the reactive arrays.
 */
using System.Collections.Generic;
using System.Linq;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Extensions;


namespace ServiceToolUart.Models
{
    public class GraphIndoorItemModel : NotificationObject
    {
        public IParameter Parameter { get; set; }
        public ReactivePropertySlim<GraphIndoor[]> GraphIndoors { get; set; } = new ReactivePropertySlim<GraphIndoor[]>();
        public ReactivePropertySlim<GraphIndoorContents[]> GraphIndoorContents { get; set; } = new ReactivePropertySlim<GraphIndoorContents[]>();

        public GraphIndoorItemModel(IParameter parameter)
        {
            Parameter = parameter;
            var items = new List<GraphIndoor>();
            Parameter.Indications.GetEntityByName(
                    nameof(GraphIndoor)).Items.Iterate(x =>
                    {
                        // The first item seen for a RowIndex only creates the row; later items
                        // with the same RowIndex fill its cells.
                        if (items.Any(y => y.RowIndex == x.RowIndex))
                        {
                            var text = x.Name;
                            // When the item has both an address and a type, the cell shows the
                            // first analyzed value instead of the item's name.
                            if (!string.IsNullOrEmpty(x.Address) && !string.IsNullOrEmpty(x.Type))
                                text = Parameter.Analyzer.Analyze(x.Address, x.Type, x.SubParameter)[0].ToString();
                            // ColumnIndex is offset by one before SetItem casts it to
                            // GraphIndoorPropaty, so item column 0 lands on enum value 1.
                            items.First(y => y.RowIndex == x.RowIndex).SetItem(x.ColumnIndex + 1, text);
                            return;
                        }
                        items.Add(new GraphIndoor { RowIndex = x.RowIndex });
                    }
                );

            GraphIndoors.Value = items.ToArray();

            var contents = new List<GraphIndoorContents>();
            Parameter.Indications.GetEntityByName(
                    nameof(GraphIndoorContents)).Items.Iterate(x =>
                    {
                        if (contents.Any(y => y.RowIndex == x.RowIndex))
                        {
                            // Later cells of a contents row are localized under the
                            // "GraphIndoorContents_" prefix, while the first item's name below is
                            // set as it is.
                            var text = L10n.Localize("GraphIndoorContents_" + x.Name);
                            contents.First(y => y.RowIndex == x.RowIndex)
                                .SetItem(x.ColumnIndex + 1, text);
                            return;
                        }
                        var text2 = x.Name;
                        var content = new GraphIndoorContents
                        { RowIndex = x.RowIndex, Links = x.Links.ToArray() };
                        // The first item of a row uses its ColumnIndex without the +1 offset, and
                        // it alone supplies the row's links and GraphAttribute.
                        content.SetItem(x.ColumnIndex, text2);
                        content.GraphAttribute = x.GraphAttribute;

                        contents.Add(content);
                    }
                );
            GraphIndoorContents.Value = contents.ToArray();

        }

        /// <summary>
        /// Toggles every indoor row sharing the clicked item's RowIndex; rows with other indexes
        /// are untouched.
        /// </summary>
        public void ItemChecked(GraphIndoor item)
        {
            GraphIndoors.Value.Iterate(x =>
            {
                if (item.RowIndex == x.RowIndex)
                {
                    x.SetCheck();
                }
            });
        }

        public void ItemChecked(GraphIndoorContents item)
        {
            GraphIndoorContents.Value.Iterate(x =>
            {
                if (item.RowIndex == x.RowIndex)
                {
                    // The matching row is set to the opposite of the passed item's current check.
                    x.SetCheck(!item.Check);
                }
                else
                {
                    // If either the clicked row or another row is flagged Exclusive, that other
                    // row is unchecked, so an exclusive row does not stay checked together with
                    // other rows.
                    if (item.GraphAttribute.HasFlag(GraphAttribute.Exclusive) || x.GraphAttribute.HasFlag(GraphAttribute.Exclusive))
                    {
                        x.SetCheck(false);
                    }
                }
            });
        }

        /// <summary>
        /// Checks unchecked, enabled rows in list order until the checked total reaches maxCount;
        /// e.g. with maxCount 4 and 1 row already checked, up to 3 more are checked. If the checked
        /// count already exceeds maxCount, Take gets a negative count and checks nothing.
        /// </summary>
        public void MaxSelectItem(int maxCount)
        {
            GraphIndoors.Value.Where(x => !x.Check && x.RowEnable).Take(maxCount - GraphIndoors.Value.Count(x => x.Check))
                        .Iterate(x => x.SetCheck());
        }

        public void AllClearItem()
        {
            GraphIndoors.Value.Iterate(x => x.SetCheck(false));
        }

        /// <summary>
        /// Rows without attributes follow isSingle, AllHotWater rows follow allHotWater, and every
        /// other row follows IsMulti. A row that becomes disabled is also unchecked, while enabling
        /// a row keeps its previous check.
        /// </summary>
        public void ChangeConttentsEnable(bool isSingle, bool IsMulti, bool allHotWater)
        {
            GraphIndoorContents.Value.Iterate(x =>
            {
                if (x.GraphAttribute == GraphAttribute.None)
                {
                    x.RowEnable = isSingle;
                    x.SetCheck(x.Check && isSingle);
                }
                else if (x.GraphAttribute.HasFlag(GraphAttribute.AllHotWater))
                {
                    x.RowEnable = allHotWater;
                    x.SetCheck(x.Check && allHotWater);
                }
                else
                {
                    x.RowEnable = IsMulti;
                    x.SetCheck(x.Check && IsMulti);
                }
            });
        }

    }
}
