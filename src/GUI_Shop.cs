/*
 * Activates the shop and restarts its PopupOpen animation state from the beginning.
 */
using UnityEngine;

public class GUI_Shop : MonoBehaviour
{
    public Animator animPopup;

    public void OpenPopup()
    {
        gameObject.SetActive(true);
        animPopup.Play("PopupOpen", -1, 0);
    }
}
