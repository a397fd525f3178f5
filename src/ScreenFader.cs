/*
 * Empty component that requires an Image on the same object.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Image))]
public class ScreenFader : MonoBehaviour
{
}
