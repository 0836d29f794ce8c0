// 家长中心场景 (ParentCenter): 页面按钮组 (Menu), 页面容器, 弹窗, 子菜单和遮罩; 页面面板从 Resources/ParentCenter 读取。
using UnityEngine;
using UnityEngine.UI;
using Talmenix.ParentCenter;
using Talmenix.ParentCenter.Core.Widget;
using Talmenix.ParentCenter.Events;
using static Qiqi.Example.SceneKit;

namespace Qiqi.Example
{
    public static class ParentCenterScene
    {
        [Scene("ParentCenter", 4)]
        public static void Build()
        {
            var root = Obj("ParentCenter", (Transform)null, true);
            var menu = Obj("Menu", root, true);
            // 页面按钮: 按钮名即面板名 (PageManager 读 "ParentCenter/<名字>")
            foreach (var page in new[] { "PCBabyInfoFull", "PCDataTraffic", "PCFeedBack", "PCAboutUs" }) Page<PageManager>(menu, page);
            Page<PageTalmenixWeixin>(menu, "PCTalmenixWeixin");
            Page<PageManager>(menu, "PCRestSetting");
            Page<PageCommunity>(menu, "Community");
            Page<PageFeedBack>(menu, "FeedBack");
            Page<PageLearningReport>(menu, "LearningReport");
            Page<PageScore>(menu, "Score");
            Page<PageUpdate>(menu, "Update");
            var group = menu.Add<PCRadioButtonGroup>(g => { g.ButtonContain = menu.transform; g.HaveDefault = true; g.DefaultId = 0; });

            var box = Obj("MessageBox", root, true).Add<PCMessageBox>(b =>
            {
                b.Title = Obj("Title", b.gameObject, true).Add<Text>();
                b.Message = Obj("Message", b.gameObject, true).Add<Text>();
                b.TimeTip = Obj("TimeTip/Text", b.gameObject, true).Add<Text>();
                b.OkButton = UiButton(b.gameObject, "OkButton");
                b.CancleButton = UiButton(b.gameObject, "CancleButton");
                b.ConfirmButton = UiButton(b.gameObject, "ConfirmButton");
                b.LoadingImage = Obj("LoadingImage", b.gameObject, true).Add<Image>();
            });
            box.gameObject.Inactive();

            var sub = Obj("SubMenu", root, true).Add<PCSubMenu>(s =>
            {
                s.Title = Obj("Title", s.gameObject, true).Add<Text>();
                s.Tip = Obj("Tip", s.gameObject, true).Add<Text>();
                s.ConfirmButton = UiButton(s.gameObject, "ConfirmButton");
                var list = Obj("ListView", s.gameObject, true);
                var content = (RectTransform)Obj("Content", list, true).transform;
                s.ListView = list.Add<PCSubMenuListView>(v => { v.Contain = list.Add<ScrollRect>(r => r.content = content); v.ButtonContain = content; });
                var tile = Obj("TileView", s.gameObject, true);
                tile.Add<GridLayoutGroup>();
                s.TileView = tile.Add<PCSubMenuTileView>(v => v.ButtonContain = tile.transform);
            });
            sub.gameObject.Inactive();

            var pageContain = Obj("PageContain", root, true);
            var mask = Obj("Mask", root, true).Inactive();
            mask.Add<Image>();
            root.Add<ParentCenter>(pc =>
            {
                pc.MessageBox = box;
                pc.SubMenu = sub;
                pc.PageContain = pageContain.transform;
                pc.ManagerButtonGroup = group;
                pc.Mask = mask;
            });
        }

        static void Page<T>(GameObject menu, string name) where T : PageBase
        {
            var button = Obj(name, menu, true);
            button.Add<Image>();
            button.Add<PCRadioColorButton>();
            button.Add<T>();
        }

        static Button UiButton(GameObject parent, string name)
        {
            var go = Obj(name, parent, true);
            go.Add<Image>();
            return go.Add<Button>();
        }
    }
}
