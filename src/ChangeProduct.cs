/*
 * When the Select button is released, hides the current product and shows the next one in the
 * Products array, wrapping after the last.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ChangeProduct : MonoBehaviour
{
    public ChangeProduct()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetButtonUp("Select"))
        {
            // CurrentProduct must be a valid index on the first press. For example, with 4
            // products, index 3 wraps to 0.
            Products[CurrentProduct].SetActive(false);
            CurrentProduct++;
            if (CurrentProduct == Products.Length) CurrentProduct = 0;
            Products[CurrentProduct].SetActive(true);
        }
    }

    public virtual void Main()
    {
    }

    public GameObject[] Products;
    public int CurrentProduct;
}
