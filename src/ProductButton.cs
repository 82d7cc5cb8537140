/*
 * Turns a scene object into a clickable product button. Hovering tints it and shows the product
 * name in a tooltip text mesh, and leaving restores the normal colour and clears the tooltip. A
 * click activates a loading object and passes it the scene to load and the product name.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ProductButton : MonoBehaviour
{
    public ProductButton()
    {
        NormalColour = Color.white;
        HighlightColour = Color.white;
        TargetScene = "Home";
        ThisProduct = "DALRAVEX JM 100";
    }

    public virtual void Start()
    {
        // Starts with an empty tooltip so that nothing shows until the pointer is over the object.
        Tooltip.GetComponent<TextMesh>().text = string.Empty;
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseOver()
    {
        // Renderer.material gives this renderer its own material instance, so the tint does not
        // spread to other objects that share the asset.
        GetComponent<Renderer>().material.color = HighlightColour;
        Tooltip.GetComponent<TextMesh>().text = ThisProduct;
    }

    public virtual void OnMouseExit()
    {
        GetComponent<Renderer>().material.color = NormalColour;
        Tooltip.GetComponent<TextMesh>().text = string.Empty;
    }

    public virtual void OnMouseUpAsButton()
    {
        // Fires on a press and release over the same collider. The loader is switched on before
        // its scene and name fields are set.
        LoadingObject.SetActive(true);
        LoadingObject.GetComponent<LoadScene>().LevelToLoad = TargetScene;
        LoadingObject.GetComponent<LoadScene>().LevelName = ThisProduct;
    }

    public virtual void Main()
    {
    }

    public UnityEngine.Color NormalColour;
    public UnityEngine.Color HighlightColour;
    public string TargetScene;
    public string ThisProduct;
    public GameObject Tooltip;
    public GameObject LoadingObject;
}
