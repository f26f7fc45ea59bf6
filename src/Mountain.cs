/*
 * Declares a component type with no fields or methods of its own.
 */
using UnityEngine;

public class Mountain : MonoBehaviour {
}
