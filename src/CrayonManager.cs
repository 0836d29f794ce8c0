/*
 * Keeps one crayon of a set raised as the selected one and announces its color. Start records each
 * crayon's resting local Y and then selects the first crayon with no previous item.
 * ChangeSelectedItem tweens the new item up by raiseDistance and the old one back to its resting
 * Y. It then finds the new item's index in crayons and sends the paintingColors entry at that
 * index with "feed_crayon_color_change". crayons and paintingColors are paired by index, so
 * paintingColors needs at least as many entries as crayons.
 */
using UnityEngine;
using DG.Tweening;

public class CrayonManager : MonoBehaviour
{
    public Camera raycastCamera;
    public GameObject[] crayons;
    public GameObject eraser;
    public Color[] paintingColors;
    public float raiseDistance = 1f;
    public float raiseDuration = 0.3f;

    /// <summary>
    /// Resting local Y of each crayon, indexed like crayons; filled in Start before any tween moves
    /// them.
    /// </summary>
    private float[] crayonBaseYs = null;

    private GameObject selectedItem = null;
    private bool isEraserOn = false;
    private Vector3 eraserPosition;

	// Use this for initialization
	void Start () {
        if (raycastCamera == null)
        {
            raycastCamera = Camera.main;
            Debug.LogWarning("no raycast camera cound. assigning Main Camera by default.");
        }

        crayonBaseYs = new float[crayons.Length];
        for (int i = 0; i < crayons.Length; i++)
        {
            crayonBaseYs[i] = crayons[i].transform.localPosition.y;
        }

        eraserPosition = eraser.transform.localPosition;

        // Passing null as the old item skips lowering anything. This needs crayons to be
        // non-empty, and it sends the first color at once.
        ChangeSelectedItem(crayons[0], null);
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
        newItem.transform.DOLocalMoveY(newY+raiseDistance, raiseDuration);
        if(oldItem != null )
        {
            float oldy = GetItemBaseY(oldItem);
            oldItem.transform.DOLocalMoveY(oldy, raiseDuration);
        }

        selectedItem = newItem;

        // No notification is sent when newItem is not one of the crayons, for example the eraser.
        for (int i = 0; i < crayons.Length; i++ )
        {
            if(crayons[i] == newItem)
            {
                GNotify.Env.Send("feed_crayon_color_change", this, paintingColors[i]);
                return;
            }
        }
    }

    private float GetItemBaseY(GameObject item)
    {
        if(item == eraser)
        {
            // The eraser shares the last crayon's resting height; with three crayons it uses
            // crayonBaseYs[2].
            return crayonBaseYs[crayonBaseYs.Length - 1];
        }

        for (int i = 0; i < crayons.Length; i++)
        {
            if (crayons[i] == item)
            {
                return crayonBaseYs[i];
            }
        }
        return 0;
    }

}
