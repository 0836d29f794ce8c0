/*
 * Turns the children of ButtonContain into one radio group. Init numbers each child button by its
 * index, applies an optional default and subscribes OnItemSelect to every button. A click releases
 * the previous button, moves Cursor toward the new one and reports the index through OnSelect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCRadioButtonGroup : PCModuleBase {
        [HideInInspector]
        public PCRadioButton[] ButtonList;
        public Transform ButtonContain;
        public bool HaveDefault;
        public int DefaultId;

        public Transform Cursor;
        public bool LockCursorX;
        public bool LockCursorY;
        public UnityAction<int> OnSelect;

        protected PCRadioButton currentSelect;

        public override void Init() {
            // The guard keeps a second Init from adding OnItemSelect to each button twice.
            if (IsInitialized) {
                return;
            }
            base.Init();
            try {
                ButtonList = new PCRadioButton[ButtonContain.childCount];
            }
            catch (System.Exception) {
                Debug.LogError(name + "no Contain");
            }
            for (int i = 0; i < ButtonContain.childCount; ++i) {
                // A child without a PCRadioButton leaves a null slot, which the later loop skips.
                ButtonList[i] = ButtonContain.GetChild(i).GetComponent<PCRadioButton>();
                if (ButtonList[i] != null) {
                    ButtonList[i].Number = i;
                }
            }
            if (HaveDefault) {
                if (DefaultId < ButtonList.Length) {
                    // The default is selected without calling OnSelect and without moving Cursor.
                    currentSelect = ButtonList[DefaultId];
                    currentSelect.SelectButtonImmediately();
                }
            }
            if (ButtonList.Length <= 0) {
                return;
            }
            for (int i = 0; i < ButtonList.Length; ++i) {
                if (ButtonList[i] != null) {
                    ButtonList[i].OnNumberButtonClick += OnItemSelect;
                }
            }
        }

        public void SetDefault(int defaultId) {
            HaveDefault = true;
            DefaultId = defaultId;
            // Needs ButtonList from Init. An id at or past its length still sets HaveDefault and
            // DefaultId but selects nothing.
            if (DefaultId < ButtonList.Length) {
                if (currentSelect != null) {
                    currentSelect.ReleaseButton();
                }
                currentSelect = ButtonList[DefaultId];
                currentSelect.SelectButtonImmediately();
            }
        }

        protected virtual void OnItemSelect(int id) {
            PCRadioButton button = ButtonList[id];
            // A locked button is reported but changes neither currentSelect nor Cursor.
            if (button.LockCursor) {
                if (OnSelect != null) {
                    OnSelect(id);
                }
                return;
            }

            // The button's own SelectButton runs after this handler returns, so the old button is
            // released before the new one changes its look. Clicking the selected button again
            // releases it and then selects it anew.
            if (currentSelect != null) {
                currentSelect.ReleaseButton();
            }
            currentSelect = button;
            if (Cursor != null) {
                // Kills the previous move so that quick clicks do not leave two tweens pulling the
                // cursor.
                Cursor.transform.DOKill();
                if (!LockCursorY) {
                    Cursor.transform.DOMoveY(currentSelect.transform.position.y, 0.5f);
                }
                if (!LockCursorX) {
                    Cursor.transform.DOMoveX(currentSelect.transform.position.x, 0.5f);
                }
            }

            if (OnSelect != null) {
                OnSelect(id);
            }
        }
    }
}
