/*
 * Holds only the map scene's reference to the shop popup.
 */
using UnityEngine;

public class MapScene : MonoBehaviour
{
    public GUI_Shop shopPopup;
}
