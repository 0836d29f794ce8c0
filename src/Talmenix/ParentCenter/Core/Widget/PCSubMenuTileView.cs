/*
 * A grid view for the sub menu. It creates one item per name under its own transform and
 * rearranges the GridLayoutGroup on the same object by item count. Up to four items form a single
 * vertical column. Five or more use three columns filled row by row, with tighter row spacing from
 * seven items up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Talmenix.ParentCenter.Core.Widget;
using System.Collections.Generic;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCSubMenuTileView : PCSubMenuView {
        public override void Show(PCModuleBase.ShowOption option, List<string> list) {
            base.Show(option, list);
            // A GridLayoutGroup must sit on the same GameObject as this view.
            GridLayoutGroup layout = GetComponent<GridLayoutGroup>();
            // Items are bucketed by count: up to 2, 3 to 4, 5 to 6, 7 to 9, and 10 or more. An
            // empty list falls into the first bucket.
            if (list.Count <= 2) {
                layout.childAlignment = TextAnchor.UpperCenter;
                layout.startAxis = GridLayoutGroup.Axis.Vertical;
                layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                layout.constraintCount = 1;
                layout.padding = new RectOffset(-294, 0, 144, 0);
                layout.spacing = new Vector2(530.44f, 124.8f);
            } else if (list.Count > 2 && list.Count <= 4) {
                layout.childAlignment = TextAnchor.UpperCenter;
                layout.startAxis = GridLayoutGroup.Axis.Vertical;
                layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                layout.constraintCount = 1;
                layout.padding = new RectOffset(-294, 0, 96, 0);
                layout.spacing = new Vector2(530.44f, 47.48f);
            } else if(list.Count > 4 && list.Count <= 6) {
                layout.childAlignment = TextAnchor.UpperCenter;
                layout.startAxis = GridLayoutGroup.Axis.Horizontal;
                layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                layout.constraintCount = 3;
                layout.padding = new RectOffset(-21, 252, 156, 0);
                // In portrait the horizontal spacing is halved, 200 instead of 400.
                if(BabySystem.IsPortrait) {
                    layout.spacing = new Vector2(200f, 160.03f);
                } else {
                    layout.spacing = new Vector2(400f, 160.03f);
                }
            } else if (list.Count > 6 && list.Count <= 9) {
                // This bucket and the last one leave layout.constraint as it already is.
                layout.constraintCount = 3;
                layout.childAlignment = TextAnchor.UpperCenter;
                layout.startAxis = GridLayoutGroup.Axis.Horizontal;
                layout.padding = new RectOffset(-21, 252, 156, 0);
                if(BabySystem.IsPortrait) {
                    layout.spacing = new Vector2(200f, 68.9f);
                } else {
                    layout.spacing = new Vector2(400f, 68.9f);
                }
            } else {
                // Ten or more items use landscape spacing in both orientations and a smaller top
                // padding.
                layout.constraintCount = 3;
                layout.childAlignment = TextAnchor.UpperCenter;
                layout.startAxis = GridLayoutGroup.Axis.Horizontal;
                layout.padding = new RectOffset(-21, 252, 58, 0);
                layout.spacing = new Vector2(400f, 68.9f);
            }
        }

        protected override PCRadioButton CreateItem(string name, int id) {
            GameObject obj;
            if (!BabySystem.IsPortrait) {
                obj = Instantiate(Resources.Load("ParentCenter/SubMenu/Item/ItemView")) as GameObject;
            } else {
                obj = Instantiate(Resources.Load("ParentCenterPortrait/SubMenu/Item/ItemView")) as GameObject;
            }
            // Parenting the item to this transform puts it under the GridLayoutGroup, which then
            // positions it.
            obj.transform.SetParent(transform);
            PCRadioButton button = obj.GetComponent<PCRadioButton>();
            button.ButtonText.text = name;
            button.Number = id;
            return button;
        }
    }
}
