/*
 * Holds one Image reference, unitImage, for other code to assign.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewUnit : MonoBehaviour
{
    public Image unitImage;
}
