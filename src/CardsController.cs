/*
 * A MonoBehaviour with no fields or methods.
 */
using UnityEngine;

public class CardsController : MonoBehaviour
{
}
