/*
 * Rebuilds the tank from the confirmed interface settings when the restart counter rises or
 * UpdateTankNow is set. The rebuild switches the baffles on or off, picks one of three end shapes,
 * sets the scale, and places the tank upright or lying. Separately, each frame it compares cached
 * view flags with the interface and switches renderers only when a flag changes. The view toggles
 * act on all three end shapes, including inactive ones, so the hidden state carries over when the
 * shape changes.
 */
using System;
using UnityEngine;

[Serializable]
public class TankController : MonoBehaviour
{
    public UserInterface UserInterface;
    private int CurrentRestarted;
    public GameObject Baffles;
    public GameObject[] Agitators;
    public GameObject RoundedTankEnd; // curved
    public GameObject PointedTankEnd;
    public GameObject SquareTankEnd;
    public Vector3 OriginalTankSize = new Vector3(2, 4, 2);
    public Vector3 OriginalAgitatorSize = new Vector3(0.6f, 0.6f, 0.7f);
    public Vector3 AgitatorSize = Vector3.zero;
    /// <summary>
    /// Cached view flags start true, so renderers are first touched only if the interface starts
    /// with a view turned off.
    /// </summary>
    bool ViewTank = true;
    bool ViewBaf = true;
    bool ViewAg = true;
    /// <summary>
    /// Public flag that forces one rebuild; it is cleared at the end of that rebuild.
    /// </summary>
    public bool UpdateTankNow;
    

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Uses >, so a lower counter value never triggers a rebuild. On the first frame this runs
        // only if the counter starts above 0 or the flag is set.
        if (this.UserInterface.HasRestarted > CurrentRestarted || UpdateTankNow)
        {
            /////////////////////BAFFLES

            if (this.UserInterface.AddBafConfirmed) Baffles.SetActive(true);
            else Baffles.SetActive(false);

            /////////////////////BAFFLES END 


            ///////////////////////TANK SHAPE

            if (this.UserInterface.TankShapeConfirmed == "Curved")
            {
                RoundedTankEnd.SetActive(true);
                PointedTankEnd.SetActive(false);
                SquareTankEnd.SetActive(false);
            }

            if (this.UserInterface.TankShapeConfirmed == "Pointed")
            {
                RoundedTankEnd.SetActive(false);
                PointedTankEnd.SetActive(true);
                SquareTankEnd.SetActive(false);
            }

            if (this.UserInterface.TankShapeConfirmed == "Square")
            {
                RoundedTankEnd.SetActive(false);
                PointedTankEnd.SetActive(false);
                SquareTankEnd.SetActive(true);
            }

            /////////////////////TANK SHAPE END


            ///////////////////////TANK SCALE
            var xScale = this.UserInterface.TankSize.x/OriginalTankSize.x;
            var yScale = this.UserInterface.TankSize.y/OriginalTankSize.y;
            var zScale = this.UserInterface.TankSize.z/OriginalTankSize.z;
            // UI x goes to transform z and UI z to transform x, each divided by the original size
            // (2, 4, 2). Example: a size of (4, 8, 2) gives a scale of (1, 2, 2).
            transform.localScale = new Vector3(zScale, yScale, xScale);

            /////////////////////TANK SCALE END

            /////////////////////TANK POSITION


            if (this.UserInterface.TankVertical)
            {
                // Upright: no rotation, and y and z are set to 0; x is left where it is.
                transform.eulerAngles = new Vector3(0, 0, 0);

                var pos = transform.position;
                pos.z = 0;
                transform.position = pos;

                pos = transform.position;
                pos.y = 0;
                transform.position = pos;
            }
            else
            {
                // Lying: turned 90 degrees about x, with z set to half of TankSize.y times 10 and
                // y set to minus half of TankSize.x times 10. A size of (4, 8, 2) gives z 40 and y
                // -20.
                transform.eulerAngles = new Vector3(90, 0, 0);

                var newZ = (this.UserInterface.TankSize.y/2f)*10;
                var pos = transform.position;
                pos.z = newZ;
                transform.position = pos;

                var newY = -((this.UserInterface.TankSize.x/2f)*10);
                pos = transform.position;
                pos.y = newY;
                transform.position = pos;
            }
            // Recording the count here means one rise in the counter triggers exactly one rebuild.
            CurrentRestarted = this.UserInterface.HasRestarted;
            UpdateTankNow = false;
            /////////////////////TANK POSITION END

        }

        //VIEW TANK EDITOR

        if (ViewTank != this.UserInterface.ViewTank)
        {
            if (this.UserInterface.ViewTank)
            {
                RoundedTankEnd.GetComponent<Renderer>().enabled = true;
                PointedTankEnd.GetComponent<Renderer>().enabled = true;
                SquareTankEnd.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                RoundedTankEnd.GetComponent<Renderer>().enabled = false;
                PointedTankEnd.GetComponent<Renderer>().enabled = false;
                SquareTankEnd.GetComponent<Renderer>().enabled = false;
            }
            ViewTank = this.UserInterface.ViewTank;
        }

        if (ViewBaf != this.UserInterface.ViewBaf)
        {
            if (this.UserInterface.ViewBaf) Baffles.GetComponent<Renderer>().enabled = true;
            else Baffles.GetComponent<Renderer>().enabled = false;
            ViewBaf = this.UserInterface.ViewBaf;
        }

        if (ViewAg != this.UserInterface.ViewAg)
        {
            if (this.UserInterface.ViewAg)
            {
                // Every agitator's renderer is switched together; an empty array does nothing.
                for (var i = 0; i < Agitators.Length; i++)
                {
                    Agitators[i].GetComponent<Renderer>().enabled = true;
                }
            }
            else
            {
                for (var i = 0; i < Agitators.Length; i++)
                {
                    Agitators[i].GetComponent<Renderer>().enabled = false;
                }
            }
            ViewAg = this.UserInterface.ViewAg;
        }
        
        
    }
}
