/*
 * Keeps this object on RetractorPosition every frame. Once per restart, it also decides whether
 * this retractor slot is in use and which of eight models to show. A restart is detected when
 * HasRestarted exceeds the stored count. All eight animations are then stopped, the slot is
 * matched against the confirmed flags, and only the model whose type string equals
 * RetractorTypeConfirmed is enabled and animated. Settings changed between restarts take effect
 * only at the next restart.
 */
using UnityEngine;

[System.Serializable]
public class RetractorControl : MonoBehaviour
{
    public GameObject ConnectObject;
    public Transform RetractorPosition;

    public GameObject RT100;
    public GameObject RT150;
    public GameObject RT250;
    public GameObject RT500;

    public GameObject ThreeA100;
    public GameObject ThreeA150;
    public GameObject ThreeA250;
    public GameObject ThreeA500;

    public UserInterface UserInterface;

    /// <summary>
    /// Slot index that is matched against the UI flags below.
    /// </summary>
    public int ThisRetractor = 1;
    public bool ActivateRetractor;
    string RetractorType = string.Empty;

    int CurrentRestarted;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        // Copied before the restart check so the retractor follows its mount on frames that return
        // early.
        transform.position = RetractorPosition.position;
        transform.rotation = RetractorPosition.rotation;        

        // CurrentRestarted starts at 0, so the first selection happens once HasRestarted reaches
        // 1.
        if (UserInterface.HasRestarted > CurrentRestarted)
        {
            CurrentRestarted = UserInterface.HasRestarted;

            RT100.GetComponent<Animation>().Stop();
            RT150.GetComponent<Animation>().Stop();
            RT250.GetComponent<Animation>().Stop();
            RT500.GetComponent<Animation>().Stop();

            ThreeA100.GetComponent<Animation>().Stop();
            ThreeA150.GetComponent<Animation>().Stop();
            ThreeA250.GetComponent<Animation>().Stop();
            ThreeA500.GetComponent<Animation>().Stop();
        }
        else
        {
            return;
        }

        // Slot 0 is always active, and slot -1 follows ActivateSecondWasher. Slots 1 to 6 follow
        // the matching RT flag, and any other slot stays inactive. For example, ThisRetractor 2
        // with RTTwoConfirmed set and the type "RT 250" shows only RT250 and plays its Extend
        // clip.
        ActivateRetractor = false;

        if (ThisRetractor == 0)
        {
            ActivateRetractor = true;
        }

        if (UserInterface.ActivateSecondWasher && ThisRetractor == -1)
        {
            ActivateRetractor = true;
        }

        if (UserInterface.RTOneConfirmed && ThisRetractor == 1)
        {
            ActivateRetractor = true;
        }

        if (UserInterface.RTTwoConfirmed && ThisRetractor == 2)
        {
            ActivateRetractor = true;
        }

        if (UserInterface.RTThreeConfirmed && ThisRetractor == 3)
        {
            ActivateRetractor = true;
        }

        if (UserInterface.RTFourConfirmed && ThisRetractor == 4)
        {
            ActivateRetractor = true;
        }

        if (UserInterface.RTFiveConfirmed && ThisRetractor == 5)
        {
            ActivateRetractor = true;
        }

        if (UserInterface.RTSixConfirmed && ThisRetractor == 6)
        {
            ActivateRetractor = true;
        }

        RetractorType = UserInterface.RetractorTypeConfirmed;

        if (ActivateRetractor)
        {
            ConnectObject.SetActive(true);

            // Each model is either enabled and started or disabled, so at most one is visible. A
            // type matching none leaves ConnectObject shown with no model.
            if (RetractorType == "RT 100")
            {
                RT100.SetActive(true);
                RT100.GetComponent<Animation>().Play("Extend");
            }
            else
            {
                RT100.SetActive(false);
            }

            if (RetractorType == "RT 150")
            {
                RT150.SetActive(true);
                RT150.GetComponent<Animation>().Play("Extend");
            }
            else
            {
                RT150.SetActive(false);
            }

            if (RetractorType == "RT 250")
            {
                RT250.SetActive(true);
                RT250.GetComponent<Animation>().Play("Extend");
            }
            else
            {
                RT250.SetActive(false);
            }

            if (RetractorType == "RT 500")
            {
                RT500.SetActive(true);
                RT500.GetComponent<Animation>().Play("Extend");
            }
            else
            {
                RT500.SetActive(false);
            }

            // The 3A models play their default clip rather than a named one.
            if (RetractorType == "3A 100")
            {
                ThreeA100.SetActive(true);
                ThreeA100.GetComponent<Animation>().Play();
            }
            else
            {
                ThreeA100.SetActive(false);
            }

            if (RetractorType == "3A 150")
            {
                ThreeA150.SetActive(true);
                ThreeA150.GetComponent<Animation>().Play();
            }
            else
            {
                ThreeA150.SetActive(false);
            }

            if (RetractorType == "3A 250")
            {
                ThreeA250.SetActive(true);
                ThreeA250.GetComponent<Animation>().Play();
            }
            else
            {
                ThreeA250.SetActive(false);
            }

            if (RetractorType == "3A 500")
            {
                ThreeA500.SetActive(true);
                ThreeA500.GetComponent<Animation>().Play();
            }
            else
            {
                ThreeA500.SetActive(false);
            }
        }
        else
        {
            // An inactive slot hides the connector and every model.
            ConnectObject.SetActive(false);
            
            RT100.SetActive(false);
            RT150.SetActive(false);
            RT250.SetActive(false);
            RT500.SetActive(false);
            
            ThreeA100.SetActive(false);
            ThreeA150.SetActive(false);
            ThreeA250.SetActive(false);
            ThreeA500.SetActive(false);
        }
    }
}
