using UnityEngine;
using Talmenix.ParentCenter.Core;
using Talmenix.ParentCenter.Core.Widget;

namespace Talmenix.ParentCenter
{
    /// <summary>
    /// 家长中心
    /// </summary>
    public class ParentCenter : PCModuleSingleton<ParentCenter>
    {
        /// <summary>
        /// 弹窗
        /// </summary>
        public PCMessageBox MessageBox;
        /// <summary>
        /// 子菜单
        /// </summary>
        public PCSubMenu SubMenu;
        /// <summary>
        /// 页面的容器
        /// </summary>
        public Transform PageContain;
        /// <summary>
        /// 页面按钮组
        /// </summary>
        public PCRadioButtonGroup ManagerButtonGroup;
        /// <summary>
        /// 弹窗的遮罩
        /// </summary>
        public GameObject Mask;
        /// <summary>
        /// 当前显示的页面
        /// </summary>
        public PCModulePanel CurrentSelectPage { get; set; }

        void Awake()
        {
            Init();
        }

        public override void Init()
        {
            base.Init();
            ManagerButtonGroup.Init();
            SubMenu.Init();
        }

        void Start()
        {
            // 打开默认页面
            if (ManagerButtonGroup.HaveDefault)
            {
                ManagerButtonGroup.ButtonList[ManagerButtonGroup.DefaultId].InvokeNumberButtonEvent();
            }
        }

        public void ShowMask()
        {
            Mask.SetActive(true);
        }

        public void HideMask()
        {
            Mask.SetActive(false);
        }

        /// <summary>
        /// 打开休息间隔设置
        /// </summary>
        public void OpenRestSetting()
        {
            OpenPage("PCRestSetting");
        }

        /// <summary>
        /// 不经家长验证，直接打开家长中心的某一页
        /// </summary>
        public void ShowWithoutCheck(ShowOption option, string pageName)
        {
            Show(option);
            gameObject.SetActive(true);
            OpenPage(pageName);
        }

        // 按名字点击页面按钮
        void OpenPage(string pageName)
        {
            foreach (PCRadioButton button in ManagerButtonGroup.ButtonList)
            {
                if (button.name == pageName)
                {
                    button.InvokeNumberButtonEvent();
                }
            }
        }
    }
}
