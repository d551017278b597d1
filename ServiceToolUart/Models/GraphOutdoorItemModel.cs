/*
 * Builds per-outdoor-unit lists of selectable graph items and numbers checked items in the order
 * they were checked. The constructor creates one reactive array per supported outdoor unit and
 * reads that unit's indication entity. It applies visibility from animation rules, keeps the
 * visible "Item" rows and attaches links from "Check" rows with the same RowIndex. CheckItems is
 * shared by all units, so check numbering runs across every unit rather than restarting per unit.
 */
using System.Collections.Generic;
using System.Linq;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Models
{
    public class GraphOutdoorItemModel : NotificationObject
    {
        private List<GraphOutdoor> CheckItems = new List<GraphOutdoor>();
        /// <summary>
        /// Entity names are indexed by outdoor unit position in the constructor, so MaxOutdoorUnits
        /// must not exceed this array's length.
        /// </summary>
        private readonly string[] entityNames = new string[]
            {
                "GraphOutdoorHeader",
                "GraphOutdoorFollower1",
                "GraphOutdoorFollower2",
                "GraphOutdoorFollower3",
                "GraphOutdoorFollower4",
            };
        public IParameter Parameter { get; set; }

        public ReactivePropertySlim<GraphOutdoor[]>[] GraphOutdoors { get; set; }

        public GraphOutdoorItemModel(IParameter Parameter)
        {
            this.Parameter = Parameter;

            var maxOutdoors = Parameter.GetConnectedEquipment().MaxOutdoorUnits;
            GraphOutdoors = new ReactivePropertySlim<GraphOutdoor[]>[maxOutdoors];
            for (var i = 0; i < maxOutdoors; i++)
                GraphOutdoors[i] = new ReactivePropertySlim<GraphOutdoor[]>();


            var items = new List<GraphOutdoor>();
            GraphOutdoors.Iterate((outdoors, i) =>
            {
                // The list is reused for each unit, so it is cleared first; ToArray below takes a
                // copy before the next pass.
                items.Clear();
                var indications = Parameter.Indications.GetEntityByName(entityNames[i]).Items;
                indications.Where(x => !string.IsNullOrEmpty(x.Address)).Iterate(x =>
                {
                    // The analyzed values at the item's address are formatted with its composite
                    // format into the key that selects a motion collection; items with no
                    // collection are skipped.
                    var key = string.Format(null, x.CompositedFormat, Parameter.Analyzer.Analyze(x.Address, x.Type, x.SubParameter));
                    var movement = Parameter.Animation.GetMotionCollection(x.Animation, key);
                    if (movement is null)
                        return;
                    // Only CheckVisible motions are used; their Value, parsed as a bool (false if
                    // unparsable), shows or hides every indication whose Key matches the motion's
                    // key.
                    movement.Where(entity => entity.Motion == Motion.CheckVisible).Iterate(entity =>
                    {
                        _ = bool.TryParse(entity.Value, out var visible);

                        indications.Where(x => x.Key.IsKeyword(entity.Key)).Iterate(x =>
                              {
                                  // Assignment and Hide switch between each other, while any other
                                  // type is kept when visible and becomes Hide otherwise; once
                                  // hidden, a later visible result turns it into Assignment, not
                                  // its former type.
                                  if (x.VisibleType == VisibleType.Assignment ||
                                      x.VisibleType == VisibleType.Hide)
                                      x.VisibleType = visible ? VisibleType.Assignment : VisibleType.Hide;
                                  else
                                      x.VisibleType = visible ? x.VisibleType : VisibleType.Hide;
                              });
                    }
                    );
                }
                );


                // Item rows are those whose Title is the Item keyword and that are visible given
                // whether the current permission includes Swing; each takes the unit index as
                // ControlNo and a localized label.
                indications.Where(x => x.Title.IsKeyword(nameof(GraphOutdoor.Item)) && x.GetVisible(Parameter.Permission.Value.HasFlag(Permissions.Swing))).Iterate(x =>
                {
                    var t = new GraphOutdoor { ControlNo = i, RowIndex = x.RowIndex };
                    t.SetItem(GraphOutdoorPropaty.Item, L10n.Localize("GraphOutdoorItemDialog_" + x.Name));
                    items.Add(t);
                }
                    );

                // Check rows only lend their links to the Item row with the same RowIndex; Check
                // rows without such an Item row are skipped.
                indications.Where(x => x.Title.IsKeyword(nameof(GraphOutdoor.Check)) && items.Any(y => y.RowIndex == x.RowIndex)).Iterate(
                    x =>
                    {
                        items.FirstOrDefault(y => y.RowIndex == x.RowIndex).Links = x.Links.ToArray();
                    }
               );

                outdoors.Value = items.ToArray();
            }
            );

        }

        /// <summary>
        /// A newly checked row gets the next number, the count of CheckItems after adding it; an
        /// unchecked row loses its number and later numbers close the gap.
        /// </summary>
        public void ItemChecked(GraphOutdoor item)
        {
            GraphOutdoors[item.ControlNo].Value.Where(x => item.RowIndex == x.RowIndex).Iterate(x =>
            {
                x.SetCheck();
                if (x.Check)
                {
                    CheckItems.Add(x);
                    x.SetItem(GraphOutdoorPropaty.CheckCount, CheckItems.Count.ToString());
                }
                else
                {
                    RemoveCheckItem(x);
                    x.SetItem(GraphOutdoorPropaty.CheckCount, string.Empty);
                }
            });
        }

        /// <summary>
        /// Renumbers after a removal: with rows numbered 1, 2, 3 and row 2 unchecked, row 3 becomes
        /// 2. CheckCount must still hold the number here, which is why ItemChecked clears it only
        /// after this call.
        /// </summary>
        private void RemoveCheckItem(GraphOutdoor outdoor)
        {
            if (!CheckItems.Contains(outdoor))
                return;
            var removeIndex = int.Parse(outdoor.CheckCount);
            CheckItems.Remove(outdoor);
            CheckItems.Where(x => int.Parse(x.CheckCount) > removeIndex).Iterate(x => x.SetItem(GraphOutdoorPropaty.CheckCount, (int.Parse(x.CheckCount) - 1).ToString()));
        }
    }
}
