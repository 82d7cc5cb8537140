/*
 * Places a GUITexture by percentage of the screen and stretches it to the full screen width,
 * keeping the aspect ratio of the starting inset.
 */
using System;
using UnityEngine;

[Serializable]
public class ScaleGUITextureWithRatio : MonoBehaviour
{
    private GUITexture myGUITexture;
    public Vector2 wantedPosition = new Vector2(50, 50);
    public Vector2 Align = new Vector2(0.5f, 0.5f);
    private float textureHeight;
    private float textureWidth;

    public virtual void Awake()
    {
        myGUITexture = (GUITexture) gameObject.GetComponent("GUITexture");
        textureHeight = myGUITexture.pixelInset.height;
        textureWidth = myGUITexture.pixelInset.width;
    }

    //Sample wantedPosition x50 y20
    //Would place the image centered horizontally and a bit up, scaled to the screen width
    public virtual void Update()
    {
        var newX = wantedPosition.x/100;
        var pos = transform.position;
        pos.x = newX;
        transform.position = pos;
        // Turns a percentage measured from the top into a viewport y that counts from the bottom.
        var newY = (100 - wantedPosition.y)/100;
        pos = transform.position;
        pos.y = newY;
        transform.position = pos;
        transform.localScale = Vector3.zero;
        float width = Screen.width;
        // Example: a 200 by 100 inset on a 1000-pixel-wide screen gives ratio 0.5 and a 1000 by
        // 500 inset. With Align 0.5 the offset is -500, -250, which centres the texture on its
        // position.
        var ratio = textureHeight/textureWidth;
        var x = width*Align.x;
        var y = width*ratio*Align.y;
        myGUITexture.pixelInset = new Rect(-x, -y, 
            width, width*ratio);
    }
}
