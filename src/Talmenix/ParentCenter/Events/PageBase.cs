/*
 * Base for parent-center menu pages: each page initializes in Awake, subscribes to the
 * PCNumberButton on its own GameObject, and shows itself when that button reports a number
 * different from the last one handled.
 */
using System;
using UnityEngine;
using Talmenix.ParentCenter.Core;
using Talmenix.ParentCenter.Core.Widget;
using UnityEngine.Events;

namespace Talmenix.ParentCenter.Events
{

    public abstract class PageBase:PCModuleBase
    {
        /// <summary>
        /// Shared by all pages; -1 means no page has been chosen yet, so the first click always
        /// shows.
        /// </summary>
        public static int oldNumber = -1;
        [HideInInspector]
        public PCNumberButton NumberButton;
        protected virtual void Awake()
        {
            Init ();
        }
        public override void Init ()
        {
            base.Init ();
            NumberButton = GetComponent<PCNumberButton> ();
            NumberButton.OnNumberButtonClick += OnClick;
        }
        protected virtual void OnClick(int number)
        {
            if (oldNumber == number)
            {
                return;
            }
            oldNumber = number;
            Show (ShowOption.AutoActive);
        }
        public abstract PageType Type { get; }
    }
}
