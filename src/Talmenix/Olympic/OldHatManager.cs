/*
 * A singleton holding the hat objects and the snowball shown over the character. ShowHat hides
 * every hat at originPos, then does one of two things. It either pops one hat in with DOTween, or
 * places hat 0 at endPosition. isCanReplaceOldHat stays false while a tween runs.
 */
using UnityEngine;
using Talmenix.Olympic;
using DG.Tweening;

namespace Talmenix.Olympic
{
    public class OldHatManager : Singleton<OldHatManager>
    {
        public GameObject particle;
        public HatMessage[] oldHat;
        public Vector3 originPos;
        public Vector3 endPosition;
        public GameObject xueqiu;
        public bool isCanReplaceOldHat = true;

        protected override void Awake()
        {
            base.Awake();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        public void ShowSnowBall(bool istrue)
        {
            xueqiu.SetActive(istrue);
        }
        public void ShowHat(int index, bool isReturnDefault = false)
        {
            // The flag is set true again when the tween completes, or at once in the branches
            // without a tween.
            isCanReplaceOldHat = false;
            foreach (var item in oldHat)
            {
                item.oldHat.SetActive(false);
                item.oldHat.transform.localPosition = originPos;
            }
            if (!isReturnDefault)
            {
                if (index != -1)
                {
                    // index % 4 wraps a growing counter over the first four entries, so oldHat
                    // needs at least four. Example: index 5 shows oldHat[1].
                    var hat = oldHat[index % 4].oldHat.transform;
                    var temp = hat.localScale;
                    // The hat starts at 1.8 times its scale and DOScale shrinks it back to the
                    // captured scale over 0.5 seconds while it moves to endPosition.
                    hat.localScale = temp * 1.8f;
                    hat.gameObject.SetActive(true);
                    var endpos = endPosition;
                    particle.SetActive(false);
                    // Turning the particle object off and on again restarts it for each new hat.
                    particle.SetActive(true);
                    hat.transform.DOScale(temp,0.5f);
                    hat.transform.DOLocalMove(endpos, 0.5f).OnComplete(() =>
                    {
                        isCanReplaceOldHat = true;
                    });
                }
                else
                {
                    isCanReplaceOldHat = true;
                    // With -1, hat 0 is moved to endPosition but stays hidden. The isReturnDefault
                    // branch below also shows it.
                    oldHat[0].oldHat.transform.localPosition = endPosition;
                }
            }
            else
            {
                isCanReplaceOldHat = true;
                oldHat[0].oldHat.transform.localPosition = endPosition;
                oldHat[0].oldHat.SetActive(true);
            }
        }
    }
    [System.Serializable]
    public class HatMessage
    {
        public Vector3 oriPos;
        public Vector3 Endpos;
        public GameObject oldHat;
    }
}
