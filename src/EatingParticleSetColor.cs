/*
 * Tints two materials through their "_TintColor" property, one material per method. Each uses the
 * given color's RGB with a fixed alpha of 0.25.
 */
using UnityEngine;

public class EatingParticleSetColor : MonoBehaviour 
{
    public Material target;
    public Material target1;

    public void SetColor(Color col)
    {
        target.SetColor("_TintColor", new Color(col.r, col.g, col.b, 0.25f));
    }
    public void SetColor1(Color col)
    {
        target1.SetColor("_TintColor", new Color(col.r, col.g, col.b, 0.25f));
    }
}
