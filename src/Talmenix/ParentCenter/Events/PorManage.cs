using UnityEngine;

namespace Talmenix.ParentCenter.Events
{
    /// <summary>
    /// 竖屏家长中心：菜单的显示和隐藏
    /// </summary>
    public class PorManage : Singleton<PorManage>
    {
        public GameObject Menu;

        public void ShowMenu()
        {
            Menu.SetActive(true);
        }

        public void HideMenu()
        {
            Menu.SetActive(false);
        }
    }
}
