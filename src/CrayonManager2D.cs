/*
 * UI version of the crayon picker. Crayons are Image elements that start grayed out, and the
 * selected one slides up by raiseDistance while fading to white. A selection comes either from
 * SelectCrayon, given a crayon's object, or from the "feed_crayon_new_color" notification, which
 * picks a random crayon other than the current one. Each change sends "feed_crayon_color_change"
 * with a CrayonSelectionData holding the crayon's index and its paintingColors entry. Nothing is
 * selected until one of these arrives.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CrayonManager2D : MonoBehaviour 
{
    public GameObject[] crayons;
    public Color[] paintingColors;
    public float raiseDistance = 1f;
    public float raiseDuration = 0.3f;
    public Color grayOutColor = Color.white;

    private float[] crayonBaseYs = null;
    private GameObject selectedItem = null;

    void Awake()
    {
        // The handler is watched in Awake and unwatched in OnDestroy, so it is registered only
        // while this object exists.
        GNotify.Env.Watch("feed_crayon_new_color", onNewColorRequest, false);
    }

    void OnDestroy()
    {
        GNotify.Env.Unwatch("feed_crayon_new_color", onNewColorRequest);
    }

	// Use this for initialization
	void Start () {

        crayonBaseYs = new float[crayons.Length];
        for (int i = 0; i < crayons.Length; i++)
        {
            crayonBaseYs[i] = crayons[i].GetComponent<RectTransform>().localPosition.y;
            // Every crayon starts tinted grayOutColor; selecting one fades it to white.
            crayons[i].GetComponent<Image>().color = grayOutColor;
        }

    }

   public void SelectCrayon(GameObject obj)
   {
       GameObject item = GetMatchItem(obj.transform);
       // Re-selecting the current crayon, or passing an object that is not in crayons, does
       // nothing.
       if(item != null && selectedItem != item)
       {
           ChangeSelectedItem(item, selectedItem);
       }
   }

   private GameObject GetMatchItem(Transform transform)
   {
       foreach (GameObject crayon in crayons)
       {
           if (crayon.transform == transform) { return crayon; }
       }
       return null;
   }

    private void ChangeSelectedItem(GameObject newItem, GameObject oldItem)
    {
        float newY = GetItemBaseY(newItem);
        newItem.GetComponent<RectTransform>().DOLocalMoveY(newY + raiseDistance, raiseDuration);
        newItem.GetComponent<Image>().DOColor(Color.white, raiseDuration);
        // The sound and the lowering of the old crayon happen only when a previous selection
        // exists, so the first selection is silent.
        if (oldItem != null)
        {
            string[] keys = new string[] { "select_crayon0", "select_crayon1", "select_crayon2" };
            // The int overload of Random.Range excludes its upper bound, so the index is 0, 1 or
            // 2.
            SoundMaster.Ins.PlaySound(keys[UnityEngine.Random.Range(0, keys.Length)]);

            float oldy = GetItemBaseY(oldItem);
            oldItem.GetComponent<RectTransform>().DOLocalMoveY(oldy, raiseDuration);
            oldItem.GetComponent<Image>().DOColor(grayOutColor, raiseDuration);
        }

        selectedItem = newItem;

        for (int i = 0; i < crayons.Length; i++)
        {
            if (crayons[i] == newItem)
            {
                GNotify.Env.Send("feed_crayon_color_change", this, 
                    new CrayonSelectionData(){ index = i, color = paintingColors[i]});
                return;
            }
        }
    }

    private float GetItemBaseY(GameObject item)
    {
        for (int i = 0; i < crayons.Length; i++)
        {
            if (crayons[i] == item)
            {
                return crayonBaseYs[i];
            }
        }
        return 0;
    }

    private void onNewColorRequest()
    {
        // This scans backward from the last index. After the loop, selectedIndex holds the
        // selected crayon's index, or -1 when nothing is selected, because the post-decrement runs
        // once more when the test fails at 0.
        int selectedIndex = crayons.Length;
        while(selectedIndex-- > 0){
            if (crayons[selectedIndex] == selectedItem) break;
        }
        int randIndex = -1;
        // Draws again until the result differs from the current index; with no selection (-1) the
        // first draw is accepted. For example, with 4 crayons and current index 2, a draw of 2 is
        // retried.
        while(true){
            randIndex = UnityEngine.Random.Range(0, crayons.Length);
            if (randIndex != selectedIndex) break;
        }
        if (randIndex >= 0)
        {
            ChangeSelectedItem(crayons[randIndex], selectedItem);
        }
    }
}

/// <summary>
/// Payload of the color-change notification: the crayon's position in crayons and its paired color.
/// </summary>
public class CrayonSelectionData
{
    public int index;
    public Color color;
}
