/*
 * Flashes a button's background between white and aColor every 0.2 seconds while the button is
 * active and interactable, and holds it white otherwise. OnEnable starts this self-rescheduling
 * Invoke loop unless one is already pending.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonColorAnimation_CS : MonoBehaviour
{
   
   public Button theButton;
   public Image buttonBg;
   public Color aColor;
    // Use this for initialization
    void Start()
    {
    }

    private void UpdateBG()
    {
      if(theButton.gameObject.activeInHierarchy && theButton.interactable)
      {
         // Rescheduled before the colour swap, so the toggle repeats every 0.2 seconds.
         Invoke("UpdateBG",0.2f);

              if(buttonBg.color==Color.white)
              {
                buttonBg.color=aColor;
              }
              else
              {
                buttonBg.color=Color.white;
              }
      }
      else
      {
        buttonBg.color=Color.white;
        // An active button keeps checking, so it flashes again once it is interactable again.
        if(theButton.gameObject.activeInHierarchy)
          Invoke("UpdateBG",0.2f);
      }
        
    }

    void OnEnable()
    {
        if(!IsInvoking("UpdateBG"))
            Invoke("UpdateBG",0.2f);
    }
    

}
